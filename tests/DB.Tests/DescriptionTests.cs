/*
 * Drives the record form through its field types and related features as a user would, and checks
 * both the controls on screen and the record data kept in MainForm.myDatabase. Tests type into
 * fields, raise clicks through reflection, and answer each dialog an action opens with
 * TestApp.Answering. Helpers find fields by their template name or by the generated control name,
 * and find the pop-up menu on screen through a private ToolStripManager list. Every test runs
 * inside TestApp.Run and starts the form with TestApp.Start. Stored values are read at indexes
 * that follow the template's field order, and tests move between records with the toolbar handlers
 * before reading what was stored.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace DB.Tests
{
    public class DescriptionTests
    {
        /// <summary>
        /// Finds a field by its position in the tab's FieldNames list and returns the control at
        /// the same index in Fields. An unknown name gives index -1 and the lookup throws. A field
        /// whose control is not a TextBox throws InvalidCastException.
        /// </summary>
        static TextBox Field(int tab, string name)
        {
            TabDefinition t = MainForm.template.TabPages[tab];
            return (TextBox)t.Fields[t.FieldNames.IndexOf(name)];
        }

        /// <summary>
        /// Matches on the generated control Name, which follows forms such as "Tab:lb:index" or
        /// "Tab:dcb10:DateClearBtn". First throws InvalidOperationException when no control of the
        /// form has that name.
        /// </summary>
        static T Named<T>(MainForm mf, string name) where T : Control
        {
            return (T)TestApp.All(mf).First(c => c.Name == name);
        }

        /// <summary>Raises a control's event (Click, DoubleClick) as the user would, through every handler attached.</summary>
        static void Raise(Control c, string ev = "OnClick")
        {
            // The On* methods are protected, so they are reached through reflection with
            // NonPublic. A name with no such method makes GetMethod return null, and Invoke then
            // throws NullReferenceException. DoEvents lets work posted by the handlers run before
            // the caller goes on.
            typeof(Control).GetMethod(ev, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { EventArgs.Empty });
            Application.DoEvents();
        }

        static string Message(Form f)
        {
            // Gives the message text only for the message box form and null for any other dialog.
            // Callers use `Message(f) ?? f.Text` to record either the message or the dialog's
            // title.
            return f.GetType().Name == "MessageBoxForm" ? TestApp.Get<string>(f, "msgbox_text") : null;
        }

        static ToolStripItem Item(ToolStripItemCollection items, string text)
        {
            // Matches the exact item Text and throws when no item has it.
            return items.Cast<ToolStripItem>().First(i => i.Text == text);
        }

        /// <summary>The menu a menu field pops up.</summary>
        static ToolStripDropDownMenu ShownMenu()
        {
            // ToolStripManager keeps a private static list of weak references to every tool strip.
            // Targets that have been collected come back as null and are dropped by OfType.
            var all = (List<WeakReference>)typeof(ToolStripManager).GetField("toolstrips", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            // A field's menu is recognised as a visible drop-down with more than two items whose
            // second item is "Add Category". Last picks the most recently registered one, so this
            // must be called while the menu is open, that is after Raise on the field.
            return all.Select(w => w.Target).OfType<ToolStripDropDownMenu>().Last(m => m.Visible && m.Items.Count > 2 && m.Items[1].Text == "Add Category");
        }

        static RecordData Rec(int i)
        {
            // Record i in database order; record 0 is the first record created by Start.
            return MainForm.myDatabase[i];
        }

        [Fact]
        public void DescriptionFieldsKeepTypedValuesDerivedTotalsFilesClearedDatesAndAutoNumbers()
        {
            // Covers automatic arithmetic fields, a file field, a date field with its clear button
            // and the stock auto-number in one database. It then restarts with a second template
            // to check a total that sums two fields.
            TestApp.Run(() =>
            {
                MainForm mf = TestApp.Start();
                mf.nameBox.Text = "Hammer";
                Field(0, "Sale Price").Text = "12.50";
                Field(0, "Cost Price").Text = "5";
                // Profit is computed as soon as the prices are typed: 12.50 - 5 gives 7.5, shown
                // without trailing zeros.
                Assert.Equal("7.5", Field(0, "Profit (automatic)").Text);
                string manual = Path.Combine(TestApp.Home, "manual.pdf");
                File.WriteAllText(manual, "x");
                // Clicking the Manual field opens a file dialog. The handler puts the path into
                // the dialog's editable combo box and presses Open, so the chosen path lands in
                // the field.
                TestApp.Answering(f => { TestApp.All(f).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = manual; TestApp.Press(f, "Open"); },
                    () => Raise(Field(0, "Manual")));
                Assert.Equal(manual, Field(0, "Manual").Text);
                // Index 10 of tab 0 is the date picker, and the same index is read from
                // DisplayFieldData below.
                DateTimePicker bought = (DateTimePicker)MainForm.template.TabPages[0].Fields[10];
                bought.Value = new DateTime(2026, 3, 4);
                TestApp.Click(mf, "tbCreateRecord_Click");
                // Creating a record saves the shown one first, and the date is stored as day,
                // abbreviated month and four-digit year.
                Assert.Equal("04-Mar-2026", Rec(0).tab[0].FSData[0].DisplayFieldData[10]);
                // Goes back to the first record, clears its date with the button for field 10,
                // then moves forward so the cleared value is written back to record 0.
                TestApp.Click(mf, "tbPreviousRecord_Click");
                Named<Button>(mf, "Description:dcb10:DateClearBtn").PerformClick();
                TestApp.Click(mf, "tbNextRecord_Click");

                List<string> first = Rec(0).tab[0].FSData[0].DisplayFieldData;
                Assert.Equal("Hammer", Rec(0).Title);
                // Indexes 3 to 6 hold the stock number, sale price, cost price and profit. The
                // prices keep the text as typed ("12.50"), and the profit keeps the computed text.
                Assert.Equal(new[] { "1", "12.50", "5", "7.5" }, new[] { first[3], first[4], first[5], first[6] });
                Assert.Equal(manual, first[13]);
                // A cleared date is stored as blank text, so Trim is applied before comparing with
                // the empty string.
                Assert.Equal("", first[10].Trim());
                // The second record's stock number is one more than the first's.
                Assert.Equal("2", Field(0, "Stock Number").Text);

                mf = TestApp.Start("shop.ttt");
                Field(0, "Parts Cost").Text = "3";
                Field(0, "Labour Cost").Text = "4.25";
                // 3 + 4.25 gives 7.25.
                Assert.Equal("7.25", Field(0, "Total Cost").Text);
                // Field 6 of the Item tab is retyped to Date through its label's setup dialog.
                // After that, the test expects the total to follow Labour Cost alone (4.5), so the
                // retyped field no longer counts towards the sum.
                TestApp.Answering(f => { ((FieldSetupForm)f).typeBox.SelectedItem = "Date"; TestApp.Press(f, "Ok"); },
                    () => Raise(Named<Label>(mf, "Item:lb:6")));
                Field(0, "Labour Cost").Text = "4.5";
                Assert.Equal("4.5", Field(0, "Total Cost").Text);
            });
        }

        [Fact]
        public void WebSummaryAddressSendsAFieldWhoseNameEndsAnEarlierOne()
        {
            TestApp.Run(() =>
            {
                MainForm mf = TestApp.Start();
                // Renaming field 5 to "Price" gives a name that is the tail of field 4's name
                // "Sale Price". The summary must still send each value under its own name.
                MainForm.template.TabPages[0].FieldNames[5] = "Price";
                Field(0, "Price").Text = "5";
                // SaveRecord copies the typed values into the current record before the URL is
                // built.
                mf.SaveRecord(MainForm.DataNumber);
                // Spaces in field names become underscores. The unfilled sale price goes out as
                // 0.00 and only the renamed field carries 5.
                Assert.Contains("&Sale_Price=0.00&Price=5&", mf.CreateWebSummaryURL());
            });
        }

        /// <summary>The dark pixels the screen shows in a picker's text area, once its paints are done.</summary>
        static int Ink(Control c)
        {
            // DoEvents lets pending paints finish before the screen is read.
            Application.DoEvents();
            using (var b = new System.Drawing.Bitmap(c.Width, c.Height))
            {
                using (var g = System.Drawing.Graphics.FromImage(b))
                    g.CopyFromScreen(c.PointToScreen(System.Drawing.Point.Empty), System.Drawing.Point.Empty, c.Size);
                // Skips a 4-pixel border on each side and a further 24 pixels on the right, where
                // the drop-down button sits. For a 100 by 20 picker this scans x 4 to 75 and y 4
                // to 15, counting pixels with brightness below 0.5.
                return Enumerable.Range(4, c.Width - 28).Sum(x => Enumerable.Range(4, c.Height - 8).Count(y => b.GetPixel(x, y).GetBrightness() < 0.5));
            }
        }

        [Fact]
        public void DatePickerShowsTheShownRecordsDateOrNothing()
        {
            // The picker shows text only while the shown record has a date: text is present after
            // setting a value, gone on a new blank record, back on the earlier record, and gone
            // after the clear button.
            TestApp.Run(() =>
            {
                MainForm mf = TestApp.Start();
                DateTimePicker bought = (DateTimePicker)MainForm.template.TabPages[0].Fields[10];
                bought.Value = new DateTime(2026, 3, 4);
                Assert.NotEqual(0, Ink(bought));
                TestApp.Click(mf, "tbCreateRecord_Click");
                Assert.Equal(0, Ink(bought));
                TestApp.Click(mf, "tbPreviousRecord_Click");
                Assert.NotEqual(0, Ink(bought));
                Named<Button>(mf, "Description:dcb10:DateClearBtn").PerformClick();
                Assert.Equal(0, Ink(bought));
            });
        }

        [Fact]
        public void MenuFieldTakesAChoiceWithItsPathAddsACategoryAndClears()
        {
            // A menu field shows only the chosen leaf in the box but keeps the full path, joined
            // with " : ", in the record's hidden data. The record is updated at once, without
            // moving to another record.
            TestApp.Run(() =>
            {
                MainForm mf = TestApp.Start();
                TextBox cat = Field(0, "Category");
                Raise(cat);
                ((ToolStripMenuItem)Item(ShownMenu().Items, "Tools")).DropDownItems.Cast<ToolStripItem>().First(i => i.Text == "Hand Tools").PerformClick();
                Assert.Equal("Hand Tools", cat.Text);
                Assert.Equal("Tools : Hand Tools", Rec(0).tab[0].FSData[0].HiddenFieldData[1]);

                Raise(cat);
                // "Add Category" opens the choices dialog. Appending a line adds a new top-level
                // entry, and that entry appears the next time the menu opens.
                TestApp.Answering(f => { ((MenuChoiceForm)f).choicesBox.Text += "\r\nGarden"; TestApp.Press(f, "Ok"); },
                    () => Item(ShownMenu().Items, "Add Category").PerformClick());
                Raise(cat);
                Item(ShownMenu().Items, "Garden").PerformClick();
                Assert.Equal("Garden", Rec(0).tab[0].FSData[0].DisplayFieldData[1]);

                // "Clear Field" empties both the shown text and the stored path.
                Raise(cat);
                Item(ShownMenu().Items, "Clear Field").PerformClick();
                Assert.Equal("", cat.Text);
                Assert.Equal("", Rec(0).tab[0].FSData[0].HiddenFieldData[1]);
            });
        }

        [Fact]
        public void UrlAndEmailFieldsKeepTitleAndAddressAndOpenOneDialogAfterRedraws()
        {
            TestApp.Run(() =>
            {
                MainForm mf = TestApp.Start();
                // Redrawing the screen twice before clicking checks that each click still opens
                // exactly one dialog. The shown list below would get extra entries if redraws left
                // more than one handler on a field.
                mf.SetupScreen(false);
                mf.SetupScreen(false);
                var shown = new List<string>();
                Action<Form> fill = f =>
                {
                    // Records the dialog's title together with its action button text, which
                    // differs between the web and the email variants.
                    shown.Add(f.Text + "/" + TestApp.All(f).First(c => c.Name == "VisitBtn").Text);
                    TestApp.All(f).First(c => c.Name == "titlebox").Text = "Maker";
                    TestApp.All(f).First(c => c.Name == "urlbox").Text = "maker.example";
                    TestApp.Press(f, "Ok");
                };
                TestApp.Answering(fill, () => Raise(Field(0, "Web Site")));
                TestApp.Answering(fill, () => Raise(Field(0, "Supplier Email")));
                Assert.Equal(new[] { "Enter URL/Visit Site", "Enter Email Address/Send Email" }, shown);
                TestApp.Click(mf, "tbCreateRecord_Click");
                // The title typed for the web field is stored in display data at index 11, and the
                // address typed for the email field is stored in hidden data at index 12.
                Assert.Equal("Maker", Rec(0).tab[0].FSData[0].DisplayFieldData[11]);
                Assert.Equal("maker.example", Rec(0).tab[0].FSData[0].HiddenFieldData[12]);
            });
        }

        [Fact]
        public void VisitSiteAndSendEmailHandTheTypedAddressesToXdgOpen()
        {
            TestApp.Run(() =>
            {
                TestApp.Start();
                Action<Form> visit = f =>
                {
                    TestApp.All(f).First(c => c.Name == "urlbox").Text = "maker.example";
                    // Presses the dialog's own action button, chosen from its title, before
                    // accepting it.
                    TestApp.Press(f, f.Text == "Enter URL" ? "Visit Site" : "Send Email");
                    TestApp.Press(f, "Ok");
                };
                // Opened collects the targets passed to the system opener while the action runs,
                // and expects two of them.
                string[] opened = TestApp.Opened(2, () =>
                {
                    TestApp.Answering(visit, () => Raise(Field(0, "Web Site")));
                    TestApp.Answering(visit, () => Raise(Field(0, "Supplier Email")));
                });
                Assert.Equal(new[] { "http://maker.example", "mailto:maker.example" }, opened.OrderBy(u => u));
            });
        }

        [Fact]
        public void BarcodeFieldShowsTheBarcodeAndTakesBackItsEditedText()
        {
            TestApp.Run(() =>
            {
                MainForm mf = TestApp.Start();
                mf.nameBox.Text = "Hammer";
                TextBox code = Field(0, "Barcode");
                code.Text = "ABC123";
                bool drawn = false, printed = false;
                string title = null;
                // Any dialog other than the barcode viewer is closed unanswered.
                TestApp.Answering(f =>
                {
                    if (!(f is ViewBarcodeForm v))
                    {
                        f.Close();
                        return;
                    }
                    using (var shown = new System.Drawing.Bitmap(v.barcodePicture.Width, v.barcodePicture.Height))
                    {
                        v.barcodePicture.DrawToBitmap(shown, new System.Drawing.Rectangle(0, 0, shown.Width, shown.Height));
                        // One dark pixel along the middle row is taken as proof that bars were
                        // drawn.
                        drawn = Enumerable.Range(0, shown.Width).Any(x => shown.GetPixel(x, shown.Height / 2).R < 128);
                    }
                    // The viewer's first label shows the record's title.
                    title = TestApp.All(f).OfType<Label>().First().Text;
                    v.barcodeBox.Text = "XYZ789";
                    // Print and Ok are posted with BeginInvoke, so they run from the dialog's
                    // message loop after this handler returns. Printed reports whether the print
                    // action produced a print job.
                    v.BeginInvoke((Action)(() => { printed = TestApp.Printed(() => TestApp.Press(f, "Print")); TestApp.Press(f, "Ok"); }));
                }, () => Raise(code));
                Assert.True(drawn);
                Assert.True(printed);
                Assert.Equal("Hammer", title);
                // Text edited in the viewer replaces the field's text when the viewer is closed
                // with Ok.
                Assert.Equal("XYZ789", code.Text);
            });
        }

        /// <summary>
        /// The first title goes on the record already shown, and each later title on a newly
        /// created record. The loop then steps back so the first record is shown. For three titles
        /// this means two creates and two previous steps.
        /// </summary>
        static void Titled(MainForm mf, params string[] titles)
        {
            for (int i = 0; i < titles.Length; i++)
            {
                if (i > 0)
                    TestApp.Click(mf, "tbCreateRecord_Click");
                mf.nameBox.Text = titles[i];
            }
            for (int i = 1; i < titles.Length; i++)
                TestApp.Click(mf, "tbPreviousRecord_Click");
        }

        [Fact]
        public void RecordLinkPicksARecordByPrefixAndJumpsToIt()
        {
            TestApp.Run(() =>
            {
                MainForm mf = TestApp.Start();
                Titled(mf, "Anvil", "Bolt", "Clamp");
                TextBox link = Named<TextBox>(mf, "Description:rl:14");
                // The picker filters by prefix without regard to case, so "bo" leaves only Bolt.
                // Double-clicking the single entry stores the link.
                TestApp.Answering(f =>
                {
                    TestApp.Get<TextBox>(f, "findEdit").Text = "bo";
                    ListBox l = TestApp.Get<ListBox>(f, "listBox");
                    Assert.Single(l.Items);
                    l.SelectedIndex = 0;
                    TestApp.Click(f, "listBox_DoubleClick");
                }, () => Raise(link));
                // A link is stored as the target's title followed by its record ID in brackets.
                Assert.Equal("Bolt (" + Rec(1).ID + ")", Rec(0).tab[0].FSData[0].DisplayFieldData[14]);

                // From Clamp to Anvil, which links on to Bolt; then Anvil's link to the next record.
                TestApp.Click(mf, "tbNextRecord_Click");
                TestApp.Click(mf, "tbNextRecord_Click");
                // Two next steps from Anvil reach Clamp. The link text is typed directly, in the
                // same title-and-ID form that the picker stores.
                link.Text = "Anvil (" + Rec(0).ID + ")";
                Button go = Named<Button>(mf, "Description:dcb14:RecordLinkBtn");
                go.PerformClick();
                Assert.Equal("Anvil", mf.nameBox.Text);
                go.PerformClick();
                Assert.Equal("Bolt", mf.nameBox.Text);
                // The record counter shows the position of the jumped-to record out of the total.
                Assert.Equal("2 of 3", TestApp.Get<Label>(mf, "recounter").Text);
            });
        }

        [Fact]
        public void LinkedListsRecordsThatLinkHereJumpsAndMarksThem()
        {
            TestApp.Run(() =>
            {
                MainForm mf = TestApp.Start();
                Titled(mf, "Anvil", "Bolt", "Clamp");
                // Gives Anvil a link to Bolt, then moves to Bolt so that Bolt's linked list should
                // name Anvil.
                Named<TextBox>(mf, "Description:rl:14").Text = "Bolt (" + Rec(1).ID + ")";
                TestApp.Click(mf, "tbNextRecord_Click");
                List<string> listed = null;
                Action<Form> pick = f =>
                {
                    CheckedListBox l = TestApp.Get<CheckedListBox>(f, "QuickSearchResults");
                    listed = l.Items.Cast<object>().Select(o => o.ToString()).ToList();
                    l.SelectedIndex = 0;
                    TestApp.Click(f, "QuickSearchResults_DoubleClick");
                };
                // The list holds only records whose link points at the shown one. Double-clicking
                // an entry jumps to that record.
                TestApp.Answering(pick, () => mf.LinkedBtn.PerformClick());
                Assert.Equal(new[] { "Anvil" }, listed);
                Assert.Equal("Anvil", mf.nameBox.Text);

                TestApp.Click(mf, "tbNextRecord_Click");
                // Ticking an entry and pressing Ok marks only that record: its SearchStatus
                // becomes 1, while Clamp, which has no link to Bolt, stays at 0.
                TestApp.Answering(f => { TestApp.Get<CheckedListBox>(f, "QuickSearchResults").SetItemChecked(0, true); TestApp.Press(f, "Ok"); },
                    () => mf.LinkedBtn.PerformClick());
                Assert.Equal(1, Rec(0).SearchStatus);
                Assert.Equal(0, Rec(2).SearchStatus);
            });
        }

        [Fact]
        public void FieldLabelRenamesAndRetypesAFieldKeepingTheRecord()
        {
            TestApp.Run(() =>
            {
                MainForm mf = TestApp.Start();
                Field(0, "Item").Text = "Hammer";
                Label label = Named<Label>(mf, "Description:lb:0");
                TestApp.Answering(f =>
                {
                    // The choices dialog opened from the setup form arrives at this same handler.
                    // A tab-indented line makes Claw a sub-item of Hand.
                    if (f is MenuChoiceForm m)
                    {
                        m.choicesBox.Text = "Hand\r\n\tClaw";
                        TestApp.Press(f, "Ok");
                        return;
                    }
                    var fs = (FieldSetupForm)f;
                    fs.nameBox.Text = "Product";
                    fs.typeBox.SelectedItem = "Menu";
                    // The choices dialog opens after this answer returns, so it is answered in turn.
                    f.BeginInvoke((Action)(() => { fs.menuBtn.PerformClick(); TestApp.Press(f, "Ok"); }));
                }, () => Raise(label));
                TabDefinition d = MainForm.template.TabPages[0];
                // The type is stored in lower case even though it is chosen as "Menu".
                Assert.Equal(new[] { "Product", "menu" }, new[] { d.FieldNames[0], d.FieldTypes[0] });
                Assert.Equal("Product", Named<Label>(mf, "Description:lb:0").Text);
                // The list-view column entry for the field is renamed along with the template and
                // the label.
                Assert.Equal("Product", MainForm.ListDisplay.First(x => x.tab == "Description" && x.tag == 0).field);
                // The value typed before the change is kept under the new name and type.
                Assert.Equal("Hammer", Rec(0).tab[0].FSData[0].DisplayFieldData[0]);
                Assert.Equal("Hand\r\n\tClaw", d.FieldChoices[0]);
                Raise(Field(0, "Product"));
                // Claw sits at index 3 of Hand's submenu, after the items the menu puts ahead of
                // the choices.
                Assert.Equal("Claw", ((ToolStripMenuItem)Item(ShownMenu().Items, "Hand")).DropDownItems[3].Text);
            });
        }

        [Fact]
        public void RetypedFieldsStillShowEveryFieldAfterSaveAndOpen()
        {
            TestApp.Run(() =>
            {
                MainForm mf = TestApp.Start();
                // Field 0 is retyped to Multiline, then the database is saved and reopened. The
                // message boxes and the reopen prompt are answered along the way.
                TestApp.Answering(f => { ((FieldSetupForm)f).typeBox.SelectedItem = "Multiline"; TestApp.Press(f, "Ok"); },
                    () => Raise(Named<Label>(mf, "Description:lb:0")));
                MainForm.filename = Path.Combine(TestApp.Home, "fields.trt");
                TestApp.Answering(f => TestApp.Press(f, "OK"), () => TestApp.Click(mf, "SaveDatabaseBtn_Click"));
                TestApp.Answering(f => TestApp.Press(f, "Yes"), () => mf = TestApp.Start(freshData: false));
                // Each field after the retyped one must still be the topmost control 5 pixels
                // inside its own corner, so no other control covers it after the layout is
                // rebuilt.
                foreach (TextBox box in new[] { Field(0, "Desired Stock"), Field(0, "Required (automatic)") })
                    Assert.Same(box, box.Parent.GetChildAtPoint(box.Location + new System.Drawing.Size(5, 5)));
            });
        }

        [Fact]
        public void ChecklistKeepsTicksAndRenamesAnItem()
        {
            TestApp.Run(() =>
            {
                MainForm mf = TestApp.Start();
                // Tab 3 holds the checklist.
                mf.RecordBook.SelectedIndex = 3;
                MyListBox box = Named<MyListBox>(mf, "checklist3");
                box.SetItemChecked(1, true);
                box.SelectedIndex = 1;
                // Double-clicking the selected item opens a rename box. OK applies the new name,
                // while the second rename is cancelled and must change nothing.
                TestApp.Answering(f => { TestApp.All(f).OfType<TextBox>().First().Text = "Guarantee"; TestApp.Press(f, "OK"); },
                    () => Raise(box, "OnDoubleClick"));
                TestApp.Answering(f => { TestApp.All(f).OfType<TextBox>().First().Text = "Other"; TestApp.Press(f, "Cancel"); },
                    () => Raise(box, "OnDoubleClick"));
                TestApp.Click(mf, "tbCreateRecord_Click");
                // A new record starts with every tick cleared.
                Assert.False(box.GetItemChecked(1));
                TestApp.Click(mf, "tbPreviousRecord_Click");
                Assert.Equal("Guarantee", MainForm.template.TabPages[3].FieldNames[1]);
                Assert.Equal("Guarantee", box.Items[1]);
                Assert.True(box.GetItemChecked(1));
                // A tick is stored as the text "true", and the rename changes the template's field
                // name for every record.
                Assert.Equal("true", Rec(0).tab[3].FSData[0].DisplayFieldData[1]);
            });
        }

        [Fact]
        public void NotesKeepFormattingAndPrintAsALabel()
        {
            TestApp.Run(() =>
            {
                MainForm mf = TestApp.Start();
                // Tab 1 holds the rich-text note.
                mf.RecordBook.SelectedIndex = 1;
                var note = Named<RichTextBoxExtended.RichTextBoxExtended>(mf, "richnote1");
                note.RichText = @"{\rtf1\ansi {\b Oil} weekly\par}";
                TestApp.Click(mf, "tbCreateRecord_Click");
                Assert.Equal("", note.Text);
                TestApp.Click(mf, "tbPreviousRecord_Click");
                // The notes tab is selected again before the note is read back.
                mf.RecordBook.SelectedIndex = 1;
                Assert.Equal("Oil weekly", note.Text.Trim());
                // Display data keeps the RTF markup, including the bold code, and hidden data
                // keeps the plain text.
                Assert.Contains("\\b", Rec(0).tab[1].FSData[0].DisplayFieldData[0]);
                Assert.Equal("Oil weekly", Rec(0).tab[1].FSData[0].HiddenFieldData[0].Trim());

                string label = null;
                bool printed = false;
                TestApp.Answering(f =>
                {
                    if (f is PrintNoteLabelForm p)
                    {
                        label = p.noteBox.Text.Trim();
                        // Selects label size index 4, which the print run writes as the first line
                        // of its temporary file.
                        p.sizeBox.SelectedIndex = 4;
                        p.BeginInvoke((Action)(() => { printed = TestApp.Printed(() => TestApp.Press(f, "Print")); TestApp.Press(f, "Close"); }));
                    }
                    else
                        f.Close();
                }, () => Named<Button>(mf, "NotesPrintLabel").PerformClick());
                Assert.Equal("Oil weekly", label);
                Assert.True(printed);
                // The file is checked only when a printer is installed.
                if (System.Drawing.Printing.PrinterSettings.InstalledPrinters.Count > 0)
                    Assert.Equal("4", File.ReadAllLines(Path.Combine(TestApp.Home, "Records", "labelprint.tmp"))[0]);
            });
        }

        [Fact]
        public void BoldNoteComesBackAsSavedAfterOpen()
        {
            TestApp.Run(() =>
            {
                MainForm mf = TestApp.Start();
                Named<RichTextBoxExtended.RichTextBoxExtended>(mf, "richnote1").RichText = @"{\rtf1\ansi {\b Oil} weekly\par}";
                MainForm.filename = Path.Combine(TestApp.Home, "notes.trt");
                TestApp.Answering(f => TestApp.Press(f, "OK"), () => TestApp.Click(mf, "SaveDatabaseBtn_Click"));
                // Reopening loads the saved file, and the note's RTF still carries the bold code.
                TestApp.Answering(f => TestApp.Press(f, "Yes"), () => mf = TestApp.Start(freshData: false));
                mf.RecordBook.SelectedIndex = 1;
                var note = Named<RichTextBoxExtended.RichTextBoxExtended>(mf, "richnote1");
                Assert.Contains(@"\b Oil", note.RichText);
                Assert.Equal("Oil weekly", note.Text);
            });
        }

        [Fact]
        public void DropDownNotesAreSharedByKey()
        {
            // A drop-down note belongs to the text of its key combo box, not to one record, so
            // every record that selects the same key sees and edits the same note.
            TestApp.Run(() =>
            {
                MainForm mf = TestApp.Start();
                mf.RecordBook.SelectedIndex = 2;
                ComboBox key = Named<ComboBox>(mf, "cb2");
                var note = Named<RichTextBoxExtended.RichTextBoxExtended>(mf, "richdropnote2");
                key.Text = "Repaired";
                note.Text = "New belt";
                TestApp.Click(mf, "tbCreateRecord_Click");
                TestApp.Click(mf, "tbPreviousRecord_Click");
                TestApp.Click(mf, "tbNextRecord_Click");
                mf.RecordBook.SelectedIndex = 2;
                // The note stays read-only until a key is chosen on the newly shown record.
                Assert.True(note.ReadOnly);
                key.SelectedIndex = key.Items.IndexOf("Repaired");
                Assert.False(note.ReadOnly);
                Assert.Equal("New belt", note.Text.Trim());
                note.Text = "New belt and chain";
                TestApp.Click(mf, "tbPreviousRecord_Click");
                // The edit made on the second record shows on the first record, which has the same
                // key.
                Assert.Equal("New belt and chain", note.Text.Trim());
                key.Text = "Inspected";
                // The change handler is called with the combo box as sender. The test expects a
                // key with no saved note to leave the shown text as it is.
                TestApp.Click(mf, "DropDownNotes_Change", key);
                Assert.Equal("New belt and chain", note.Text.Trim());
            });
        }

        [Fact]
        public void CopyHomeAddressBuildsTheMailingAddress()
        {
            TestApp.Run(() =>
            {
                // The copy button builds the mailing address as the name, the street, "City,
                // State" and the zip, one per line. Carriage returns are removed so the comparison
                // does not depend on line-ending style.
                MainForm mf = TestApp.Start("members.ttt");
                mf.nameBox.Text = "Ann Lee";
                Field(0, "Home Street 1").Text = "1 Main St";
                Field(0, "Home City").Text = "Springfield";
                Field(0, "Home State").Text = "IL";
                Field(0, "Home Zip Code").Text = "62701";
                Named<Button>(mf, "Contact:tb:14").PerformClick();
                TestApp.Click(mf, "tbCreateRecord_Click");
                Assert.Equal("Ann Lee\n1 Main St\nSpringfield, IL\n62701", Rec(0).tab[1].FSData[0].HiddenFieldData[0].Replace("\r", "").Trim());
            });
        }

        [Fact]
        public void FindBookAsksOnceAfterRedrawsAndSaysItIsNotAvailable()
        {
            TestApp.Run(() =>
            {
                // After two redraws, the find button must ask for an ISBN once. With no working
                // lookup, it then shows the unavailable message.
                MainForm mf = TestApp.Start("library.ttt");
                mf.SetupScreen(false);
                mf.SetupScreen(false);
                var seen = new List<string>();
                TestApp.Answering(f =>
                {
                    seen.Add(Message(f) ?? f.Text);
                    // Only the ISBN prompt gets text typed into it; the message box is just
                    // acknowledged.
                    if (Message(f) == null)
                        TestApp.All(f).OfType<TextBox>().First().Text = "9780000000002";
                    TestApp.Press(f, "OK");
                }, () => Named<Button>(mf, "Book:tb:9").PerformClick());
                Assert.Equal(new[] { "Enter ISBN", "Find book function is not currently available." }, seen);
            });
        }

        [Fact]
        public void FindBookFillsTheRecordFromTheLookupStandInAndLeavesItForAnUnlistedIsbn()
        {
            // Binding to port 0 makes the system pick a free port. The listener is stopped at once
            // so the lookup script can bind that port.
            var free = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            free.Start();
            int port = ((System.Net.IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            string script = Path.Combine(TestApp.TemplateDir(), "..", "..", "stubs", "BookLookup", "booklookup.py");
            // Starts the local lookup script on the chosen port; its process is killed in the
            // finally block.
            var lookup = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("python3", "\"" + script + "\" " + port) { UseShellExecute = false });
            try
            {
                // Polls up to 100 times, 100 ms apart, until a connection succeeds, so the script
                // is listening before the form uses it.
                for (int i = 0; i < 100; i++)
                    try { new System.Net.Sockets.TcpClient("127.0.0.1", port).Close(); break; }
                    catch (System.Net.Sockets.SocketException) { System.Threading.Thread.Sleep(100); }
                TestApp.Run(() =>
                {
                    MainForm mf = TestApp.Start("library.ttt");
                    // Points the BookLookup setting at the local script.
                    new IniFile().Write("BookLookup", "http://127.0.0.1:" + port + "/books/v1/");
                    var seen = new List<string>();
                    Action<string> find = isbn => TestApp.Answering(f =>
                    {
                        seen.Add(Message(f) ?? f.Text);
                        if (Message(f) == null)
                            TestApp.All(f).OfType<TextBox>().First().Text = isbn;
                        TestApp.Press(f, "OK");
                    }, () => Named<Button>(mf, "Book:tb:9").PerformClick());
                    // Joins the title, every hidden value of tab 0, and the trimmed note of tab 1
                    // with "|", so one comparison covers the whole record.
                    Func<string> record = () => mf.nameBox.Text + "|" + string.Join("|", Rec(0).tab[0].FSData[0].HiddenFieldData) + "|" + Rec(0).tab[1].FSData[0].HiddenFieldData[0].Trim();
                    find("9780262033848");
                    TestApp.Answering(f => TestApp.Press(f, "OK"), () => TestApp.Click(mf, "SaveDatabaseBtn_Click"));
                    // The record is read back after saving and reopening, so the comparison covers
                    // what was stored.
                    mf = TestApp.Start("library.ttt", false);
                    // The filled record includes the current date in short date form, so the
                    // expected text is built at run time.
                    string filled = "Introduction to Algorithms|Thomas H. Cormen, Charles E. Leiserson, Ronald L. Rivest, Clifford Stein|MIT Press|Computers|2009|1292|9780262033848||1|" + DateTime.Now.ToShortDateString() + "||A broad introduction to the design and analysis of algorithms.";
                    Assert.Equal(filled, record());
                    find("9780000000002");
                    // An ISBN the lookup does not list leaves every value unchanged and shows the
                    // unavailable message instead.
                    Assert.Equal(filled, record());
                    Assert.Equal(new[] { "Enter ISBN", "Enter ISBN", "Find book function is not currently available." }, seen);
                });
            }
            finally
            {
                // The script runs outside the test's own process, so it is killed and waited for
                // even when an assertion fails.
                lookup.Kill();
                lookup.WaitForExit();
            }
        }
    }
}
