/*
 * Exercises the History grid (tab 4) of the main form through TestApp: each test starts the app,
 * switches to the tab, invokes form handlers by name, and answers each dialog that opens with a
 * callback passed to TestApp.Answering. The tests read and change shared static state:
 * MainForm.template, MainForm.myDatabase, the static dialog box lists and the
 * DataEvents.DataChanged delegate. Several tests rewrite template field types and names, or
 * default-row files on disk, before their assertions. The helpers build dialog answerers, so one
 * callback can serve a chain of nested dialogs.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DB.Tests
{
    public class GridTests
    {
        /// <summary>
        /// Looks the name up in FieldNames of the first template tab and returns the control at the
        /// same position in Fields; the cast assumes that control is a TextBox.
        /// </summary>
        static TextBox Field(string name)
        {
            TabDefinition t = MainForm.template.TabPages[0];
            return (TextBox)t.Fields[t.FieldNames.IndexOf(name)];
        }

        static LJ.Controls.Grid Grid(MainForm mf)
        {
            // Searches every control of the form for the grid named "grid4"; First throws if no
            // such grid exists.
            return TestApp.All(mf).OfType<LJ.Controls.Grid>().First(g => g.Name == "grid4");
        }

        /// <summary>The main form on the History grid tab; earlier forms no longer hear DataEvents.</summary>
        static MainForm StartOnHistory()
        {
            // Sets the private static DataChanged event field to null before Start, so handlers
            // added by main forms of earlier tests are dropped and only the new form subscribes.
            typeof(DataEvents).GetField("DataChanged", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, null);
            MainForm mf = TestApp.Start();
            // Index 4 is the History tab; DoEvents lets the tab-change handlers run before the
            // test touches the grid.
            mf.RecordBook.SelectedIndex = 4;
            Application.DoEvents();
            return mf;
        }

        static void Ok(Form f)
        {
            // Mnemonic ampersands are stripped before comparing, so both "&Yes" and "Yes" match; a
            // confirmation box is answered Yes and any other box is answered OK.
            TestApp.Press(f, TestApp.All(f).Any(c => c is Button && c.Text.Replace("&", "") == "Yes") ? "Yes" : "OK");
        }

        /// <summary>Answers the row dialog with the given values (null leaves a box as it is).</summary>
        static Action<Form> Row(params string[] values)
        {
            return f =>
            {
                // Any form other than the row dialog, such as a message box raised while adding,
                // is simply acknowledged.
                if (!(f is EditGridDialog)) { Ok(f); return; }
                // Position i writes to EditGridDialog.DFields[i], the static list of boxes for the
                // open dialog, so the values follow field order; a null entry leaves that box
                // unchanged.
                for (int i = 0; i < values.Length; i++)
                    if (values[i] != null) ((Control)EditGridDialog.DFields[i]).Text = values[i];
                TestApp.Press(f, "OK");
            };
        }

        static void Select(MainForm mf, int row)
        {
            LJ.Controls.Grid g = Grid(mf);
            // Setting ActivateCell alone does not run the form's handler, so the ActiveCellChanged
            // handler is then called directly with the grid as sender.
            g.ActivateCell = new LJ.Controls.Cell(row, 0);
            TestApp.Click(mf, "grid_ActiveCellChanged", g);
        }

        [Fact]
        public void AddEditMoveAndRemoveRowsApplyTheUpdateRules()
        {
            TestApp.Run(() =>
            {
                MainForm mf = StartOnHistory();
                // Worked numbers: stock starts at 10; the row (3 at 2.00) makes Charge 6.00 and
                // the row (2 at 5.00) makes 10.00, so stock becomes 10+3+2 = 15 and Cost Price
                // becomes 6.00+10.00 = 16.00.
                Field("Current Stock").Text = "10";
                TestApp.Answering(Row(null, "3", "2.00"), () => TestApp.Click(mf, "GridAddRowBtn_Click"));
                TestApp.Answering(Row(null, "2", "5.00"), () => TestApp.Click(mf, "GridAddRowBtn_Click"));
                Assert.Equal(2, Grid(mf).Rows.Count);
                Assert.Equal("6.00", Grid(mf).GetCell(0, 3));
                Assert.Equal("15", Field("Current Stock").Text);
                Assert.Equal("16.00", Field("Cost Price").Text);

                Select(mf, 0);
                // Editing row 0's quantity from 3 to 4 applies only the difference: stock 15+1 =
                // 16, and Charge 4×2.00 = 8.00 gives Cost Price 8.00+10.00 = 18.00.
                TestApp.Answering(Row(null, "4"), () => TestApp.Click(mf, "EditGridBtn_Click"));
                Assert.Equal("16", Field("Current Stock").Text);
                Assert.Equal("18.00", Field("Cost Price").Text);

                ((Button)TestApp.All(mf).First(c => c.Name == "HistoryMoveDown")).PerformClick();
                // Moving down swaps the first two rows, so the edited quantity 4 now sits in row
                // 1.
                Assert.Equal("4", Grid(mf).GetCell(1, 1));
                // Removing the row with quantity 4 and Charge 8.00 undoes its share: stock 16−4 =
                // 12, Cost Price 18.00−8.00 = 10.00.
                TestApp.Answering(Ok, () => ((Button)TestApp.All(mf).First(c => c.Name == "HistoryRemoveRow")).PerformClick());
                Assert.Equal(1, Grid(mf).Rows.Count);
                Assert.Equal("12", Field("Current Stock").Text);
                Assert.Equal("10.00", Field("Cost Price").Text);
                // The removed last row was the selected one: Edit has no row to edit.
                TestApp.Click(mf, "EditGridBtn_Click");

                for (int i = 0; i < 5; i++)
                    TestApp.Answering(Row(null, "1"), () => TestApp.Click(mf, "GridAddRowBtn_Click"));
                Assert.Equal(5, Grid(mf).Rows.Count);
            });
        }

        [Fact]
        public void RowDialogReadsEachFieldsOwnBoxAndClosingIsCancel()
        {
            TestApp.Run(() =>
            {
                MainForm mf = StartOnHistory();
                // Field 0 becomes a Date field and field 2 an auto number field, so each box keeps
                // the value for its own field whatever that field's type.
                MainForm.template.TabPages[4].FieldTypes[0] = "Date";
                MainForm.template.TabPages[4].FieldTypes[2] = "auto number";
                // Closing the row dialog with Close rather than OK counts as cancel, so no row is
                // added.
                TestApp.Answering(f => f.Close(), () => TestApp.Click(mf, "GridAddRowBtn_Click"));
                Assert.Equal(0, Grid(mf).Rows.Count);
                TestApp.Answering(Row(null, "3", "2.00"), () => TestApp.Click(mf, "GridAddRowBtn_Click"));
                Assert.Equal("2.00", Grid(mf).GetCell(0, 2));
                Assert.Equal("6.00", Grid(mf).GetCell(0, 3));
                // With Hours and Rate as well, both products write Charge once and Hours × Rate stays.
                MainForm.template.TabPages[4].FieldTypes[0] = "number";
                // Worked numbers: Quantity 3 × Price 2.00 would give 6, and Hours 2 × Rate 5 gives
                // 10. The expected 10 rules out a sum of the two products (16).
                MainForm.template.TabPages[4].FieldTypes[4] = "number";
                MainForm.template.TabPages[4].FieldNames[0] = "Hours";
                MainForm.template.TabPages[4].FieldNames[4] = "Rate";
                TestApp.Answering(Row("2", "3", "2.00", null, "5"), () => TestApp.Click(mf, "GridAddRowBtn_Click"));
                Assert.Equal("10", Grid(mf).GetCell(1, 3));
            });
        }

        /// <summary>Answers the default-rows table: inserts one row of the given values, then closes.</summary>
        static bool Defaults(Form f, params string[] values)
        {
            // A modal EditTableForm blocks its caller, so Insert and Close are queued with
            // BeginInvoke and run once its message loop is running. Insert opens
            // EditGridDefaultDialog, which this same helper answers. The false return lets callers
            // handle any other form themselves.
            if (f is EditTableForm) f.BeginInvoke((Action)(() => { TestApp.Press(f, "Insert"); TestApp.Press(f, "Close"); }));
            else if (f is EditGridDefaultDialog)
            {
                // Box 0 is skipped, so the first value passed is ignored and values[1] onward fill
                // boxes 1 onward.
                for (int i = 1; i < values.Length; i++)
                    ((Control)EditGridDefaultDialog.DFields[i]).Text = values[i];
                TestApp.Press(f, "OK");
            }
            else return false;
            return true;
        }

        [Fact]
        public void RowDialogSetsUpAColumnAndFillsFromTheDefaultRows()
        {
            TestApp.Run(() =>
            {
                MainForm mf = StartOnHistory();
                // 4data.dat is deleted before and after the test, so it starts with no stored
                // default rows for tab 4 and leaves none behind.
                File.Delete("4data.dat");
                string filled = null;
                // One answerer serves the whole chain. It inserts a default row ("", 2, 9.50,
                // 19.00). It renames column 2 to "Unit Price" with a Copy function that updates
                // the Sale Price field. It picks the first auto-fill row and drives the row
                // dialog.
                TestApp.Answering(f =>
                {
                    if (Defaults(f, "", "2", "9.50", "19.00")) return;
                    if (f is GridFieldSetupForm s)
                    {
                        s.nameBox.Text = "Unit Price";
                        s.updateBox.Text = "Description - Sale Price";
                        s.functionBox.Text = "Copy";
                        TestApp.Press(f, "Ok");
                    }
                    else if (f is AutoFillTableForm a) a.PickRow(0);
                    else if (f is EditGridDialog d)
                        f.BeginInvoke((Action)(() =>
                        {
                            // These steps are queued so they run inside the row dialog's own
                            // message loop; each press or label click opens a dialog that the
                            // outer answerer handles.
                            TestApp.Press(f, "Edit Default");
                            TestApp.Press(f, "Auto Fill");
                            d.FieldLabel_Click(TestApp.All(f).First(c => c is Label && c.Text == "Price"), EventArgs.Empty);
                            // Box 1 is read after Auto Fill, so it holds the Quantity of the
                            // default row, "2".
                            filled = ((Control)EditGridDialog.DFields[1]).Text;
                            TestApp.Press(f, "OK");
                        }));
                    else Ok(f);
                }, () => TestApp.Click(mf, "GridAddRowBtn_Click"));
                File.Delete("4data.dat");
                Assert.Equal("2", filled);
                Assert.Equal("Unit Price", Grid(mf).Columns[2].Text);
                Assert.Equal("Copy", MainForm.template.TabPages[4].FieldUpdateFunction[2]);
                // The Copy function writes the chosen row's price 9.50 into Sale Price, and the
                // row's Charge comes from the default row's 19.00.
                Assert.Equal("9.50", Field("Sale Price").Text);
                Assert.Equal("19.00", Grid(mf).GetCell(0, 3));
            });
        }

        static void Link(MainForm mf, string text)
        {
            // Only box 4, the fifth field, is set; the other boxes keep whatever the dialog put in
            // them.
            TestApp.Answering(Row(null, null, null, null, text), () => TestApp.Click(mf, "GridAddRowBtn_Click"));
        }

        [Fact]
        public void DoubleClickOnAGridRowJumpsToTheLinkedRecord()
        {
            TestApp.Run(() =>
            {
                MainForm mf = StartOnHistory();
                // A second record is created and its ID kept, then the test steps back to the
                // first record, so the link text refers to a record other than the one shown.
                TestApp.Click(mf, "tbCreateRecord_Click");
                string id = MainForm.myDatabase[1].ID;
                TestApp.Click(mf, "tbPreviousRecord_Click");
                mf.RecordBook.SelectedIndex = 4;
                Link(mf, "Untitled 2 (" + id + ")");
                // Rebuilding the screen must produce exactly one hint label about linked records.
                mf.SetupScreen(false);
                Assert.Single(TestApp.All(mf).OfType<Label>(), l => l.Text.StartsWith("To view linked record"));
                Grid(mf).Columns[4].Text = "Link";
                Select(mf, 0);
                // OnDoubleClick is protected, so it is invoked by reflection on the grid with row
                // 0 selected; the counter "2 of 2" shows the jump to the linked second record.
                typeof(Control).GetMethod("OnDoubleClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(Grid(mf), new object[] { EventArgs.Empty });
                Assert.Equal("2 of 2", TestApp.Get<Label>(mf, "recounter").Text);
            });
        }

        [Fact]
        public void FindMovesThroughTheMatchesBothWays()
        {
            TestApp.Run(() =>
            {
                MainForm mf = StartOnHistory();
                Link(mf, "Bolt A");
                Link(mf, "bolt B");
                TestApp.Click(mf, "FindGridBtn_Click");
                // The find dialog is the static MainForm.find, and the search ignores case, so
                // "bolt" matches both "Bolt A" and "bolt B" in column 4.
                FindDialog find = MainForm.find;
                find.findBox.Text = "bolt";
                find.NextBtn.PerformClick();
                Assert.Equal(new[] { 0, 4 }, new[] { LJ.Controls.Grid.FoundCell.row, LJ.Controls.Grid.FoundCell.col });
                find.NextBtn.PerformClick();
                Assert.Equal(1, LJ.Controls.Grid.FoundCell.row);
                find.PreviousBtn.PerformClick();
                Assert.Equal(new[] { 0, 4 }, new[] { LJ.Controls.Grid.FoundCell.row, LJ.Controls.Grid.FoundCell.col });
                bool said = false;
                // From row 0 the first Next reaches row 1; the next Next has no further match, so
                // it raises a message box and FoundCell stays at row 1.
                find.NextBtn.PerformClick();
                TestApp.Answering(f => { said = true; Ok(f); }, () => find.NextBtn.PerformClick());
                Assert.True(said);
                Assert.Equal(1, LJ.Controls.Grid.FoundCell.row);
                find.Dispose();
            });
        }

        [Fact]
        public void PrintPutsTheGridOnTheSheetThatIsPrinted()
        {
            TestApp.Run(() =>
            {
                MainForm mf = StartOnHistory();
                Link(mf, "Bolt A");
                Link(mf, "bolt B");
                bool printed = false;
                // TestApp.Printed reports whether pressing Print produced output; the dialog is
                // then closed so the answer returns.
                TestApp.Answering(f => { printed = TestApp.Printed(() => TestApp.Press(f, "Print")); f.Close(); }, () => TestApp.Click(mf, "PrintGridBtn_Click"));
                Assert.True(printed);
                var sheet = TestApp.Get<DevExpress.XtraSpreadsheet.SpreadsheetControl>(mf, "tempgrid");
                // The second added row's link text lands in sheet cell (1, 4) of the tempgrid
                // spreadsheet.
                Assert.Equal("bolt B", Convert.ToString(((DevExpress.Spreadsheet.Range)sheet.ActiveWorksheet.Cells[1, 4]).Value));
                // The sheet's one page, drawn as the preview draws it.
                using (var b = new System.Drawing.Bitmap(850, 1100))
                using (var g = System.Drawing.Graphics.FromImage(b))
                {
                    // The page is 850×1100 with a 650×900 margin box starting at (100, 100); the
                    // bitmap stands in for the printer surface.
                    var page = new System.Drawing.Printing.PrintPageEventArgs(g, new System.Drawing.Rectangle(100, 100, 650, 900), new System.Drawing.Rectangle(0, 0, 850, 1100), null);
                    // printRow is reset to 0 so PrintPage starts from the sheet's first row no
                    // matter what the Print press left there.
                    sheet.GetType().GetField("printRow", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(sheet, 0);
                    sheet.GetType().GetMethod("PrintPage", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(sheet, new object[] { null, page });
                    Assert.False(page.HasMorePages);
                    // Range(100, 300) covers x = 100 to 399 on the line y = 101, just inside the
                    // top margin; any non-transparent pixel there shows the page drew something.
                    Assert.Contains(Enumerable.Range(100, 300), x => b.GetPixel(x, 101).A != 0);
                }
            });
        }

        [Fact]
        public void ExportWritesTheGridToCsvExcelHtmlAndPdf()
        {
            TestApp.Run(() =>
            {
                MainForm mf = StartOnHistory();
                Link(mf, "Bolt A");
                Link(mf, "bolt B");
                string dir = Path.Combine(TestApp.Home, "export");
                Directory.CreateDirectory(dir);
                foreach (string kind in new[] { "CSV", "Excel", "HTML", "PDF", "CSV" })
                {
                    // The file is named after the kind, so the first four passes write out.CSV,
                    // out.Excel, out.HTML and out.PDF. On the fifth pass out.CSV already exists
                    // and the output goes to again.csv.
                    string file = Path.Combine(dir, File.Exists(Path.Combine(dir, "out." + kind)) ? "again.csv" : "out." + kind);
                    TestApp.Click(mf, "ExportGridBtn_Click");
                    // The item is found while the menu is open, and the menu is closed before
                    // PerformClick so it does not stay open over the save dialog.
                    ToolStripItem item = MainForm.ExportMenu.Items.Cast<ToolStripItem>().First(i => i.Text == "Export to " + kind);
                    MainForm.ExportMenu.Close();
                    TestApp.Answering(f =>
                    {
                        if (f.Text.StartsWith("Export Data"))
                        {
                            // In the save dialog the visible editable combo box is the file name
                            // box; other boxes, such as overwrite or completion messages, are
                            // acknowledged.
                            TestApp.All(f).OfType<ComboBox>().First(c => c.Visible && c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                            TestApp.Press(f, "Save");
                        }
                        else Ok(f);
                    }, () => item.PerformClick());
                }
                // The five columns are Date, Quantity, Price, Charge and Linked Item, matching the
                // CSV header.
                Assert.Equal(5, MainForm.temptable.Columns.Count);
                string[] csv = File.ReadAllLines(Path.Combine(dir, "again.csv"));
                Assert.Equal("Date,Quantity,Price,Charge,Linked Item", csv[0]);
                Assert.EndsWith(",bolt B", csv[2]);
                using (FileStream x = File.OpenRead(Path.Combine(dir, "out.Excel")))
                    Assert.Equal("Bolt A", new NPOI.HSSF.UserModel.HSSFWorkbook(x).GetSheetAt(0).GetRow(1).GetCell(4).StringCellValue);
                Assert.Contains("<td>bolt B</td>", File.ReadAllText(Path.Combine(dir, "out.HTML")));
                Assert.Equal(1, PdfSharp.Pdf.IO.PdfReader.Open(Path.Combine(dir, "out.PDF"), PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import).PageCount);
            });
        }

        [Fact]
        public void EditDefaultRowsOfAGridListGivesThemToNewRecords()
        {
            TestApp.Run(() =>
            {
                MainForm mf = StartOnHistory();
                // Tab 5 is a grid list. On this tab FSData is indexed by column and
                // DisplayFieldData by row, as the assertions below read it.
                mf.RecordBook.SelectedIndex = 5;
                Application.DoEvents();
                try
                {
                    // Defaults skips its first value, so "Blade" and "Acme" fill boxes 1 and 2;
                    // the result is stored in 5data.dat and copied into records created afterward.
                    TestApp.Answering(f => Defaults(f, "", "Blade", "Acme"), () => ((Button)TestApp.All(mf).First(c => c.Name == "PartsEditGrid")).PerformClick());
                    Assert.True(File.Exists("5data.dat"));
                    TestApp.Click(mf, "tbCreateRecord_Click");
                    Assert.Equal("Blade", MainForm.myDatabase[1].tab[5].FSData[1].DisplayFieldData[0]);

                    // A table of more than five fields gets a box for each.
                    EditGridDefaultDialog.SelectedIndex = 6;
                    // The static SelectedIndex picks the tab a new EditTableForm edits; tab 6
                    // yields 8 boxes, one per field.
                    int boxes = 0;
                    TestApp.Answering(f => { if (f is EditGridDefaultDialog) boxes = EditGridDefaultDialog.DFields.Count; Defaults(f, "", "Saw"); }, () => new EditTableForm().ShowDialog());
                    Assert.Equal(8, boxes);

                    // A row closed by the title bar is not added; a type with no box of its own gets a
                    // text box, so each box keeps its field; Charge takes Hours × Rate once.
                    EditGridDefaultDialog.SelectedIndex = 4;
                    // Field 0 becomes an auto number field named Hours, and field 4 becomes Rate.
                    TabDefinition h = MainForm.template.TabPages[4];
                    h.FieldTypes[0] = "auto number";
                    h.FieldNames[0] = "Hours";
                    h.FieldNames[4] = "Rate";
                    // Two Inserts open two row dialogs: the first (shown 0) is closed from the
                    // title bar and dropped, and the second gets 2, 3, 2.00, blank and 5.
                    int shown = 0;
                    TestApp.Answering(f =>
                    {
                        if (f is EditTableForm) f.BeginInvoke((Action)(() => { TestApp.Press(f, "Insert"); TestApp.Press(f, "Insert"); TestApp.Press(f, "Close"); }));
                        else if (shown++ == 0) f.Close();
                        else
                        {
                            for (int i = 0; i < EditGridDefaultDialog.DFields.Count; i++)
                                ((Control)EditGridDefaultDialog.DFields[i]).Text = new[] { "2", "3", "2.00", "", "5" }[i];
                            TestApp.Press(f, "OK");
                        }
                    }, () => new EditTableForm().ShowDialog());
                    // Exactly one default row survives, with Charge filled as Hours 2 × Rate 5 =
                    // 10.
                    Assert.Equal(new object[] { "2", "3", "2.00", "10", "5" }, h.DefaultData.Rows.Cast<System.Data.DataRow>().Single().ItemArray);
                }
                finally { File.Delete("4data.dat"); File.Delete("5data.dat"); File.Delete("6data.dat"); }
            });
        }

        [Fact]
        public void GridListTicksAndCellsAreKept()
        {
            TestApp.Run(() =>
            {
                MainForm mf = StartOnHistory();
                // A three-column table with one row is saved as 5data.dat, so the record created
                // next receives it as its default row; the file is deleted straight after.
                var t = new System.Data.DataTable();
                for (int i = 0; i < 3; i++) t.Columns.Add();
                t.Rows.Add("", "Blade", "Acme");
                MainForm.SaveTable("5data.dat", t);
                try { TestApp.Click(mf, "tbCreateRecord_Click"); }
                finally { File.Delete("5data.dat"); }
                mf.RecordBook.SelectedIndex = 5;
                Application.DoEvents();
                SourceGrid.Grid g = TestApp.All(mf).OfType<SourceGrid.Grid>().First(c => c.Name == "grid5");
                // Row 0 of the SourceGrid appears to be a header, so grid row 1 is the first data
                // row, stored at DisplayFieldData[0] of each column's FSData.
                g[1, 0].Value = true;
                g[1, 2].Value = "Bolt Co";
                // Stepping away and back makes the form save the grid into the record and reload
                // it; the tick is kept as the text "True" and still shows as checked.
                TestApp.Click(mf, "tbPreviousRecord_Click");
                TestApp.Click(mf, "tbNextRecord_Click");
                Assert.Equal("True", MainForm.myDatabase[1].tab[5].FSData[0].DisplayFieldData[0]);
                Assert.Equal("Bolt Co", MainForm.myDatabase[1].tab[5].FSData[2].DisplayFieldData[0]);
                Assert.Single(MainForm.myDatabase[1].tab[5].FSData[2].HiddenFieldData);
                Assert.Equal(true, ((SourceGrid.Cells.CheckBox)g[1, 0]).Checked);
            });
        }
    }
}
