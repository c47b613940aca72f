/*
 * Covers finding, sorting, listing and graphing records built by Make, which opens a template and
 * types one record per |-separated string through the main form. Five gives the shared set of five
 * records that ReportTests also uses. Term fills the three cells of a search grid row through the
 * static SearchMenu and TypeMenu and a value dialog, whose answers Type builds; OpenSearch clears
 * the static SearchTerms first. Results are read from MainForm.myDatabase (SearchStatus, Title,
 * field data), the list form MainForm.lvForm and the graph form's chart.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraCharts;
using DevExpress.XtraTreeList.Nodes;
using LJ.Controls;
using Xunit;

namespace DB.Tests
{
    public class SearchTests
    {
        /// <summary>
        /// Looks up a tab 0 control by its template field name; the name's position in FieldNames
        /// picks the control from Fields.
        /// </summary>
        static Control Field(string name)
        {
            TabDefinition t = MainForm.template.TabPages[0];
            return (Control)t.Fields[t.FieldNames.IndexOf(name)];
        }

        /// <summary>
        /// One record per "Title|Item|Sale Price|Purchased|Category path", typed on screen; the
        /// menu value is set as a pick from the Category menu sets it.
        /// </summary>
        public static MainForm Make(string template, params string[] recs)
        {
            MainForm mf = TestApp.Start(template);
            for (int i = 0; i < recs.Length; i++)
            {
                // The template starts with one record, so a record is created only from the second
                // string on.
                if (i > 0)
                    TestApp.Click(mf, "tbCreateRecord_Click");
                string[] v = recs[i].Split('|');
                mf.nameBox.Text = v[0];
                // The second part goes into the tab's first field, whatever its name; strings with
                // only two parts stop here.
                Field(MainForm.template.TabPages[0].FieldNames[0]).Text = v[1];
                if (v.Length < 3) continue;
                Field("Sale Price").Text = v[2];
                DateTimePicker d = (DateTimePicker)Field("Purchased");
                // Setting CustomFormat to MainForm.DateFormat lets the picker take the date text
                // in that format.
                d.CustomFormat = MainForm.DateFormat;
                d.Text = v[3];
                // The menu cell holds the full path as hidden data and displays only its last
                // part, so Tools : Hand Tools shows as Hand Tools.
                MainForm.myDatabase[i].tab[0].FSData[0].HiddenFieldData[1] = v[4];
                MainForm.myDatabase[i].tab[0].FSData[0].DisplayFieldData[1] = v[4].Split(':').Last().Trim();
            }
            return mf;
        }

        public static MainForm Five()
        {
            // Records in order are Claw Hammer, Drill, Atlas, Mallet and Guitar; the last one made
            // is left on screen.
            return Make("records.ttt", "Claw Hammer|Hammer|12.50|03-Jan-2026|Tools : Hand Tools", "Drill|Power drill|89.00|15-Mar-2025|Tools : Power Tools",
                "Atlas|Road atlas|20.00|10-Mar-2026|Books", "Mallet|Rubber hammer|7.25|01-Jan-2026|Tools : Hand Tools", "Guitar|Strings|150.00|01-Jan-2024|Music");
        }

        static string[] Titles(IEnumerable<RecordData> l)
        {
            return l.Select(r => r.Title).ToArray();
        }

        static void Ok(Form f)
        {
            // Yes when the dialog offers it, otherwise OK; & is ignored in button text.
            TestApp.Press(f, TestApp.All(f).Any(c => c.Text.Replace("&", "") == "Yes") ? "Yes" : "OK");
        }

        [Fact]
        public void QuickSearchFindsTitleAndFieldsJumpsAndMarks()
        {
            TestApp.Run(() =>
            {
                MainForm mf = Five();
                TextBox box = TestApp.Get<TextBox>(mf, "QuickSearch");
                // Focusing the box and letting events run fills its autocomplete list with field
                // values such as Road atlas.
                box.Focus();
                Application.DoEvents();
                Assert.Contains("Road atlas", box.AutoCompleteCustomSource.Cast<string>());
                // HAMMER in capitals finds Claw Hammer and Mallet, whose Item is Rubber hammer, so
                // case is ignored.
                box.Text = "HAMMER";
                TestApp.Answering(f =>
                {
                    CheckedListBox l = TestApp.Get<CheckedListBox>(f, "QuickSearchResults");
                    Assert.Equal(new[] { "Claw Hammer", "Mallet" }, Titles(l.Items.Cast<RecordData>()));
                    // Double-clicking the second result jumps to Mallet, record 4.
                    l.SelectedIndex = 1;
                    TestApp.Click(f, "QuickSearchResults_DoubleClick");
                }, () => TestApp.Get<Button>(mf, "QuickSearchGoBtn").PerformClick());
                Assert.Equal("Mallet", mf.nameBox.Text);
                Assert.Equal(4, MainForm.DataNumber);

                TestApp.Answering(f =>
                {
                    // Selecting all results and pressing OK marks the two found records, 1 and 4,
                    // with SearchStatus 1.
                    TestApp.Click(f, "SelectAllBtn_Click");
                    TestApp.Click(f, "OkBtn_Click");
                }, () => TestApp.Click(mf, "QuickSearchGoBtn_Click"));
                Assert.Equal(new[] { 1, 0, 0, 1, 0 }, MainForm.myDatabase.Select(r => r.SearchStatus));
            });
        }

        /// <summary>
        /// Adds a row and fills its cells in turn: cell 0 opens SearchMenu, where the tab and then
        /// the field are picked, or the tab item alone when field is null; cell 1 opens TypeMenu
        /// for the match type; cell 2 opens a value dialog answered by value.
        /// </summary>
        static Grid Term(SearchForm sf, string tab, string field, string type, Action<Form> value)
        {
            TestApp.Click(sf, "AddSearchTermBtn_Click");
            Grid g = TestApp.Get<Grid>(sf, "searchGrid");
            // The new row is the last, so its index is Count - 1.
            int row = g.Rows.Count - 1;
            g.SelectCell(row, 0);
            TestApp.Click(sf, "searchGrid_Click");
            ToolStripMenuItem t = (ToolStripMenuItem)SearchForm.SearchMenu.Items.Cast<ToolStripItem>().First(i => i.Text == tab);
            (field == null ? t : t.DropDownItems.Cast<ToolStripItem>().First(i => i.Text == field)).PerformClick();
            SearchForm.SearchMenu.Close();
            g.SelectCell(row, 1);
            TestApp.Click(sf, "searchGrid_Click");
            SearchForm.TypeMenu.Items.Cast<ToolStripItem>().First(i => i.Text == type).PerformClick();
            SearchForm.TypeMenu.Close();
            g.SelectCell(row, 2);
            TestApp.Answering(value, () => TestApp.Click(sf, "searchGrid_Click"));
            return g;
        }

        /// <summary>
        /// Takes control names and values in pairs; a named check box is ticked and its value
        /// ignored, other controls get the text, then Ok closes the dialog.
        /// </summary>
        static Action<Form> Type(params string[] nameValue)
        {
            return f =>
            {
                for (int i = 0; i < nameValue.Length; i += 2)
                {
                    Control c = TestApp.All(f).First(x => x.Name == nameValue[i]);
                    if (c is CheckBox b) b.Checked = true; else c.Text = nameValue[i + 1];
                }
                TestApp.Press(f, "Ok");
            };
        }

        static SearchForm OpenSearch(MainForm mf)
        {
            // SearchTerms is static, so terms from an earlier opening are cleared before the form
            // shows them.
            SearchForm.SearchTerms.Clear();
            TestApp.Get<ToolStripButton>(mf, "SearchButton").PerformClick();
            // The opened form is read back from the static MainForm.sForm.
            return MainForm.sForm;
        }

        [Fact]
        public void FullSearchListsTheRecordsMatchingEveryTerm()
        {
            TestApp.Run(() =>
            {
                MainForm mf = Five();
                // Two steps back from Guitar leave Atlas on screen.
                TestApp.Click(mf, "tbPreviousRecord_Click");
                TestApp.Click(mf, "tbPreviousRecord_Click");
                SearchForm sf = OpenSearch(mf);
                Assert.True(sf.Visible);
                // Sale Price from 10 to 100 keeps Claw Hammer 12.50, Drill 89.00 and Atlas 20.00;
                // Item not partly matching drill then drops Drill.
                Term(sf, "Description", "Sale Price", "Includes", Type("fromTerm", "10", "toTerm", "100"));
                Grid g = Term(sf, "Description", "Item", "Does Not Include", Type("sTerm", "drill", "partialMatchBtn", ""));
                // Cell 2 shows a range as low <= high and a text term with partial match added.
                Assert.Equal("10 <= 100", g.GetCell(0, 2));
                Assert.Equal("drill partial match", g.GetCell(1, 2));
                TestApp.Click(sf, "SearchBtn_Click");

                ListViewForm lv = MainForm.lvForm;
                // searchmode 1 marks the list as search results; Atlas's Sale Price sits in
                // subitem 5.
                Assert.Equal(1, ListViewForm.searchmode);
                Assert.True(lv.Visible);
                Assert.Equal(new[] { "Claw Hammer", "Atlas" }, lv.RecordList.Items.Cast<ListViewItem>().Select(i => i.Text));
                Assert.Equal("20.00", lv.RecordList.Items[1].SubItems[5].Text);
                // The record on screen (Atlas) stays on the list when the list moves to another.
                lv.JumpTo(0);
                Assert.Equal("Claw Hammer", mf.nameBox.Text);
                Assert.Equal(1, MainForm.myDatabase[2].SearchStatus);

                // A search term on a grid list tab reads the asked column of the ticked rows only.
                RecordData r = MainForm.myDatabase[0];
                // The grid tab's FSData entries are filled column by column, each holding one
                // value per row: column 0 ticks only the first of two rows, so column 2 yields
                // Acme alone.
                List<FieldRows> parts = r.tab[5].FSData;
                parts[0].DisplayFieldData.AddRange(new[] { "True", "False" });
                parts[1].DisplayFieldData.AddRange(new[] { "Grip", "Head" });
                parts[2].DisplayFieldData.AddRange(new[] { "Acme", "Bolt Co" });
                Assert.Equal(new[] { "Acme" }, MainForm.ReturnBaseFieldValue("Parts", 2, r));

                // A range dialog closed by its title bar leaves the term as it was.
                Assert.Equal("", Term(sf, "Description", "Cost Price", "Includes", f => f.Close()).GetCell(2, 2));
            });
        }

        [Fact]
        public void SearchTermsSaveLoadAndClearAndTheSearchListClears()
        {
            TestApp.Run(() =>
            {
                MainForm mf = Five();
                SearchForm sf = OpenSearch(mf);
                // One Includes term for Hammer is set.
                Term(sf, "Description", "Item", "Includes", Type("sTerm", "Hammer"));
                // A term left unset is saved too.
                TestApp.Click(sf, "AddSearchTermBtn_Click");
                string file = Path.Combine(TestApp.Home, "terms.stf");
                File.Delete(file);
                // Ordinary dialogs are accepted; for the file dialog the path is typed into its
                // name box and its open or save button pressed, both reached as private fields by
                // reflection. A null file picks the load dialog and rebuilds the same path.
                Action<Form> dialog = f =>
                {
                    if (f.GetType().Name != "DialogForm") { Ok(f); return; }
                    FileDialog d = TestApp.Get<FileDialog>(sf, file == null ? "LoadSearchFileDialog" : "SaveSearchFileDialog");
                    System.Reflection.BindingFlags b = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
                    ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", b).GetValue(d)).Text = file ?? Path.Combine(TestApp.Home, "terms.stf");
                    ((Button)typeof(FileDialog).GetField("openSaveButton", b).GetValue(d)).PerformClick();
                };
                TestApp.Answering(dialog, () => TestApp.Click(sf, "SaveSearchTermsBtn_Click"));
                Assert.True(File.Exists(file));

                // Clearing empties the static term list.
                TestApp.Answering(Ok, () => TestApp.Click(sf, "ClearSearchTermsBtn_Click"));
                Assert.Empty(SearchForm.SearchTerms);
                file = null;
                TestApp.Answering(dialog, () => TestApp.Click(sf, "LoadSearchTermsbtn_Click"));
                // Loading restores both terms, the unset one with an empty STLow, and the grid
                // shows Item in its first cell.
                Assert.Equal(new[] { "Hammer", "" }, SearchForm.SearchTerms.Select(t => t.STLow));
                Assert.Equal("Item", TestApp.Get<Grid>(sf, "searchGrid").GetCell(0, 0));

                TestApp.Click(sf, "SearchBtn_Click");
                // Only Claw Hammer is marked by the loaded terms.
                Assert.Equal(new[] { 1, 0, 0, 0, 0 }, MainForm.myDatabase.Select(r => r.SearchStatus));
                MainForm.lvForm.JumpTo(0);
                // After the search list is cleared and the main form moves to the next record, no
                // record is marked.
                TestApp.Answering(Ok, () => TestApp.Click(sf, "ClearSearchListBtn_Click"));
                TestApp.Click(mf, "tbNextRecord_Click");
                Assert.All(MainForm.myDatabase, r => Assert.Equal(0, r.SearchStatus));
            });
        }

        [Fact]
        public void StepThroughTheSearchList()
        {
            TestApp.Run(() =>
            {
                // Four records A to D with D on screen; D and B are put on the search list, and A
                // is left on screen.
                MainForm mf = Make("records.ttt", "A|1", "B|2", "C|3", "D|4");
                CheckBox on = TestApp.Get<CheckBox>(mf, "onSearchListBtn");
                on.Checked = true;
                TestApp.Click(mf, "tbPreviousRecord_Click");
                TestApp.Click(mf, "tbPreviousRecord_Click");
                on.Checked = true;
                TestApp.Click(mf, "tbPreviousRecord_Click");

                // Next skips C and goes to B, then D; past the last marked record a message is
                // accepted and D stays; Previous goes back to B.
                TestApp.Click(mf, "NextSearchBtn_Click");
                Assert.Equal("B", mf.nameBox.Text);
                TestApp.Click(mf, "NextSearchBtn_Click");
                Assert.Equal("D", mf.nameBox.Text);
                // D still shows as being on the list.
                Assert.True(on.Checked);
                TestApp.Answering(Ok, () => TestApp.Click(mf, "NextSearchBtn_Click"));
                Assert.Equal("D", mf.nameBox.Text);
                TestApp.Click(mf, "PreviousSearchBtn_Click");
                Assert.Equal("B", mf.nameBox.Text);
            });
        }

        [Fact]
        public void SortByAFieldOfTheMenu()
        {
            TestApp.Run(() =>
            {
                MainForm mf = Five();
                // The sort asks for its field through the static FieldMenu.
                TestApp.Click(mf, "SortBtn_Click");
                MainForm.FieldMenu.Items.Cast<ToolStripItem>().First(i => i.Text == "Item").PerformClick();
                MainForm.FieldMenu.Close();
                // The Item values are already in order, so the order stays and each title keeps
                // its own Item.
                Assert.Equal(new[] { "Claw Hammer", "Drill", "Atlas", "Mallet", "Guitar" }, Titles(MainForm.myDatabase));
                Assert.Equal(new[] { "Hammer", "Power drill", "Road atlas", "Rubber hammer", "Strings" }, MainForm.myDatabase.Select(r => r.tab[0].FSData[0].DisplayFieldData[0]));
            });
        }

        [Fact]
        public void ListViewShowsAllRecordsAndJumps()
        {
            TestApp.Run(() =>
            {
                MainForm mf = Five();
                TestApp.Get<ToolStripButton>(mf, "ListViewBtn").PerformClick();
                ListViewForm lv = MainForm.lvForm;
                // searchmode 0 is the plain list of every record, with the record count in the
                // caption.
                Assert.Equal(0, ListViewForm.searchmode);
                Assert.Equal("Record List (5)", lv.Text);
                Assert.Equal("Item", lv.RecordList.Columns[1].Text);
                Assert.Equal("Power drill", lv.RecordList.Items[1].SubItems[1].Text);
                // Double-clicking the third row jumps to Atlas, DataNumber 3.
                lv.RecordList.Items[2].Selected = true;
                TestApp.Click(lv, "RecordList_DoubleClick");
                Assert.Equal("Atlas", mf.nameBox.Text);
                Assert.Equal(3, MainForm.DataNumber);
            });
        }

        /// <summary>
        /// Sets the graph type only when it differs, focuses the tree node with the given text,
        /// clicks it, and returns each point of the first chart series as argument=value.
        /// </summary>
        static string[] Bars(GraphForm g, string type, string node)
        {
            ComboBox tb = TestApp.Get<ComboBox>(g, "TypeBox");
            if (tb.Text != type)
                tb.SelectedItem = type;
            g.Categories.FocusedNode = g.Categories.Nodes.Cast<TreeListNode>().First(n => n.GetDisplayText(0) == node);
            TestApp.Click(g, "Categories_Click");
            return TestApp.Get<ChartControl>(g, "chart").Series[0].Points.Select(p => p.Argument + "=" + p.Values[0]).ToArray();
        }

        [Fact]
        public void GraphCountsCategoriesNumbersAndDates()
        {
            TestApp.Run(() =>
            {
                MainForm mf = Five();
                TestApp.Answering(f =>
                {
                    GraphForm g = (GraphForm)f;
                    // The Category root counts by the first part of the menu path: two Hand Tools
                    // and one Power Tools give Tools=3.
                    Assert.Equal(new[] { "Tools=3", "Books=1", "Music=1" }, Bars(g, "Category", "Category"));
                    // Sale Price is split into ten bars of 15 up to the 150.00 high: 12.50 and
                    // 7.25 fall in the first bar, Guitar's 150.00 in the last.
                    string[] n = Bars(g, "Numeric", "Sale Price");
                    Assert.Equal(10, n.Length);
                    Assert.Equal(" < 15.0=2", n[0]);
                    Assert.Equal("135.0 < 150.0=1", n[9]);
                    // Year, Month and Day bars count the Purchased dates; Day lists every weekday,
                    // with 0 where none fall.
                    Assert.Equal(new[] { "2024=1", "2025=1", "2026=3" }, Bars(g, "Year", "Purchased"));
                    Assert.Equal("Jan=3", Bars(g, "Month", "Purchased")[0]);
                    Assert.Equal("Mar=2", Bars(g, "Month", "Purchased")[2]);
                    Assert.Equal(new[] { "Monday=1", "Tuesday=1", "Wednesday=0", "Thursday=1", "Friday=0", "Saturday=2", "Sunday=0" }, Bars(g, "Day", "Purchased").Select(s => s).ToArray());
                    f.Close();
                }, () => TestApp.Get<ToolStripButton>(mf, "GraphButton").PerformClick());
            });
        }
    }
}
