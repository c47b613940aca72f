/*
 * Drives the records window through TestApp, checking record creation, navigation, copy and paste,
 * deletion, saving and reopening, passwords, read-only locking, the ten-record trial limit, new
 * database, password setting, reset and exit. Each test starts the form with TestApp.Start inside
 * TestApp.Run and reads results both from the screen and from the static MainForm state:
 * myDatabase, template, filename and the two passwords. Dialogs raised by a click are answered by
 * a handler given to TestApp.Answering, which here presses a named button. TypeAndSave fills one
 * record across several tab kinds and saves it, giving the file that the open and password tests
 * reload.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DB.Tests
{
    public class RecordsTests
    {
        /// <summary>
        /// Looks up a field by its template name: the name's position in FieldNames picks the
        /// control from Fields, and the cast expects a text box there.
        /// </summary>
        static TextBox Field(int tab, string name)
        {
            TabDefinition t = MainForm.template.TabPages[tab];
            return (TextBox)t.Fields[t.FieldNames.IndexOf(name)];
        }

        static Control Named(MainForm mf, string name)
        {
            // Searches the form's whole control tree as TestApp.All lists it; First throws if no
            // control has that name.
            return TestApp.All(mf).First(c => c.Name == name);
        }

        static string Counter(MainForm mf)
        {
            // The label reads as position of total, e.g. "2 of 2" after one record is created.
            return TestApp.Get<Label>(mf, "recounter").Text;
        }

        static void OkAll(Form f)
        {
            // Dialogs that offer Yes get Yes and all others get OK; & is stripped because a
            // button's text may carry a mnemonic marker such as &Yes. A form with no direct child
            // controls is pressed with OK at once.
            TestApp.Press(f, f.Controls.OfType<Control>().Any() && TestApp.All(f).Any(c => c is Button && c.Text.Replace("&", "") == "Yes") ? "Yes" : "OK");
        }

        /// <summary>Types a value into every kind of tab of the first record and saves it to a file.</summary>
        static string TypeAndSave(MainForm mf)
        {
            // Tab 0 values are typed on screen rather than into the record, so saving has to take
            // them from the fields.
            Field(0, "Item").Text = "Hammer";
            Field(0, "Sale Price").Text = "12.50";
            ((RichTextBoxExtended.RichTextBoxExtended)Named(mf, "richnote1")).Text = "Oil weekly";
            ((ComboBox)Named(mf, "cb2")).Text = "Repaired";
            ((MyListBox)Named(mf, "checklist3")).SetItemChecked(1, true);
            RecordData r = MainForm.myDatabase[0];
            // The grid tabs get rows straight in the record data: tab 4 a row of five cells with
            // an empty last one, tab 6 a row of eight image names img0 to img7, each with the same
            // count of empty hidden cells.
            r.tab[4].FSData.Add(new FieldRows { DisplayFieldData = new List<string> { "01-Jan-2026", "3", "4.00", "12.00", "" }, HiddenFieldData = new List<string> { "", "", "", "", "" } });
            r.tab[6].FSData.Add(new FieldRows { DisplayFieldData = Enumerable.Range(0, 8).Select(i => "img" + i).ToList(), HiddenFieldData = Enumerable.Repeat("", 8).ToList() });
            // Setting filename gives the save button its target, which the caller then checks with
            // File.Exists.
            string file = Path.Combine(TestApp.Home, "round.trt");
            MainForm.filename = file;
            // Any confirmation raised during the save is accepted through OkAll.
            TestApp.Answering(OkAll, () => TestApp.Click(mf, "SaveDatabaseBtn_Click"));
            return file;
        }

        [Fact]
        public void StartShowsTheTemplatesTabsAndOneNewRecord()
        {
            TestApp.Run(() =>
            {
                MainForm mf = TestApp.Start();
                // Tab captions on screen must match the template's tab names one for one and in
                // order.
                Assert.Equal(MainForm.template.TabPages.Select(t => t.name), mf.RecordBook.TabPages.Cast<TabPage>().Select(p => p.Text));
                // A fresh start holds a single record named Untitled 1.
                Assert.Equal("Untitled 1", mf.nameBox.Text);
                Assert.Equal("1 of 1", Counter(mf));
            });
        }

        [Fact]
        public void SaveThenOpenGivesBackEveryTabTypeAndResumesAtStart()
        {
            TestApp.Run(() =>
            {
                MainForm mf = TestApp.Start();
                string file = TypeAndSave(mf);
                Assert.True(File.Exists(file));

                MainForm again = null;
                // Starting again without fresh data reopens the file last saved, so filename comes
                // back as that file; prompts on the way are accepted.
                TestApp.Answering(OkAll, () => again = TestApp.Start(freshData: false));
                Assert.Equal(file, MainForm.filename);
                RecordData r = MainForm.myDatabase[0];
                // Hammer reads back from the record and 12.50 shows again in the Sale Price box,
                // so reopening also puts the first record on screen.
                Assert.Equal("Hammer", r.tab[0].FSData[0].DisplayFieldData[0]);
                Assert.Equal("12.50", Field(0, "Sale Price").Text);
                // The rich text note comes back in the hidden cell; TrimEnd drops trailing white
                // space the stored note may carry.
                Assert.Equal("Oil weekly", r.tab[1].FSData[0].HiddenFieldData[0].TrimEnd());
                Assert.Equal("Repaired", r.tab[2].FSData[0].DisplayFieldData[0]);
                // Ticking item 1 of the checklist is stored as the text true in cell 1.
                Assert.Equal("true", r.tab[3].FSData[0].DisplayFieldData[1]);
                // Cell 3 of the tab 4 row and cell 7 of the image row come through the save and
                // reopen unchanged.
                Assert.Equal("12.00", r.tab[4].FSData[0].DisplayFieldData[3]);
                Assert.Equal("img7", r.tab[6].FSData[0].DisplayFieldData[7]);
                // The template's update function for column 1 of tab 4 is read back as Add.
                Assert.Equal("Add", MainForm.template.TabPages[4].FieldUpdateFunction[1]);
            });
        }

        [Fact]
        public void OpenAsksForThePasswordAndReadOnlyDisablesSaving()
        {
            TestApp.Run(() =>
            {
                MainForm mf = TestApp.Start();
                // Both passwords are set before saving so the saved file asks for one when opened.
                MainForm.fullpassword = "full";
                MainForm.readonlypassword = "look";
                string file = TypeAndSave(mf);
                DataFile df = TestApp.Get<DataFile>(mf, "dataFile");
                string bad = Path.Combine(TestApp.Home, "bad.trt");
                // A file holding only x is no database, and LoadDatabase returns false once its
                // message is accepted.
                File.WriteAllText(bad, "x");
                TestApp.Answering(OkAll, () => Assert.False(df.LoadDatabase(bad)));

                // File > Open of that file, the password asked and cancelled: the open file stays the one saved to.
                MainForm.filename = Path.Combine(TestApp.Home, "other.trt");
                // The handler cancels the password prompt, types the saved file into the editable
                // combo box of the Open dialog and presses Open, and answers No to anything else.
                TestApp.Answering(f =>
                {
                    if (f is GetPassword) TestApp.Press(f, "Cancel");
                    else if (f.Text == "Open Database") { TestApp.All(f).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file; TestApp.Press(f, "Open"); }
                    else TestApp.Press(f, "No");
                }, () => TestApp.Click(mf, "openToolStripMenuItem_Click"));
                Assert.Equal(Path.Combine(TestApp.Home, "other.trt"), MainForm.filename);

                // A wrong password followed by Cancel makes the load fail.
                TestApp.Answering(f => { if (f is GetPassword) { TestApp.All(f).OfType<TextBox>().First().Text = "wrong"; TestApp.Press(f, "Ok"); TestApp.Press(f, "Cancel"); } else OkAll(f); },
                    () => Assert.False(df.LoadDatabase(file)));
                // The full password opens the file with saving enabled and leaves fullpassword as
                // it was.
                TestApp.Answering(f => { if (f is GetPassword) { TestApp.All(f).OfType<TextBox>().First().Text = "full"; TestApp.Press(f, "Ok"); } else OkAll(f); },
                    () => Assert.True(df.LoadDatabase(file)));
                Assert.True(mf.saveToolStripMenuItem.Enabled);
                Assert.Equal("full", MainForm.fullpassword);
                // The read-only password opens the same file with Save disabled.
                TestApp.Answering(f => { if (f is GetPassword) { TestApp.All(f).OfType<TextBox>().First().Text = "look"; TestApp.Press(f, "Ok"); } else OkAll(f); },
                    () => Assert.True(df.LoadDatabase(file)));
                Assert.False(mf.saveToolStripMenuItem.Enabled);
                // Opening with the full password after a read-only open turns all three save
                // controls back on.
                TestApp.Answering(f => { if (f is GetPassword) { TestApp.All(f).OfType<TextBox>().First().Text = "full"; TestApp.Press(f, "Ok"); } else OkAll(f); },
                    () => Assert.True(df.LoadDatabase(file)));
                Assert.True(mf.saveToolStripMenuItem.Enabled && mf.saveAsToolStripMenuItem.Enabled && mf.SaveDatabaseBtn.Enabled);
            });
        }

        [Fact]
        public void FileSaveSaysWhereTheFileWasSaved()
        {
            TestApp.Run(() =>
            {
                MainForm mf = TestApp.Start();
                MainForm.filename = Path.Combine(TestApp.Home, "menu.trt");
                var said = new List<string>();
                // The text of each dialog is collected, so exactly one message must appear and it
                // must name the saved path.
                TestApp.Answering(f => { said.Add(TestApp.Get<string>(f, "msgbox_text")); OkAll(f); }, () => TestApp.Click(mf, "saveToolStripMenuItem_Click"));
                Assert.Equal(new[] { "File has been saved to " + MainForm.filename }, said);
            });
        }

        [Fact]
        public void CreateNavigateCopyPasteAndDeleteRecords()
        {
            TestApp.Run(() =>
            {
                MainForm mf = TestApp.Start();
                // Item of record 1 is typed on screen before the second record is made.
                Field(0, "Item").Text = "First";
                TestApp.Click(mf, "tbCreateRecord_Click");
                Assert.Equal("2 of 2", Counter(mf));
                Assert.Equal("Untitled 2", mf.nameBox.Text);

                // Going back shows record 1's Item again for copying; record 2 shows an empty Item
                // until the paste.
                TestApp.Click(mf, "tbPreviousRecord_Click");
                Assert.Equal("First", Field(0, "Item").Text);
                TestApp.Get<ToolStripMenuItem>(mf, "copyRecordToolStripMenuItem").PerformClick();
                TestApp.Click(mf, "tbNextRecord_Click");
                Assert.Equal("", Field(0, "Item").Text);
                TestApp.Get<ToolStripMenuItem>(mf, "pasteRecordToolStripMenuItem").PerformClick();
                // The paste writes into record 2's data at index 1, not just onto the screen.
                Assert.Equal("First", MainForm.myDatabase[1].tab[0].FSData[0].DisplayFieldData[0]);

                // Deleting asks for confirmation, answered Yes, which leaves one record.
                TestApp.Answering(f => TestApp.Press(f, "Yes"), () => TestApp.Click(mf, "DeleteButton_Click"));
                Assert.Equal("1 of 1", Counter(mf));
            });
        }

        [Fact]
        public void TrialStopsAtTenRecords()
        {
            TestApp.Run(() =>
            {
                MainForm mf = TestApp.Start();
                // Nine creations plus the starting record make ten; the eleventh attempt raises a
                // message and adds nothing.
                for (int i = 0; i < 9; i++)
                    TestApp.Click(mf, "tbCreateRecord_Click");
                Assert.Equal(10, MainForm.myDatabase.Count);
                TestApp.Answering(OkAll, () => TestApp.Click(mf, "tbCreateRecord_Click"));
                Assert.Equal(10, MainForm.myDatabase.Count);
            });
        }

        [Fact]
        public void MovingToARecordWithAnotherReadOnlyFlagKeepsItsFields()
        {
            TestApp.Run(() =>
            {
                MainForm mf = TestApp.Start();
                Field(0, "Item").Text = "Locked";
                TestApp.Get<CheckBox>(mf, "readonlyBox").Checked = true;
                // DoEvents lets pending window messages from ticking the box be handled before the
                // record changes.
                Application.DoEvents();
                // Record 1 is read-only with Item Locked; record 2 is then typed as Open.
                TestApp.Click(mf, "tbCreateRecord_Click");
                Field(0, "Item").Text = "Open";
                // Back on record 1, its data and its ticked box are restored, and the field still
                // shows Locked.
                TestApp.Click(mf, "tbPreviousRecord_Click");
                Assert.Equal("Locked", MainForm.myDatabase[0].tab[0].FSData[0].DisplayFieldData[0]);
                Assert.True(TestApp.Get<CheckBox>(mf, "readonlyBox").Checked);
                Assert.Equal("Locked", Field(0, "Item").Text);
                // Record 2 keeps Open and shows the box unticked, so the flag goes with each
                // record.
                TestApp.Click(mf, "tbNextRecord_Click");
                Assert.Equal("Open", MainForm.myDatabase[1].tab[0].FSData[0].DisplayFieldData[0]);
                Assert.False(TestApp.Get<CheckBox>(mf, "readonlyBox").Checked);
            });
        }

        [Fact]
        public void ReadOnlyLocksTheRecordsFieldsAndNoOtherRecords()
        {
            TestApp.Run(() =>
            {
                MainForm mf = TestApp.Start();
                TestApp.Click(mf, "tbCreateRecord_Click");
                TestApp.Get<CheckBox>(mf, "readonlyBox").Checked = true;
                Application.DoEvents();
                // Clicking Item of the read-only record 2 goes through textBox_Click with the
                // field as sender.
                TestApp.Click(mf, "textBox_Click", Field(0, "Item"));
                TestApp.Click(mf, "tbPreviousRecord_Click");
                // Record 1 stays unlocked, while record 2's Sale Price, a field other than the one
                // clicked, is locked, so the lock covers the whole record.
                Assert.False(Field(0, "Item").ReadOnly);
                TestApp.Click(mf, "tbNextRecord_Click");
                Assert.True(Field(0, "Sale Price").ReadOnly);
            });
        }

        [Fact]
        public void NewDatabaseForgetsTheOldFileNameAndPasswords()
        {
            TestApp.Run(() =>
            {
                MainForm mf = TestApp.Start();
                MainForm.fullpassword = "full";
                MainForm.readonlypassword = "look";
                string file = TypeAndSave(mf);
                // Opening with the read-only password disables the save button before New is
                // tried.
                TestApp.Answering(f => { if (f is GetPassword) { TestApp.All(f).OfType<TextBox>().First().Text = "look"; TestApp.Press(f, "Ok"); } else OkAll(f); },
                    () => Assert.True(TestApp.Get<DataFile>(mf, "dataFile").LoadDatabase(file)));
                Assert.False(mf.SaveDatabaseBtn.Enabled);
                // The question about saving the existing database is answered No; any other dialog
                // gets Yes when it offers one, else OK.
                TestApp.Answering(f => TestApp.Press(f, TestApp.All(f).Any(c => c.Text.Contains("save the existing")) ? "No" : (TestApp.All(f).Any(c => c.Text == "&Yes" || c.Text == "Yes") ? "Yes" : "OK")),
                    () => TestApp.Click(mf, "newDatabaseToolStripMenuItem_Click"));
                // New clears filename and both passwords, keeps a single record and enables all
                // saving controls again.
                Assert.Equal("", MainForm.filename);
                Assert.Equal("", MainForm.fullpassword + MainForm.readonlypassword);
                Assert.Single(MainForm.myDatabase);
                Assert.True(mf.saveToolStripMenuItem.Enabled && mf.saveAsToolStripMenuItem.Enabled && mf.SaveDatabaseBtn.Enabled);
            });
        }
    
        [Fact]
        public void SetPasswordStoresBothPasswordsOnlyWhenConfirmed()
        {
            TestApp.Run(() =>
            {
                MainForm mf = TestApp.Start();
                TestApp.Answering(f =>
                {
                    var sp = (SetPasswordForm)f;
                    // A mismatched confirmation, a against b, must leave fullpassword empty and
                    // keep the form open for a second try.
                    sp.fullBox.Text = "a"; sp.fullConfirmBox.Text = "b";
                    TestApp.Press(f, "Ok");
                    Assert.Equal("", MainForm.fullpassword);
                    // With both pairs matching, a is stored as the full password and r as the
                    // read-only one.
                    sp.fullConfirmBox.Text = "a"; sp.readBox.Text = sp.readConfirmBox.Text = "r";
                    TestApp.Press(f, "Ok");
                }, () => TestApp.Click(mf, "SetPasswordBtn_Click"));
                Assert.Equal("a", MainForm.fullpassword);
                Assert.Equal("r", MainForm.readonlypassword);
            });
        }

        [Fact]
        public void ExitAsksToSaveThenOffersTheOrderFormAndResetRestoresDefaults()
        {
            TestApp.Run(() =>
            {
                MainForm mf = TestApp.Start();
                // Reset puts GraphFormWidth back to 800 from the 5 set here.
                MainForm.GraphFormWidth = 5;
                TestApp.Answering(OkAll, () => TestApp.Click(mf, "resetApplicationToolStripMenuItem_Click"));
                Assert.Equal(800, MainForm.GraphFormWidth);

                Field(0, "Item").Text = "Kept";
                MainForm.filename = Path.Combine(TestApp.Home, "exit.trt");
                var shown = new List<string>();
                // Each form shown is recorded by type name; the order form is closed and the rest
                // accepted, so the answer to the save question writes exit.trt.
                TestApp.Answering(f => { shown.Add(f.GetType().Name); if (f is OrderForm) f.Close(); else OkAll(f); }, () => TestApp.Click(mf, "ExitButton_Click"));
                // Exit shows two message boxes before the order form.
                Assert.Equal(new[] { "MessageBoxForm", "MessageBoxForm", "OrderForm" }, shown);
                Assert.True(File.Exists(MainForm.filename));
            });
        }
}
}
