/*
 * Drives CSV import, barcode scanning and the data list by answering nested dialogs. Every answer
 * is wrapped in Once, because nested TestApp.Answering calls can offer the same form more than
 * once. Reply fills the first text box of an input box, presses Yes or OK, and records each
 * message in a list the tests search. Import maps three CSV columns to fields and returns those
 * messages; Stock builds a two-record database on top of it. The other tests work on the static
 * MainForm state that these leave behind.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DB.Tests
{
    public class ImportScanTests
    {
        static string Value(int rec, int tab, int field)
        {
            // Reads the first row of a tab of a record; on tab 0, field 2 holds the barcode and
            // field 7 the stock, as the tests use them.
            return MainForm.myDatabase[rec].tab[tab].FSData[0].DisplayFieldData[field];
        }

        static T C<T>(Form f, string name)
        {
            return TestApp.Get<T>(f, name);
        }

        // Each dialog is answered once, also by the timers of nested jobs.
        static Action<Form> Once(Action<Form> answer)
        {
            // The set compares Form instances, so Add returns false the second time the same form
            // is offered and the answer is skipped.
            var done = new HashSet<Form>();
            return f => { if (done.Add(f)) answer(f); };
        }

        // Answers an input box with text and a message box with Yes or OK, noting the message.
        static Action<Form> Reply(string text, List<string> said)
        {
            return f =>
            {
                // msgbox_text is a private field read by reflection; the null-conditional call
                // records null for forms without it, such as input boxes.
                said.Add(f.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)?.GetValue(f) as string);
                TextBox box = TestApp.All(f).OfType<TextBox>().FirstOrDefault();
                if (box != null) box.Text = text;
                TestApp.Press(f, TestApp.All(f).Any(c => c.Text == "&Yes" || c.Text == "Yes") ? "Yes" : "OK");
            };
        }

        /// <summary>File ▸ Import Comma Delimited on a file of lines; column 0 to the title, 1 to Barcode, 2 to Current Stock.</summary>
        static List<string> Import(MainForm mf, IEnumerable<string> lines)
        {
            // answer is declared first and assigned afterward, so the lambda can pass itself to
            // the nested Answering calls for the file dialog and the import messages.
            string csv = Path.Combine(TestApp.Home, "in.csv");
            Directory.CreateDirectory(TestApp.Home);
            File.WriteAllLines(csv, lines);
            var said = new List<string>();
            Action<Form> answer = null;
            answer = Once(f =>
            {
                if (f is ImportCSVForm imp)
                {
                    TestApp.Answering(answer, () => TestApp.Click(imp, "SelectImportFileBtn_Click"));
                    var sheet = TestApp.Get<DevExpress.XtraSpreadsheet.SpreadsheetControl>(imp, "ImportGrid").ActiveWorksheet;
                    foreach (var m in new[] { (0, MainForm.rectitle), (1, "Barcode"), (2, "Current Stock") })
                    {
                        // A cell in row 3 of the preview sheet selects the column, and the menu
                        // item names its target field; MainForm.rectitle stands for the record
                        // title.
                        sheet.SelectedCell = sheet.Cells[3, m.Item1];
                        TestApp.Click(imp, "ChooseFieldBtn_Click");
                        ImportCSVForm.ImportMenu.Items.Cast<ToolStripItem>().First(i => i.Text == m.Item2).PerformClick();
                    }
                    TestApp.Answering(answer, () => TestApp.Click(imp, "PerformImportBtn_Click"));
                    imp.Close();
                }
                else if (TestApp.All(f).Any(c => c.Text.Replace("&", "") == "Open"))
                {
                    // In the Open dialog the last editable combo box takes the path of the CSV
                    // file.
                    TestApp.All(f).OfType<ComboBox>().Last(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = csv;
                    TestApp.Press(f, "Open");
                }
                else Reply("", said)(f);
            });
            TestApp.Answering(answer, () => TestApp.Click(mf, "importCommaDelimitedToolStripMenuItem_Click"));
            return said;
        }

        [Fact]
        public void ImportBringsEachLineInAsOneRecord()
        {
            TestApp.Run(() =>
            {
                MainForm mf = TestApp.Start();
                List<string> said = Import(mf, new[] { "Hammer,111,5", "Saw,222,7", "Drill,333,9" });
                Assert.Contains("3 records imported.", said);
                // The three imported lines follow the initial "Untitled 1" record, and the stock
                // value 9 of the last line lands in field 7.
                Assert.Equal(new[] { "Untitled 1", "Hammer", "Saw", "Drill" }, MainForm.myDatabase.Select(r => r.Title));
                Assert.Equal("111", Value(1, 0, 2));
                Assert.Equal("9", Value(3, 0, 7));

                // A field mapped on a second description tab is greyed in the field menu, not the
                // first tab's field of the same number.
                TabDefinition notes = MainForm.template.TabPages[1];
                // Tab 1 becomes a second description tab, so its field "Notes" is offered in the
                // import field menu.
                notes.datatype = "description";
                MainForm.template.TabPages[1] = notes;
                var imp = new ImportCSVForm();
                imp.Show();
                TestApp.Click(imp, "ChooseFieldBtn_Click");
                ImportCSVForm.ImportMenu.Items.Cast<ToolStripItem>().First(i => i.Text == "Notes").PerformClick();
                TestApp.Click(imp, "ChooseFieldBtn_Click");
                ImportCSVForm.ImportMenu.Close();
                // After Notes is mapped, reopening the menu disables Notes but leaves enabled the
                // first tab's field with the same number, "Item".
                Assert.Equal(new[] { false, true }, new[] { "Notes", "Item" }.Select(n => ImportCSVForm.ImportMenu.Items.Cast<ToolStripItem>().First(i => i.Text == n).Enabled));
                imp.Close();
            });
        }

        [Fact]
        public void ImportStopsAtTenRecordsInTheTrial()
        {
            TestApp.Run(() =>
            {
                MainForm mf = TestApp.Start();
                // Twelve lines are offered, but the existing record plus nine imports reach the
                // limit of 10, so the last record is "Item9" at index 9.
                List<string> said = Import(mf, Enumerable.Range(1, 12).Select(i => "Item" + i + "," + i + ",1"));
                Assert.Equal(10, MainForm.myDatabase.Count);
                Assert.Equal("Item9", MainForm.myDatabase[9].Title);
                Assert.Contains("The trial version is limited to a maximum of 10 records. 9 records were imported.", said);
            });
        }

        /// <summary>Two records with barcodes 111 and 222 and stocks 5 and 7.</summary>
        static MainForm Stock(string template = "records.ttt")
        {
            MainForm mf = TestApp.Start(template);
            Import(mf, new[] { "Hammer,111,5", "Saw,222,7" });
            // The initial blank record is removed so Hammer is record 0 and Saw record 1;
            // DataNumber and DisplayRecord use 1-based numbers, so 1 shows Hammer.
            MainForm.myDatabase.RemoveAt(0);
            MainForm.DataNumber = 1;
            mf.DisplayRecord(1);
            return mf;
        }

        [Fact]
        public void ScanBarcodeJumpsShowsAddsAndRemovesQuantity()
        {
            TestApp.Run(() =>
            {
                MainForm mf = Stock();
                TabDefinition h = MainForm.template.TabPages[4];
                h.name = "Order History";
                MainForm.template.TabPages[4] = h;
                var said = new List<string>();
                ScanBarcodeForm sb = null;
                Action<Form> answer = null;
                answer = Once(f =>
                {
                    if (f is ScanBarcodeForm)
                    {
                        sb = (ScanBarcodeForm)f;
                        // Go picks a function, a mode and a barcode, then presses Go, with nested
                        // dialogs answered by the same answer.
                        void Go(string fn, string mode, string code) { C<RadioButton>(sb, fn).Checked = true; C<ComboBox>(sb, "modeBox").Text = mode; C<TextBox>(sb, "BarcodeBox").Text = code; TestApp.Answering(answer, C<Button>(sb, "GoBtn").PerformClick); }
                        // Worked numbers: adding one 222 takes Saw from 7 to 8; removing with the
                        // quantity prompt answered 3 gives 5. Adding 111 with detail uses quantity
                        // 4 from the row dialog, taking Hammer from 5 to 9 and logging 4 in its
                        // history.
                        Go("AddBtn", "Single Item", "222");
                        Assert.Equal("8", Value(1, 0, 7));
                        Go("RemoveBtn", "Multiple Items", "222");
                        Assert.Equal("5", Value(1, 0, 7));
                        Go("AddBtn", "Items with Detail", "111");
                        Assert.Equal("9", Value(0, 0, 7));
                        Assert.Equal("4", MainForm.myDatabase[0].tab[4].FSData.Last().DisplayFieldData[1]);
                        Go("DisplayBtn", "Single Item", "999");
                        Assert.Equal("Not Found", C<Label>(sb, "StatusLabel").Text);
                        Go("DisplayBtn", "Single Item", "111");
                        Assert.Equal("9", C<TextBox>(sb, "QuantityBox").Text);
                        // Jumping to 222 leaves the main form on record 2, Saw, whose Current
                        // Stock box shows 5.
                        Go("JumpBtn", "Single Item", "222");
                    }
                    else if (f is EditGridDialog)
                    {
                        ((TextBox)EditGridDialog.DFields[1]).Text = "4";
                        // The Deactivate handler is run before OK, as it would run when the dialog
                        // loses focus.
                        TestApp.Click(f, "EditGridDialog_Deactivate");
                        TestApp.Press(f, "OK");
                    }
                    else Reply("3", said)(f);
                });
                TestApp.Answering(answer, () => TestApp.Click(mf, "ScanbarcodeButton_Click"));
                Assert.Equal(2, MainForm.DataNumber);
                Assert.Equal("5", ((TextBox)MainForm.template.TabPages[0].Fields[7]).Text);
            });
        }

        [Fact]
        public void ScanChangesTheQuantityOnTheQuantityFieldsTab()
        {
            TestApp.Run(() =>
            {
                Stock();
                MainForm.myDatabase[0].tab[1].FSData[0].DisplayFieldData[0] = "5";
                // Here the quantity lives on tab 1 field 0, apart from the barcode on tab 0 field
                // 2, and adding one takes it from 5 to 6.
                var sb = new ScanBarcodeForm { barcodetab = 0, barcodefield = 2, quantitytab = 1, quantityfield = 0 };
                sb.Show();
                C<RadioButton>(sb, "AddBtn").Checked = true;
                C<TextBox>(sb, "BarcodeBox").Text = "111";
                C<Button>(sb, "GoBtn").PerformClick();
                Assert.Equal("6", Value(0, 1, 0));
                // A quantity that is not a number is left, and the status says so.
                MainForm.myDatabase[0].tab[1].FSData[0].DisplayFieldData[0] = "";
                C<Button>(sb, "GoBtn").PerformClick();
                Assert.Equal("", Value(0, 1, 0));
                Assert.Equal(System.Drawing.Color.Red, C<Label>(sb, "StatusLabel").ForeColor);
                sb.Close();
            });
        }

        [Fact]
        public void WithoutAQuantityFieldScanJumpsToTheBarcode()
        {
            TestApp.Run(() =>
            {
                MainForm mf = Stock();
                // Field 7 is retyped as a number field, so no quantity field is found and scanning
                // 222 only jumps to Saw.
                MainForm.template.TabPages[0].FieldTypes[7] = "number";
                var said = new List<string>();
                TestApp.Answering(Reply("222", said), () => TestApp.Click(mf, "ScanbarcodeButton_Click"));
                Assert.Equal(2, MainForm.DataNumber);
                Assert.Equal("Saw", mf.nameBox.Text);

                mf = TestApp.Start("classes.ttt");
                // classes.ttt has no barcode field, so scanning only reports that.
                TestApp.Answering(Reply("", said), () => TestApp.Click(mf, "ScanbarcodeButton_Click"));
                Assert.Contains("Barcode field not found.", said);
            });
        }

        [Fact]
        public void DataListKeepsMembersInTheDatabaseFile()
        {
            TestApp.Run(() =>
            {
                // Datalist is static, so it is reset before Start to drop members left by earlier
                // tests.
                MainForm.Datalist = new TabData();
                MainForm mf = TestApp.Start("library.ttt");
                Assert.True(mf.DataListMenuItem.Available);
                var said = new List<string>();
                Action<Form> answer = null;
                answer = Once(f =>
                {
                    if (f is DataListForm dl)
                    {
                        // Three members are added unsorted, then sorted by the first field chosen
                        // from FieldMenu, which puts Al first.
                        foreach (string[] m in new[] { new[] { "Zoe", "M2", "555" }, new[] { "Al", "M1", "444" }, new[] { "Bo", "M3", "333" } })
                        {
                            C<Button>(dl, "AddItemBtn").PerformClick();
                            for (int i = 0; i < 3; i++) dl.edits[i].Text = m[i];
                            C<Button>(dl, "SaveItemBtn").PerformClick();
                        }
                        C<Button>(dl, "SortItemBtn").PerformClick();
                        Assert.Equal(new[] { "Name", "Member ID", "Phone" }, MainForm.FieldMenu.Items.Cast<ToolStripItem>().Select(i => i.Text));
                        MainForm.FieldMenu.Items[0].PerformClick();
                        MainForm.FieldMenu.Close();
                        Assert.Equal("Al", C<LJ.Controls.Grid>(dl, "DataGrid").GetCell(0, 0));

                        // Only this main form hears DataChanged, not those of earlier tests.
                        var ev = typeof(DataEvents).GetField("DataChanged", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);
                        // Only the last subscriber, this test's main form, is kept in DataChanged.
                        ev.SetValue(null, ((Delegate)ev.GetValue(null)).GetInvocationList().Last());
                        C<Button>(dl, "FindItemBtn").PerformClick();
                        dl.find.findBox.Text = "555";
                        dl.find.NextBtn.PerformClick();
                        // After sorting, the order is Al, Bo, Zoe, so the phone 555 is found in
                        // row 2.
                        Assert.Equal(2, MainForm.NextFindRow);
                        dl.find.Dispose();

                        // The scan prompt is answered "M3", which loads Bo; removing Bo leaves two
                        // members.
                        TestApp.Answering(answer, C<Button>(dl, "ScanBtn").PerformClick);
                        Assert.Equal("Bo", dl.edits[0].Text);
                        TestApp.Answering(answer, C<Button>(dl, "RemoveItemBtn").PerformClick);
                        Assert.Equal(2, C<LJ.Controls.Grid>(dl, "DataGrid").Rows.Count);
                        TestApp.Answering(answer, C<Button>(dl, "CloseBtn").PerformClick);
                    }
                    else Reply("M3", said)(f);
                });
                TestApp.Answering(answer, () => TestApp.Click(mf, "DataListMenuItem_Click"));
                TestApp.Answering(Reply("", said), () => TestApp.Click(mf, "SaveDatabaseBtn_Click"));

                MainForm.Datalist = new TabData();
                // Restarting with library.ttt reloads Datalist from the saved database, so the two
                // remaining members come back in sorted order.
                TestApp.Answering(Reply("", said), () => TestApp.Start("library.ttt", false));
                Assert.Equal(new[] { "Al|M1|444", "Zoe|M2|555" }, MainForm.Datalist.FSData.Select(r => string.Join("|", r.DisplayFieldData)));
            });
        }
    }
}
