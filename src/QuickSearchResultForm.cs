/*
 * Fills a checked list with records from MainForm.myDatabase: either those whose title or
 * description-tab fields contain SearchTerm, or, in "linked" mode, the other records whose
 * description or grid fields contain it. The caller sets SearchTerm and mode before showing the
 * form; Load lower-cases the term, runs the matching search and then unchecks every item.
 * Double-clicking an item stores it in selectedrecord and closes the form, while Ok sets
 * SearchStatus to 1 on each checked record and writes it back into the database by ID.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace DB
{
    public partial class QuickSearchResultForm : Form
    {
        /// <summary>
        /// Must be non-null before Load, which lower-cases it; an empty term matches every record,
        /// since IndexOf of an empty string returns 0.
        /// </summary>
        public String SearchTerm;
        /// <summary>
        /// Set only by a double-click on an item.
        /// </summary>
        public RecordData? selectedrecord;
        /// <summary>
        /// Read in Load: "linked" runs FindLinked and retitles the form, "single" changes the hint
        /// and hides Select All, and any other value, null included, runs PerformQuickSearch.
        /// </summary>
        public String mode;

        public QuickSearchResultForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Matching ignores case because both the record text and the term, already lowered in
        /// Load, are compared in lower case. Only the first field set of each description tab is
        /// searched, and the title check sits inside the tab loop, so it runs only when the
        /// template has at least one tab.
        /// </summary>
        public void PerformQuickSearch()
        {
            String temp;

            for (int i = 0; i < MainForm.myDatabase.Count(); i++)
            {
                RecordData tempRecord = MainForm.myDatabase[i];
                Boolean Found = false;

                for (int t = 0; t < MainForm.template.TabPages.Count(); t++)
                {
                    TabDefinition temptab = MainForm.template.TabPages[t];

                    // search the title field first
                    temp = tempRecord.Title.ToLower();
                    if (temp.IndexOf(SearchTerm) > -1)
                    {
                        Found = true;
                        break;
                    }

                    if (temptab.datatype == "description")
                    {
                        for (int f = 0; f < temptab.Fields.Count; f++)
                        {
                            temp = tempRecord.tab[t].FSData[0].DisplayFieldData[f].ToLower();
                            if (temp.IndexOf(SearchTerm) > -1)
                            {
                                Found = true;
                                // This break leaves only the field loop; Found stays true while
                                // the tab loop goes on.
                                break;
                            }
                        }
                    }
                }

                if (Found)
                {
                    QuickSearchResults.Items.Add(tempRecord);
                }
            }
        }

        /// <summary>
        /// DataNumber is one-based, so the active record sits at index DataNumber - 1 and is
        /// skipped. Unlike quick search, grid tabs are searched across every row, not just the
        /// first field set.
        /// </summary>
        public void FindLinked()
        {
            // this subroutine finds all records linked to the active record.  Description and grid tabs are searched

            String temp;

            for (int i = 0; i < MainForm.myDatabase.Count(); i++)
            {
                RecordData tempRecord = MainForm.myDatabase[i];
                Boolean Found = false;

                // don't check if this is the active record
                if (i != MainForm.DataNumber - 1)
                {
                    for (int t = 0; t < MainForm.template.TabPages.Count(); t++)
                    {
                        TabDefinition temptab = MainForm.template.TabPages[t];

                        // search the description tab
                        if (temptab.datatype == "description")
                        {
                            for (int f = 0; f < temptab.Fields.Count; f++)
                            {
                                temp = tempRecord.tab[t].FSData[0].DisplayFieldData[f].ToLower();
                                if (temp.IndexOf(SearchTerm.ToLower()) > -1)
                                {
                                    Found = true;
                                    break;
                                }
                            }
                        }

                        // search the grid tab
                        if (temptab.datatype == "grid")
                        {
                            TabData tempdata = tempRecord.tab[t];
                            for (int n = 0; n < tempdata.FSData.Count; n++)
                            {
                                for (int f = 0; f < tempdata.FSData[n].DisplayFieldData.Count; f++)
                                {
                                    temp = tempdata.FSData[n].DisplayFieldData[f].ToLower();
                                    // The term is used as it stands here, which works because Load
                                    // has already lower-cased it.
                                    if (temp.IndexOf(SearchTerm) > -1)
                                    {
                                        Found = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                if (Found)
                {
                    // Load unchecks every item right after this runs, so the list is shown with
                    // nothing checked.
                    QuickSearchResults.Items.Add(tempRecord, true);   // add the linked record checked
                }
            }
        }

        private void UncheckAllItems(CheckedListBox chklistbox)
        {
            // Always unchecks index 0 because CheckedIndices shrinks after each call; stepping
            // through by position would skip entries.
            while (chklistbox.CheckedIndices.Count > 0)
            {
                chklistbox.SetItemChecked(chklistbox.CheckedIndices[0], false);
            }
        }

        private void QuickSearchResultForm_Load(object sender, EventArgs e)
        {
            // Calling Equals on the literal keeps a null mode from throwing.
            if ("linked".Equals(mode))
            {
                Text = "Linked Records";
            }
            if ("single".Equals(mode))
            {
                label1.Text = "Double click to select";
                SelectAllBtn.Visible = false;
            }
            Icon = System.Drawing.Icon.ExtractAssociatedIcon(Application.ExecutablePath);
            MainForm.AddBevel(panel1, "");

            SearchTerm = SearchTerm.ToLower();
            // Clearing first means the list holds only this search's results.
            QuickSearchResults.Items.Clear();

            if ("linked".Equals(mode))
            {
                FindLinked();
            }
            else
            {
                PerformQuickSearch();
            }

            UncheckAllItems(QuickSearchResults);
        }

        private void OkBtn_Click(object sender, EventArgs e)
        {
            // Each database record is matched against the checked items by ID and the updated
            // record is stored back into myDatabase[i]; unchecked records keep their SearchStatus.
            for (int i = 0; i < MainForm.myDatabase.Count(); i++)
            {
                RecordData tempRecord = MainForm.myDatabase[i];
                foreach (object checkedItem in QuickSearchResults.CheckedItems)
                {
                    RecordData checkedRecord = (RecordData)checkedItem;
                    if (checkedRecord.ID.Equals(tempRecord.ID))
                    {
                        checkedRecord.SearchStatus = 1;
                        MainForm.myDatabase[i] = checkedRecord;
                        break;
                    }
                }
            }

            this.Close();
        }

        private void QuickSearchResults_DoubleClick(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when the double-click lands on no item, and the form then stays
            // open.
            if (QuickSearchResults.SelectedIndex > -1)
            {
                selectedrecord = (RecordData)QuickSearchResults.Items[QuickSearchResults.SelectedIndex];
                Close();
            }
        }

        private void SelectAllBtn_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < QuickSearchResults.Items.Count; i++)
            {
                QuickSearchResults.SetItemChecked(i, true);
            }
        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {

        }
    }
}
