/*
 * Edits one list of records held in MainForm.Datalist through a grid and up to six label and text
 * box pairs, one pair per name in SpecialFunctions.DataListFields. Load creates the bevels, sets
 * up the form from the field names and fills the grid from FSData; closing the form writes every
 * grid row back to FSData. Picking a row, or a Scan match, copies that row's cells into the text
 * boxes and marks the row. Save then overwrites the marked row, or appends a new row when none is
 * marked, so MarkRow(-1) means "the next save adds". Whether Save is enabled also serves as the
 * unsaved-changes flag, and Find walks the cells using row and column state kept in static fields
 * on MainForm.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace DB
{
    public partial class DataListForm : Form
    {
        /// <summary>
        /// Both bevels are created in Load; Resize checks ControlBevel for null before sizing
        /// either one.
        /// </summary>
        public Bevel.BevelControl DisplayBevel, ControlBevel;
        /// <summary>
        /// The most recent Find dialog. NextFindBtn_Click reads its search text, case setting and
        /// match mode.
        /// </summary>
        public FindDialog find;
        public MainForm main;
        private int tab;

        /// <summary>
        /// labels and edits run in parallel: position i belongs to field i and to grid column i.
        /// After SetupForm they hold only the pairs in use.
        /// </summary>
        public List<Label> labels = new List<Label>();
        public List<TextBox> edits = new List<TextBox>();

        public DataListForm()
        {
            InitializeComponent();
        }

        private void label6_Click(object sender, EventArgs e)
        {

        }

        private void panel2_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// An enabled Save button means the text boxes hold changes that have not been written to
        /// the grid, so closing asks for confirmation first.
        /// </summary>
        private void OkBtn_Click(object sender, EventArgs e)
        {
            if (SaveItemBtn.Enabled)
                if (MessageBox.Show("Are you sure you want to close?  Changes to the " + SpecialFunctions.DataListName + " have not been saved.", "Confirmation", MessageBoxButtons.YesNo) == DialogResult.No)
                    return;
            Close();
        }

        /// <summary>
        /// The lists hold six entries, so a field list longer than six would index past their end.
        /// </summary>
        private void SetupForm()
        {
            labels.Add(Col1Label);
            labels.Add(Col2Label);
            labels.Add(Col3Label);
            labels.Add(Col4Label);
            labels.Add(Col5Label);
            labels.Add(Col6Label);

            edits.Add(field1);
            edits.Add(field2);
            edits.Add(field3);
            edits.Add(field4);
            edits.Add(field5);
            edits.Add(field6);

            // Removes the designer's Field, Type and Value columns so that the grid columns follow
            // the field names instead.
            DataGrid.Columns.Clear();

            Text = SpecialFunctions.DataListName + " List";
            AddItemBtn.Text = "Add " + SpecialFunctions.DataListName;
            RemoveItemBtn.Text = "Remove " + SpecialFunctions.DataListName;
            SaveItemBtn.Text = "Save " + SpecialFunctions.DataListName;

            for (int i = 0; i < SpecialFunctions.DataListFields.Count; i++)
            {
                labels[i].Visible = true;
                edits[i].Visible = true;
                labels[i].Text = SpecialFunctions.DataListFields[i];

                //add columns to grid
                LJ.Controls.Column xcol = new LJ.Controls.Column();
                // The usable width is split evenly using integer division. For example, a width of
                // 958 with 3 fields gives (958 - 10) / 3 = 316 pixels per column.
                xcol.Width = (DataGrid.Width - 10) / SpecialFunctions.DataListFields.Count;
                xcol.Text = SpecialFunctions.DataListFields[i];
                DataGrid.Columns.Add(xcol);
            }
            //filter labels & edits so that only visible ones are showing when tabbing
            labels = labels.Where(e => e.Visible == true).ToList();
            // From here on, edits.Count equals the field count, and every loop over edits uses the
            // same index for grid columns.
            edits = edits.Where(e => e.Visible == true).ToList();

            // Sort menu items carry a ListDisplayField in Tag, whose tag is the column index that
            // SortList receives; the record title item (tag -1) is no list column and goes.
            MainForm.CreateCustomFieldMenu(SpecialFunctions.DataListFields, SortMenuClick);
            MainForm.FieldMenu.Items.RemoveAt(0);
        }

        private void DataListForm_Load(object sender, EventArgs e)
        {
            // The bevels must exist before anything sizes them, and SetupForm must run before
            // LoadGrid so that the grid has its per-field columns.
            DisplayBevel = MainForm.AddBevel(DisplayPanel, "");
            ControlBevel = MainForm.AddBevel(ControlPanel, "");

            SetupForm();
            LoadGrid();
        }

        private void DataListForm_Resize(object sender, EventArgs e)
        {
            // Mono scales the form in InitializeComponent, before Load has made the bevels.
            if (ControlBevel == null) return;
            // The fixed offsets keep the control panel a constant distance from the bottom and let
            // the display panel take the remaining height.
            ControlPanel.Width = Width - 36;
            ControlPanel.Top = Height - 260;

            DisplayPanel.Width = Width - 36;
            DisplayPanel.Height = Height - 278;
            DataGrid.Width = DisplayPanel.Width - 23;
            DataGrid.Height = DisplayPanel.Height - 40;
            DoubleClickLabel.Top = DisplayPanel.Height - 25;
            DoubleClickLabel.Width = DisplayPanel.Width - 23;

            ControlBevel.Width = ControlPanel.Width;
            ControlBevel.Height = ControlPanel.Height;
            ControlBevel.Refresh();

            DisplayBevel.Width = DisplayPanel.Width;
            DisplayBevel.Height = DisplayPanel.Height;
            DisplayBevel.Refresh();

            // Centres the buttons. A 988-wide control panel and a 784-wide button panel give a
            // left edge of (988 - 784) / 2 = 102.
            ButtonPanel.Left = (ControlPanel.Width - ButtonPanel.Width) / 2;
        }

        /// <summary>
        /// Copies the text boxes into a new last row and returns that row's index.
        /// </summary>
        private int AppendGridRow()
        {
            DataGrid.AppendRow();
            for (int i = 0; i < edits.Count; i++)
            {
                DataGrid.SetCell(DataGrid.Rows.Count - 1, i, edits[i].Text);
            }
            return DataGrid.Rows.Count - 1;
        }

        private void AddItemBtn_Click(object sender, EventArgs e)
        {
            // Clearing the mark is what makes the next Save append a new row instead of
            // overwriting one.
            DataGrid.MarkRow(-1);
            ClearEdits();
            EnableEdits();
            AddItemBtn.Enabled = false;
            RemoveItemBtn.Enabled = false;
        }

        /// <summary>
        /// Setting Text fires TextChanged, which enables Save, so callers that want Save disabled
        /// set that afterwards.
        /// </summary>
        private void ClearEdits()
        {
            for (int i = 0; i < edits.Count; i++)
                edits[i].Text = "";
            DataGrid.MarkRow(-1);
        }

        private void EnableEdits(bool mode = true)
        {
            for (int i = 0; i < edits.Count; i++)
                edits[i].Enabled = mode;
            DataGrid.MarkRow(-1);

        }

        /// <summary>
        /// The row is read once at the start. With no mark, a new row is appended from the text
        /// boxes. With a mark, that row is overwritten and the boxes are cleared. Either way the
        /// form then returns to the idle state with nothing marked.
        /// </summary>
        private void SaveItemBtn_Click(object sender, EventArgs e)
        {
            int row = DataGrid.GetMarkRow();
            if (row < 0)
            {
                DataGrid.MarkRow(AppendGridRow());
            }
            if (row > -1)
            {
                for (int i = 0; i < edits.Count; i++)
                {
                    DataGrid.SetCell(row, i, edits[i].Text);
                }
                ClearEdits();
            }
            DataGrid.MarkRow(-1);
            SaveItemBtn.Enabled = false;
            EnableEdits(false);
            AddItemBtn.Enabled = true;
        }

        private void DataGrid_Click(object sender, EventArgs e)
        {

        }


        /// <summary>
        /// Filling the boxes fires TextChanged and enables Save, so Save is disabled afterwards.
        /// The mark is set last because EnableEdits clears it.
        /// </summary>
        private void DataGrid_ActiveCellChanged(object sender, EventArgs e)
        {
            for (int i = 0; i < edits.Count; i++)
            {
                edits[i].Text = DataGrid.GetCell(DataGrid.ActivateCell.row, i);
            }
            EnableEdits();
            SaveItemBtn.Enabled = false;
            RemoveItemBtn.Enabled = true;
            DataGrid.MarkRow(DataGrid.ActivateCell.row);
        }

        private void RemoveItemBtn_Click(object sender, EventArgs e)
        {
            RemoveItemBtn.Enabled = false;
            SaveItemBtn.Enabled = false;
            // This runs after both buttons have already been disabled, so answering No leaves
            // Remove and Save off.
            if (MessageBox.Show("Are you sure you want to remove the currently selected " + " " + SpecialFunctions.DataListName + "?", "Confirmation", MessageBoxButtons.YesNo) == DialogResult.No)
                return;
            DataGrid.RemoveRow(DataGrid.GetMarkRow());
            ClearEdits();
            EnableEdits(false);
            DataGrid.MarkRow(-1);
        }

        /// <summary>
        /// Rebuilds FSData from scratch. Each cell becomes one display value, paired with an empty
        /// hidden value at the same position.
        /// </summary>
        private void SaveGrid()
        {
            //saves grid to TabData
            MainForm.Datalist.FSData.Clear();
            for (int r = 0; r < DataGrid.Rows.Count; r++)
            {
                FieldRows temp = new FieldRows();
                temp.DisplayFieldData = new List<string>();
                temp.HiddenFieldData = new List<string>();
                for (int i = 0; i < DataGrid.Columns.Count; i++)
                {
                    string val = DataGrid.GetCell(r, i).ToString();
                    temp.DisplayFieldData.Add(val);
                    temp.HiddenFieldData.Add("");
                }
                MainForm.Datalist.FSData.Add(temp);
            }
        }
        /// <summary>
        /// Each FSData row must have at least as many display values as the grid has columns.
        /// </summary>
        private void LoadGrid()
        {
            //load grid from TabData
            LJ.Controls.Grid grid = DataGrid;
            grid.ClearAll();
            TabData tab = MainForm.Datalist;
            for (int x = 0; x < tab.FSData.Count; x++)
            {
                grid.AppendRow();
                for (int y = 0; y < grid.Columns.Count; y++)
                {
                    grid.SetCell(x, y, MainForm.Datalist.FSData[x].DisplayFieldData[y]);
                }
            }
        }

        private void SortMenuClick(Object sender, EventArgs e)
        {
            // The Tag is the ListDisplayField attached by CreateCustomFieldMenu; its tag is the
            // column index.
            ListDisplayField lb = (ListDisplayField)((ToolStripDropDownItem)sender).Tag;
            SortList(lb.tag);
        }

        /// <summary>
        /// Copies every row out as strings, orders the copies by one column and appends them back.
        /// OrderBy is stable, so rows with equal keys keep their previous order.
        /// </summary>
        private void SortList(int col)
        {
            List<RowData> rowmain = new List<RowData>();
            for (int i = 0; i < DataGrid.Rows.Count; i++)
            {
                RowData rowval = new RowData();

                for (int r = 0; r < DataGrid.Columns.Count; r++)
                {
                    rowval.col.Add(DataGrid.GetCell(i, r));
                }

                rowmain.Add(rowval);
            }
            //sort 
            rowmain = rowmain.OrderBy(x => x.col[col]).ToList();

            //clear grid
            DataGrid.Rows.Clear();

            for (int i = 0; i < rowmain.Count; i++)
            {
                DataGrid.AppendRow();

                for (int r = 0; r < rowmain[i].col.Count; r++)
                {
                    DataGrid.SetCell(DataGrid.Rows.Count - 1, r, rowmain[i].col[r]);
                }
            }
        }

        private void FindItemBtn_Click(object sender, EventArgs e)
        {
            // Next and Previous share one handler; the direction comes from the Tag of the clicked
            // button.
            find = new FindDialog();
            find.nextclick = new EventHandler(NextFindBtn_Click);
            find.previousclick = new EventHandler(NextFindBtn_Click);
            // Starting at column -1 means the first forward step lands on row 0, column 0. The
            // grid and its size are shared with MainForm through static fields.
            MainForm.NextFindCol = -1;
            MainForm.NextFindRow = 0;
            main.TempGrid = DataGrid;
            MainForm.DisplayColumns = DataGrid.Columns.Count;
            MainForm.DisplayFullRows = DataGrid.Rows.Count;
            find.Show();
        }

        private void navigatefind(int sendfunction)
        {
            // Forward, the column runs up to DisplayColumns - 1 and then wraps. Example with 3
            // columns: forward from col 2 goes to row + 1, col 0. Backward from col 0 goes to row
            // - 1, col 2.
            if (sendfunction == 1)
            {
                if (MainForm.NextFindCol >= MainForm.DisplayColumns - 1)
                {
                    MainForm.NextFindRow++;
                    MainForm.NextFindCol = 0;
                }
                else
                    MainForm.NextFindCol += 1;
            }
            else
            {
                if (MainForm.NextFindCol <= 0)
                {
                    MainForm.NextFindRow--;
                    MainForm.NextFindCol = MainForm.DisplayColumns - 1;
                }
                else
                    MainForm.NextFindCol -= 1;
            }
        }

        private bool checkfinished(int sendfunction) //send 1 to search down, 0 to search up
        {
            if (sendfunction == 1) //end
            {
                // Forward ends once the row is past the last. Backward ends below row 0.
                if (MainForm.NextFindRow >= MainForm.DisplayFullRows)
                    return true;
                return false;
            }
            else if (MainForm.NextFindRow < 0) //up
                return true;
            return false;
        }

        /// <summary>
        /// Moves one cell before testing, so a repeated click moves past the last match. When a
        /// search runs off either end, the position stays out of range, so further clicks in the
        /// same direction report not found again.
        /// </summary>
        public void NextFindBtn_Click(object sender, EventArgs e)
        {
            if (find.findtext == null || "".Equals(find.findtext))
            {
                MessageBox.Show("Enter search text.");
                return;
            }
            bool found = false;

            int sendfunction = Convert.ToInt32(((Button)sender).Tag);
            navigatefind(sendfunction);

            while (found == false && checkfinished(sendfunction) == false)
            {
                string temp = find.findtext;
                string temp2 = DataGrid.GetCell(MainForm.NextFindRow, MainForm.NextFindCol);

                if (find.casesensitive == false)
                {
                    temp = temp.ToLower();
                    temp2 = temp2.ToLower();
                }
                if (find.partialmatch)
                {
                    // A partial match tests containment. For example, "ab" is found in "cab" at
                    // index 1.
                    if (temp2.IndexOf(temp) > -1)
                    {
                        found = true;
                        break;
                    }
                }
                else
                {
                    if (temp.Equals(temp2))
                    {
                        found = true;
                        break;
                    }
                }
                navigatefind(sendfunction);
            }
            if (found == false)
            {
                MessageBox.Show(find.findtext + " not found.");
                return;
            }
            // Only raised on a match; the matching cell is left in MainForm.NextFindRow and
            // NextFindCol.
            DataEvents.RaiseDataChanged();
        }

        private void SortItemBtn_Click(object sender, EventArgs e)
        {
            // The position is given relative to ButtonPanel, so the menu opens at the Sort button.
            MainForm.FieldMenu.Show(ButtonPanel, new System.Drawing.Point(SortItemBtn.Location.X, SortItemBtn.Location.Y));
        }

        private void DataListForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            //save grid to TabData
            SaveGrid();
        }

        /// <summary>
        /// Handles all six text boxes, so any edit marks the form as having unsaved changes.
        /// </summary>
        private void field1_TextChanged(object sender, EventArgs e)
        {
            SaveItemBtn.Enabled = true;
        }

        private void CancelBtn_Click(object sender, EventArgs e)
        {
            // Clearing the boxes enables Save through TextChanged, so Save is turned off after
            // that.
            ClearEdits();
            EnableEdits(false);
            DataGrid.MarkRow(-1);
            SaveItemBtn.Enabled = false;
            AddItemBtn.Enabled = true;
        }

        /// <summary>
        /// Looks for a cell equal to the entered text, using an exact, case-sensitive comparison.
        /// The first match in row-by-row order is loaded as if that row had been picked. Empty
        /// input does nothing.
        /// </summary>
        private void ScanBtn_Click(object sender, EventArgs e)
        {
            string val = "";
            MainForm.ShowInputDialog("Scan " + SpecialFunctions.DataListName, ref val);

            if (val != "")
            {
                for (int r = 0; r < DataGrid.Rows.Count; r++)
                {
                    for (int i = 0; i < DataGrid.Columns.Count; i++)
                    {
                        if (val.Equals(DataGrid.GetCell(r, i)))
                        {
                            for (int m = 0; m < edits.Count; m++)
                            {
                                edits[m].Text = DataGrid.GetCell(r, m);
                            }
                            EnableEdits();
                            SaveItemBtn.Enabled = false;
                            RemoveItemBtn.Enabled = true;
                            DataGrid.MarkRow(r);
                            return;
                        }
                    }
                }
                MessageBox.Show("Not found.");
            }
        }

        /// <summary>
        /// One row's cell texts, in column order, used while sorting.
        /// </summary>
        public class RowData
        {
            public List<string> col;

            public RowData()
            {
                col = new List<string>();
            }
        }
    }
}
