/*
 * Shows a modal form that edits one record, one label and one control per field, and exchanges
 * data through public static lists. FieldNames, FieldTypes and their sibling lists are parallel
 * and indexed by each field's tag. Load builds every row into the panel and records each control
 * in DFields at the same index. Clicking a box opens a menu, file or link picker chosen by the
 * field's type, and any text change recomputes Charge from two other fields. Clicking a label
 * edits that field's setup and rebuilds all rows, and OK copies every control's text back into
 * FieldValues and sets save.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using DB.Properties;

namespace DB
{
    public partial class EditGridDialog : Form
    {
        /// <summary>
        /// Holds the field rows. Load creates it, and FieldLabel_Click empties and refills it with
        /// the same panel.
        /// </summary>
        public static Panel p;
        /// <summary>
        /// Parallel lists: entry i of each describes field i, and i is also the Tag on that field's
        /// label and control. Load reads FieldNames, FieldTypes and FieldValues, so these must be
        /// filled with equal counts before the form loads.
        /// </summary>
        public static List<String> FieldNames { get; set; }
        public static List<String> FieldTypes { get; set; }
        public static List<String> FieldValues { get; set; }
        public static List<String> FieldChoices { get; set; }
        /// <summary>
        /// Holds the address behind a url or email address field while its box shows only the
        /// title. Within this form, only gridtextBox_Click reads and writes it.
        /// </summary>
        public static List<String> FSHiddenData { get; set; }
        public static List<String> FieldUpdate { get; set; }
        public static List<String> FieldUpdateFunction { get; set; }
        
        /// <summary>
        /// The control for each field, in tag order: a DateTimePicker for date and time fields and
        /// a TextBox for every other field. Every lookup by tag casts the entry at that index.
        /// </summary>
        public static List<Object> DFields { get; set; }
        // Record Dialog Choices
        public static bool save { get; set; }
        /// <summary>
        /// AddDataBox sets this to the box of a field labelled "time spent" in any case, and sets
        /// Start and End to time pickers with matching captions. picker_ValueChanged does nothing
        /// until all three are set.
        /// </summary>
        public TextBox HoursBox;
        public DateTimePicker Start;
        public DateTimePicker End;
        public EditGridDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Handles every item of a menu built by CreateMenu, whose Tag is the field index, so the
        /// DFields entry at that index is the box to fill. Items whose text is exactly "Add
        /// Category" or "Clear Field" act as commands, so a choice with either text can't be put
        /// into the box.
        /// </summary>
        private void MenuClick(Object sender, EventArgs e)
        {
            ToolStripMenuItem tsb = (ToolStripMenuItem)sender;
            TextBox box = (TextBox)DFields[Convert.ToInt32(tsb.Tag)];
            if (tsb.Text == "Add Category")
            {
                // Edits the field's choice list through MenuChoiceForm's static fchoices and
                // stores whatever that holds after the dialog closes; the box text stays as it
                // was.
                MenuChoiceForm MF = new MenuChoiceForm();
                int tag1 = Convert.ToInt32(tsb.Tag);
                MenuChoiceForm.fchoices = FieldChoices[tag1];
                MainForm.CenterForm(MF);
                MF.ShowDialog();
                MF.Dispose();
                FieldChoices[tag1] = MenuChoiceForm.fchoices;
            }
            else if(tsb.Text == "Clear Field")
            {
                box.Text = "";
            }
            else
            {
                box.Text = tsb.Text;
            }

        }

        public void FieldLabel_Click(Object sender, EventArgs e)
        {

            // Passes the clicked field's name, type, choices and update settings to the setup form
            // through its static fields, and reads them back the same way.
            GridFieldSetupForm GDialog = new GridFieldSetupForm();
            Label label = (Label)sender;
            int tag = Convert.ToInt32(label.Tag);
            GridFieldSetupForm.fname = label.Text;
            GridFieldSetupForm.ftype = FieldTypes[tag];
            GridFieldSetupForm.fchoices = FieldChoices[tag];
            GridFieldSetupForm.fupdate = FieldUpdate[tag];
            GridFieldSetupForm.fupdatefunction = FieldUpdateFunction[tag];
            MainForm.CenterForm(GDialog);
            // The current control text is copied into FieldValues before the rebuild below uses
            // it (Mono raises no Deactivate for the setup dialog).
            EditGridDialog_Deactivate(sender, e);
            GDialog.ShowDialog();
            GDialog.Dispose();
            // Nothing changes unless the setup form reports save. The type is lowercased because
            // every later type check compares against lowercase strings.
            if (GridFieldSetupForm.save)
            {
                label.Text = GridFieldSetupForm.fname;
                FieldNames[tag] = GridFieldSetupForm.fname;
                FieldTypes[tag] = GridFieldSetupForm.ftype.ToLower();
                FieldChoices[tag] = GridFieldSetupForm.fchoices;
                FieldUpdate[tag] = GridFieldSetupForm.fupdate;
                FieldUpdateFunction[tag] = GridFieldSetupForm.fupdatefunction;
                // AddDataBox appends to DFields, so both the panel and the list are emptied first
                // to keep DFields indexed by tag. The old controls, the clicked label among them,
                // are disposed after this click.
                foreach (Control c in p.Controls) BeginInvoke((Action)c.Dispose);
                p.Controls.Clear();
                DFields.Clear();
                // Each row is rebuilt from FieldValues, which the Deactivate call above filled, so
                // values typed before the click are kept.
                for (int i = 0; i < FieldNames.Count; i++)
                {
                    AddDataBox(FieldNames[i], 10, i, 200, FieldTypes[i], FieldValues[i], p);
                }
            }
        }


        /// <summary>
        /// Cursor into the choice lines, shared by every level of CreateMenu's recursion so that
        /// each line is used once. gridtextBox_Click resets it to 0 before each build.
        /// </summary>
        public int GlobalCount = 0;
        /// <summary>
        /// Builds a nested menu in which a line's count of leading tabs is its depth. A line at the
        /// current level becomes an item, a deeper line recurses into the last item's submenu, and
        /// a shallower line returns to the outer level. Example: Fruit, tab Apple, tab Pear, Veg
        /// gives Fruit with Apple and Pear beneath it, then Veg. Each submenu also starts with its
        /// own Add Category and Clear Field items.
        /// </summary>
        private void CreateMenu(ToolStripDropDownMenu CM, String[] choices, object tag, int level)
        {
            CM.Items.Clear();
            ToolStripDropDownItem item = (ToolStripDropDownItem)CM.Items.Add("Add Category");
            item.Click += new EventHandler(MenuClick);
            item.Tag = tag;
            ToolStripDropDownItem clearItem = (ToolStripDropDownItem)CM.Items.Add("Clear Field");
            clearItem.Click += new EventHandler(MenuClick);
            clearItem.Tag = tag;
            while (GlobalCount < choices.Count())
            {


                String[] chlevel = choices[GlobalCount].Split('\t');
                // Depth is the number of pieces minus one: "\t\tPear" splits into three pieces, so
                // its depth is 2, and its text is the last piece.
                int count = chlevel.Count() - 1;

                if (level == count)
                {
                    string value = chlevel[level].TrimEnd(new char[] { '\r', '\n' });
                    item = (ToolStripDropDownItem)CM.Items.Add(value);
                    item.Click += new EventHandler(MenuClick);
                    item.Tag = tag;
                    GlobalCount++;
                }
                else if (count > level)
                {

                    // The deeper line goes under the item added last at this level. The recursion
                    // returns at the first shallower line or at the end, and this loop then
                    // resumes from that line.
                    item = (ToolStripDropDownItem)CM.Items[CM.Items.Count - 1];
                    CreateMenu((ToolStripDropDownMenu)item.DropDown, choices, tag, level + 1);
                }
                else
                {
                    // GlobalCount is not advanced, so the outer level reads this same line next.
                    break;
                }
            }
        }

        private ToolStripDropDownMenu MenuList1;
        /// <summary>
        /// Chooses by FieldTypes, not by the kind of control, because AddDataBox gives menu and
        /// file fields plain text boxes. A click on any other type does nothing here.
        /// </summary>
        private void gridtextBox_Click(Object sender, EventArgs e)
        {
            TextBox box = (TextBox)sender;
            int tag = Convert.ToInt32(box.Tag);
            string type = FieldTypes[tag].ToLower();
            if (type == "menu")
            {
                box.ReadOnly = true;
                // The menu of the last click is disposed, so menus do not pile up.
                if (MenuList1 != null) MenuList1.Dispose();
                MenuList1 = new ToolStripDropDownMenu();
                MenuList1.ShowImageMargin = false;
                // Choices are stored as one string with a line per choice. CreateMenu trims a
                // trailing CR or LF from each item's text.
                String[] choices = FieldChoices[tag].Split('\n');

                GlobalCount = 0;
                CreateMenu(MenuList1, choices, box.Tag, 0);
                MenuList1.Show(this, new Point(box.Left, box.Top));

                box.ReadOnly = false;
            }
            else if (type == "file")
            {
                box.ReadOnly = true;
                // The file dialog opens at the box's current path, and whatever FileName holds
                // afterwards is written back into the box.
                OpenFieldFile.FileName = box.Text;
                OpenFieldFile.ShowDialog();
                box.Text = OpenFieldFile.FileName;
                box.ReadOnly = false;
            }
            else if (type == "url" || type == "email address")
            {

                // Both values are taken back after the dialog as it left them: the title goes into
                // the box and the address into FSHiddenData.
                URLDialog ud = new URLDialog();
                URLDialog.mode = type;
                URLDialog.title = box.Text;
                URLDialog.url = FSHiddenData[tag];
                MainForm.CenterForm(ud);
                ud.ShowDialog();
                ud.Dispose();
                box.Text = URLDialog.title;
                FSHiddenData[tag] = URLDialog.url;
            }
        }

        private bool multiplying;
        private void gridtextBox_Change(Object sender, EventArgs e)
        {
            // Both products write to Charge, so when both pairs parse, Hours times Rate runs last
            // and wins. The write to Charge raises this handler again, which then does nothing,
            // or the two products would overwrite each other without end.
            if (multiplying) return;
            multiplying = true;
            CheckMultiplyFields("Charge", "Quantity", "Price");
            CheckMultiplyFields("Charge", "Hours", "Rate");
            multiplying = false;

        }

        /// <summary>
        /// Writes the product of two fields into a third field, each found by name in any case.
        /// Nothing happens when a field is missing or when a factor doesn't parse as a decimal in
        /// the current culture. The DFields bounds checks matter while AddDataBox is still building
        /// rows, because filling a box fires this before later fields have controls. Example:
        /// Quantity 3 and Price 2.005 give 6.015, which rounds away from zero to 6.02.
        /// </summary>
        public void CheckMultiplyFields(string result, string first, string second)
        {
            int resultTag = FindField(result);
            if (resultTag == -1)
            {
                return;
            }
            int firstTag = FindField(first);
            if (firstTag == -1)
            {
                return;
            }
            int secondTag = FindField(second);
            if (secondTag == -1)
            {
                return;
            }
            if(DFields.Count <= firstTag)
            {
                return;
            }
            if (DFields.Count <= secondTag)
            {
                return;
            }
            if (DFields.Count <= resultTag)
            {
                return;
            }
            TextBox firstBox = (TextBox)DFields[firstTag];
            TextBox secondBox = (TextBox)DFields[secondTag];
            TextBox resultBox = (TextBox)DFields[resultTag];

            decimal firstValue;
            if (!decimal.TryParse(firstBox.Text, out firstValue))
            {
                return;
            }

            decimal secondValue;
            if (!decimal.TryParse(secondBox.Text, out secondValue))
            {
                return;
            }


            resultBox.Text = decimal.Round(firstValue * secondValue, 2, MidpointRounding.AwayFromZero).ToString();

        }

        /// <summary>
        /// Returns the index of the first field whose name equals name, ignoring case, or -1 if
        /// none does. An exception during the search, such as from a null name or a null list, also
        /// gives -1.
        /// </summary>
        public int FindField(string name)
        {
            try
            {
                for (int i = 0; i < FieldNames.Count; i++)
                {
                    if (name.ToLower().Equals(FieldNames[i].ToLower()))
                    {
                        return i;
                    }
                }
            }
            catch (Exception)
            {
                return -1;
            }
            return -1;
        }


        /// <summary>
        /// Adds a label and one control for field tag to panel p, 30 pixels per row; tag 2 sits at
        /// 20 + 2 * 30 = 80. For date and time fields value must not be null, because it is
        /// trimmed.
        /// </summary>
        public void AddDataBox(string labelcaption, int top, int tag, int width, string dt, string value, Panel p)
        {
            try
            {
                int size = 30;
                int startx = 20;

                Label label = new Label();
                label.Text = labelcaption;
                label.Width = 90;
                label.Top = 20 + tag * size;
                label.Left = startx;
                // Clicking a label opens that field's setup through FieldLabel_Click.
                label.Click += FieldLabel_Click;
                p.Controls.Add(label);
                label.Tag = tag;

                // Each branch adds exactly one control to DFields. DFields[i] must stay field i's
                // control because every lookup by tag relies on that, so other types get a text box.
                if (!new[] { "record link", "guid", "url", "email address", "date", "time" }.Contains(dt)) dt = "text";
                if (dt == "text" || dt == "menu" || dt == "file" || dt == "money" || dt == "number" || dt == "quantity")
                {

                    TextBox box = new TextBox();
                    box.Top = 20 + tag * size;
                    box.Left = startx + 90;
                    box.Tag = tag;
                    box.Width = width;
                    box.Click += gridtextBox_Click;
                    // TextChanged is hooked before the value is set, so filling each box already
                    // runs the Charge checks.
                    box.TextChanged += gridtextBox_Change;
                    p.Controls.Add(box);
                    DFields.Add(box);
                    box.Text = value;
                    if ("time spent".Equals(labelcaption.ToLower()))
                    {
                        HoursBox = box;
                    }
                }
                else if (dt == "record link")
                {
                    // Suggestions are every record in MainForm.myDatabase, formatted as "Title
                    // (ID)" and gathered once when the row is built.
                    AutoCompleteStringCollection acsc = new AutoCompleteStringCollection();
                    TextBox box = new TextBox();
                    box.Top = 20 + tag * size;
                    box.Left = startx + 90;
                    box.Tag = tag;
                    box.Width = width;
                    box.AutoCompleteCustomSource = acsc;
                    box.AutoCompleteSource = AutoCompleteSource.CustomSource;
                    box.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
                    foreach (RecordData rd in MainForm.myDatabase)
                    {
                        acsc.Add(rd.Title + " (" + rd.ID + ")");
                    }
                    p.Controls.Add(box);
                    DFields.Add(box);
                    box.Text = value;
                }
                else if (dt == "guid")
                {

                    TextBox box = new TextBox();
                    box.Top = 20 + tag * size;
                    box.Left = startx + 90;
                    box.Tag = tag;
                    box.Width = width;
                    box.Font = new Font(box.Font, FontStyle.Underline);
                    box.ForeColor = Color.Blue;
                    box.Click += gridtextBox_Click;
                    p.Controls.Add(box);
                    DFields.Add(box);
                    // A new GUID is made only when the field has no value. The label and the box
                    // are both hidden, so the value is kept but not shown.
                    if (string.IsNullOrEmpty(value))
                        box.Text = Guid.NewGuid().ToString();
                    else
                        box.Text = value;
                    label.Visible = false;
                    box.Visible = false;
                }
                else if (dt == "url" || dt == "email address")
                {

                    TextBox box = new TextBox();
                    box.Top = 20 + tag * size;
                    box.Left = startx + 90;
                    box.Tag = tag;
                    box.Width = width;
                    box.Font = new Font(box.Font, FontStyle.Underline);
                    box.ForeColor = Color.Blue;
                    box.Click += gridtextBox_Click;
                    p.Controls.Add(box);
                    DFields.Add(box);
                    box.Text = value;
                }
                else if (dt == "date")
                {
                    DateTimePicker box = new DateTimePicker();
                    box.Top = 20 + tag * size;
                    box.Left = startx + 90;
                    box.Tag = tag;
                    box.Width = width;
                    box.Format = DateTimePickerFormat.Custom;
                    box.CustomFormat = MainForm.DateFormat;
                    
                    p.Controls.Add(box);
                    box.ValueChanged += new EventHandler(DateChange);
                    DFields.Add(box);
                    // A single space as the format makes an empty date show blank. DateChange
                    // restores the real format once the value changes.
                    if (value.Trim() == "")
                    {
                        box.CustomFormat = " ";
                    }
                    DateTime res;
                    // Setting Text makes the picker parse the string, so a value that fails
                    // TryParse leaves the picker at its initial value.
                    if (DateTime.TryParse(value.Trim(), out res))
                    {
                        box.Text = value;
                    }
                }
                else if (dt == "time")
                {

                    DateTimePicker box = new DateTimePicker();
                    box.Top = 20 + tag * size;
                    box.Left = startx + 90;
                    box.Tag = tag;
                    box.Width = width;
                    box.Format = DateTimePickerFormat.Custom;
                    box.CustomFormat = "MM/dd/yyyy hh:mm tt";
                    p.Controls.Add(box);
                    DFields.Add(box);
                    DateTime res;
                    if (DateTime.TryParse(value.Trim(), out res))
                    {
                        box.Text = value;
                    }
                    // Hooked after the initial value is set, so filling this picker does not
                    // recompute the hours.
                    box.ValueChanged += picker_ValueChanged;
                    // Captions must match exactly, case included. A later match replaces an
                    // earlier one, so with both Start and Check In Time present, the later row
                    // becomes Start.
                    if ("Start".Equals(labelcaption))
                    {
                        this.Start = box;
                    }
                    if ("Check In Time".Equals(labelcaption))
                    {
                        this.Start = box;
                    }
                    if ("End".Equals(labelcaption))
                    {
                        this.End = box;
                    }
                    if ("Check Out Time".Equals(labelcaption))
                    {
                        this.End = box;
                    }

                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        private void DateChange(Object sender, EventArgs e)
        {
            DateTimePicker picker = (DateTimePicker) sender;
            picker.CustomFormat = MainForm.DateFormat;
        }
        /// <summary>
        /// Writes End minus Start in hours with two decimals into the time spent box; 09:00 to
        /// 17:30 gives 8.50, and an End earlier than Start gives a negative number. The write fires
        /// gridtextBox_Change, so the Charge products are checked again.
        /// </summary>
        private void picker_ValueChanged(object sender, EventArgs e)
        {
            if (HoursBox == null || Start == null || End == null)
            {
                return;
            }
            TimeSpan startt = new TimeSpan(Start.Value.Ticks);
            TimeSpan endt = new TimeSpan(End.Value.Ticks);
            double hours = (endt - startt).TotalHours;

            HoursBox.Text = hours.ToString("f2");

        }

        // Event Handlers
        private void EditGridDialog_Load(object sender, EventArgs e)
        {
            this.Icon = System.Drawing.Icon.ExtractAssociatedIcon(Application.ExecutablePath);
            // The form grows 30 pixels per field, plus rows for the buttons and the title: 5
            // fields give (5 + 4) * 30 + 30 = 300, and the panel then gets 300 - 120 = 180.
            Height = (FieldNames.Count + 4) * 30;
            Height += 30; //title area
            Width = 360;

            // A new list on each load, so its indexes start at 0 and match the tags that
            // AddDataBox receives.
            DFields = new List<Object>();

            p = new Panel();
            p.Left = 10;
            p.Width = Size.Width - 35;
            p.Top = 10;
            p.Height = Size.Height - 120;
            int i;
            for (i = 0; i < FieldNames.Count; i++)
            {
                AddDataBox(FieldNames[i], 10, i, 200, FieldTypes[i].ToLower(), FieldValues[i], p);
            }
            MainForm.AddBevel(p, "");
            this.Controls.Add(p);

            // OK and Cancel sit on the lower row, 40 pixels below the panel, with OK at the right.
            // Edit Default and Auto Fill sit 10 pixels below the panel, above Cancel and OK.
            Button OK = new Button();
            OK.Top = p.Top + p.Height + 40;
            OK.Left = p.Left + p.Width - 107;
            OK.Width = 110;
            OK.Height = 23;
            OK.Image = DB.Properties.Resources.check;
            OK.ImageAlign = ContentAlignment.MiddleRight;
            OK.TextImageRelation = TextImageRelation.ImageBeforeText;
            OK.Text = "OK";
            OK.Click += OK_Click;
            this.Controls.Add(OK); // OKbox
            Button Cancel = new Button();
            Cancel.Top = p.Top + p.Height + 40;
            Cancel.Left = OK.Left - 110;
            Cancel.Width = 110;
            Cancel.Height = 23;
            Cancel.Image = DB.Properties.Resources.cancel;
            Cancel.ImageAlign = ContentAlignment.MiddleRight;
            Cancel.TextImageRelation = TextImageRelation.ImageBeforeText;
            Cancel.Click += new EventHandler(Cancel_Click);
            Cancel.Text = "Cancel";
            this.Controls.Add(Cancel);
            Button Edit = new Button();
            Edit.Top = p.Top + p.Height + 10;
            Edit.Left = OK.Left - 110;
            Edit.Width = 110;
            Edit.Height = 23;
            Edit.Image = DB.Properties.Resources.edit;
            Edit.ImageAlign = ContentAlignment.MiddleRight;
            Edit.TextImageRelation = TextImageRelation.ImageBeforeText;
            Edit.Click += EditTable_Click;
            Edit.Text = "Edit Default";
            this.Controls.Add(Edit);
            Button AutoFill = new Button();
            AutoFill.Top = p.Top + p.Height + 10;
            AutoFill.Left = OK.Left;
            AutoFill.Width = 110;
            AutoFill.Height = 23;
            AutoFill.Image = DB.Properties.Resources.insert;
            AutoFill.ImageAlign = ContentAlignment.MiddleRight;
            AutoFill.TextImageRelation = TextImageRelation.ImageBeforeText;
            AutoFill.Click += new EventHandler(AutoFillTable_Click);
            AutoFill.Text = "Auto Fill";
            this.Controls.Add(AutoFill);
            // save starts false and only OK sets it, so closing by the title bar counts as Cancel.
            save = false;
        }

        /// <summary>
        /// Copies each control's text into FieldValues at the same index, choosing the cast by
        /// FieldTypes. A field's type must therefore still match the control built for it. Date and
        /// time values are stored as the picker's displayed text in its format.
        /// </summary>
        private void EditGridDialog_Deactivate(object sender, EventArgs e)
        {
            for(int i = 0; i < DFields.Count; i++)
            {
                if (FieldTypes[i].ToLower() == "date" || FieldTypes[i].ToLower() == "time")
                {
                    DateTimePicker tb = (DateTimePicker)DFields[i];
                    FieldValues[i] = tb.Text;
                }
                else
                {
                    TextBox tb = (TextBox)DFields[i];
                    FieldValues[i] = tb.Text;
                }
            }
        }

        private void OK_Click(object sender, EventArgs e)
        {
            save = true;
            // Mono raises no Deactivate when a modal dialog closes, so the boxes are read here.
            EditGridDialog_Deactivate(sender, e);
            Close();
        }

        private void Cancel_Click(object sender, EventArgs e)
        {
            save = false;
            Close();
        }

        /// <summary>
        /// Opens the default table editor with one column per field name and the width split
        /// evenly; a 400-wide table with 4 fields gives columns of 99. Nothing is read back from it
        /// here.
        /// </summary>
        private void EditTable_Click(object sender, EventArgs e)
        {
            EditTableForm ET = new EditTableForm();
            ET.data.Columns.Clear();
            
            for (int i = 0; i < FieldNames.Count; i++)
            {
                LJ.Controls.Column C = new LJ.Controls.Column();
                C.Width = ET.data.Width / FieldNames.Count() - 1;
                C.Text = FieldNames[i];
                ET.data.Columns.Add(C);
            }
            ET.ShowDialog();
            ET.Dispose();
        }
        /// <summary>
        /// Shows the auto fill form just below and to the right of the pressed button, then copies
        /// its result list into the fields by index: result i goes to field i. An empty result
        /// changes nothing.
        /// </summary>
        private void AutoFillTable_Click(object sender, EventArgs e)
        {
            Button btn = (Button)sender;
            AutoFillTableForm af = new AutoFillTableForm();
            af.StartPosition = FormStartPosition.Manual;
            af.Location = new POINT() { X = this.Left + btn.Left + btn.Width / 3, Y = this.Top + btn.Top + btn.Height / 2 + 10};
            af.ShowDialog();
            af.Dispose();
            if (AutoFillTableForm.result.Count > 0)
            {
                for (int i = 0; i < AutoFillTableForm.result.Count(); i++)
                {
                    // A date or time picker takes only text that parses as a date; other text is
                    // skipped, and the picker keeps its value.
                    if (FieldTypes[i].ToLower() == "date" || FieldTypes[i].ToLower() == "time")
                    {
                        // Set by Value: Mono parses Text with the picker's format, " " for a blank date.
                        DateTime d;
                        if (DateTime.TryParse(AutoFillTableForm.result[i], out d)) ((DateTimePicker)DFields[i]).Value = d;
                    }
                    else
                    {
                        ((TextBox)DFields[i]).Text = AutoFillTableForm.result[i];
                    }
                }
            }
        }
    }
}
