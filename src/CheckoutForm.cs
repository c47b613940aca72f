/*
 * Records check-outs and check-ins of items found by barcode. Each action first finds the record
 * through FindRecord, then the grid tab and its out, in and name columns through FindCheckoutGrid.
 * It then asks IsCheckedOut, which reads the in cell of the record's last grid line. A check-out
 * appends a line and passes "-1" to the quantity change; a check-in updates the last line and
 * passes "1". The buttons and Enter in the barcode box show the returned message in StatusLabel.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DB
{
    /// <summary>
    /// Barcode checkout. A check-out adds a line to the record's first grid tab with the date and
    /// who took the item, and lowers its quantity by one; a check-in writes the date into the last
    /// line and raises the quantity again. The check-out date goes into the grid's first date
    /// column, the check-in date into its second (or its last column when there is only one), and
    /// the name into the first other column.
    /// </summary>
    public class CheckoutForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label barcodeLabel;
        private Label whoLabel;
        private Label dateLabel;
        public TextBox BarcodeBox;
        public TextBox WhoBox;
        public DateTimePicker DateBox;
        public Label StatusLabel;
        private Button CheckOutBtn;
        private Button CheckInBtn;
        private Button CloseBtn;

        public MainForm mf;

        public CheckoutForm()
        {
            InitializeComponent();
        }

        private void CheckoutForm_Load(object sender, EventArgs e)
        {
            this.Icon = System.Drawing.Icon.ExtractAssociatedIcon(Application.ExecutablePath);
            // DateBox uses the Custom format, so this format decides the text that CheckOut and
            // CheckIn store as the date.
            DateBox.CustomFormat = MainForm.DateFormat;
        }

        /// <summary>
        /// The checkout grid tab and its columns; false when the template has no grid tab.
        /// </summary>
        public static bool FindCheckoutGrid(out int tab, out int outCol, out int inCol, out int whoCol)
        {
            outCol = -1;
            inCol = -1;
            whoCol = -1;
            if (!Common.FindTabByType("grid", out tab))
                return false;
            TabDefinition def = MainForm.template.TabPages[tab];
            for (int p = 0; p < def.FieldTypes.Count; p++)
            {
                // Only the first two fields typed "date", in any letter case, become the out and
                // in columns; any later date fields are ignored.
                if ("date".Equals(def.FieldTypes[p].ToLower()))
                {
                    if (outCol == -1) outCol = p;
                    else if (inCol == -1) inCol = p;
                }
            }
            if (outCol == -1) outCol = 0;
            if (inCol == -1) inCol = def.FieldNames.Count - 1;
            // The name column is the first one left over. With only two fields it stays -1, and no
            // cell receives the name.
            for (int p = 0; p < def.FieldNames.Count && whoCol == -1; p++)
            {
                if (p != outCol && p != inCol) whoCol = p;
            }
            // Example: types text, date, date give out 1, in 2, name 0 and true. A single date
            // field in the last place makes out and in the same column, so the result is false.
            return inCol > outCol;
        }

        /// <summary>
        /// True when the record's last checkout line has no check-in date.
        /// </summary>
        public static bool IsCheckedOut(int rec)
        {
            int tab, outCol, inCol, whoCol;
            if (!FindCheckoutGrid(out tab, out outCol, out inCol, out whoCol))
                return false;
            TabDefinition def = MainForm.template.TabPages[tab];
            string last = Common.GetLastGridValue(def.name, rec, def.FieldNames[inCol]);
            // Only an empty string counts as checked out; null and any filled date both read as
            // available.
            return last != null && last == "";
        }

        static int FindRecord(string barcode)
        {
            int t, f;
            // Without a field defined as "barcode" no lookup is made, and the caller reports "Not
            // Found".
            if (!Common.FindFieldDefinition("barcode", out t, out f))
                return -1;
            return Common.FindByBarcode(barcode);
        }

        static void ChangeQuantity(int rec, string amount)
        {
            int t, f;
            // Without a "quantity" field the line is still recorded; only the count is left alone.
            if (Common.FindFieldDefinition("quantity", out t, out f))
                Common.ModifyQuantity(rec, amount, t, f);
        }

        public string CheckOut(string barcode, string who, string date)
        {
            int rec = FindRecord(barcode);
            if (rec == -1)
                return "Not Found";
            int tab, outCol, inCol, whoCol;
            if (!FindCheckoutGrid(out tab, out outCol, out inCol, out whoCol))
                return "No checkout grid found.";
            string title = MainForm.myDatabase[rec].Title;
            // A second check-out is refused until a check-in fills the last line's date.
            if (IsCheckedOut(rec))
                return title + " is already checked out.";
            // An unregistered copy refuses once the grid already holds five or more lines.
            if (!MainForm.isRegistered && MainForm.myDatabase[rec].tab[tab].FSData.Count > 4)
                return "The trial edition is limited to a maximum of 5 lines.";
            TabDefinition def = MainForm.template.TabPages[tab];
            List<string> values = new List<string>();
            // Example: four fields with name 0 and out 1 give [who, date, "", ""].
            for (int p = 0; p < def.FieldNames.Count; p++)
                values.Add(p == outCol ? date : (p == whoCol ? who : ""));
            Common.AddGridLine(def.name, rec, values);
            ChangeQuantity(rec, "-1");
            return title + " checked out.";
        }

        public string CheckIn(string barcode, string date)
        {
            int rec = FindRecord(barcode);
            if (rec == -1)
                return "Not Found";
            string title = MainForm.myDatabase[rec].Title;
            if (!IsCheckedOut(rec))
                return title + " is not checked out.";
            int tab, outCol, inCol, whoCol;
            // The return value needs no test here. IsCheckedOut is false when no grid is found, so
            // the method has already returned in that case.
            FindCheckoutGrid(out tab, out outCol, out inCol, out whoCol);
            TabDefinition def = MainForm.template.TabPages[tab];
            List<string> values = new List<string>();
            for (int p = 0; p < def.FieldNames.Count; p++)
                values.Add(p == inCol ? date : "");
            Common.UpdateLastGridLine(def.name, rec, values);
            ChangeQuantity(rec, "1");
            return title + " checked in.";
        }

        private void CheckOutBtn_Click(object sender, EventArgs e)
        {
            StatusLabel.Text = CheckOut(BarcodeBox.Text, WhoBox.Text, DateBox.Text);
            // Clearing and refocusing the box lets the next scan go straight in.
            BarcodeBox.Clear();
            BarcodeBox.Focus();
        }

        private void CheckInBtn_Click(object sender, EventArgs e)
        {
            StatusLabel.Text = CheckIn(BarcodeBox.Text, DateBox.Text);
            BarcodeBox.Clear();
            BarcodeBox.Focus();
        }

        /// <summary>
        /// Enter, as a scanner sends it, checks a checked-out item in and any other item out.
        /// </summary>
        private void BarcodeBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar != '\r')
                return;
            e.Handled = true;
            int rec = FindRecord(BarcodeBox.Text);
            // The choice uses the same test as CheckIn. An unknown barcode goes to CheckOut, which
            // reports "Not Found".
            if (rec != -1 && IsCheckedOut(rec))
                CheckInBtn_Click(sender, e);
            else
                CheckOutBtn_Click(sender, e);
        }

        private void CloseBtn_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.barcodeLabel = new Label();
            this.whoLabel = new Label();
            this.dateLabel = new Label();
            this.BarcodeBox = new TextBox();
            this.WhoBox = new TextBox();
            this.DateBox = new DateTimePicker();
            this.StatusLabel = new Label();
            this.CheckOutBtn = new Button();
            this.CheckInBtn = new Button();
            this.CloseBtn = new Button();
            this.SuspendLayout();
            // 
            // labels
            // 
            this.barcodeLabel.Location = new System.Drawing.Point(12, 15);
            this.barcodeLabel.Size = new System.Drawing.Size(100, 20);
            this.barcodeLabel.Text = "Barcode";
            this.whoLabel.Location = new System.Drawing.Point(12, 45);
            this.whoLabel.Size = new System.Drawing.Size(100, 20);
            this.whoLabel.Text = "Checked Out To";
            this.dateLabel.Location = new System.Drawing.Point(12, 75);
            this.dateLabel.Size = new System.Drawing.Size(100, 20);
            this.dateLabel.Text = "Date";
            // 
            // BarcodeBox
            // 
            this.BarcodeBox.Location = new System.Drawing.Point(115, 12);
            this.BarcodeBox.Name = "BarcodeBox";
            this.BarcodeBox.Size = new System.Drawing.Size(230, 20);
            this.BarcodeBox.TabIndex = 0;
            this.BarcodeBox.KeyPress += new KeyPressEventHandler(this.BarcodeBox_KeyPress);
            // 
            // WhoBox
            // 
            this.WhoBox.Location = new System.Drawing.Point(115, 42);
            this.WhoBox.Name = "WhoBox";
            this.WhoBox.Size = new System.Drawing.Size(230, 20);
            this.WhoBox.TabIndex = 1;
            // 
            // DateBox
            // 
            this.DateBox.Format = DateTimePickerFormat.Custom;
            this.DateBox.Location = new System.Drawing.Point(115, 72);
            this.DateBox.Name = "DateBox";
            this.DateBox.Size = new System.Drawing.Size(230, 20);
            this.DateBox.TabIndex = 2;
            // 
            // StatusLabel
            // 
            this.StatusLabel.Location = new System.Drawing.Point(12, 105);
            this.StatusLabel.Name = "StatusLabel";
            this.StatusLabel.Size = new System.Drawing.Size(333, 20);
            // 
            // CheckOutBtn
            // 
            this.CheckOutBtn.Location = new System.Drawing.Point(12, 135);
            this.CheckOutBtn.Name = "CheckOutBtn";
            this.CheckOutBtn.Size = new System.Drawing.Size(103, 25);
            this.CheckOutBtn.TabIndex = 3;
            this.CheckOutBtn.Text = "Check Out";
            this.CheckOutBtn.Click += new EventHandler(this.CheckOutBtn_Click);
            // 
            // CheckInBtn
            // 
            this.CheckInBtn.Location = new System.Drawing.Point(127, 135);
            this.CheckInBtn.Name = "CheckInBtn";
            this.CheckInBtn.Size = new System.Drawing.Size(103, 25);
            this.CheckInBtn.TabIndex = 4;
            this.CheckInBtn.Text = "Check In";
            this.CheckInBtn.Click += new EventHandler(this.CheckInBtn_Click);
            // 
            // CloseBtn
            // 
            this.CloseBtn.Image = Properties.Resources.cancel;
            this.CloseBtn.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.CloseBtn.Location = new System.Drawing.Point(242, 135);
            this.CloseBtn.Name = "CloseBtn";
            this.CloseBtn.Size = new System.Drawing.Size(103, 25);
            this.CloseBtn.TabIndex = 5;
            this.CloseBtn.Text = "Close";
            this.CloseBtn.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.CloseBtn.Click += new EventHandler(this.CloseBtn_Click);
            // 
            // CheckoutForm
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(357, 172);
            this.Controls.Add(this.barcodeLabel);
            this.Controls.Add(this.whoLabel);
            this.Controls.Add(this.dateLabel);
            this.Controls.Add(this.BarcodeBox);
            this.Controls.Add(this.WhoBox);
            this.Controls.Add(this.DateBox);
            this.Controls.Add(this.StatusLabel);
            this.Controls.Add(this.CheckOutBtn);
            this.Controls.Add(this.CheckInBtn);
            this.Controls.Add(this.CloseBtn);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CheckoutForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Checkout";
            this.Load += new EventHandler(this.CheckoutForm_Load);
            this.ResumeLayout(false);
        }
    }
}
