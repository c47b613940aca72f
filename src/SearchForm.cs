/*
 * Keeps a static list of search terms, edits them in a three-column grid (field, include/exclude,
 * value), runs them against MainForm.myDatabase and then opens the list view. A click on a grid
 * cell records the row in GlobalRow and opens a popup menu or a value dialog; the menu click
 * handlers later write their choice back to that row in both the grid and SearchTerms. Grid row i
 * and SearchTerms[i] must stay aligned, because every handler uses the grid row as the list index.
 * A search ages earlier marks in each record's SearchStatus and sets it to 1 on records that pass
 * every term. Terms can be written to and read back from a binary .stf file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.IO;
 
namespace DB
{
	public partial class SearchForm : System.Windows.Forms.Form
	{
		// popup menu

		public static ToolStripDropDownMenu SearchMenu = new ToolStripDropDownMenu();
		/// <summary>
		/// Static, like SearchMenu, and each is cleared and refilled every time it is shown, so
		/// only one set of items exists at a time.
		/// </summary>
		public static ToolStripDropDownMenu TypeMenu = new ToolStripDropDownMenu();
		/// <summary>
		/// Static, so the terms outlive a closed form and are shown again by LoadSearchGrid when a
		/// new SearchForm loads.
		/// </summary>
		public static List<SearchTerm> SearchTerms = new List<SearchTerm>();

        /// <summary>
        /// Static bevel controls set in SearchForm_Load and resized in SearchForm_Resize; Resize
        /// creates one if the field is still null.
        /// </summary>
        public static Bevel.BevelControl SearchTermBevel = null;

        public static Bevel.BevelControl SearchControlBevel = null;



        /// <summary>
        /// Row of the cell last clicked in searchGrid. SearchFieldClick, SearchTypeClick and
        /// TermMenuClick write to this row because their menu items carry no row of their own.
        /// </summary>
        public int GlobalRow = 0;
        /// <summary>
        /// Read position in the choices array while CreateTermMenu recurses; every level advances
        /// it, and searchGrid_Click resets it to 0 before each build.
        /// </summary>
        public int GlobalCount = 0;


		public SearchForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

		}


		/// <summary>
		/// The bevels are added before the grid is filled.
		/// </summary>
		private void SearchForm_Load(object sender, System.EventArgs e)
		{
            Icon = System.Drawing.Icon.ExtractAssociatedIcon(Application.ExecutablePath);

            SearchTermBevel = MainForm.AddBevel(SearchTermPanel, "");

            SearchControlBevel = MainForm.AddBevel(SearchControlPanel, "");

            // Rebuilds the grid from the static SearchTerms, so terms from an earlier opening of
            // the form reappear.
            LoadSearchGrid();
		}

        /// <summary>
        /// Rebuilds every grid row from SearchTerms in list order, which keeps grid row i matched
        /// to SearchTerms[i].
        /// </summary>
        private void LoadSearchGrid()
        {
            searchGrid.Rows.Clear();
            for (int i = 0; i < SearchTerms.Count; i++)
            {
                this.searchGrid.AppendRow();
                this.searchGrid.SetCell(i, 0, SearchTerms[i].FieldName);
                // SearchType 0 shows "Includes" and 1 shows "Does Not Include"; any other value,
                // such as the -1 of a newly added term, leaves the cell empty.
                if (SearchTerms[i].SearchType == 0)
                    this.searchGrid.SetCell(i, 1, "Includes");
                else if (SearchTerms[i].SearchType == 1)
                    this.searchGrid.SetCell(i, 1, "Does Not Include");
                else
                    this.searchGrid.SetCell(i, 1, "");

                this.searchGrid.SetCell(i, 2, SearchTerms[i].DisplaySearchTerm);
            }
        }


        /// <summary>
        /// Decodes a menu tag built as tab * 100 + field into the tab index t and field index f,
        /// and returns the field's type in lower case. The encoding only round-trips for field
        /// indexes 0 to 99.
        /// </summary>
        private string ReturnFieldType(int i, out int t, out int f)
        {
            // Tag -1 marks the record title item: no tab or field, and it is searched as text.
            if (i == -1)
            {
                t = -1;
                f = -1;
                return "text";
            }

            // Example: tag 203 gives t = 2 and f = 3.
            t = i / 100;
            f = i - t * 100;

            string FieldType = "text";


            // Only description, grid and gridlist tabs take their type from FieldTypes; notes and
            // notesdropdown fields keep "text".
            TabDefinition td = MainForm.template.TabPages[t];
            if (td.datatype == "description")
            {
                FieldType = td.FieldTypes[f].ToLower();
            }
            else if (td.datatype == "grid") // grid tab data
            {
                FieldType = td.FieldTypes[f].ToLower();
            }
            else if (td.datatype == "gridlist") // grid tab data
            {
                FieldType = td.FieldTypes[f].ToLower();
            }

            return FieldType;

        }
		/// <summary>
		/// Handles a click on any field item of SearchMenu, whether leaf, notes tab item or title.
		/// It sets the field name, type, tab and field of the term at GlobalRow; the value and
		/// include type already on the term are kept.
		/// </summary>
		private void SearchFieldClick(Object sender, System.EventArgs e)
		{
            ToolStripMenuItem item = (ToolStripMenuItem)sender;

            this.searchGrid.SetCell(GlobalRow, 0, item.Text);
            SearchTerm t = SearchTerms[GlobalRow];
            t.FieldName = item.Text;
            // FieldType decides which editor the value column opens and which comparison
            // SearchBtn_Click uses. The tag must be a boxed int, as CreateSearchMenu sets it.
            t.FieldType = ReturnFieldType((int)item.Tag,out t.SearchTab,out t.SearchField);
            SearchTerms[GlobalRow] = t;
		}


        /// <summary>
        /// Rebuilt on every click on column 0. The first item is the record title with tag -1.
        /// Description and grid tabs get a submenu with one leaf per field; gridlist leaves are
        /// prefixed with the tab name. A notes tab is one clickable item for field 0. A
        /// notesdropdown tab gets leaves for fields 0 and 1, so its FieldNames needs at least two
        /// entries. Tabs of any other datatype get no entry.
        /// </summary>
        private void CreateSearchMenu()
        {
            SearchMenu.Items.Clear();
            SearchMenu.ShowImageMargin = false;
            ToolStripMenuItem title = (ToolStripMenuItem)SearchMenu.Items.Add(MainForm.rectitle);
            title.Click += new System.EventHandler(this.SearchFieldClick);
            title.Tag = -1;
		
            // Tags encode the tab as i * 100 plus the field index, which ReturnFieldType decodes.
            for (int i=0;i<MainForm.template.TabPages.Count();i++)
            {
                TabDefinition td = MainForm.template.TabPages[i];

                if (td.datatype == "description")
                {
                    ToolStripMenuItem item = (ToolStripMenuItem)SearchMenu.Items.Add(td.name);
                    for (int j = 0; j < td.FieldNames.Count(); j++)
                    {
                        ToolStripMenuItem dditem = (ToolStripMenuItem)item.DropDownItems.Add(td.FieldNames[j]);
                        dditem.Click += new System.EventHandler(this.SearchFieldClick);
                        dditem.Tag = (i * 100) + j;
                    }

                }
                else if (td.datatype == "grid") // grid tab data
                {
                    ToolStripMenuItem item = (ToolStripMenuItem)SearchMenu.Items.Add(td.name);
                    for (int j = 0; j < td.FieldNames.Count(); j++)
                    {
                        ToolStripMenuItem dditem = (ToolStripMenuItem)item.DropDownItems.Add(td.FieldNames[j]);
                        dditem.Click += new System.EventHandler(this.SearchFieldClick);
                        dditem.Tag = (i * 100) + j;
                    }
                }
                else if (td.datatype == "gridlist") // grid tab data
                {
                    ToolStripMenuItem item = (ToolStripMenuItem)SearchMenu.Items.Add(td.name);
                    for (int j = 0; j < td.FieldNames.Count(); j++)
                    {
                        ToolStripMenuItem dditem = (ToolStripMenuItem)item.DropDownItems.Add(td.name + " " + td.FieldNames[j]);
                        dditem.Click += new System.EventHandler(this.SearchFieldClick);
                        dditem.Tag = (i * 100) + j;
                    }
                }
                else if (td.datatype == "notes")
                {
                    // The tab item itself is clickable here, so FieldName becomes the tab name and
                    // the tag points at field 0.
                    ToolStripMenuItem item = (ToolStripMenuItem)SearchMenu.Items.Add(td.name);
                    item.Click += new System.EventHandler(this.SearchFieldClick);
                    item.Tag = (i * 100);
                }
                else if (td.datatype == "notesdropdown")
                {
                    ToolStripMenuItem item = (ToolStripMenuItem)SearchMenu.Items.Add(td.name);
                    ToolStripMenuItem dditem = (ToolStripMenuItem)item.DropDownItems.Add(td.name + " " + td.FieldNames[0]);
                    dditem.Click += new System.EventHandler(this.SearchFieldClick);
                    dditem.Tag = (i * 100);

                    ToolStripMenuItem dditem1 = (ToolStripMenuItem)item.DropDownItems.Add(td.name + " " + td.FieldNames[1]);

                    dditem1.Click += new System.EventHandler(this.SearchFieldClick);
                    dditem1.Tag = (i * 100) + 1;
                }
            }
		}


        /// <summary>
        /// Any item text other than "Includes" is stored as SearchType 1.
        /// </summary>
        private void SearchTypeClick(Object sender, System.EventArgs e)
        {
            ToolStripMenuItem item = (ToolStripMenuItem)sender; 
            this.searchGrid.SetCell(GlobalRow, 1, item.Text);
            SearchTerm t = SearchTerms[GlobalRow];
            if (item.Text.Equals("Includes"))
                t.SearchType = 0;
            else
                t.SearchType = 1;
            SearchTerms[GlobalRow] = t;
        }

        /// <summary>
        /// Rebuilt on each click on column 1; both items share SearchTypeClick, which tells them
        /// apart by their text.
        /// </summary>
        private void CreateTypeMenu()
        {
            TypeMenu.Items.Clear();
            TypeMenu.ShowImageMargin = false;
            ToolStripMenuItem includes = (ToolStripMenuItem)TypeMenu.Items.Add("Includes");
            ToolStripMenuItem notincludes = (ToolStripMenuItem)TypeMenu.Items.Add("Does Not Include");
            includes.Click += new System.EventHandler(SearchTypeClick);
            notincludes.Click += new System.EventHandler(SearchTypeClick);
        }


        private void AddSearchTermBtn_Click(object sender, EventArgs e)
        {
            // The grid row and the list entry are both appended at the end, so their indexes stay
            // equal.
            this.searchGrid.AppendRow();
            // SearchType -1 shows as an empty type cell. FieldType stays "" until a field is
            // picked, so a click in the value column opens the single-value dialog.
            SearchTerm s = new SearchTerm();
            s.FieldName = s.FieldType = s.STLow = s.STHigh = "";
            s.DisplaySearchTerm = "";
            s.SearchType = -1;
            s.cases = false;
            s.partialm = false;

            SearchTerms.Add(s);
        }

        /// <summary>
        /// Asks for confirmation, then removes the active row from the grid and the entry at the
        /// same index from SearchTerms. A row below 0 means no cell is active.
        /// </summary>
        private void RemoveSearchTermBtn_Click(object sender, EventArgs e)
        {
            int row = searchGrid.ActivateCell.row;

            if (row < 0)
                return;

            if (MessageBox.Show("Are you sure you want to remove the selected search term?", "Confirmation", MessageBoxButtons.YesNo) == DialogResult.No)
                return;

            // The row must be below the grid's row count, or neither the grid nor the list is
            // changed.
            if (searchGrid.ActivateCell != null && searchGrid.ActivateCell.row < searchGrid.Rows.Count)
            {
                if (searchGrid.Rows.Count > 0)
                    searchGrid.RemoveRow(row);
                SearchTerms.RemoveAt(row);
            }
        }

        /// <summary>
        /// Stores a menu choice for the term at GlobalRow. STLow gets the clicked text and STHigh
        /// the path of parent item texts joined by " : ", which the search looks for in the field's
        /// hidden value.
        /// </summary>
        void TermMenuClick(Object sender, System.EventArgs e)
        {
            ToolStripMenuItem item = (ToolStripMenuItem)sender;

            string str = "";
            if (item.Text != "All")
                str = item.Text;

            // Example: with "Red" under "Car", clicking "Red" gives "Car : Red". Clicking the
            // "All" under "Car" gives "Car". Clicking the top-level "All" leaves the path empty,
            // and an empty STHigh is found in any value.
            ToolStripMenuItem parent = item ;
            while (parent.OwnerItem != null)
            {
                if (str != "") str = parent.OwnerItem.ToString() + " : " + str;
                else str = parent.OwnerItem.ToString();
                parent = (ToolStripMenuItem)parent.OwnerItem;
            }


            SearchTerm t = SearchTerms[GlobalRow];
            t.STLow = item.Text;
            t.STHigh = str;
            t.DisplaySearchTerm = str;

            searchGrid.SetCell(GlobalRow, 2, t.DisplaySearchTerm);
            SearchTerms[GlobalRow] = t;
        }

        /// <summary>
        /// Builds a nested menu from lines whose depth is their count of tab characters, taking
        /// them in order from GlobalCount. Each menu begins with an "All" item.
        /// </summary>
        void CreateTermMenu(ToolStripDropDownMenu m, string[] choices, int level)
        {
            m.Items.Clear();

            ToolStripMenuItem all = (ToolStripMenuItem)m.Items.Add("All");
            all.Click += new System.EventHandler(this.TermMenuClick);

            // A line at this level adds an item, a deeper line recurses into the dropdown of the
            // last item added, and a shallower line returns to the caller. Example: "A", "\tA1",
            // "\tA2", "B" give A (with All, A1, A2) and then B.
            while (GlobalCount < choices.Count())
            {
                string[] parts = choices[GlobalCount].Split('\t');
                int sublevel = parts.Count() - 1;
                if (level == sublevel)
                {
                    // Choices are split on '\n' only, so a trailing '\r' is trimmed off here.
                    string text = parts[level].TrimEnd('\x0d', '\x0a');
                    ToolStripMenuItem item = (ToolStripMenuItem)m.Items.Add(text);
                    item.Click +=new EventHandler(TermMenuClick);

                    GlobalCount++;
                }
                else if (sublevel > level)
                {
                    // A line two or more levels deeper than the last line nests under the last
                    // item at each step, which can be an "All" item.
                    ToolStripMenuItem item = (ToolStripMenuItem)m.Items[m.Items.Count-1];
                    CreateTermMenu((ToolStripDropDownMenu)item.DropDown, choices,level+1);
                }
                else
                    break;
            }
        }

        /// <summary>
        /// Column 0 opens the field menu, column 1 the type menu, and any other column opens the
        /// value editor that fits the term's FieldType.
        /// </summary>
        private void searchGrid_Click(object sender, EventArgs e)
        {
            int col = searchGrid.ActivateCell.col;
            int row = searchGrid.ActivateCell.row;

            if (row < 0)
                return;

            // Set before any menu is shown, because the menu click handlers run later and read
            // this row.
            GlobalRow = row;
            Point point = searchGrid.PointToClient(Cursor.Position);
            if (col == 0)
            {
                CreateSearchMenu();
                SearchMenu.Show(searchGrid, new Point(point.X, point.Y));
            }
            else if (col == 1)
            {
                CreateTypeMenu();
                TypeMenu.Show(searchGrid, new Point(point.X, point.Y));
            }
            else
            {
                SearchTerm t = SearchTerms[row];
                // Number, money, auto number and date fields take a from/to range in
                // GetSearchRangeTerms, prefilled from STLow and STHigh; dates put the dialog in
                // DateMode.
                if (t.FieldType == "money" ||
                    t.FieldType == "number" ||
                    t.FieldType == "auto number" ||
                    t.FieldType == "date")
                {
                    GetSearchRangeTerms tf = new GetSearchRangeTerms();
                    MainForm.CenterForm(tf);
                    tf.fieldname = searchGrid.GetCell(row, 0);
                    tf.fromvalue = t.STLow;
                    tf.tovalue = t.STHigh;
                    if (t.FieldType == "date")
                        tf.DateMode = true;
                    else
                        tf.DateMode = false;
                    tf.ShowDialog();

                    if (tf.cancel == false)
                    {
                        // Example: from "10" to "20" shows "10 <= 20" and stores 10 in STLow and
                        // 20 in STHigh.
                        t.DisplaySearchTerm = tf.fromvalue + " <= " + tf.tovalue;
                        t.STLow = tf.fromvalue;
                        t.STHigh = tf.tovalue;
                        searchGrid.SetCell(row, 2, t.DisplaySearchTerm);
                        SearchTerms[row] = t;
                    }

                }
                else if (t.FieldType == "menu")
                {
                    // Menu fields get a popup built from the choices of the chosen field, one line
                    // per choice, nested by leading tabs.
                    TabDefinition td = MainForm.template.TabPages[t.SearchTab];
                    GlobalCount = 0;
                    ToolStripDropDownMenu menu = new ToolStripDropDownMenu();
                    menu.ShowImageMargin = false;
                    string[] Choices = td.FieldChoices[t.SearchField].Split('\n');
                    CreateTermMenu(menu, Choices, 0);
                    menu.Show( searchGrid, new Point(point.X,point.Y));
                

                }
                else
                {
                    // Any other type, including the empty FieldType of a term with no field
                    // chosen, opens the single-value dialog.
                    GetSingleSearchTerm f = new GetSingleSearchTerm();
                    MainForm.CenterForm(f);
                    f.fieldname = searchGrid.GetCell(row, 0);
                    f.fieldvalue = t.STLow;
                    f.casesensitive = t.cases;
                    f.partialmatch = t.partialm;
                    f.ShowDialog();

                    if (f.cancel == false)
                    {
                        t.cases = f.casesensitive;
                        t.partialm = f.partialmatch;

                        // Both bounds get the same value. The search reads only STLow for text.
                        t.STLow = f.fieldvalue;
                        t.STHigh = f.fieldvalue;
                        string str = f.fieldvalue;
                        if (str == null)
                            str = "";
                        if (t.cases)
                            str += " case sensitive";
                        if (t.partialm)
                            str += " partial match";

        
                        // Example: "smith" with partial match and no case sensitivity shows "smith
                        // partial match".
                        t.DisplaySearchTerm = str;
                        searchGrid.SetCell(row, 2, str );
                        SearchTerms[row] = t;
                    }
                }
            }
        }

        private void ClearSearchTermsBtn_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Are you sure you want to clear the search term list?", "Confirmation", MessageBoxButtons.YesNo) == DialogResult.No)
                return;
            // The list is emptied first, so LoadSearchGrid leaves the grid with no rows.
            SearchTerms.Clear();
            LoadSearchGrid();
        }

        private void ClearSearchListBtn_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Are you sure you want to clear the search list?", "Confirmation", MessageBoxButtons.YesNo) == DialogResult.No)
                return;
            // As in a search, the record on screen is saved first and shown again after.
            MainForm mf = Application.OpenForms.OfType<MainForm>().First();
            mf.SaveRecord(MainForm.DataNumber);
            // Each record's SearchStatus is set to 0, which takes every record off the search
            // list; the record is read, changed and stored back at its index.
            for (int i = 0; i < MainForm.myDatabase.Count; i++)
            {
                RecordData r = MainForm.myDatabase[i];
                r.SearchStatus = 0;
                MainForm.myDatabase[i] = r;

            }
            mf.DisplayRecord(MainForm.DataNumber);
            MessageBox.Show("Search List Cleared");
        }

        /// <summary>
        /// Only text that, once trimmed, starts with "{\rtf" counts as RTF; null gives false.
        /// </summary>
        public static bool IsRichText(string testString)
        {
            // your definition may differ;
            // here a simple test is done
            if (testString != null && testString.Trim().StartsWith(@"{\rtf"))
                return true;
            return false;
        }

        /// <summary>
        /// RTF is turned into plain text by loading it into a temporary RichTextBox and reading its
        /// Text. Any other input, null included, is returned unchanged. An exception raised while
        /// parsing the RTF reaches the caller unchanged.
        /// </summary>
        public static string StripRTF(string rtfString)
        {

            string plainString = rtfString;
            try
            {
                if (IsRichText(rtfString))
                {
                    // we need a RichTextBox, because conversion is done by it;
                    // the instanciation of the control happens "at the fly";
                    using (RichTextBox richTextBox = new RichTextBox())
                    {
                        // put your RTF into the control ..
                        richTextBox.Rtf = rtfString;
                        // .. and simply read its .Text
                        plainString = richTextBox.Text;
                    }
                }
                else
                {
                    plainString = rtfString;
                }
            }
            catch
            {
                throw;
            }
            return plainString;
        }



		/// <summary>
		/// Runs every term against every record. Terms are joined by AND: a record is marked only
		/// when all of them pass. Earlier marks are aged first, so after the search, SearchStatus 1
		/// means the record matched this search and higher numbers mean older matches.
		/// </summary>
		private void SearchBtn_Click(object sender, System.EventArgs e)
		{
            int i;
            // The record on screen is saved first and shown again after the search, so its On
            // Search List box, which SaveRecord reads back, follows the new marks.
            MainForm mf = Application.OpenForms.OfType<MainForm>().First();
            mf.SaveRecord(MainForm.DataNumber);

            // Ageing: each mark above 0 is raised by one. Example: a record at 1 from the last
            // search goes to 2, and returns to 1 only if it matches again.
            for (i = 0; i < MainForm.myDatabase.Count(); i++)
            {
                RecordData r = MainForm.myDatabase[i];
                if (r.SearchStatus > 0)
                {
                    r.SearchStatus++;
                    MainForm.myDatabase[i] = r;
                }
            }

            int found;
            int j;

            // With no terms, found stays 0 and no record gets status 1.
            for (i = 0; i < MainForm.myDatabase.Count(); i++)
            {
                RecordData r = MainForm.myDatabase[i];

                found = 0;

                for (j = 0; j < SearchTerms.Count; j++)
                {


                    // A term starts as passed. A FieldType that no branch below handles, such as
                    // the empty type of a term with no field, leaves it passed.
                    bool ok = true;

                    SearchTerm t = SearchTerms[j];

                    // Text, multiline and barcode fields compare STLow with each value of the
                    // field; a match on any one value passes the term. A field with no values
                    // leaves the term passed.
                    if (t.FieldType == "text" || t.FieldType == "multiline" || t.FieldType == "barcode")
                    {
                        string term = t.STLow;
                        if (term == null)
                            term = "";
                        List<string> str = new List<string>();
                        // SearchTab -1 is the record title chosen from the top of the field menu.
                        if (t.SearchTab == -1)
                            str.Add(r.Title);
                        else
                             str = MainForm.ReturnBaseFieldValue(MainForm.template.TabPages[t.SearchTab].name, t.SearchField, r);

                        // Unless case sensitive, both sides are lowered. Partial match looks for
                        // the term inside the value; otherwise the whole value must equal it.
                        foreach (string s in str)
                        {
                            ok = true;
                            string ts = StripRTF(s);
                            if (t.cases == false)
                            {
                                term = term.ToLower();
                                ts = ts.ToLower();
                            }

                            if (t.partialm)
                            {
                                if (ts.IndexOf(term) <= -1)
                                    ok = false;
                            }
                            else if (!term.Equals(ts))
                                ok = false;
                            if (ok)
                                break;
                        }
                        // Does Not Include inverts the result after all values are checked, so it
                        // passes only when no value matched. A SearchType of -1 is treated like
                        // Includes.
                        if (t.SearchType == 1)
                            ok = !ok;
                    }

                    if (t.FieldType == "menu")
                    {
                        if (ok)
                        {
                            string term = t.STHigh;

                            // STHigh holds the menu path built by TermMenuClick; the term passes
                            // when that path occurs in the field's hidden value.
                            if (MainForm.ReturnHiddenFieldValue(MainForm.template.TabPages[t.SearchTab].name, t.SearchField, r).IndexOf(term) <= -1)
                            {
                                ok = false;
                            }
                            if (t.SearchType == 1)
                                ok = !ok;
                        }
                    }

                    // Each value is cleaned, parsed as a float in the current culture and checked
                    // against the bounds. Both bounds make an inclusive range, one bound a single
                    // limit, and no bound fails the term. A value that doesn't parse fails, while
                    // a bound that doesn't parse sets no limit.
                    if (t.FieldType == "money" ||
                        t.FieldType == "number" ||
                        t.FieldType == "auto number")
                    {
                        // Removes every character that is not a letter, digit, space, dot or
                        // minus. Example: "$1,250.50" becomes "1250.50", which is inside a range
                        // of 1000 to 2000.
                        Regex symbols = new Regex("[^a-zA-Z0-9 .-]");
                        List<string> str = new List<string>();
                        str = MainForm.ReturnBaseFieldValue(MainForm.template.TabPages[t.SearchTab].name, t.SearchField, r);
                        foreach (string s in str)
                        {
                            ok = true;
                            float flow, fhigh, f2;
                            if (float.TryParse(symbols.Replace(s, ""), out f2))
                            {
                                if (t.STLow != "" && t.STHigh != "")
                                {
                                    if (float.TryParse(t.STLow, out flow) &&
                                        float.TryParse(t.STHigh, out fhigh) &&
                                        (!((f2 >= flow) && (f2 <= fhigh))))
                                        ok = false;
                                }
                                else if (t.STLow != "")
                                {
                                    if (float.TryParse(t.STLow, out flow))
                                    {
                                        if (!(f2 >= flow))
                                            ok = false;
                                    }

                                }
                                else if (t.STHigh != "")
                                {
                                    if (float.TryParse(t.STHigh, out fhigh))
                                    {
                                        if (!(f2 <= fhigh))
                                            ok = false;
                                    }
                                }
                                else
                                    // no entry
                                    ok = false;
                            }
                            else
                                // no number
                                ok = false;
                            if (ok)
                                break;
                        }
                        if (t.SearchType == 1)
                            ok = !ok;
                    }

                    if (t.FieldType == "date")
                    {
                        List<string> str = new List<string>();
                        str = MainForm.ReturnBaseFieldValue(MainForm.template.TabPages[t.SearchTab].name, t.SearchField, r);
                        foreach (string s in str)
                        {
                            ok = true;
                            DateTime dlow, dhigh, d2;
                            // Values and bounds are parsed exactly with MainForm.DateFormat in the
                            // invariant culture; the bound rules match the number branch.
                            if (DateTime.TryParseExact(s, MainForm.DateFormat, System.Globalization.CultureInfo.InvariantCulture,
                                System.Globalization.DateTimeStyles.None, out d2))
                            {
                                if (t.STLow != "" && t.STHigh != "")
                                {
                                    if (DateTime.TryParseExact(t.STLow, MainForm.DateFormat, System.Globalization.CultureInfo.InvariantCulture,
                                        System.Globalization.DateTimeStyles.None, out dlow) && DateTime.TryParseExact(t.STHigh, MainForm.DateFormat,
                                        System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out dhigh)
                                        && (!((d2 >= dlow) && (d2 <= dhigh))))
                                        ok = false;
                                }
                                else if (t.STLow != "")
                                {
                                    if (DateTime.TryParseExact(t.STLow, MainForm.DateFormat, System.Globalization.CultureInfo.InvariantCulture,
                                        System.Globalization.DateTimeStyles.None, out dlow) && !(d2 >= dlow))
                                        ok = false;
                                }
                                else if (t.STHigh != "")
                                {
                                    if (DateTime.TryParseExact(t.STHigh, MainForm.DateFormat, System.Globalization.CultureInfo.InvariantCulture,
                                        System.Globalization.DateTimeStyles.None, out dhigh) && !(d2 <= dhigh))
                                        ok = false;
                                }
                                else
                                    // no entry
                                    ok = false;
                            }
                            else
                                // no date
                                ok = false;
                            if (ok)
                                break;
                        }
                        if (t.SearchType == 1)
                            ok = !ok;
                    }

                    // found reflects only the last term checked, since the loop stops at the first
                    // failing term.
                    if (ok)
                        found = 1;
                    else
                        found = 0;
                    if (found == 0)
                        break;
                }

                // Only matching records are overwritten with 1; the rest keep their aged or 0
                // status.
                if (found > 0)
                    r.SearchStatus = found;

                MainForm.myDatabase[i] = r;
            }
            // Shows the current record again so its display follows the new marks.
            mf.DisplayRecord(MainForm.DataNumber);

            // if the list form is not open - create it

            if (MainForm.lvForm == null || (MainForm.lvForm.IsDisposed))
            {
                // A list form that was never made or has been closed is replaced by a new one.
                MainForm.lvForm = new ListViewForm();
            }

            // searchmode 1 is set before Show so the list form opens in search mode.
            ListViewForm.searchmode = 1;
            MainForm.lvForm.Show();

            // Every open form except one named like this form is sent back, then the form found
            // under the name ListViewForm is brought forward.
            for (i = 0; i < Application.OpenForms.Count; i++)
            {

                if (Application.OpenForms[i].Name != this.Name)
                {
                    Application.OpenForms[i].SendToBack();
                }

            }

            Application.OpenForms["ListViewForm"].Activate();
            Application.OpenForms["ListViewForm"].BringToFront();
		}

        private void CloseBtn_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Writes an .stf file: an Int16 count, then for each term, in a fixed order, cases,
        /// DisplaySearchTerm, FieldName, FieldType, partialm, SearchField, SearchTab, SearchType,
        /// STHigh and STLow. LoadSearchTermsbtn_Click reads them back in the same order, so the two
        /// must change together.
        /// </summary>
        private void SaveSearchTermsBtn_Click(object sender, EventArgs e)
        {
            SaveSearchFileDialog.Filter = "Search Term File (*.stf)|*.stf";
            if (this.SaveSearchFileDialog.ShowDialog() != DialogResult.OK)
                return;
            // OpenOrCreate keeps an existing file's length, so bytes past the new content can
            // remain; the reader stops after count terms and leaves them unread.
            FileStream fileStream = new FileStream(SaveSearchFileDialog.FileName, FileMode.OpenOrCreate);
            BinaryWriter binaryWriter = new BinaryWriter(fileStream);
            binaryWriter.Write((Int16)SearchTerms.Count);
            for (int i = 0; i < SearchTerms.Count; i++)
            {
                SearchTerm t = SearchTerms[i];
                // Each string field must be non-null, since BinaryWriter.Write(string) rejects
                // null. Strings are written with a length prefix.
                binaryWriter.Write(t.cases);
                binaryWriter.Write(t.DisplaySearchTerm);
                binaryWriter.Write(t.FieldName);
                binaryWriter.Write(t.FieldType);
                binaryWriter.Write(t.partialm);
                binaryWriter.Write((Int16)t.SearchField);
                binaryWriter.Write((Int16)t.SearchTab);
                binaryWriter.Write((Int16)t.SearchType);
                binaryWriter.Write(t.STHigh);
                binaryWriter.Write(t.STLow);

            }

            binaryWriter.Close();
            fileStream.Close();
            MessageBox.Show("Search terms have been saved to " + SaveSearchFileDialog.FileName);
        }

        /// <summary>
        /// Asks for confirmation only when the grid has rows, then replaces all terms with those
        /// read from an .stf file. SearchTab and SearchField are positions in the template, so they
        /// only fit a template with the same tab and field order.
        /// </summary>
        private void LoadSearchTermsbtn_Click(object sender, EventArgs e)
        {
            if (searchGrid.Rows.Count > 0 && MessageBox.Show("Existing search terms will be cleared.  Do you wan to continue?", "Confirmation", MessageBoxButtons.YesNo) == DialogResult.No)
                    return;
            LoadSearchFileDialog.Filter = "Search Term File (*.stf)|*.stf";
            if (this.LoadSearchFileDialog.ShowDialog() != DialogResult.OK)
                return;
            Int32 count;
            FileStream fileStream = new FileStream(LoadSearchFileDialog.FileName, FileMode.Open);
            BinaryReader binaryReader = new BinaryReader(fileStream);
            // The list is cleared before reading, so a file that ends early throws
            // EndOfStreamException with only the terms read so far left in the list.
            SearchTerms.Clear();
            count = binaryReader.ReadInt16();
            for (int i = 0; i < count; i++)
            {
                SearchTerm t = new SearchTerm();
                t.cases = binaryReader.ReadBoolean();
                t.DisplaySearchTerm = binaryReader.ReadString();
                t.FieldName = binaryReader.ReadString();
                t.FieldType = binaryReader.ReadString();
                t.partialm = binaryReader.ReadBoolean();
                t.SearchField = binaryReader.ReadInt16();
                t.SearchTab = binaryReader.ReadInt16();
                t.SearchType = binaryReader.ReadInt16();
                t.STHigh = binaryReader.ReadString();
                t.STLow = binaryReader.ReadString();
                SearchTerms.Add(t);
            }

            binaryReader.Close();
            fileStream.Close();
            LoadSearchGrid();
        }

        /// <summary>
        /// Keeps fixed margins around the panels. Example: a form 810 wide gives a term panel 768
        /// wide and a grid 734 wide, as set in the designer.
        /// </summary>
        private void SearchForm_Resize(object sender, EventArgs e)
        {
            
            SearchTermPanel.Width = this.Width - 42;
            searchGrid.Width = SearchTermPanel.Width - 34;
            SearchTermPanel.Height = this.Height - 160;
            searchGrid.Height = SearchTermPanel.Height - 25;

            // Centres the button panel horizontally and places its top 130 pixels above the form's
            // bottom edge.
            SearchControlPanel.Left = (this.Width-SearchControlPanel.Width)/2;
            SearchControlPanel.Top = this.Height-130;

            // Creates a bevel if none exists yet, otherwise sizes the existing one to its panel
            // and redraws it.
            if (SearchTermBevel == null)
                SearchTermBevel = MainForm.AddBevel(SearchTermPanel, "");
            else
            {
                SearchTermBevel.Width = SearchTermPanel.Width;
                SearchTermBevel.Height = SearchTermPanel.Height;
                SearchTermBevel.Refresh();
            }

            if (SearchControlBevel == null)
                SearchControlBevel = MainForm.AddBevel(SearchControlPanel, "");
            else
            {
                SearchControlBevel.Width = SearchControlPanel.Width;
                SearchControlBevel.Height = SearchControlPanel.Height;
                SearchControlBevel.Refresh();
            }
        }


        /// <summary>
        /// Copies the form's size and position into MainForm's static settings.
        /// </summary>
        private void SaveFormSettings()
        {
            MainForm.SearchFormHeight = this.Height;
            MainForm.SearchFormWidth = this.Width;
            MainForm.SearchFormLeft = this.Left;
            MainForm.SearchFormTop = this.Top;
        }

        private void SearchForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            SaveFormSettings();
        }

        private void SearchForm_Deactivate(object sender, EventArgs e)
        {
            // Also saved when the form loses focus, so the stored values are current while the
            // form stays open.
            SaveFormSettings();
        }
	}
}
