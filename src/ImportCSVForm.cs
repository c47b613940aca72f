/*
 * Loads a CSV file into a spreadsheet grid, lets the user map each grid column to the record title
 * or to a field of a description tab, and then turns every data row into a new record in
 * MainForm.myDatabase. The importfields array, indexed by worksheet column, is the shared state:
 * the field menu writes into it, the header painter and the grid click read the assigned names
 * from it, and the import step reads its tab and field codes. A file must be loaded before the
 * choose, import and clear buttons are enabled, and clearing resets both the mapping and the
 * sheet.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GenericParsing;
using DevExpress.Spreadsheet;
using DevExpress.XtraSpreadsheet;


namespace DB
{
    public partial class ImportCSVForm : Form
    {
        // Import Fields
         public static Bevel.BevelControl DisplayBevel = null;
        /// <summary>
        /// The bevel fields are static, so every instance of this form shares them; Resize creates
        /// a bevel when its field is still null and otherwise resizes the existing one, while
        /// ChooseBevel is only set in Load.
        /// </summary>
        public static Bevel.BevelControl ControlBevel = null;
        public static Bevel.BevelControl ChooseBevel = null;

        /// <summary>
        /// Mapping for one worksheet column: ImportField is -100 for unassigned, -1 for the record
        /// title, or else a field index within tab ImportTab; FieldName is the menu text drawn in
        /// the column header.
        /// </summary>
        public struct ImportTerm
        {
            public int ImportField;
            public int ImportTab;
            public String FieldName;
        }

        /// <summary>
        /// One entry per worksheet column 0 to 254; every handler checks the column index against
        /// 255 before indexing.
        /// </summary>
        public ImportTerm[] importfields = new ImportTerm[255];
        /// <summary>
        /// Static menu shared by all instances and rebuilt from scratch each time the choose button
        /// is pressed.
        /// </summary>
        public static ToolStripDropDownMenu ImportMenu = new ToolStripDropDownMenu();
        /// <summary>
        /// Filled from the CSV file and copied into the grid; the import step reads the grid cells,
        /// not this table.
        /// </summary>
        public DataTable dtResult;

        public ImportCSVForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds the field menu: an Un-Assigned item tagged -100, a title item tagged -1 and
        /// labelled with MainForm.rectitle, then one item per field of each description tab tagged
        /// tab*100+field, so field 3 of tab 2 gets 203.
        /// </summary>
        private void CreateImportMenu()
        {
            String temp;
            ToolStripDropDownItem tempItem;

            ImportMenu.Items.Clear();
            ImportMenu.ShowImageMargin = false;

            tempItem = (ToolStripDropDownItem)ImportMenu.Items.Add("Un-Assigned");
            tempItem.Click += new System.EventHandler(ImportFieldClick);
            tempItem.Tag = -100;

            tempItem = (ToolStripDropDownItem)ImportMenu.Items.Add(MainForm.rectitle);
            tempItem.Click += new System.EventHandler(ImportFieldClick);
            tempItem.Tag = -1;

            for (int t = 0; t < MainForm.template.TabPages.Count(); t++)
            {
                TabDefinition temptab = MainForm.template.TabPages[t];
                if (temptab.datatype == "description")
                {
                    for (int f = 0; f < temptab.FieldNames.Count(); f++)
                    {
                        temp = temptab.FieldNames[f];
                        tempItem = (ToolStripDropDownItem)ImportMenu.Items.Add(temp);
                        tempItem.Click += new System.EventHandler(ImportFieldClick);
                        tempItem.Tag = (t * 100) + f;
                    }
                }
            }

            // Any item whose Tag encodes some column's stored tab and field is disabled. For
            // example, -1 (title) is disabled once any column maps to the title.
            for (int i = 1; i < ImportMenu.Items.Count; i++) // start at 1 to skip the Un-Assigned item
            {
                Boolean Found = false;
                for (int f = 0; f < importfields.Count(); f++)
                {
                    if ((int)ImportMenu.Items[i].Tag == (importfields[f].ImportField < 0 ? importfields[f].ImportField : importfields[f].ImportTab * 100 + importfields[f].ImportField))
                    {
                        Found = true;
                    }
                }

                if (Found)
                {
                    ImportMenu.Items[i].Enabled = false;
                }
            }
        }

        /// <summary>
        /// Decodes a menu tag. A negative tag gives tab -1 with the tag itself as the field, so -1
        /// stays the title code and -100 the unassigned code, and returns "text"; otherwise 203
        /// gives tab 2, field 3 and returns that field's type from the template in lower case.
        /// </summary>
        private String ReturnFieldType(int i, out int t, out int f)
        {
            // return field type string and field type class code
            // if regular field, extract tab number and field number from tag
            // otherwise return field number as constant
            if (i < 0)
            {
                t = -1;
                f = i;
                return "text";
            }
            else
            {
                t = i / 100;
                f = i % 100;
                return MainForm.template.TabPages[t].FieldTypes[f].ToLower();
            }
        }

        private void ImportFieldClick(object sender, EventArgs e)
        {
            // This is called when the user selects one of the menu items
            ToolStripDropDownItem menuitem = (ToolStripDropDownItem)sender;
            // LeftColumnIndex is the first column of the selection, so with several columns
            // selected only the leftmost one is assigned.
            int place = ImportGrid.ActiveWorksheet.SelectedCell.LeftColumnIndex;
            if (place < 255)
            {
                selectedColumn.Text = menuitem.Text;
                importfields[place].FieldName = menuitem.Text;
                // The out parameters write the decoded tab and field straight into the array
                // element; the Refresh below redraws the headers so the new name appears.
                ReturnFieldType((int)menuitem.Tag, out importfields[place].ImportTab, out importfields[place].ImportField);
            }
            ImportGrid.Refresh();
        }

        /// <summary>
        /// Resets every mapping entry to Un-Assigned with field code -100 and tab 0, and sets the
        /// first 255 columns to 20 characters wide.
        /// </summary>
        private void SetupImportArea()
        {
            // reset the import grid
            for (int i = 0; i < importfields.Count(); i++)
            {
                ImportTerm tempimport = new ImportTerm();
                tempimport.FieldName = "Un-Assigned";
                tempimport.ImportField = -100;
                importfields[i] = tempimport;
            }

            for (int i = 0; i < 255; i++)
            {
                ImportGrid.ActiveWorksheet.Columns[i].WidthInCharacters = 20;
            }

            selectedColumn.Text = "Un-Assigned";
        }

        private void ImportCSVForm_Load(object sender, EventArgs e)
        {
            Icon = System.Drawing.Icon.ExtractAssociatedIcon(Application.ExecutablePath);
            DisplayBevel = MainForm.AddBevel(DisplayPanel, "");
            ControlBevel = MainForm.AddBevel(ControlPanel, "");
            ChooseBevel = MainForm.AddBevel(choosepanel, "");
            // Bevels are attached first, then every column is put in the Un-Assigned state before
            // any file is loaded.
            SetupImportArea();
        }

        private void SelectImportFileBtn_Click(object sender, EventArgs e)
        {
            LoadCSVFileDialog.Filter = "Comma Delimited File (*.csv)|*.csv";

            if (LoadCSVFileDialog.ShowDialog() == DialogResult.OK)
            {
                // The parser reads the chosen file into a DataTable; the using block disposes it
                // once the table is built.
                using (GenericParserAdapter gpaResult = new GenericParserAdapter(LoadCSVFileDialog.FileName))
                {
                    dtResult = gpaResult.GetDataTable();
                }

                // Imports the table with its column names as a header row at row 1, column 0,
                // leaving row 0 empty; PerformImportBtn_Click relies on data starting at row 2 and
                // at column 0.
                ImportGrid.ActiveWorksheet.Import(dtResult, true, 1, 0);
                // The buttons that need loaded data are enabled only after a file has been chosen.
                PerformImportBtn.Enabled = true;
                ClearImportBtn.Enabled = true;
                ChooseFieldBtn.Enabled = true;

            }
        }

        private void ImportCSVForm_Resize(object sender, EventArgs e)
        {
            // Keeps fixed margins: the display panel is the form size less 40 by 173, the grid
            // sits inside it with 33 and 15 pixels to spare, and the control panel is centred
            // horizontally 155 pixels above the bottom edge.
            DisplayPanel.Width = Width - 40;
            DisplayPanel.Height = Height - 173;
            ImportGrid.Width = DisplayPanel.Width - 33;
            ImportGrid.Height = DisplayPanel.Height - 15;
            ControlPanel.Left = (Width - ControlPanel.Width) / 2;
            ControlPanel.Top = Height - 155;

            if (DisplayBevel == null)
            {
                DisplayBevel = MainForm.AddBevel(DisplayPanel, "");
            }
            else
            {
                DisplayBevel.Width = DisplayPanel.Width;
                DisplayBevel.Height = DisplayPanel.Height;
                DisplayBevel.Refresh();
            }

            if (ControlBevel == null)
            {
                ControlBevel = MainForm.AddBevel(ControlPanel, "");
            }
            else
            {
                ControlBevel.Width = ControlPanel.Width;
                ControlBevel.Height = ControlPanel.Height;
                ControlBevel.Refresh();
            }
        }

        private void ImportCSVForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Saves the form's last size and position in MainForm statics.
            MainForm.ImportFormHeight = Height;
            MainForm.ImportFormWidth = Width;
            MainForm.ImportFormLeft = Left;
            MainForm.ImportFormTop = Top;
        }

        private void ImportGrid_CustomDrawColumnHeader(object sender, CustomDrawColumnHeaderEventArgs e)
        {
            // For columns 0 to 254 the header letter is replaced by the column's assigned field
            // name, drawn blue, italic, centred and cut with an ellipsis; setting Handled stops
            // the default drawing, and later columns keep default headers.
            if (e.ColumnIndex < 255)
            {
                e.Handled = true;
                Color textColor = System.Drawing.Color.Blue;
                Rectangle R = e.Bounds;
                Font myFont = new Font(e.Font, FontStyle.Italic);
                StringFormat myFormat = new StringFormat();
                myFormat.LineAlignment = StringAlignment.Center;
                myFormat.Alignment = StringAlignment.Center;
                myFormat.Trimming = StringTrimming.EllipsisCharacter;
                String s = importfields[e.ColumnIndex].FieldName;

                e.Graphics.DrawString(s, myFont, e.Cache.GetSolidBrush(textColor), R, myFormat);
                // The font and format are created anew for each header draw, so they are disposed
                // right after use.
                myFont.Dispose();
                myFormat.Dispose();
            }
        }

        private void ChooseFieldBtn_Click(object sender, EventArgs e)
        {
            // Rebuilt on every press so items already mapped to a column show as disabled.
            CreateImportMenu();
            // The point is in choosepanel coordinates, so the menu opens at the button's top-left
            // corner.
            ImportMenu.Show(choosepanel, new Point(ChooseFieldBtn.Left, ChooseFieldBtn.Top));
        }

        private void ImportGrid_Click(object sender, EventArgs e)
        {
            // Shows the clicked column's current mapping in the text box.
            int place = ImportGrid.ActiveWorksheet.SelectedCell.LeftColumnIndex;
            if (place < 255)
            {
                selectedColumn.Text = importfields[place].FieldName;
            }
        }

        private void ClearImportBtn_Click(object sender, EventArgs e)
        {
            // Answering No leaves both the sheet and the mapping untouched.
            if (MessageBox.Show("Are you sure you want to clear the import area?", "Confirmation", MessageBoxButtons.YesNo) == DialogResult.No) return;
            PerformImportBtn.Enabled = false;
            ClearImportBtn.Enabled = false;
            ChooseFieldBtn.Enabled = false;
            SetupImportArea();
            // The mapping is reset before the sheet's data range is cleared and the headers
            // redrawn.
            ImportGrid.ActiveWorksheet.Clear(ImportGrid.ActiveWorksheet.GetDataRange());
            ImportGrid.Refresh();
        }

        private void PerformImportBtn_Click(object sender, EventArgs e)
        {
            Range Used = ImportGrid.ActiveWorksheet.GetUsedRange();
            Boolean MaxWarning = false;
            int count = 0;

            int i, j;
            // Each data row becomes a record: the file starts at row 2, below the blank row 0 and
            // the header row 1, and runs to the end of the used range.
            for (i = 2; i < Used.TopRowIndex + Used.RowCount; i++)
            {
                RecordData rd = MainForm.AllocateRecord();
                // The default title counts data rows from 1, so row 2 gives "Import 1"; a column
                // mapped to the title overwrites it.
                rd.Title = "Import " + (i - 1);
                for (j = 0; j < Used.ColumnCount; j++)
                {
                    String temp = ImportGrid.ActiveWorksheet.Cells[i, j].Value.ToString();
                    int ImportField = importfields[j].ImportField;

                    // -1 sets the title and 0 or above sets a field; unassigned columns (-100) are
                    // skipped.
                    if (ImportField == -1)
                    {
                        rd.Title = temp;
                    }
                    else if (ImportField >= 0)
                    {
                        // Only the first field set of the tab is filled, and the display and
                        // hidden values receive the same text.
                        rd.tab[importfields[j].ImportTab].FSData[0].DisplayFieldData[importfields[j].ImportField] = temp;
                        rd.tab[importfields[j].ImportTab].FSData[0].HiddenFieldData[importfields[j].ImportField] = temp;
                    }
                }
                // Unless registered, a record is added only while the database holds fewer than
                // 10; later rows are still read but dropped and the warning is flagged. With 8
                // records stored and 5 rows, 2 are added.
                if (MainForm.isRegistered || MainForm.myDatabase.Count < 10)
                {
                    MainForm.myDatabase.Add(rd);
                    count++;
                }
                else
                {
                    MaxWarning = true;
                }
            }

            // The single-record message wins even when the limit was hit; RowCount includes the
            // header row, so a header with no data rows gives 1 and reaches the last message.
            if (count == 1)
            {
                MessageBox.Show("1 record imported.");
            }
            else if (MaxWarning)
            {
                MessageBox.Show("The trial version is limited to a maximum of 10 records. " + count.ToString() + " records were imported.");
            }
            else if (Used.RowCount > 1)
            {
                MessageBox.Show(count.ToString() + " records imported.");
            }
            else
            {
                MessageBox.Show("No records found to import.");
            }
        }
    }
}
