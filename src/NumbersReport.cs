/*
 * Builds a read-only ListView report over MainForm.myDatabase when the form loads. BuildReport
 * walks the template's description tabs and sends each field whose type is listed in DataTypes to
 * DateReport or NumberReport. Both scan every record and write rows through AddRow, which tags
 * record rows with the record's ID. A double click passes the selected index to PickRow, which
 * writes the static JumpID and closes the form. DataTypes has to be filled before the form loads,
 * and nothing here clears JumpID when the report closes without a pick.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DB.Extension;

namespace DB
{
    /// <summary>
    /// A report over all records of the description fields whose type is in DataTypes. Number
    /// fields get their total, high and low; date fields their earliest and latest dates and a
    /// count per month. Rows that name a record carry its ID, and picking one sets JumpID to it
    /// and closes, so the caller jumps there.
    /// </summary>
    public class NumbersReport : Form
    {
        private System.ComponentModel.IContainer components = null;
        public ListView ReportList;
        private Button CloseBtn;

        public static string JumpID;
        public static List<string> DataTypes = new List<string>();

        public NumbersReport()
        {
            InitializeComponent();
        }

        private void NumbersReport_Load(object sender, EventArgs e)
        {
            this.Icon = System.Drawing.Icon.ExtractAssociatedIcon(Application.ExecutablePath);
            BuildReport();
        }

        /// <summary>
        /// A null record leaves the Record column empty and the Tag null, so PickRow ignores that
        /// row.
        /// </summary>
        private void AddRow(string field, string item, string value, RecordData? r)
        {
            ListViewItem li = new ListViewItem(new string[] { field, item, value, r == null ? "" : r.Value.Title });
            if (r != null)
            {
                li.Tag = r.Value.ID;
            }
            ReportList.Items.Add(li);
        }

        public void BuildReport()
        {
            ReportList.Items.Clear();
            // The template tab index t is also used as the index into each record's tab list, so
            // record tabs are taken to line up with template tabs.
            for (int t = 0; t < MainForm.template.TabPages.Count; t++)
            {
                TabDefinition td = MainForm.template.TabPages[t];
                if (td.datatype != "description") continue;
                for (int f = 0; f < td.FieldNames.Count; f++)
                {
                    // The type is lower-cased before the lookup, so DataTypes entries only match
                    // when they are lower case. Any listed type other than "date" goes to
                    // NumberReport, and only "money" gets money arithmetic.
                    string type = td.FieldTypes[f].ToLower();
                    if (!DataTypes.Contains(type)) continue;
                    if (type == "date")
                    {
                        DateReport(t, f, td.FieldNames[f]);
                    }
                    else
                    {
                        NumberReport(t, f, td.FieldNames[f], type == "money");
                    }
                }
            }
        }

        private void NumberReport(int t, int f, string name, bool money)
        {
            // The starting zero means a field with no numeric values still gets a Total row
            // showing zero.
            string total = money ? "0.00" : "0";
            string high = null, low = null;
            RecordData highRec = new RecordData(), lowRec = new RecordData();
            decimal d;
            foreach (RecordData r in MainForm.myDatabase)
            {
                // Only the first row of the tab is read, at column f.
                string v = r.tab[t].FSData[0].DisplayFieldData[f].Trim();
                // Empty or non-numeric values are left out, so they count neither as 0 nor as a low.
                if (!decimal.TryParse(v, out d)) continue;
                // The sum is kept as text through StringMath; the parsed d is used only to decide
                // whether the value counts. For example, the values "5", "", "x" and "3" give a
                // sum of 8, a high of 5 and a low of 3.
                total = money ? StringMath.AddMoneyStrings(total, v) : StringMath.AddNumberStrings(total, v);
                // HighNumber/LowNumber return their second argument on a tie, so the first record
                // with the high or low value is kept.
                if (high == null || StringMath.HighNumber(v, high) != high)
                {
                    high = v;
                    highRec = r;
                }
                if (low == null || StringMath.LowNumber(v, low) != low)
                {
                    low = v;
                    lowRec = r;
                }
            }
            AddRow(name, "Total", total, null);
            // high and low are always set together, so with no numeric values only the Total row
            // is shown.
            if (high != null)
            {
                AddRow("", "High", high, highRec);
                AddRow("", "Low", low, lowRec);
            }
        }

        private void DateReport(int t, int f, string name)
        {
            // Null means no date has been seen yet, so the first valid date sets both first and
            // last.
            DateTime? first = null, last = null;
            RecordData firstRec = new RecordData(), lastRec = new RecordData();
            // Keyed by the DateTime that FirstDayOfMonth returns; the sorted keys make the month
            // rows come out in ascending order.
            SortedDictionary<DateTime, int> months = new SortedDictionary<DateTime, int>();
            DateTime d;
            int count = 0;
            foreach (RecordData r in MainForm.myDatabase)
            {
                // Dates are stored in the database's DateFormat; other text is left out.
                if (!DateTime.TryParseExact(r.tab[t].FSData[0].DisplayFieldData[f].Trim(), MainForm.DateFormat,
                    CultureInfo.InvariantCulture, DateTimeStyles.None, out d)) continue;
                // The strict comparisons keep the first record met among equal earliest or latest
                // dates.
                if (first == null || d < first)
                {
                    first = d;
                    firstRec = r;
                }
                if (last == null || d > last)
                {
                    last = d;
                    lastRec = r;
                }
                count++;
                DateTime m = d.FirstDayOfMonth();
                months[m] = months.ContainsKey(m) ? months[m] + 1 : 1;
            }
            // The Dates row is always added, with 0 when no value parses; the method then returns
            // before any record rows are written.
            AddRow(name, "Dates", count.ToString(), null);
            if (first == null) return;
            AddRow("", "Earliest", first.Value.ToString(MainForm.DateFormat), firstRec);
            AddRow("", "Latest", last.Value.ToString(MainForm.DateFormat), lastRec);
            foreach (KeyValuePair<DateTime, int> m in months)
            {
                // "MMMM yyyy" uses the current culture's month names, for example "January 2020".
                AddRow("", m.Key.ToString("MMMM yyyy"), m.Value.ToString(), null);
            }
        }

        /// <summary>
        /// A row that names a record sets JumpID to that record's ID and closes the report.
        /// </summary>
        public void PickRow(int index)
        {
            // Rows without a Tag (totals, counts and months) do nothing, and the report stays
            // open.
            if (index > -1 && index < ReportList.Items.Count && ReportList.Items[index].Tag != null)
            {
                JumpID = (string)ReportList.Items[index].Tag;
                Close();
            }
        }

        private void ReportList_DoubleClick(object sender, EventArgs e)
        {
            // MultiSelect is off, so at most one index is selected.
            if (ReportList.SelectedIndices.Count > 0)
            {
                PickRow(ReportList.SelectedIndices[0]);
            }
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
            this.ReportList = new ListView();
            this.CloseBtn = new Button();
            Panel bottom = new Panel();
            this.SuspendLayout();
            this.ReportList.Dock = DockStyle.Fill;
            this.ReportList.View = View.Details;
            this.ReportList.FullRowSelect = true;
            this.ReportList.GridLines = true;
            this.ReportList.MultiSelect = false;
            this.ReportList.Columns.Add("Field", 150);
            this.ReportList.Columns.Add("Item", 120);
            this.ReportList.Columns.Add("Value", 120);
            this.ReportList.Columns.Add("Record", 180);
            this.ReportList.DoubleClick += new EventHandler(this.ReportList_DoubleClick);
            bottom.Dock = DockStyle.Bottom;
            bottom.Height = 37;
            Label hint = new Label();
            hint.Text = "Double click a high, low, earliest or latest row to show that record";
            hint.Location = new Point(8, 11);
            hint.AutoSize = true;
            bottom.Controls.Add(hint);
            this.CloseBtn.Image = global::DB.Properties.Resources.cancel;
            this.CloseBtn.ImageAlign = ContentAlignment.MiddleRight;
            this.CloseBtn.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.CloseBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.CloseBtn.Location = new Point(bottom.Width - 108, 6);
            this.CloseBtn.Size = new Size(100, 25);
            this.CloseBtn.Text = "Close";
            this.CloseBtn.Click += new EventHandler(this.CloseBtn_Click);
            bottom.Controls.Add(this.CloseBtn);
            this.CancelButton = this.CloseBtn;
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(600, 450);
            this.Controls.Add(this.ReportList);
            this.Controls.Add(bottom);
            this.Name = "NumbersReport";
            this.Text = "Numbers Report";
            this.Load += new EventHandler(this.NumbersReport_Load);
            this.ResumeLayout(false);
        }
    }
}
