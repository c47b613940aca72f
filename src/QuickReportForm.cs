/*
 * Lists each record's title and description-tab field values in a table whose columns the user
 * picks. Load fills FieldList alongside the parallel itemTab and itemField lists, restores the
 * saved checks and calls MakeReport. MakeReport rebuilds table from the current checks, stores the
 * checked names and the HTML, and shows the result. Printing reruns MakeReport and then pages
 * through table, with printRow carrying the position from one page to the next.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;

namespace DB
{
    /// <summary>
    /// A table of all records with the checked fields (the title and the description-tab fields).
    /// The table is written as HTML to temp.html and shown in a web browser, or in a grid under
    /// Mono, which has no working browser. The checked field names are kept in qkrpt.tmp
    /// until the temp files are deleted. Print prints the table itself.
    /// </summary>
    public class QuickReportForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        public CheckedListBox FieldList;
        /// <summary>
        /// Only one of browser and tableGrid is created, chosen by runtime in InitializeComponent;
        /// MakeReport tests browser for null to pick the view.
        /// </summary>
        public WebBrowser browser;
        public DataGridView tableGrid;
        private Button ReportBtn;
        private Button PrintBtn;
        private Button CloseBtn;

        // Tab and field index of each FieldList item; the title has tab -1.
        private List<int> itemTab = new List<int>();
        private List<int> itemField = new List<int>();
        /// <summary>
        /// The last table MakeReport built; PrintPage reads it, so it must exist before printing.
        /// </summary>
        private DataTable table;
        /// <summary>
        /// Index of the next table row to print; BeginPrint resets it and PrintPage advances it
        /// across pages.
        /// </summary>
        private int printRow;

        private string TempFile(string name)
        {
            return Common.DataPath("") + "\\" + name;
        }

        public QuickReportForm()
        {
            InitializeComponent();
        }

        private void QuickReportForm_Load(object sender, EventArgs e)
        {
            this.Icon = System.Drawing.Icon.ExtractAssociatedIcon(Application.ExecutablePath);
            // Item 0 is always the record title, labelled with MainForm.rectitle when that is set;
            // its -1 entries tell BuildTable to read r.Title.
            FieldList.Items.Add(string.IsNullOrEmpty(MainForm.rectitle) ? "Title" : MainForm.rectitle);
            itemTab.Add(-1);
            itemField.Add(-1);
            for (int t = 0; t < MainForm.template.TabPages.Count; t++)
            {
                TabDefinition td = MainForm.template.TabPages[t];
                // Only description tabs supply fields, but t stays the index among all tab pages,
                // since BuildTable uses it to index both r.tab and the template.
                if (td.datatype != "description") continue;
                for (int f = 0; f < td.FieldNames.Count; f++)
                {
                    FieldList.Items.Add(td.FieldNames[f]);
                    itemTab.Add(t);
                    itemField.Add(f);
                }
            }
            // With no saved choice every field is checked.
            string[] saved = File.Exists(TempFile("qkrpt.tmp")) ? File.ReadAllLines(TempFile("qkrpt.tmp")) : null;
            for (int i = 0; i < FieldList.Items.Count; i++)
            {
                // An item is checked when its exact text is one of the saved lines, so two fields
                // with the same name share one saved check.
                FieldList.SetItemChecked(i, saved == null || Array.IndexOf(saved, FieldList.Items[i].ToString()) > -1);
            }
            MakeReport();
        }

        /// <summary>
        /// One column per checked field, one row per record.
        /// </summary>
        public DataTable BuildTable()
        {
            DataTable dt = new DataTable();
            List<int> cols = new List<int>();
            foreach (int i in FieldList.CheckedIndices)
            {
                string name = FieldList.Items[i].ToString();
                // Two tabs can hold fields of the same name, and DataTable column names must
                // differ, so "Notes" from a later tab "Work" becomes "Notes (Work)".
                if (dt.Columns.Contains(name))
                {
                    name += " (" + MainForm.template.TabPages[itemTab[i]].name + ")";
                }
                dt.Columns.Add(name);
                cols.Add(i);
            }
            foreach (RecordData r in MainForm.myDatabase)
            {
                DataRow row = dt.NewRow();
                for (int c = 0; c < cols.Count; c++)
                {
                    int i = cols[c];
                    // The value comes from the first FSData entry of the item's tab, at the item's
                    // field index; c lines up with the column added for that item.
                    row[c] = itemTab[i] < 0 ? r.Title : r.tab[itemTab[i]].FSData[0].DisplayFieldData[itemField[i]];
                }
                dt.Rows.Add(row);
            }
            return dt;
        }

        /// <summary>
        /// Builds the table, saves the field choice and the HTML, and shows the HTML.
        /// </summary>
        public void MakeReport()
        {
            table = BuildTable();
            List<string> names = new List<string>();
            foreach (object item in FieldList.CheckedItems)
            {
                names.Add(item.ToString());
            }
            // Saving the checked names here lets the next Load restore this choice.
            File.WriteAllLines(TempFile("qkrpt.tmp"), names);
            string html = Common.DataTabletoHTML(table);
            File.WriteAllText(TempFile("temp.html"), html);
            if (browser != null)
            {
                browser.Navigate(Path.GetFullPath(TempFile("temp.html")));
            }
            else
            {
                tableGrid.DataSource = table;
            }
        }

        private void ReportBtn_Click(object sender, EventArgs e)
        {
            MakeReport();
        }

        /// <summary>
        /// A document that prints the table, header row first, in equal columns across the page.
        /// </summary>
        public PrintDocument CreatePrintDocument()
        {
            PrintDocument pd = new PrintDocument();
            pd.DocumentName = this.Text;
            // Resetting on BeginPrint makes each new print of the same document start at the first
            // row.
            pd.BeginPrint += (s, e) => printRow = 0;
            pd.PrintPage += new PrintPageEventHandler(PrintPage);
            return pd;
        }

        private void PrintPage(object sender, PrintPageEventArgs e)
        {
            Rectangle m = e.MarginBounds;
            // Max keeps the width division off zero when no field is checked.
            int cols = Math.Max(1, table.Columns.Count);
            // Columns share the margin width equally: 650 wide with 5 columns gives w = 130, and
            // each cell is drawn 126 wide to leave a 4-unit gap.
            float w = m.Width / (float)cols;
            // Cells stay on one line and long text ends in an ellipsis instead of running into the
            // next column.
            StringFormat sf = new StringFormat(StringFormatFlags.NoWrap);
            sf.Trimming = StringTrimming.EllipsisCharacter;
            using (Font font = new Font("Arial", 9f))
            using (Font bold = new Font("Arial", 9f, FontStyle.Bold))
            {
                float h = font.GetHeight(e.Graphics) + 4;
                float y = m.Top;
                // The header row is drawn at the top of every page.
                for (int c = 0; c < table.Columns.Count; c++)
                {
                    e.Graphics.DrawString(table.Columns[c].ColumnName, bold, Brushes.Black, new RectangleF(m.Left + c * w, y, w - 4, h), sf);
                }
                y += h;
                e.Graphics.DrawLine(Pens.Black, m.Left, y - 2, m.Right, y - 2);
                // Rows are drawn while a whole row still fits above the bottom margin; the rest
                // wait for the next page.
                while (printRow < table.Rows.Count && y + h <= m.Bottom)
                {
                    for (int c = 0; c < table.Columns.Count; c++)
                    {
                        e.Graphics.DrawString(table.Rows[printRow][c].ToString(), font, Brushes.Black, new RectangleF(m.Left + c * w, y, w - 4, h), sf);
                    }
                    y += h;
                    printRow++;
                }
            }
            // Another page brings PrintPage back with printRow where this page stopped.
            e.HasMorePages = printRow < table.Rows.Count;
        }

        private void PrintBtn_Click(object sender, EventArgs e)
        {
            // Rebuilding first makes the printout match the current checks, which may have changed
            // since the last report.
            MakeReport();
            Common.Print(CreatePrintDocument());
        }

        private void CloseBtn_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void QuickReportForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            MainForm.QuickReportFormHeight = Height;
            MainForm.QuickReportFormWidth = Width;
            MainForm.QuickReportFormLeft = Left;
            MainForm.QuickReportFormTop = Top;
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
            this.FieldList = new CheckedListBox();
            this.ReportBtn = new Button();
            this.PrintBtn = new Button();
            this.CloseBtn = new Button();
            Panel bottom = new Panel();
            this.SuspendLayout();
            this.FieldList.Dock = DockStyle.Left;
            this.FieldList.Width = 170;
            this.FieldList.CheckOnClick = true;
            Control view;
            // Mono's WebBrowser needs a browser engine that is usually missing, so the table is
            // shown in a grid there.
            if (Type.GetType("Mono.Runtime") == null)
            {
                this.browser = new WebBrowser();
                view = this.browser;
            }
            else
            {
                this.tableGrid = new DataGridView();
                this.tableGrid.ReadOnly = true;
                this.tableGrid.AllowUserToAddRows = false;
                this.tableGrid.RowHeadersVisible = false;
                view = this.tableGrid;
            }
            view.Dock = DockStyle.Fill;
            bottom.Dock = DockStyle.Bottom;
            bottom.Height = 37;
            this.ReportBtn.Location = new Point(8, 6);
            this.ReportBtn.Size = new Size(100, 25);
            this.ReportBtn.Text = "Create Report";
            this.ReportBtn.Click += new EventHandler(this.ReportBtn_Click);
            this.PrintBtn.Image = global::DB.Properties.Resources.print;
            this.PrintBtn.ImageAlign = ContentAlignment.MiddleRight;
            this.PrintBtn.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.PrintBtn.Location = new Point(114, 6);
            this.PrintBtn.Size = new Size(100, 25);
            this.PrintBtn.Text = "Print";
            this.PrintBtn.Click += new EventHandler(this.PrintBtn_Click);
            this.CloseBtn.Image = global::DB.Properties.Resources.cancel;
            this.CloseBtn.ImageAlign = ContentAlignment.MiddleRight;
            this.CloseBtn.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.CloseBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.CloseBtn.Location = new Point(bottom.Width - 108, 6);
            this.CloseBtn.Size = new Size(100, 25);
            this.CloseBtn.Text = "Close";
            this.CloseBtn.Click += new EventHandler(this.CloseBtn_Click);
            bottom.Controls.Add(this.ReportBtn);
            bottom.Controls.Add(this.PrintBtn);
            bottom.Controls.Add(this.CloseBtn);
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(584, 611);
            this.Controls.Add(view);
            this.Controls.Add(this.FieldList);
            this.Controls.Add(bottom);
            this.Name = "QuickReportForm";
            this.Text = "Quick Report";
            this.Load += new EventHandler(this.QuickReportForm_Load);
            this.FormClosed += new FormClosedEventHandler(this.QuickReportForm_FormClosed);
            this.ResumeLayout(false);
        }
    }
}
