/*
 * Looks up a record by a typed or scanned barcode and then acts on it according to the checked
 * radio button: jump to the record and close, show its quantity, or add to or remove from its
 * quantity. The search and the quantity edits read the first row of tabs chosen by the public
 * index fields, so the caller sets those, and mf for detail mode, before the form is used. The
 * mode box picks how add and remove work: a step of one, an amount typed into a small modal
 * dialog, or a new row added to a grid tab through EditGridDialog. Pressing Enter in the barcode
 * box runs the same search as Go.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;




namespace DB
{
    public partial class ScanBarcodeForm : Form
    {
        /// <summary>
        /// Tab index and display-field index in the first row where each record's barcode is read;
        /// they default to 0 unless the caller sets them.
        /// </summary>
        public int barcodetab;
        public int barcodefield;
        /// <summary>
        /// Tab and field holding the quantity text that ModifyQuantity parses and rewrites.
        /// </summary>
        public int quantitytab;
        public int quantityfield;
        /// <summary>
        /// Grid tabs that receive a detail row in "Items with Detail" mode: orderTab when adding,
        /// useTab when removing.
        /// </summary>
        public int orderTab;
        public int useTab;

        /// <summary>
        /// Used only by AddDetails to run grid column updates, so it must be set before detail mode
        /// is used.
        /// </summary>
        public MainForm mf;

        public ScanBarcodeForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds and shows a modal dialog with one text box; input goes in as the starting text
        /// and comes back as the edited text. num is parsed even after Cancel and stays 0 for
        /// non-numeric text, so "abc" gives 0 and "12" gives 12.
        /// </summary>
        static DialogResult ShowInputDialog(string name, ref string input, out int num)
        {
            num = 0;

            System.Drawing.Size size = new System.Drawing.Size(200, 70);
            Form inputBox = new Form { FormBorderStyle = FormBorderStyle.FixedDialog, ClientSize = size, Text = name };

            TextBox textBox = new TextBox();
            textBox.Size = new System.Drawing.Size(size.Width - 10, 23);
            textBox.Location = new System.Drawing.Point(5, 5);
            textBox.Text = input;

            inputBox.Controls.Add(textBox);

            Button okButton = new Button();
            okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            okButton.Name = "okButton";
            okButton.Size = new System.Drawing.Size(75, 23);
            okButton.Text = "&OK";
            // With a width of 200, OK sits at x=40 and Cancel at x=120, both 75 wide, leaving 5
            // pixels between them and at the right edge.
            okButton.Location = new System.Drawing.Point(size.Width - 80 - 80, 39);
            inputBox.Controls.Add(okButton);

            Button cancelButton = new Button();
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new System.Drawing.Size(75, 23);
            cancelButton.Text = "&Cancel";
            cancelButton.Location = new System.Drawing.Point(size.Width - 80, 39);
            inputBox.Controls.Add(cancelButton);

            inputBox.AcceptButton = okButton;
            inputBox.CancelButton = cancelButton;

            DialogResult result = inputBox.ShowDialog();
            // The text is read before Dispose because the text box is a child of the form being
            // disposed.
            input = textBox.Text;
            inputBox.Dispose();
            int.TryParse(input, out num);

            return result;
        }

        private void ScanBarcodeForm_Load(object sender, EventArgs e)
        {
            this.Icon = System.Drawing.Icon.ExtractAssociatedIcon(System.Windows.Forms.Application.ExecutablePath);

            MainForm.AddBevel(panel1, "");
            MainForm.AddBevel(ActionPanel, "");
        }

        private void OkBtn_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Adds q to the quantity stored as text and writes it back, so "5" with q=-1 becomes "4".
        /// No lower bound is applied, so removals can go below zero.
        /// </summary>
        void ModifyQuantity(int rec, int q)
        {
            RecordData r = MainForm.myDatabase[rec];
            int i = 0;
            // When the stored quantity isn't an integer, the record is left as it was and the
            // status says so in red.
            if ( int.TryParse(r.tab[quantitytab].FSData[0].DisplayFieldData[quantityfield], out i))
            {
                i = i + q;
                r.tab[quantitytab].FSData[0].DisplayFieldData[quantityfield] = i.ToString();
            }
            else
            {
                StatusLabel.ForeColor = Color.Red;
                StatusLabel.Text = r.ToString() + " Quantity Not a Number";
                QuantityBox.Text = r.tab[quantitytab].FSData[0].DisplayFieldData[quantityfield];
                return;
            }
            StatusLabel.ForeColor = Color.Green;
            StatusLabel.Text = r.ToString() + "Quanity Updated";
            QuantityBox.Text = i.ToString();
        }
        /// <summary>
        /// The four checks are separate ifs, but the radio buttons share one panel, so only one is
        /// checked and only one branch runs.
        /// </summary>
        void ProcessFunction(int rec)
        {
            if (JumpBtn.Checked)
            {
                // Stores one more than the zero-based list index, so record 0 becomes 1.
                MainForm.DataNumber = rec + 1;
                this.Close();
            }
            if (DisplayBtn.Checked)
            {
                RecordData r = MainForm.myDatabase[rec];
                StatusLabel.ForeColor = Color.Green;
                StatusLabel.Text = "Found " + r.ToString();
                QuantityBox.Text = r.tab[quantitytab].FSData[0].DisplayFieldData[quantityfield];
            }
            // The mode is matched by exact text, so any other text in the editable combo falls
            // through to the step of one.
            if (AddBtn.Checked)
                if (modeBox.Text == "Multiple Items")
                {
                    // add entered quantity 
                    string resultString = "";
                    int n = 0;
                    if (ShowInputDialog("Add", ref resultString, out n) == System.Windows.Forms.DialogResult.OK)
                    {
                        // A non-numeric entry yields 0, which leaves the quantity unchanged but
                        // still reports it as updated.
                        ModifyQuantity(rec, n);
                    }
                }
                else 
                    if(modeBox.Text == "Items with Detail")
                {
                    // Adds a detail row and then only rereads the quantity; this branch does not
                    // change the quantity itself.
                    AddDetails(orderTab, rec);
                    RecordData r = MainForm.myDatabase[rec];
                    StatusLabel.ForeColor = Color.Green;
                    StatusLabel.Text = r.ToString() + " Quanity Updated";
                    QuantityBox.Text = r.tab[quantitytab].FSData[0].DisplayFieldData[quantityfield];
                }
                else
                    ModifyQuantity(rec, 1);
            if (RemoveBtn.Checked)
                if (modeBox.Text == "Multiple Items")
                {
                    // remove entered quantity 
                    string resultString = "";
                    int n = 0;
                    if (ShowInputDialog("Remove", ref resultString, out n) == System.Windows.Forms.DialogResult.OK)
                    {
                        // Negates the entered amount, so entering 3 subtracts 3.
                        ModifyQuantity(rec, 0-n);
                    }
                }
                else
                    if(modeBox.Text == "Items with Detail")
                {
                    AddDetails(useTab, rec);
                    RecordData r = MainForm.myDatabase[rec];
                    StatusLabel.ForeColor = Color.Green;
                    StatusLabel.Text = r.ToString() + " Quanity Updated";
                    QuantityBox.Text = r.tab[quantitytab].FSData[0].DisplayFieldData[quantityfield];
                }
                else
                    ModifyQuantity(rec, -1);
        }

        private void GoBtn_Click(object sender, EventArgs e)
        {

            // The loop does not stop at a match, so the last match wins: if records 2 and 7 share
            // a barcode, 7 is used.
            int recSearch = -1;
            for (int n = 0; n < MainForm.myDatabase.Count; n++)
            {
                RecordData r = MainForm.myDatabase[n];
                if (BarcodeBox.Text.Equals(r.tab[barcodetab].FSData[0].DisplayFieldData[barcodefield]))
                    recSearch = n;
            }
            if (recSearch == -1)
            {
                StatusLabel.ForeColor = Color.Red;
                StatusLabel.Text = "Not Found";
                return;
            }
            ProcessFunction(recSearch);
        }
        /// <summary>
        /// Copies the grid tab's column definitions into EditGridDialog's static lists with blank
        /// values and shows the dialog. If it was saved, a row is appended to both the grid control
        /// and the record's tab data, the tab definition is rebuilt from the dialog's lists, and
        /// each value goes through mf.ProcessGridUpdates.
        /// </summary>
        void AddDetails(int gridTab, int r)
        {
            TabDefinition td = MainForm.template.TabPages[gridTab];
            RecordData dr = MainForm.myDatabase[r];
            TabData rtd = dr.tab[gridTab];
            // The cast throws unless the tab's first field is a grid.
            LJ.Controls.Grid objGrid = (LJ.Controls.Grid)td.Fields[0];
            EditGridDialog ef = new EditGridDialog();
            // The static lists are replaced on every call, so no columns carry over from an
            // earlier dialog.
            EditGridDialog.FieldNames = new List<string>();
            EditGridDialog.FieldTypes = new List<string>();
            EditGridDialog.FieldValues = new List<string>();
            EditGridDialog.FieldChoices = new List<string>();
            EditGridDialog.FSHiddenData = new List<string>();
            EditGridDialog.FieldUpdate = new List<string>();
            EditGridDialog.FieldUpdateFunction = new List<string>();
            for (int i = 0; i < td.FieldNames.Count; i++)
            {
                EditGridDialog.FieldNames.Add(td.FieldNames[i]);
                EditGridDialog.FieldTypes.Add(td.FieldTypes[i]);
                EditGridDialog.FieldChoices.Add(td.FieldChoices[i]);
                EditGridDialog.FieldValues.Add("");
                EditGridDialog.FSHiddenData.Add("");
                EditGridDialog.FieldUpdate.Add(td.FieldUpdate[i]);
                EditGridDialog.FieldUpdateFunction.Add(td.FieldUpdateFunction[i]);
            }
            MainForm.CenterForm(ef);
            ef.Text = "Add " + td.name;
            ef.ShowDialog();
            ef.Dispose();
            // save is a static flag read after the dialog has closed.
            if (EditGridDialog.save)
            {
                // add row at end, then update it
                objGrid.AppendRow();
                FieldRows fr = new FieldRows();
                fr.DisplayFieldData = new List<string>();
                fr.HiddenFieldData = new List<string>();
                // The definition lists are cleared here and refilled column by column in the loop
                // below from the dialog's lists.
                td.FieldNames.Clear();
                td.FieldTypes.Clear();
                td.FieldChoices.Clear();
                td.FieldUpdate.Clear();
                td.FieldUpdateFunction.Clear();
                for (int i = 0; i < EditGridDialog.FieldValues.Count; i++)
                {
                    // Rows.Count - 1 is the row just appended above.
                    objGrid.SetCell(objGrid.Rows.Count - 1, i, EditGridDialog.FieldValues[i] );
                    string value = EditGridDialog.FieldValues[i];
                    fr.DisplayFieldData.Add(value);
                    fr.HiddenFieldData.Add(EditGridDialog.FSHiddenData[i]);
                    td.FieldNames.Add(EditGridDialog.FieldNames[i]);
                    td.FieldTypes.Add(EditGridDialog.FieldTypes[i]);
                    td.FieldChoices.Add(EditGridDialog.FieldChoices[i]);
                    string update = EditGridDialog.FieldUpdate[i];
                    string updatefunction = EditGridDialog.FieldUpdateFunction[i];
                    td.FieldUpdate.Add(update);
                    td.FieldUpdateFunction.Add(updatefunction);
                    mf.ProcessGridUpdates(update, updatefunction, value, dr, objGrid.GetColumnData(i));
                    objGrid.Columns[i].Text = EditGridDialog.FieldNames[i];
                }
                // The new row is stored in the record only after every column has been set and
                // processed.
                rtd.FSData.Add(fr);
            }
         }

        private void MultipleBtn_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void BarcodeBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // A carriage return, the Enter key, starts the same lookup as the Go button.
            if (e.KeyChar == '\r')
                GoBtn_Click(sender, e);
        }
    }
}
