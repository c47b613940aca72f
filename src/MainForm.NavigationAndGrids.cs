/*
 * Handles record navigation, deletion, file open and save, and the editing, searching, exporting
 * and printing of the grids on the main form's tabs. Records sit in the static myDatabase list and
 * are addressed by the 1-based DataNumber. The navigation and row-editing handlers call SaveRecord
 * first, change the data, then call DisplayRecord to redraw. Grid row edits keep three things in
 * step: the on-screen Grid, the tab's FSData rows, and the template's TabDefinition field lists,
 * which are rebuilt from the static lists of EditGridDialog. Field update rules push values into a
 * description tab through ProcessGridUpdates, and OppositeFunction undoes a row's effect before
 * that row is removed or replaced.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Security.Cryptography;
using System.Net.NetworkInformation;
using System.Resources;
using LJ.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraCharts;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.Spreadsheet;
using DevExpress.XtraPrinting;
using DevExpress.XtraTreeList;
using Microsoft.SqlServer.Server;
using System.Media;

namespace DB
{
    public partial class MainForm: System.Windows.Forms.Form
    {
        //
        //------------------------------------------------
        //
        private void DeleteButton_Click(object sender, EventArgs e)
        {
            // Asks before removing anything, and answering No leaves the database as it was.
            if (MessageBox.Show("Are you sure you want to remove the current record?", "Confirmation", MessageBoxButtons.YesNo)  == System.Windows.Forms.DialogResult.No) return;
            // DataNumber is 1-based, so the record removed is the one at list index DataNumber -
            // 1.
            RecordData r = MainForm.myDatabase[DataNumber - 1];
            // Each tab's FSData rows are cleared and its FSStream is disposed before the tab list
            // is emptied and the record leaves myDatabase.
            for (int i=0;i<r.tab.Count;i++) {
                TabData t = r.tab[i];
                t.FSData.Clear();
                t.FSStream.Dispose();
            }
            r.tab.Clear();
            myDatabase.Remove(r);
            // When the last record has been removed, DataNumber is reset to 0 and CreateNewRecord
            // is called before anything is displayed.
            if ( myDatabase.Count == 0 ) {
                DataNumber = 0;
                CreateNewRecord();
            }
            // Keeps the position in range: deleting record 3 of 3 leaves 2 records with DataNumber
            // 3, which steps back to 2. Deleting record 1 of 3 keeps DataNumber 1, which now shows
            // the former second record.
            if (DataNumber > myDatabase.Count) DataNumber--;
            DisplayRecord(DataNumber);
        }
        //
        //------------------------------------------------
        //
        private void tbPreviousRecord_Click(object sender, EventArgs e)
        {
            // The form contents are stored into the current record before DataNumber moves, so
            // edits on the shown record are kept when another record is displayed.
            this.SaveRecord(DataNumber);
            DataNumber--;
            // At the first record the step is undone and a message is shown. The display is not
            // redrawn and the default tab is not reset in that case.
            if (DataNumber < 1)
            {
                DataNumber = 1;
                MessageBox.Show("You are already viewing the first record.");
                return;
            }
            this.DisplayRecord(DataNumber);
            // After a real move, the newly shown record opens on its default tab.
            this.SetDefaultTab();
        }
        //
        //------------------------------------------------
        //
        private void tbNextRecord_Click(object sender, EventArgs e)
        {
            // The current record is saved before moving forward, for the same reason as in
            // tbPreviousRecord_Click.
            this.SaveRecord(DataNumber);
            DataNumber++;
            // Moving past the end clamps DataNumber to myDatabase.Count, the last valid 1-based
            // position, and returns without redrawing.
            if (DataNumber > myDatabase.Count)
            {
                DataNumber = myDatabase.Count;
                MessageBox.Show("You are already viewing the last record.");
                return;
            }
            this.DisplayRecord(DataNumber);
            this.SetDefaultTab();
        }
        //
        //------------------------------------------------
        //
        public static int GetColumnIndex(Grid grid, string name)
        {
            // Both the header text and the searched name are lowered, and any substring counts as
            // a match, so "date" finds a column titled "Due Date". The first matching column wins,
            // and -1 means no column matched.
            for (int i = 0; i < grid.Columns.Count; i++)
            {
                if (grid.Columns[i].Text.ToLower().Contains(name.ToLower()))
                    return i;
            }
            return -1;
        }
        //
        //------------------------------------------------
        //
        public static void SortGrid(Grid grid,string direction,string column)
        {
            // An unknown column name makes the whole sort do nothing.
            int sort_column = GetColumnIndex(grid,column);
            if (sort_column == -1) return;
            // Copies every cell, row by row, into lists of strings so that whole rows can be
            // reordered together and written back.
            GridData myData = new GridData();
            int i;
            for (i = 0; i < grid.Rows.Count; i++)
            {
                List<string> row = new List<string>();
                int j;
                for (j = 0; j < grid.Columns.Count; j++)
                {
                    row.Add(grid.GetCell(i, j));
                }
                myData.sheetData.Add(row);
            }
            // Only the exact string "Descending" sorts descending, and any other direction value
            // sorts ascending. Keys compare as text, so "10" sorts before "9". OrderBy is stable,
            // so rows with equal keys keep their grid order.
            if ("Descending".Equals(direction))
            {
                myData.sheetData = myData.sheetData.OrderByDescending(x => x[sort_column]).ToList();
            }
            else
            {
                myData.sheetData = myData.sheetData.OrderBy(x => x[sort_column]).ToList();
            }
            // Writes the sorted rows back over the same cells. The row and column counts are
            // unchanged, so every cell is overwritten.
            for (i = 0; i < grid.Rows.Count; i++)
            {
                List<string> row = myData.sheetData[i];
                int j;
                for (j = 0; j < grid.Columns.Count; j++)
                {
                    grid.SetCell(i, j, row[j]);
                }
            }
        }
        //
        //------------------------------------------------
        //
        public static void SortDatabase(ListDisplayField l)
        {
            int i;

            // Each entry pairs a record's current index in myDatabase with its sort key, so
            // records are reordered by key without the records themselves being compared.
            List<SortList> list = new List<SortList>();

            for (i = 0; i < myDatabase.Count; i++)
            {
                SortList o = new SortList();
                o.pos = i;
                // The key is the first string that ReturnBaseFieldValue returns for the display
                // field's tab and tag.
                o.value = ReturnBaseFieldValue(l.tab,l.tag,myDatabase[i])[0];
                list.Add(o);
            }
            // Keys compare as text, and records with equal keys keep their previous relative order
            // because OrderBy is stable.
            List<SortList> sortedList = list.OrderBy(o => o.value).ToList();

            // mySortedDatabase is filled while the saved indexes still point into the unchanged
            // myDatabase. Clearing myDatabase before this step would leave nothing to copy.
            mySortedDatabase.Clear();
            for (i = 0; i < sortedList.Count; i++)
            {
                mySortedDatabase.Add(myDatabase[sortedList[i].pos]);
            }

            // myDatabase is rebuilt in sorted order from the same record objects. DataNumber is
            // not touched, so the current position now refers to whichever record sorted into that
            // slot.
            myDatabase.Clear();
            for (i = 0; i < mySortedDatabase.Count; i++)
            {
                myDatabase.Add(mySortedDatabase[i]);
            }
        }
        //
        //------------------------------------------------
        //
        public void JumpToRecord(RecordData? r)
        {
            // A value of -1 marks that the record was not found in the list.
            int new_data_number = -1;
            int i;
            for (i = 0; i < myDatabase.Count; i++)
            {
                if (r.GetHashCode() == myDatabase[i].GetHashCode())							// THIS FINDS THE INDEX AS THE HASHCODE
																															// SHOULD ALWAYS BE DIFFERENT FOR EACH RECORD
																															// INSTANCE USED
				{
					new_data_number = i;
					break;
				}
            }

		    // If the record is not in the list, nothing happens: the current record is neither
		    // saved nor replaced. On a match, the 0-based index becomes the 1-based DataNumber, so
		    // index 4 is shown as record 5.
		    if(new_data_number > -1) {
		        SaveRecord(DataNumber);
		        DataNumber = new_data_number + 1;
		        DisplayRecord(DataNumber);
		        SetDefaultTab();
		    }
        }
        //
        //------------------------------------------------
        //
        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Choosing Yes runs the same path as the save button, which asks for a file name if
            // none has been set yet.
            if ( MessageBox.Show ( "Do you want to save the existing file before continuing?",
                                    "Confirmation", MessageBoxButtons.YesNo) ==
                                    System.Windows.Forms.DialogResult.Yes )
            {
                SaveDatabaseBtn_Click ( sender, e );
            }
            // The dialog offers only .trt files, and its file name is cleared so an earlier choice
            // does not prefill it.
            this.openDatabaseDialog.Filter = "Tracker Ten File (*.trt)|*.trt";
            this.openDatabaseDialog.FilterIndex = 0;
            this.openDatabaseDialog.Title = "Open Database";
            this.openDatabaseDialog.FileName = "";

            if (this.openDatabaseDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // The file name is taken only once the file has loaded, so a file that was not
                // opened is not overwritten by the next save.
                if ( dataFile.LoadDatabase ( this.openDatabaseDialog.FileName ) )
                {
                    filename = this.openDatabaseDialog.FileName;
                    MessageBox.Show("File Opened!");
                }
            }
        }
        //
        //------------------------------------------------
        //
        private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Save-as always asks for a file, even when filename is already set.
            this.saveDatabaseDialog.Filter = "Tracker Ten File (*.trt)|*.trt";
            this.saveDatabaseDialog.FilterIndex = 0;
            this.saveDatabaseDialog.Title = "Save Database as";

            // On OK the chosen name becomes filename before writing, so later saves from the
            // button or the menu go to this file without asking. Cancelling writes nothing.
            if ( this.saveDatabaseDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                filename = this.saveDatabaseDialog.FileName;
                dataFile.SaveDatabase(this.saveDatabaseDialog.FileName);
                // The confirmation message is skipped when SpecialFunctions.IsSingle() returns
                // true.
                if ( !SpecialFunctions.IsSingle() ) {
                    MessageBox.Show("File has been saved to " + filename);
                }
            }
        }
        //
        //----------------------------------------
        //
        private void SaveDatabaseBtn_Click ( object sender, EventArgs e )
        {
            // The form's edits are stored into the current record before the database is written,
            // so the file includes them.
            this.SaveRecord(DataNumber);
            // An empty filename means no file has been chosen yet, so the save-as path runs
            // instead. That path sets filename only when the user confirms.
            if ( "".Equals(filename) )
            {
                saveAsToolStripMenuItem_Click(sender,e);
                return;
            }
            dataFile.SaveDatabase(filename);
            if ( !SpecialFunctions.IsSingle() ) {
                MessageBox.Show("File has been saved to " + filename);
            }
        }
        //
        //----------------------------------------
        //
        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Follows the same steps as SaveDatabaseBtn_Click, for the menu entry.
            this.SaveRecord(DataNumber);
            if ( "".Equals(filename) )
            {
                this.saveAsToolStripMenuItem_Click(sender,e);
                return;
            }
            dataFile.SaveDatabase(filename);
            if ( !SpecialFunctions.IsSingle() ) {
                MessageBox.Show("File has been saved to " + filename);
            }
        }
        //
        //------------------------------------------------
        //
        private void MainForm_Deactivate(object sender, EventArgs e)
        {
			// Deactivate fires whenever the form loses activation, for example when a dialog or
			// another application takes focus. The shown record is stored into myDatabase each
			// time this happens.
			this.SaveRecord(DataNumber);
        }
        //
        //------------------------------------------------
        //
        public void ProcessGridUpdates (string field,string function,
                                        string param,RecordData rec, List<string> coldata)
        {
            // Returns at once when the target field or the function is empty, so columns without
            // an update rule change nothing.
            if ("".Equals(field)) return;
            if ("".Equals(function)) return;
            int i;
            // Only tabs whose datatype is "description" can be targets. field must equal the tab
            // name, " - " and the field name, as in "Summary - Total". The loops do not stop at a
            // match, so every field that builds the same string is updated.
            for (i = 0; i < template.TabPages.Count; i++)
            {
                if ("description".Equals(template.TabPages[i].datatype))
                {
                    int j;
                    for (j = 0; j < template.TabPages[i].FieldNames.Count; j++)
                    {
                        if (template.TabPages[i].name +  " - " + template.TabPages[i].FieldNames[j] == field)
                        {
                            // The target is always the first FSData row of the matching tab.
                            // rec.tab is indexed by the same position as template.TabPages.
                            string h = rec.tab[i].FSData[0].DisplayFieldData[j];
                            string result = h;
                            // Sum Column, Average Column and Count work from coldata and ignore
                            // the cell value, while Add, Subtract and Copy use param. For example,
                            // when the target holds "10", Add with param "5" passes "10" and "5"
                            // to StringMath.AddNumberStrings. An unrecognised function leaves
                            // result equal to h.
                            if (function == "Sum Column")
                            { result = StringMath.AddList(coldata); }
                            else if (function == "Average Column")
                            { result = StringMath.AverageList(coldata); }
                            else if (function == "Count")
                            { result = coldata.Count.ToString(); }
                            else if (function == "Add")
                            { result = StringMath.AddNumberStrings(h,param); }
                            else if (function == "Copy")
                            { result = param; }
                            else if (function == "Subtract")
                            { result = StringMath.SubtractNumberStrings(h,param); }
                            else if (function == "Empty")
                            { result = ""; }

                            // The display and hidden values receive the same result, so the two
                            // stay in step.
                            rec.tab[i].FSData[0].DisplayFieldData[j] = result;
                            rec.tab[i].FSData[0].HiddenFieldData[j] = result;
                        }
                    }
                }
            }
        }
        //
        //------------------------------------------------
        //
        private void GridAddRowBtn_Click(object sender, EventArgs e)
        {
            // Stores pending form edits first, because the handler reads and then rewrites the
            // current record's data.
            SaveRecord(DataNumber);
            TabDefinition tabDef = template.TabPages[RecordBook.SelectedIndex];
            RecordData rec = myDatabase[DataNumber-1];
            TabData tabData = rec.tab[RecordBook.SelectedIndex];

            // Each tab's grid is found by the name "grid" followed by the selected tab index.
            Grid grid = (Grid) GetControlByName(RecordBook,"grid" + RecordBook.SelectedIndex);
            // Without registration, a sixth row is refused: the check fires once the grid already
            // holds 5 rows.
            if ( !isRegistered && grid.Rows.Count > 4 ) {
                MessageBox.Show("The trial edition is limited to a maximum of 5 lines.");
                return;
            }
            // EditGridDialog exchanges data through static lists, so fresh lists are created
            // before each use. Otherwise, values from an earlier edit would still be in them.
            EditGridDialog f = new EditGridDialog();
            EditGridDialog.FieldNames = new List<string>();
            EditGridDialog.FieldTypes = new List<string>();
            EditGridDialog.FieldValues = new List<string>();
            EditGridDialog.FieldChoices = new List<string>();
            EditGridDialog.FSHiddenData = new List<string>();
            EditGridDialog.FieldUpdate = new List<string>();
            EditGridDialog.FieldUpdateFunction = new List<string>();
            EditGridDefaultDialog.SelectedIndex = RecordBook.SelectedIndex;
            int i;

            // The dialog receives the tab's field definitions, with empty values and empty hidden
            // data for the new row.
            for (i = 0; i < tabDef.FieldNames.Count; i++)
            {
                EditGridDialog.FieldNames.Add(tabDef.FieldNames[i]);
                EditGridDialog.FieldTypes.Add(tabDef.FieldTypes[i]);
                EditGridDialog.FieldChoices.Add(tabDef.FieldChoices[i]);
                EditGridDialog.FieldValues.Add("");
                EditGridDialog.FSHiddenData.Add("");
                EditGridDialog.FieldUpdate.Add(tabDef.FieldUpdate[i]);
                EditGridDialog.FieldUpdateFunction.Add(tabDef.FieldUpdateFunction[i]);
            }

            CenterForm(f);
            f.Text = "Add " + tabDef.name;
            f.ShowDialog();

            // EditGridDialog.save is read after the modal dialog closes and decides whether
            // anything changes.
            if (EditGridDialog.save)
            {
                grid.AppendRow();
                FieldRows fieldRow = new FieldRows();
                fieldRow.DisplayFieldData = new List<string>();
                fieldRow.HiddenFieldData = new List<string>();

                // The tab definition's lists are cleared and rebuilt from the dialog's lists, so
                // any field name, type, choice or update rule changed in the dialog is stored in
                // the template.
                tabDef.FieldNames.Clear();
                tabDef.FieldTypes.Clear();
                tabDef.FieldChoices.Clear();
                tabDef.FieldUpdate.Clear();
                tabDef.FieldUpdateFunction.Clear();

                for (i = 0; i < EditGridDialog.FieldValues.Count; i++)
                {
                    // The cell is set before ProcessGridUpdates runs, so GetColumnData(i) already
                    // includes the new value when a rule such as Sum Column is computed.
                    grid.SetCell(grid.Rows.Count-1,i,EditGridDialog.FieldValues[i]);
                    string s = EditGridDialog.FieldValues[i];
                    fieldRow.DisplayFieldData.Add(s);
                    fieldRow.HiddenFieldData.Add(EditGridDialog.FSHiddenData[i]);
                    tabDef.FieldNames.Add(EditGridDialog.FieldNames[i]);
                    tabDef.FieldTypes.Add(EditGridDialog.FieldTypes[i]);
                    tabDef.FieldChoices.Add(EditGridDialog.FieldChoices[i]);
                    string field = EditGridDialog.FieldUpdate[i];
                    string function = EditGridDialog.FieldUpdateFunction[i];
                    tabDef.FieldUpdate.Add(field);
                    tabDef.FieldUpdateFunction.Add(function);
                    // The new cell value is passed as param, so an Add rule adds this row's value
                    // to its target field.
                    ProcessGridUpdates(field,function,s,rec,grid.GetColumnData(i));
                    // Column headers follow the fields as they were named in the dialog.
                    grid.Columns[i].Text = EditGridDialog.FieldNames[i];
                }
                // The new display and hidden values are appended as one FieldRows entry, at the
                // same index as the grid row appended above.
                tabData.FSData.Add(fieldRow);
                rec.tab[RecordBook.SelectedIndex] = tabData;
                // The new last row becomes the tab's selected row before the record is redrawn.
                SetTabTag(grid.Rows.Count-1);
                DisplayRecord(DataNumber);
                StockWarning();
            }
        }
		//
		//-------------------------------------------------
		//
		string OppositeFunction(string s)  			// OPPOSITE FUNCTION HANDLES FIELD UPDATE REVERSALS
		{
			// Maps each rule to the one that undoes it: Add and Subtract swap, and Copy becomes
			// Empty. Any other function, such as Sum Column or Count, is returned unchanged.
			if ("Add".Equals(s)) return("Subtract");
			if ("Subtract".Equals(s)) return("Add");
			if ("Copy".Equals(s)) return("Empty");
			return(s);	
		}
        //
        //------------------------------------------------
        //
        private void GridRemoveRowBtn_Click(object sender, EventArgs e)
        {
            // Stores pending form edits before a row is removed.
            SaveRecord(DataNumber);
            TabDefinition tabDef = template.TabPages[RecordBook.SelectedIndex];
            RecordData rec = myDatabase[DataNumber-1];
            TabData tabData = rec.tab[RecordBook.SelectedIndex];

            Grid grid = (Grid) GetControlByName(RecordBook,"grid" + RecordBook.SelectedIndex);
            // The selected row comes from the tab's tag, set by grid_ActiveCellChanged, row adding
            // or row moving. A negative tag means no row is selected.
            int selectedRow = GetTabTag();
            if (selectedRow < 0) return;
            if (grid.Rows.Count < 1) return;
            if (MessageBox.Show("Are you sure you want to remove the selected row?", "Confirmation", MessageBoxButtons.YesNo)  == System.Windows.Forms.DialogResult.No) return;

            // First undoes this row's effect on every column rule while the row is still in the
            // grid. An Add rule with cell value 5 sends Subtract with 5 to its target, and a Copy
            // rule empties its target.
            if (selectedRow < grid.Rows.Count && grid.Rows.Count > 0)
            {
                for (int j = 0; j < grid.Columns.Count; j++)
                {
                    ProcessGridUpdates(tabDef.FieldUpdate[j],OppositeFunction(tabDef.FieldUpdateFunction[j]),grid.GetCell(selectedRow,j),rec,grid.GetColumnData(j));
                }
                grid.RemoveRow(selectedRow);
                // Column functions are re-run after the removal so totals reflect the remaining
                // rows. They ignore the cell value, so none is passed.
                for (int j = 0; j < grid.Columns.Count; j++)
                { string s = OppositeFunction(tabDef.FieldUpdateFunction[j]);
					// Only functions that OppositeFunction returns unchanged pass this test, so
					// Add, Subtract and Copy targets are not changed a second time.
					if ( s  == tabDef.FieldUpdateFunction[j] ) // UPDATE NET BALANCE FOR THE NON RESULTS LINES	
						ProcessGridUpdates(tabDef.FieldUpdate[j],s,"",rec,grid.GetColumnData(j));
                }
                // With one row left the list is cleared; otherwise the entry at the grid's index
                // is removed. Either way, FSData indexes stay aligned with grid rows.
                if (tabData.FSData.Count == 1) {
                    tabData.FSData.Clear();
                } else {
                    tabData.FSData.RemoveAt(selectedRow);
                }
            }
            // Redraws the current record from its data after the removal.
            DisplayRecord(DataNumber);
        }
        //
        //------------------------------------------------
        //
        private void SetTabTag(int value, int index = -1)
        {
            // The tag is stored on the current record's TabData, so each record and tab keeps its
            // own selected row. An index of -1 selects the active tab.
            RecordData rec = myDatabase[DataNumber-1];
            if (index == -1) index =  RecordBook.SelectedIndex;
            TabData tabData = rec.tab[index];
            tabData.tag = value;
            // Writing the TabData back into the list makes the change hold when TabData is a value
            // type.
            rec.tab[index] = tabData;
        }
        //
        //------------------------------------------------
        //
        private int GetTabTag()
        {
            // Returns the row last stored by SetTabTag for the current record and the selected
            // tab.
            RecordData rec = myDatabase[DataNumber-1];
            TabData tabData = rec.tab[RecordBook.SelectedIndex];
            return tabData.tag;
        }
        //
        //------------------------------------------------
        //
        private void grid_ActiveCellChanged(object sender, EventArgs e)
        {
            // Stores the newly active row as the tab's selection and highlights it, so the remove,
            // edit and move buttons act on that row.
            Grid grid = (Grid) sender;
            TabDefinition tabDef = template.TabPages[RecordBook.SelectedIndex];
            this.SetTabTag(grid.ActivateCell.row);
            grid.MarkRow(grid.ActivateCell.row);
        }

        //
        //------------------------------------------------
        //
        private void ExportMenuClick(object sender, EventArgs e)
        {
            // The clicked menu item's text selects the export format below.
            ToolStripDropDownItem menuItem = (ToolStripDropDownItem) sender;
            // Fills temptable from tempgrid's worksheet using DisplayColumns and DisplayFullRows.
            // ExportGridBtn_Click sets both from the grid before it shows this menu.
            SheetToTable(this.tempgrid.ActiveWorksheet, MainForm.temptable, MainForm.DisplayColumns,MainForm.DisplayFullRows);

            // A temporary DevExpress grid is built around temptable so that its export methods can
            // write the file.
            DevExpress.XtraGrid.GridControl gridControl = new DevExpress.XtraGrid.GridControl();

            DevExpress.XtraGrid.Views.Grid.GridView gridView = new DevExpress.XtraGrid.Views.Grid.GridView();

            gridControl.ViewCollection.Add(gridView);
            gridControl.MainView = gridView;

            gridView.GridControl = gridControl;

            gridView.OptionsView.ShowAutoFilterRow = true;

            // Create the columns
            int i;
            // Adds one column per TempGrid column, captioned with the grid's header text and named
            // C0, C1 and so on. temptable's column captions are set to the same text.
            for (i = 0; i < this.TempGrid.Columns.Count;i++) {
                DevExpress.XtraGrid.Columns.GridColumn dd = gridView.Columns.Add();
                dd.Caption=TempGrid.Columns[i].Text;
                dd.FieldName="C" + i;
                dd.Visible=true;
                MainForm.temptable.Columns[i].Caption=TempGrid.Columns[i].Text;
            }
            gridControl.DataSource = MainForm.temptable;
            gridView.PopulateColumns();
            // The grid is placed on the form, one pixel wide and behind the other controls, so it
            // is hosted but not seen.
            this.Controls.Add(gridControl);
            gridControl.Width = 1;
            gridControl.SendToBack();
            // Only the branch whose text matches runs, and a cancelled file dialog writes nothing.
            if ("Export to CSV".Equals(menuItem.Text))
            {
                this.exportFileDialog.Filter = "Comma Delimited File (*.csv)|*.csv";
                this.exportFileDialog.FilterIndex = 0;
                this.exportFileDialog.Title = "Export Data to Comma Delimited File";

                if (this.exportFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                    gridControl.ExportToCsv(this.exportFileDialog.FileName);
                    MessageBox.Show("Data has been exported to " + this.exportFileDialog.FileName);
                }
            }
            if ("Export to Excel".Equals(menuItem.Text))
            {
                this.exportFileDialog.Filter = "Excel File (*.xls)|*.xls";
                this.exportFileDialog.FilterIndex = 0;
                this.exportFileDialog.Title = "Export Data to Excel File";

                if (this.exportFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                    gridControl.ExportToXls(this.exportFileDialog.FileName);
                    MessageBox.Show("Data has been exported to " + this.exportFileDialog.FileName);
                }
            }
            if ("Export to HTML".Equals(menuItem.Text))
            {
                this.exportFileDialog.Filter = "HTML File (*.html)|*.html";
                this.exportFileDialog.FilterIndex = 0;
                this.exportFileDialog.Title = "Export Data to HTML File";

                if (this.exportFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                    gridControl.ExportToHtml(this.exportFileDialog.FileName);
                    MessageBox.Show("Data has been exported to " + this.exportFileDialog.FileName);
                }
            }
            if ("Export to PDF".Equals(menuItem.Text))
            {
                this.exportFileDialog.Filter = "PDF File (*.pdf)|*.pdf";
                this.exportFileDialog.FilterIndex = 0;
                this.exportFileDialog.Title = "Export Data to PDF File";

                if (this.exportFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                    gridControl.ExportToPdf(this.exportFileDialog.FileName);
                    MessageBox.Show("Data has been exported to " + this.exportFileDialog.FileName);
                }
            }
            // The temporary control and view are both disposed once the export has finished.
            gridControl.Dispose();
            gridView.Dispose();
        }
        //
        //------------------------------------------------
        //
        private void FindGridBtn_Click(object sender, EventArgs e)
        {
            // The next and previous buttons of the find dialog both call NextFindBtn_Click, and
            // the Tag of the clicked button tells them apart.
            find = new FindDialog();
            find.nextclick = NextFindBtn_Click;
            find.previousclick = NextFindBtn_Click;
            // The search cursor starts just before the first cell, at column -1 on row 0, so the
            // first forward step lands on row 0, column 0.
            NextFindCol = -1;
            NextFindRow = 0;
            // FoundCell is cleared so no earlier hit stays highlighted.
            Grid.FoundCell.row = -1;
            Grid.FoundCell.col = -1;
            TabDefinition tabDef = template.TabPages[RecordBook.SelectedIndex];
            TabData tabData = myDatabase[DataNumber-1].tab[RecordBook.SelectedIndex];
            // The search runs over the first field of the tab definition, cast to Grid. Its size
            // is captured in DisplayColumns and DisplayFullRows for the stepping code.
            TempGrid = ((Grid) tabDef.Fields[0]);
            DisplayColumns = TempGrid.Columns.Count;
            DisplayFullRows = TempGrid.Rows.Count;
            // Show is used rather than ShowDialog, so the find dialog stays open while the form
            // remains usable.
            find.Show();
        }

        /// <summary>
        /// Moves the search cursor one cell in reading order and wraps between rows. With 3
        /// columns, forward goes from row 0, column 2 to row 1, column 0, and backward goes the
        /// other way. A value of 1 means forward; anything else means backward.
        /// </summary>
        private void navigatefind(int sendfunction)
        {
            if ( sendfunction == 1 ) {
                if (MainForm.NextFindCol >= DisplayColumns - 1)  { MainForm.NextFindRow++; MainForm.NextFindCol = 0 ; } else { MainForm.NextFindCol++; }
            } else {
                if (MainForm.NextFindCol <= 0)  { MainForm.NextFindRow--; MainForm.NextFindCol = DisplayColumns - 1; } else { MainForm.NextFindCol--; }
            }
        }

        /// <summary>
        /// Reports whether the cursor has left the grid in the current direction, which ends the
        /// search loop.
        /// </summary>
        private bool checkfinished(int sendfunction)
        {
            if ( sendfunction == 1 ) {
                // Forward stops once past the last row. Backward stops before row 0.
                if (MainForm.NextFindRow >= DisplayFullRows)  return(true);
            } else {
                if (MainForm.NextFindRow < 0) return(true);
            }
            return(false);
        }

        public void NextFindBtn_Click(object sender, EventArgs e)
        {

            // Search text is required: null or empty shows a message and leaves the cursor where
            // it was.
            if ( MainForm.find.findtext == null || "".Equals(MainForm.find.findtext)) { MessageBox.Show("Enter search text."); return; }

            bool found = false;
            // Reads the direction from the clicked button's Tag.
            int sendfunction = Convert.ToInt32(((Button)sender).Tag);
            // The cursor steps once before comparing, so each click resumes after the last hit
            // instead of finding it again. A backward search straight after opening starts at
            // column -1 on row 0, steps to row -1 and stops at once.
            navigatefind(sendfunction);
            while (found == false && checkfinished(sendfunction) == false)
            {
                string findtext = find.findtext;
                string celltext = TempGrid.GetCell(MainForm.NextFindRow,MainForm.NextFindCol);

                // A case-insensitive search lowers both the search text and the cell text before
                // comparing.
                if ( !find.casesensitive ) {
                    findtext = findtext.ToLower();
                    celltext = celltext.ToLower();
                }

                // A partial match looks for the text anywhere in the cell; otherwise the whole
                // cell must equal it.
                if ( find.partialmatch ) {
                    if  ( celltext.IndexOf(findtext) > -1 ) { found = true;  break; }
                } else {
                    if ( findtext.Equals ( celltext ) ) { found = true; break; }
                }

                navigatefind(sendfunction);
            }

            // On a miss the cursor stays past the end, so another click in the same direction
            // reports not found straight away.
            if (found == false ) {
                MessageBox.Show(MainForm.find.findtext + " not found.");
                return;
            }
            // On a hit the cursor is left on the found cell and DataEvents.RaiseDataChanged is
            // raised.
            DataEvents.RaiseDataChanged();
        }

        private void RefreshData() {
            
            // Copies the cursor into Grid's static FoundCell, then invalidates and repaints
            // TempGrid and the form.
            Grid.FoundCell.row = NextFindRow;
            Grid.FoundCell.col = NextFindCol;

            TempGrid.Invalidate();
            TempGrid.Update();
            this.Invalidate();
            this.Refresh();
        }
        //
        //------------------------------------------------
        //
        private void GridToSheet(Grid g)
        {
          // Copies a grid into tempgrid's active worksheet, which the export and print handlers
          // then work from.
          Worksheet sheet = this.tempgrid.ActiveWorksheet;
          this.tempgrid.BeginUpdate();
          // Old contents are cleared first, so rows from a larger earlier grid do not remain below
          // the new data.
          sheet.ClearContents(sheet.GetUsedRange());
          this.tempgrid.WorksheetDisplayArea.SetSize(0,1000,1);

            int j = 0;
            for (int i = 0; i < g.Rows.Count; i++)
            {
                List<string> row = new List<string>();
                for (int k = 0; k < g.Columns.Count; k++)
                {
                    row.Add(g.GetCell(i,k));
                }
                // Each grid row becomes one worksheet row starting at column 0. false imports the
                // array across the row rather than down a column.
                sheet.Import(row.ToArray(), j, 0,false);
                j++;
            }
        }
        //
        //------------------------------------------------
        //
        private void ExportGridBtn_Click(object sender, EventArgs e)
        {
            // The export menu is built, the grid is copied to the sheet and the size counters are
            // set before the menu appears, because ExportMenuClick reads all three.
            CreateExportMenu(this.ExportMenuClick);						
            TabDefinition tabDef = template.TabPages[RecordBook.SelectedIndex];
            TabData tabData = myDatabase[DataNumber-1].tab[RecordBook.SelectedIndex];

			string gridName = "grid" + RecordBook.SelectedIndex;
            Grid grid = (Grid) this.GetControlByName(RecordBook,gridName);						// GET THE GRID 
            // TempGrid supplies the column headers that ExportMenuClick uses.
            TempGrid = grid;
            GridToSheet(grid);
            DisplayColumns = grid.Columns.Count;
            DisplayFullRows = grid.Rows.Count;
            ExportMenu.Show(Cursor.Position.X,Cursor.Position.Y);					
        }
        //
        //------------------------------------------------
        //
        private void PrintGridBtn_Click(object sender, EventArgs e)
        {
            TabDefinition tabDef = template.TabPages[RecordBook.SelectedIndex];
            TabData tabData = myDatabase[DataNumber-1].tab[RecordBook.SelectedIndex];
            Grid grid = (Grid) this.GetControlByName(RecordBook,"grid" + RecordBook.SelectedIndex);
            // The selected tab's grid is copied into tempgrid, and tempgrid is what the preview
            // shows; if printing is unavailable, a message is shown instead.
            this.GridToSheet(grid);
            if (!this.tempgrid.IsPrintingAvailable) {
                MessageBox.Show("The 'DevExpress.XtraPrinting' library is not found", "Error");
                return;
            }
            this.tempgrid.ShowPrintPreview();
        }
        //
        //------------------------------------------------
        //
        private void EditGridBtn_Click(object sender, EventArgs e)
        {
			int i;
            // Stores pending form edits before reading the row to edit.
            this.SaveRecord(DataNumber);
            TabDefinition tabDef = template.TabPages[RecordBook.SelectedIndex];
            RecordData rec = myDatabase[DataNumber-1];
            TabData tabData = rec.tab[RecordBook.SelectedIndex];

            Grid grid = (Grid) GetControlByName(RecordBook,"grid" + RecordBook.SelectedIndex);
            // Nothing happens when the grid is empty or the stored selection is out of range.
            if (grid.Rows.Count == 0) return;
            int selectedRow = GetTabTag();
            if (selectedRow < 0 || selectedRow >= grid.Rows.Count) return;
            // The static dialog lists are replaced with fresh ones, as when adding a row.
            EditGridDialog f = new EditGridDialog();
            EditGridDialog.FieldNames = new List<string>();
            EditGridDialog.FieldTypes = new List<string>();
            EditGridDialog.FieldValues = new List<string>();
            EditGridDialog.FieldChoices = new List<string>();
            EditGridDialog.FSHiddenData = new List<string>();
            EditGridDialog.FieldUpdate = new List<string>();
            EditGridDialog.FieldUpdateFunction = new List<string>();
            EditGridDefaultDialog.SelectedIndex = RecordBook.SelectedIndex;


            // Unlike adding, the dialog starts with the selected row's cell values and that row's
            // hidden data from FSData.
            for (i = 0; i < tabDef.FieldNames.Count; i++)
            {
                EditGridDialog.FieldNames.Add(tabDef.FieldNames[i]);
                EditGridDialog.FieldTypes.Add(tabDef.FieldTypes[i]);
                EditGridDialog.FieldChoices.Add(tabDef.FieldChoices[i]);
                EditGridDialog.FieldValues.Add(grid.GetCell(selectedRow,i));
                EditGridDialog.FSHiddenData.Add(tabData.FSData[selectedRow].HiddenFieldData[i]);
                EditGridDialog.FieldUpdate.Add(tabDef.FieldUpdate[i]);
                EditGridDialog.FieldUpdateFunction.Add(tabDef.FieldUpdateFunction[i]);
            }

            CenterForm(f);
            f.Text = "Edit " + tabDef.name;
            f.ShowDialog();

            if (EditGridDialog.save)
            {
                // Before the row changes, its old values are undone through OppositeFunction. An
                // Add column going from 5 to 8 first subtracts 5 and later adds 8, a net change of
                // 3. Column functions run here on the old data.
                if (selectedRow < grid.Rows.Count && grid.Rows.Count > 0)
                {
                    for (int j2 = 0; j2 < grid.Columns.Count; j2++)
                    {
                        ProcessGridUpdates(tabDef.FieldUpdate[j2],OppositeFunction(tabDef.FieldUpdateFunction[j2]),grid.GetCell(selectedRow,j2),rec,grid.GetColumnData(j2));
                    }
                }
                // The row's data and the tab definition are emptied and refilled from the dialog,
                // as when adding a row.
                tabData.FSData[selectedRow].DisplayFieldData.Clear();
                tabData.FSData[selectedRow].HiddenFieldData.Clear();
                tabDef.FieldNames.Clear();
                tabDef.FieldTypes.Clear();
                tabDef.FieldChoices.Clear();
                tabDef.FieldUpdate.Clear();
                tabDef.FieldUpdateFunction.Clear();
              
                for (i = 0; i < EditGridDialog.FieldValues.Count; i++)
                {
                    // Each cell is written before its rule is applied, so column functions see the
                    // edited value.
                    grid.SetCell(selectedRow,i,EditGridDialog.FieldValues[i]);
                    tabData.FSData[selectedRow].DisplayFieldData.Add(EditGridDialog.FieldValues[i]);
                    tabData.FSData[selectedRow].HiddenFieldData.Add(EditGridDialog.FSHiddenData[i]);
                    tabDef.FieldNames.Add(EditGridDialog.FieldNames[i]);
                    tabDef.FieldTypes.Add(EditGridDialog.FieldTypes[i]);
                    tabDef.FieldChoices.Add(EditGridDialog.FieldChoices[i]);
                    tabDef.FieldUpdate.Add(EditGridDialog.FieldUpdate[i]);
                    tabDef.FieldUpdateFunction.Add(EditGridDialog.FieldUpdateFunction[i]);
                    grid.Columns[i].Text = EditGridDialog.FieldNames[i];
                    ProcessGridUpdates(EditGridDialog.FieldUpdate[i],EditGridDialog.FieldUpdateFunction[i],EditGridDialog.FieldValues[i],rec,grid.GetColumnData(i));
                }
            }
            // Redraws even when the dialog was cancelled.
            DisplayRecord(DataNumber);
        }
        //
        //------------------------------------------------
        //
        private void MoveRowBtn_Click(object sender, EventArgs e)
        {
            // Stores pending form edits before rows are swapped.
            this.SaveRecord(DataNumber);
            TabDefinition tabDef = template.TabPages[RecordBook.SelectedIndex];
            TabData tabData = myDatabase[DataNumber-1].tab[RecordBook.SelectedIndex];
            Grid grid = (Grid) this.GetControlByName(RecordBook,"grid" + RecordBook.SelectedIndex);
            if (grid.Rows.Count == 0) return;
            Button b = (Button) sender;
            List<string> list = new List<string>();
            List<string> hlist = new List<string>();
            int selectedRow = this.GetTabTag();
            if (selectedRow < 0) return;
            if (grid.Rows.Count < 1) return;
            if (selectedRow > grid.Rows.Count-1) return;
            int i;
            // Copies the selected row's display and hidden values, because that row is overwritten
            // before the swap completes.
            for (i = 0; i < tabData.FSData[selectedRow].DisplayFieldData.Count; i++)
            {
                list.Add(tabData.FSData[selectedRow].DisplayFieldData[i]);
                hlist.Add(tabData.FSData[selectedRow].HiddenFieldData[i]);
            }
            int newRow;
            // The button's text picks the direction. At the top or bottom the row stays where it
            // is, and the swap below then changes nothing.
            if ("Move Up".Equals(b.Text))
            {
                if (selectedRow > 0) newRow = selectedRow - 1; else newRow = selectedRow;
            }
            else
            {
                if (selectedRow < grid.Rows.Count - 1) newRow = selectedRow + 1; else newRow = selectedRow;
            }
            // The selection follows the moved row, so repeated clicks keep moving the same row.
            this.SetTabTag(newRow);
            grid.MarkRow(newRow);
            if (newRow > -1 && newRow < grid.Rows.Count)
            {
                // Swaps the two FieldRows' values using the field count of the selected row. The
                // grid cells are not written here; DisplayRecord is called afterwards.
                for (i = 0; i < tabData.FSData[selectedRow].DisplayFieldData.Count; i++)
                {
                    tabData.FSData[selectedRow].DisplayFieldData[i] = tabData.FSData[newRow].DisplayFieldData[i];
                    tabData.FSData[selectedRow].HiddenFieldData[i] = tabData.FSData[newRow].HiddenFieldData[i];
                }
                for (i = 0; i < tabData.FSData[selectedRow].DisplayFieldData.Count; i++)
                {
                    tabData.FSData[newRow].DisplayFieldData[i] = list[i];
                    tabData.FSData[newRow].HiddenFieldData[i] = hlist[i];
                }
            }
            DisplayRecord(DataNumber);
        }

        //
        //----------------------------------------
        //
        private void EditDefaultGridBtn_Click(object sender, EventArgs e)
        {
            EditTableForm f = new EditTableForm();
            TabDefinition tabDef = template.TabPages[RecordBook.SelectedIndex];
            // Stores the selected tab index in EditGridDefaultDialog's static SelectedIndex.
            EditGridDefaultDialog.SelectedIndex = RecordBook.SelectedIndex;
            f.data.Columns.Clear();
            for (int i = 0; i < tabDef.FieldNames.Count; i++)
            {
                LJ.Controls.Column c = new LJ.Controls.Column();
                // Division happens before the subtraction and is integer division: a 600-pixel
                // table with 4 fields gives each column 600 / 4 - 1 = 149 pixels.
                c.Width = f.data.Width / tabDef.FieldNames.Count()-1;
                c.Text = tabDef.FieldNames[i];
                f.data.Columns.Add(c);
            }
            // The form is shown modally, and nothing is read back from it here.
            f.ShowDialog();
        }
    }
}
