/*
 * Drives the main form's menu and settings jobs end to end. Each test runs on the shared UI thread
 * through TestApp.Run and starts a fresh main form with TestApp.Start. It then calls handlers by
 * reflection and answers each modal dialog through TestApp.Answering. DateFormat,
 * ShortDescriptions and ShowIDHint are static, so they outlive a form; tests that change them
 * restore the default in a finally block. Field reads the shown control and Value reads the stored
 * display string, so a test can compare screen and record.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DB.Tests
{
    public class SettingsTests
    {
        /// <summary>
        /// Finds a template control by field name: FieldNames and Fields are parallel, so the
        /// name's index in FieldNames picks the control in Fields.
        /// </summary>
        static Control Field(int tab, string name)
        {
            TabDefinition t = MainForm.template.TabPages[tab];
            return (Control)t.Fields[t.FieldNames.IndexOf(name)];
        }

        /// <summary>
        /// Reads one field's display string from the first FSData entry of a record's tab, the
        /// stored side that the tests compare with what a control shows.
        /// </summary>
        static string Value(int rec, int tab, int field)
        {
            return MainForm.myDatabase[rec].tab[tab].FSData[0].DisplayFieldData[field];
        }

        /// <summary>
        /// Answer callback for dialogs that only need their OK button pressed.
        /// </summary>
        static void Ok(Form f)
        {
            TestApp.Press(f, "OK");
        }

        [Fact]
        public void DateFormatConvertsEveryStoredDateAndIsSavedInTheFile()
        {
            TestApp.Run(() =>
            {
                try
                {
                    MainForm mf = TestApp.Start();
                    // Adds a second record, so records 0 and 1 both exist for the two differently
                    // written dates.
                    TestApp.Click(mf, "tbCreateRecord_Click");
                    // The two dates are in different formats, one of them in the default
                    // dd-MMM-yyyy, so the conversion must parse each stored value as it stands.
                    MainForm.myDatabase[0].tab[0].FSData[0].DisplayFieldData[10] = "2026/03/04";
                    MainForm.myDatabase[1].tab[0].FSData[0].DisplayFieldData[10] = "05-Mar-2026";
                    // Shows the second record, since the Purchased check below expects record 1's
                    // date; the change of format must therefore refresh a visible field too.
                    mf.DisplayRecord(2);
                    // The timer picks the format and presses Ok while the menu handler waits on
                    // the modal dialog.
                    TestApp.Answering(f => { ((SelectDateFormat)f).formatBox.SelectedItem = "yyyy-MM-dd"; TestApp.Press(f, "Ok"); },
                        () => TestApp.Click(mf, "selectDateFormatToolStripMenuItem_Click"));
                    Assert.Equal("yyyy-MM-dd", MainForm.DateFormat);
                    Assert.Equal("2026-03-04", Value(0, 0, 10));
                    Assert.Equal("2026-03-05", Value(1, 0, 10));
                    Assert.Equal("2026-03-05", Field(0, "Purchased").Text);

                    MainForm.filename = Path.Combine(TestApp.Home, "dates.trt");
                    // Any dialog the save opens is closed with OK.
                    TestApp.Answering(Ok, () => TestApp.Click(mf, "SaveDatabaseBtn_Click"));
                    // Resetting the static format before the restart shows that the format is read
                    // back from the saved file, not kept in memory.
                    MainForm.DateFormat = "dd-MMM-yyyy";
                    // freshData false keeps the home folder, so the saved file survives; the
                    // question the start asks is answered Yes.
                    TestApp.Answering(f => TestApp.Press(f, "Yes"), () => TestApp.Start(freshData: false));
                    Assert.Equal("yyyy-MM-dd", MainForm.DateFormat);
                    Assert.Equal("2026-03-05", Value(1, 0, 10));
                }
                finally { MainForm.DateFormat = "dd-MMM-yyyy"; }
            });
        }

        [Fact]
        public void TogglesKeepTheOpenFileAndAreRememberedAcrossARestart()
        {
            TestApp.Run(() =>
            {
                try
                {
                    MainForm mf = TestApp.Start();
                    // The remembered last file points elsewhere; the later check that filename is
                    // still mine.trt shows the toggles do not reload the remembered file.
                    new IniFile().Write("LastFile", "other.trt");
                    MainForm.filename = "mine.trt";
                    RecordData r = MainForm.myDatabase[0];
                    // The category has a short display form and a longer hidden form; with short
                    // descriptions off, the control shows the hidden one.
                    r.tab[0].FSData[0].DisplayFieldData[1] = "Hand Tools";
                    r.tab[0].FSData[0].HiddenFieldData[1] = "Tools - Hand Tools";
                    mf.DisplayRecord(1);
                    Assert.Equal("Tools - Hand Tools", Field(0, "Category").Text);

                    // One answer serves both toggle dialogs: it ticks the setting box, then
                    // confirms.
                    Action<Form> tick = f => { ((ToggleSetting)f).settingBox.Checked = true; TestApp.Press(f, "Ok"); };
                    TestApp.Answering(tick, () => TestApp.Get<ToolStripMenuItem>(mf, "ShortDescription").PerformClick());
                    TestApp.Answering(tick, () => TestApp.Get<ToolStripMenuItem>(mf, "ShowRecordIDHint").PerformClick());
                    Assert.Equal("mine.trt", MainForm.filename);
                    Assert.Equal("Hand Tools", Field(0, "Category").Text);
                    // With the ID hint on, the record's ID appears as the second item of the name
                    // box's tooltip.
                    Assert.Equal(r.ID, mf.nameBox.SuperTip.Items[1].Text);

                    // Clearing both statics before a restart shows that the ticked values come
                    // back from stored settings.
                    MainForm.ShortDescriptions = MainForm.ShowIDHint = false;
                    TestApp.Start(freshData: false);
                    Assert.True(MainForm.ShortDescriptions);
                    Assert.True(MainForm.ShowIDHint);
                }
                finally { MainForm.ShortDescriptions = MainForm.ShowIDHint = false; }
            });
        }

        [Fact]
        public void CalculatorOpensFromTheMenuAndCalculates()
        {
            TestApp.Run(() =>
            {
                MainForm mf = TestApp.Start();
                string shown = null;
                TestApp.Answering(f =>
                {
                    // The calculator's buttons are found by their text; pressing 7, x, 6 and =
                    // computes 7 × 6 = 42.
                    foreach (string k in new[] { "7", "x", "6", "=" })
                        TestApp.Press(f, k);
                    // The first TextBox in the calculator's control tree is taken as its display.
                    shown = TestApp.All(f).OfType<TextBox>().First().Text;
                    // The calculator is modal, so it must close before the menu click returns.
                    f.Close();
                }, () => TestApp.Get<ToolStripMenuItem>(mf, "calculatorToolStripMenuItem").PerformClick());
                Assert.Equal("42", shown);
            });
        }

        [Fact]
        public void PublishSaysToContactUs()
        {
            TestApp.Run(() =>
            {
                MainForm mf = TestApp.Start();
                string text = null;
                // The message box text is read from its msgbox_text member by reflection, then OK
                // closes the box.
                TestApp.Answering(f => { text = TestApp.Get<string>(f, "msgbox_text"); Ok(f); },
                    () => TestApp.Get<ToolStripMenuItem>(mf, "PublishMenu").PerformClick());
                Assert.Contains("Please contact us for web publishing options.", text);
            });
        }

        [Fact]
        public void HelpMenuAndToolbarPopupOpenTheTemplatesHelpPages()
        {
            TestApp.Run(() =>
            {
                MainForm mf = TestApp.Start();
                // Setting both template help addresses makes the expected targets known.
                MainForm.template.HelpContents = "http://help.example/index.htm";
                MainForm.template.HelpIntroduction = "http://help.example/start.htm";
                // Six addresses are awaited, matching the expected list below, where each of the
                // three addresses appears twice.
                string[] opened = TestApp.Opened(6, () =>
                {
                    foreach (string item in new[] { "indexToolStripMenuItem", "gettingStartedToolStripMenuItem", "contactSolvaRoToolStripMenuItem" })
                        TestApp.Get<ToolStripMenuItem>(mf, item).PerformClick();
                    TestApp.Click(mf, "HelpButton_Click");
                    // The toolbar help popup is a static MainForm member, read by reflection after
                    // HelpButton_Click.
                    ToolStripDropDownMenu popup = TestApp.Get<ToolStripDropDownMenu>(typeof(MainForm), "THelpMenu");
                    foreach (ToolStripItem i in popup.Items.Cast<ToolStripItem>().ToList())
                        i.PerformClick();
                    popup.Close();
                });
                string contact = "http://www.vendor.example/Help/Contact.html";
                // Each address goes to its own xdg-open, so the log's order is not the clicks' order.
                Assert.Equal(new[] { MainForm.template.HelpContents, MainForm.template.HelpContents, MainForm.template.HelpIntroduction,
                    MainForm.template.HelpIntroduction, contact, contact }, opened.OrderBy(u => u));
            });
        }

        [Fact]
        public void AWrongRegistrationCodeIsRefusedAndPurchaseGoesToTheBrowser()
        {
            TestApp.Run(() =>
            {
                MainForm mf = TestApp.Start();
                string result = null;
                TestApp.Answering(f =>
                {
                    ((RegisterForm)f).codeBox.Text = "3abcdef";
                    // Ok with a bad code leaves the form open, so the result label can be read
                    // before Cancel closes it.
                    TestApp.Press(f, "Ok");
                    result = ((RegisterForm)f).resultLabel.Text;
                    TestApp.Press(f, "Cancel");
                }, () => TestApp.Get<ToolStripMenuItem>(mf, "enterRegistrationCodeToolStripMenuItem").PerformClick());
                Assert.Equal("The registration code is not valid.", result);
                Assert.False(MainForm.isRegistered);
                // The code entry in the settings file stays empty, so the rejected code was not
                // stored.
                Assert.Equal("", new IniFile().Read("code"));

                string price = null;
                // Buy Now hands one address to the browser opener, and Opened waits for it.
                string[] buy = TestApp.Opened(1, () => TestApp.Answering(f =>
                {
                    price = ((OrderForm)f).priceLabel.Text;
                    TestApp.Press(f, "Buy Now");
                    f.Close();
                }, () => TestApp.Get<ToolStripMenuItem>(mf, "purchaseSoftwareToolStripMenuItem").PerformClick()));
                Assert.Equal("Price: " + StringMath.ToMoney("99"), price);
                // The purchase address names the product as a query parameter and ends with the
                // amount 99.
                Assert.Contains("&item_name=Records&", buy.Single());
                Assert.EndsWith("&amount=99", buy.Single());
                Assert.False(MainForm.isRegistered);
            });
        }

        [Fact]
        public void AboutSplashAndTemplateChoice()
        {
            TestApp.Run(() =>
            {
                MainForm mf = TestApp.Start();
                string name = null;
                TestApp.Answering(f => { name = f.Text; TestApp.Press(f, "Ok"); },
                    () => TestApp.Get<ToolStripMenuItem>(mf, "AboutApplication").PerformClick());
                Assert.Equal("About Records", name);

                // Two template files beside the program give the start-up a template choice to
                // offer.
                foreach (string t in new[] { "a.ttt", "b.ttt" })
                    File.Copy(MainForm.template.TemplatePath, Path.Combine(TestApp.BinDir, t));
                // A splash image in the working folder leads the start-up to show the splash form.
                using (var b = new System.Drawing.Bitmap(40, 30))
                    b.Save("splash.jpg", System.Drawing.Imaging.ImageFormat.Jpeg);
                bool splash = false;
                MainForm.myDatabase.Clear();
                try
                {
                    TestApp.Answering(f =>
                    {
                        if (f is SelectTemplateDialog)
                        {
                            ((SelectTemplateDialog)f).templateList.SelectedItem = "b.ttt";
                            TestApp.Press(f, "Ok");
                        }
                        // Each modal form seen is checked, so the flag records whether a splash
                        // form appeared at any point.
                        splash |= f is SplashForm;
                    }, () => new MainForm().Dispose());
                }
                finally { File.Delete("splash.jpg"); }
                // The chosen b.ttt becomes the loaded template's path.
                Assert.Equal(Path.Combine(TestApp.BinDir, "b.ttt"), MainForm.template.TemplatePath);
                Assert.True(splash);
            });
        }

        [Fact]
        public void TakeScreenshotsSavesEveryTabAndAMontage()
        {
            TestApp.Run(() =>
            {
                MainForm mf = TestApp.Start();
                TestApp.Click(mf, "takeScreenshotsToolStripMenuItem_Click");
                // Screenshots go to a fixed absolute folder; the expected count is one image per
                // tab plus four more.
                string dir = "/SolvaRo/Ebay/ScreenShots/Records";
                Assert.Equal(mf.RecordBook.TabPages.Count + 4, Directory.GetFiles(dir, "*.png").Length);
                // The whole top folder is removed so later runs start without it.
                Directory.Delete("/SolvaRo", true);
            });
        }

        [Fact]
        public void CreateDataFillsTheNewRecordsAndKeepsTheFirst()
        {
            TestApp.Run(() =>
            {
                MainForm mf = TestApp.Start();
                // Typing into the first record's Item field before generating lets the test show
                // that this record is kept.
                Field(0, "Item").Text = "Keep";
                TestApp.Answering(Ok, () => TestApp.Click(mf, "createDataToolStripMenuItem_Click"));
                Assert.Equal(10, MainForm.myDatabase.Count);
                Assert.Equal("Keep", Value(0, 0, 0));
                // Field 2 stays empty on the kept record, while every generated record gets a
                // value there.
                Assert.Equal("", Value(0, 0, 2));
                Assert.All(MainForm.myDatabase.Skip(1), r => Assert.NotEqual("", r.tab[0].FSData[0].DisplayFieldData[2]));
                // Generated categories are drawn from Tools, Books and Music.
                Assert.All(MainForm.myDatabase.Skip(1), r => Assert.Contains(r.tab[0].FSData[0].DisplayFieldData[1], new[] { "Tools", "Books", "Music" }));
            });
        }
    }
}
