/*
 * Handles the main form's menu and toolbar commands, its resize and tab events, and its settings.
 * Nearly every command first calls SaveRecord(DataNumber), which puts on-screen edits into
 * myDatabase, then opens a modal dialog. Afterwards it calls DisplayRecord, or SetupScreen
 * followed by DisplayRecord, so the view matches the data again. DataNumber is a 1-based record
 * number, so the current record is always myDatabase[DataNumber - 1]. Copy and paste share the
 * SaveArea field, and screenshot printing shares the memoryImage field.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.Data;
using SourceGrid;
using DevExpress.XtraPrinting;
using System.Diagnostics;
using DB.PointOfSale;
using System.Web;
using System.Drawing.Imaging;
using System.Drawing.Printing;

namespace DB
{
    public partial class MainForm : Form
    {

        private void QuickSearchGoBtn_Click(object sender, EventArgs e)
        {
            // The search text is handed to a modal results dialog, which leaves the chosen record
            // in selectedrecord, or null if nothing was picked.
            QuickSearchResultForm qsrf = new QuickSearchResultForm();

            qsrf.SearchTerm = QuickSearch.Text;
            qsrf.ShowDialog();

            if (qsrf.selectedrecord != null)
            {

                JumpToRecord(qsrf.selectedrecord);
            }

            // A form shown with ShowDialog is hidden rather than disposed when it closes, so it is
            // disposed here after its result has been read.
            qsrf.Dispose();

        }

        private void ReportMenu_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Resizes the tab book and the header lines to fit the new window size, then rebuilds the
        /// screen around the current record.
        /// </summary>
        private void MainForm_Resize(object sender, EventArgs e)
        {

            RecordBook.Width = (int)Math.Round(this.Width - (0.95 * this.Width));
            RecordBook.Height = (int)Math.Round(this.Height - (0.245 * this.Height));

            panel1.Width = this.Width;
            simpleLine4.Width = this.Width;
            simpleLine4.Top = panel1.Top + panel1.Height;

            simpleLine1.Height = panel1.Height;
            simpleLine2.Height = panel1.Height;
            simpleLine3.Height = panel1.Height;

            // Rebuilding the screen can change which tab is selected, so the index is remembered
            // here and restored at the end.
            int TabSelected = RecordBook.SelectedIndex;

            // save the currently viewed record
            SaveRecord(DataNumber);
            // The record is saved before SetupScreen rebuilds the controls, so that DisplayRecord
            // can redraw the same data into the new layout.
            SetupScreen(false);
            // Redraw the current record information
            DisplayRecord(DataNumber);

            RecordBook.SelectedIndex = TabSelected;
        }

        /// <summary>
        /// Empties a record so it can be reused: each tab's stream is disposed and its field row
        /// lists are cleared, the invoice texts are blanked, and the tab list is emptied. A record
        /// whose tab list is null is left as it is.
        /// </summary>
        private void FreeRecord(RecordData f)
        {
            if (f.tab == null)
            {
                return;
            }

            for (int i = 0; i < f.tab.Count; i++)
            {
                TabData tab = f.tab[i];

                tab.FSStream.Dispose();

                for (int j = 0; j < tab.FSData.Count; j++)
                {
                    FieldRows FR = tab.FSData[j];
                    FR.DisplayFieldData.Clear();
                    FR.HiddenFieldData.Clear();
                }

                tab.FSData.Clear();
            }

            f.Invoice.HeaderText = "";
            f.Invoice.FooterText = "";
            f.Invoice.InvoiceText = "";


            f.tab.Clear();
        }

        /// <summary>
        /// Stores a copy of the current record in SaveArea for a later paste. The title and every
        /// field row are copied, but each tab gets a new empty stream instead of the source tab's
        /// stream contents.
        /// </summary>
        private void CopyRecordButton_Click(object sender, EventArgs e)
        {
            // save the currently viewed record
            SaveRecord(DataNumber);

            // The previous copy is freed first so its streams and lists are released before
            // SaveArea takes a new tab list.
            FreeRecord(SaveArea);

            RecordData r = myDatabase[DataNumber - 1];

            SaveArea.Title = r.Title;
            SaveArea.tab = new List<TabData>();
            int i;

            for (i = 0; i < r.tab.Count; i++)
            {
                TabData tab = r.tab[i];

                TabData tabCopy = default(TabData);
                tabCopy.FSStream = new MemoryStream();
                tabCopy.FSData = new List<FieldRows>();

                for (int j = 0; j < tab.FSData.Count; j++)
                {
                    FieldRows FR = tab.FSData[j];

                    FieldRows newfr = default(FieldRows);

                    // ToList builds new lists, so later edits to the source record do not show up
                    // in the copy, and the reverse also holds.
                    newfr.DisplayFieldData = FR.DisplayFieldData.ToList();
                    newfr.HiddenFieldData = FR.HiddenFieldData.ToList();

                    tabCopy.FSData.Add(newfr);

                }

                SaveArea.tab.Add(tabCopy);

                // Paste is enabled inside the loop, so it only becomes available when the copied
                // record has at least one tab.
                PasteButton.Enabled = true;

            }

        }

        /// <summary>
        /// Shows the copied data in the current record's screen and then saves it. The order
        /// matters: saving after displaying is what stores the pasted values in the current record.
        /// </summary>
        private void PasteButton_Click(object sender, EventArgs e)
        {
            DisplayRecord(SaveArea, DataNumber);
            SaveRecord(DataNumber);
        }


        /// <summary>
        /// Fills memoryImage with a screenshot of the window area for PrintImage to draw. It must
        /// run before PrintDocument.Print is called.
        /// </summary>
        private void CaptureScreen()
        {
            // DoEvents lets pending paint messages run, so the window has redrawn itself before
            // its pixels are copied.
            Application.DoEvents();

            Graphics myGraphics = this.CreateGraphics();
            Size s = this.Size;

            // The capture uses the form's outer Location and Size, so the title bar and borders
            // are included.
            memoryImage = new Bitmap(s.Width, s.Height, myGraphics);
            Graphics memoryGraphics = Graphics.FromImage(memoryImage);

            // CopyFromScreen reads the actual screen pixels, so the window has repainted first where
            // the closed confirmation box lay.
            memoryGraphics.CopyFromScreen(this.Location.X, this.Location.Y, 0, 0, s);
            memoryGraphics.Dispose();
            myGraphics.Dispose();
        }

        /// <summary>
        /// PrintPage handler that draws the captured image at the page's top-left corner.
        /// HasMorePages is not set, so only one page is printed.
        /// </summary>
        public void PrintImage(object o, PrintPageEventArgs e)
        {

            e.Graphics.DrawImage(memoryImage, 0, 0);

        }

        private void PrintRecordBtn_Click(object sender, EventArgs e)
        {

            // save the currently viewed record
            SaveRecord(DataNumber);


            // When the application name, in lower case, contains this text, a record print form is
            // used in place of a screenshot. It reads the current record through its static rd
            // field.
            if (template.ApplicationName.ToLower().Contains("ace "))
            {
                RecordPrintForm.rd = myDatabase[DataNumber - 1];
                RecordPrintForm rpf = new RecordPrintForm();
                rpf.ShowDialog();
                return;
            }

            if (MessageBox.Show("Would you like to print a screenshot of the current window?", "Confirmation", MessageBoxButtons.YesNo) == DialogResult.No)
            {
                return;
            }

            PrintDocument pd = new PrintDocument();

            // The handler is attached before capture and printing; Print then raises PrintPage,
            // which draws memoryImage on the default printer without showing a print dialog.
            pd.PrintPage += new PrintPageEventHandler(PrintImage);

            CaptureScreen();

            pd.Print();

        }

        private void enterRegistrationCodeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RegisterForm rf = new RegisterForm();

            // Gives the registration dialog a reference back to this form.
            rf.mf = this;

            rf.ShowDialog();

        }

        /// <summary>
        /// The file name is relative, so splash.jpg is looked for in the current working directory.
        /// </summary>
        private void ShowSplash()
        {
            // look for splash.jpg

            if (File.Exists("splash.jpg"))
            {

                SplashForm sf = new SplashForm();

                sf.ShowDialog();

            }

        }

        /// <summary>
        /// Replaces the open database with an empty one holding a single new record. The user is
        /// asked to confirm first and may save the old data beforehand.
        /// </summary>
        private void newDatabaseToolStripMenuItem_Click(object sender, EventArgs e)
        {

            if (MessageBox.Show("Are you sure you want to create a new database?  Existing database will be lost.", "Confirmation", MessageBoxButtons.YesNo) == DialogResult.No)
            {
                return;
            }

            if (MessageBox.Show("Do you want to save the existing file before creating a new database?", "Confirmation", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                // Reuses the Save button's handler, so saving here behaves exactly like pressing
                // Save.
                SaveDatabaseBtn_Click(sender, e);
            }

            dataFile.ClearDatabase();
            // The new database has no file and no passwords yet, so the next Save asks for a file.
            filename = "";
            fullpassword = readonlypassword = "";
            SaveDatabaseBtn.Enabled = saveToolStripMenuItem.Enabled = saveAsToolStripMenuItem.Enabled = true;
            InitializeTemplateArea();

            // The screen is rebuilt from the freshly initialised template before the first record
            // is created and shown.
            SetupScreen(true);

            DataNumber = 0;
            CreateNewRecord();
            DisplayRecord(DataNumber);
            MessageBox.Show("New Database Created.");

        }

        public void ExitApplication(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The default invoice is saved on every close. When SpecialFunctions.IsSingle() is true,
        /// the database is saved without asking; otherwise the user is asked only while Save is
        /// enabled.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            dataFile.SaveDefaultInvoice();

            if (SpecialFunctions.IsSingle())
            {
                SaveDatabaseBtn_Click(sender, e);
                return;
            }

            // The && short-circuits, so no question is shown while Save is disabled.
            if ((saveToolStripMenuItem.Enabled) && (MessageBox.Show("Do you want to save your database before you exit?", "Confirmation", MessageBoxButtons.YesNo) == DialogResult.Yes))
            {
                SaveDatabaseBtn_Click(sender, e);
            }
        }

        /// <summary>
        /// SettingsFile appends the file name with no separator, so it relies on DataPath("")
        /// ending in one.
        /// </summary>
        public string SettingsFile()
        {
            return Common.DataPath("") + "settings.set";
        }

        /// <summary>
        /// Writes the window size and three display flags to the settings store. LastFile is read
        /// by LoadSettings but is not written here.
        /// </summary>
        public void SaveSettings()
        {
            IniFile MyIni = new IniFile();

            MyIni.Write("MainW", this.Width.ToString());
            MyIni.Write("MainH", this.Height.ToString());

            MyIni.Write("AutosizeImage", autosizeImage.ToString());
            MyIni.Write("ShowRecordIDHint", ShowIDHint.ToString());

            MyIni.Write("ShortDescription", ShortDescriptions.ToString());
        }

        /// <summary>
        /// Each read passes the current value as its fallback, so a missing key leaves that setting
        /// unchanged.
        /// </summary>
        public void LoadSettings()
        {
            IniFile MyIni = new IniFile();

            this.Width = MyIni.ReadInt("MainW", null, this.Width);
            this.Height = MyIni.ReadInt("MainH", null, this.Height);
            autosizeImage = MyIni.ReadBool("AutosizeImage", null, autosizeImage);
            ShowIDHint = MyIni.ReadBool("ShowRecordIDHint", null, ShowIDHint);
            ShortDescriptions = MyIni.ReadBool("ShortDescription", null, ShortDescriptions);

            filename = MyIni.Read("LastFile");

        }


        /// <summary>
        /// Puts every tool window back to its default size, and sets its left and top to -1 so it
        /// is centred again the next time it opens. Then it resizes the main window and deletes
        /// temporary files.
        /// </summary>
        private void resetApplicationToolStripMenuItem_Click(object sender, EventArgs e)
        {

            if (MessageBox.Show("This option will reset the application to the orginal install state.  Are you sure you want to continue?", "Confirmation", MessageBoxButtons.YesNo) == DialogResult.No)
            {
                return;
            }

            GraphFormWidth = 800;
            GraphFormHeight = 600;
            GraphFormLeft = -1;
            GraphFormTop = -1;

            ListViewFormWidth = 800;
            ListViewFormHeight = 604;
            ListViewFormLeft = -1;
            ListViewFormTop = -1;

            QuickReportFormWidth = 600;
            QuickReportFormHeight = 650;
            QuickReportFormLeft = -1;
            QuickReportFormTop = -1;

            PhotoAlbumWidth = 800;
            PhotoAlbumHeight = 600;
            PhotoAlbumFormLeft = -1;
            PhotoAlbumFormTop = -1;

            SearchFormWidth = 810;
            SearchFormHeight = 606;
            SearchFormLeft = -1;
            SearchFormTop = -1;

            ImportFormWidth = 800;
            ImportFormHeight = 600;
            ImportFormLeft = -1;
            ImportFormTop = -1;


            // Only the main window's size is reset here; the stored settings file is left as it
            // is.
            this.Size = new Size(808, 607);

            DeleteTempFiles();

            if (File.Exists(Common.DataPath("") + "\\labelprint.tmp"))
            {
                File.Delete(Common.DataPath("") + "\\labelprint.tmp");
            }

            if (File.Exists(Common.DataPath("") + "\\vwbar.tmp"))
            {
                File.Delete(Common.DataPath("") + "\\vwbar.tmp");
            }

            MessageBox.Show("Application has been reset.");
        }

        /// <summary>
        /// Rewrites a date string from one format to another. Empty or whitespace input returns "".
        /// Text that matches neither oldFormat nor a date of the current culture is returned unchanged.
        /// </summary>
        private string ConvertDateFormat(string source, string oldFormat, string newFormat)
        {

            // Whitespace-only input counts as empty, so "  " becomes "".
            if (source.Trim() == "")
            {
                return "";
            }

            DateTime d;
            // The exact format is tried first with the invariant culture, then a general parse
            // with the current culture. For example, "03/15/2024" with oldFormat "MM/dd/yyyy" and
            // newFormat "dd.MM.yyyy" gives "15.03.2024".
            return DateTime.TryParseExact(source, oldFormat, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out d) || DateTime.TryParse(source, out d) ? d.ToString(newFormat) : source;
        }

        /// <summary>
        /// Rewrites every date field in every record from oldFormat to newFormat. It assumes each
        /// record has at least as many tabs as the template has tab pages.
        /// </summary>
        private void UpdateDateFormats(string oldFormat, string newFormat)
        {
            for (int j = 0; j < myDatabase.Count; j++)
            {
                RecordData r = myDatabase[j];

                for (int i = 0; i < template.TabPages.Count; i++)
                {
                    for (int k = 0; k < r.tab[i].FSData.Count; k++)
                    {
                        for (int l = 0; l < r.tab[i].FSData[k].DisplayFieldData.Count; l++)
                        {
                            // Fields past the end of the template's type list have no known type
                            // and are left untouched.
                            if (l < template.TabPages[i].FieldTypes.Count)
                            {
                                // The type name is compared in lower case, so "Date" and "DATE"
                                // also match.
                                if (template.TabPages[i].FieldTypes[l].ToLower() == "date")
                                {
                                    r.tab[i].FSData[k].DisplayFieldData[l] = ConvertDateFormat(r.tab[i].FSData[k].DisplayFieldData[l], oldFormat, newFormat);
                                }
                            }
                        }
                    }
                }

                // The updated record is stored back at its index in the list.
                myDatabase[j] = r;
            }

        }

        private void selectDateFormatToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UtilitiesMenu.DropDown.AutoClose = true;

            // Saving first makes sure the on-screen edits are included in the conversion.
            SaveRecord(DataNumber);

            SelectDateFormat sdf = new SelectDateFormat();

            sdf.format = DateFormat;
            sdf.StartPosition = FormStartPosition.CenterParent;
            sdf.ShowDialog();

            string newFormat = sdf.format;

            // Records are only converted when the user picked a different format.
            // UpdateDateFormats receives the old value before DateFormat is overwritten, and
            // SetupScreen then rebuilds the controls for the new format.
            if (newFormat != DateFormat)
            {
                UpdateDateFormats(DateFormat, newFormat);
                DateFormat = newFormat;

                SetupScreen(false);
            }

            // The record is redrawn in every case, including when the dialog was closed without a
            // change.
            DisplayRecord(DataNumber);
        }

        /// <summary>
        /// Deletes the report and HTML temporary files from the data folder if they exist. It runs
        /// at startup and during a reset.
        /// </summary>
        private void DeleteTempFiles()
        {
            if (File.Exists(Common.DataPath("") + "\\imgrpt.tmp"))
            {
                File.Delete(Common.DataPath("") + "\\imgrpt.tmp");
            }

            if (File.Exists(Common.DataPath("") + "\\qkrpt.tmp"))
            {
                File.Delete(Common.DataPath("") + "\\qkrpt.tmp");
            }

            if (File.Exists(Common.DataPath("") + "\\temp.html"))
            {
                File.Delete(Common.DataPath("") + "\\temp.html");
            }

        }

        private void MainForm_Load(object sender, EventArgs e)
        {

            // The window uses the icon embedded in the running executable.
            this.Icon = Icon.ExtractAssociatedIcon(Application.ExecutablePath);

            // Every DataChanged event from elsewhere in the program triggers a RefreshData on this
            // form.
            DataEvents.DataChanged += (s, e1) => { RefreshData(); };


            // Set the title bar text to the product name
            this.Text = template.ApplicationName;


            DeleteTempFiles();

            // The cast assumes every top-level menu item is a ToolStripMenuItem with a
            // ToolStripDropDownMenu drop-down.
            foreach (ToolStripMenuItem m in menuStrip1.Items)
            {
                ((ToolStripDropDownMenu)(m.DropDown)).ShowImageMargin = false;
            }

            if (!string.IsNullOrEmpty(MainForm.starthelpurl))
            {
                // A start help address that does not contain "help" is replaced by the default
                // help page before it is opened.
                if (!MainForm.starthelpurl.ToLower().Contains("help")) MainForm.starthelpurl = "http://www.producthelp.example/help.htm";
                Common.OpenUrl(MainForm.starthelpurl);
            }
            else
            {
                MainForm.starthelpurl = "http://www.producthelp.example/help.htm";

                // The remote check and the hiding of the debug menu only happen when the
                // executable's path contains neither "debug" nor "release", so the debug menu
                // stays visible when the program runs from such folders.
                if ((!Application.ExecutablePath.ToLower().Contains("debug")) && (!Application.ExecutablePath.ToLower().Contains("release")))
                {

                    // The help page is only opened when the remote check page exists.
                    if (Common.RemoteFileExists("http://www.producthelp.example/showhelp.html"))
                    {
                        Common.OpenUrl(MainForm.starthelpurl);
                    }

                    debugToolStripMenuItem.Visible = false;
                }

            }

            this.purchaseSoftwareToolStripMenuItem.Visible = true;
        }

        /// <summary>
        /// Resetting both find positions to -1 makes the next find start from the beginning.
        /// </summary>
        private void RecordBook_TabIndexChanged(object sender, EventArgs e)
        {
            NextFindRow = -1;
            NextFindCol = -1;
        }

        private void readonlyBox_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Rebuilds the screen so the controls follow the new read-only state. The selected tab is
        /// kept across the rebuild.
        /// </summary>
        private void readonlyBox_CheckedChanged(object sender, EventArgs e)
        {
            // save the currently viewed record
            int currentTabPosition = RecordBook.SelectedIndex;

            // The save is done before SetupScreen recreates the controls, so that edits are not
            // lost.
            SaveRecord(DataNumber);
            SetupScreen(false);
            // Redraw the current record information
            DisplayRecord(DataNumber);

            RecordBook.SelectedIndex = currentTabPosition;
        }

        private void RecordBook_SelectedIndexChanged(object sender, EventArgs e)
        {
            // save the currently viewed record
            SaveRecord(DataNumber);

            // a new tab was selected
            if (RecordBook.SelectedTab != null)
            {
                // Any playing video is stopped when the tab changes.
                StopVideo(-1);

                TabData tb = myDatabase[DataNumber - 1].tab[RecordBook.SelectedIndex];

                if (template.TabPages[RecordBook.SelectedIndex].datatype == "image")
                {
                    // Image tabs have a grid control named "grid" followed by the tab index. When
                    // its marked row is a valid row index, the image stored in that row's column 4
                    // is shown.
                    LJ.Controls.Grid g = (LJ.Controls.Grid)GetControlByName(RecordBook, "grid" + RecordBook.SelectedIndex.ToString());

                    if ((g.GetMarkRow() < tb.FSData.Count) && (g.GetMarkRow() > -1))
                    {
                        DisplayImage(tb.FSData[g.GetMarkRow()].DisplayFieldData[4]);
                    }

                }

            }

        }

        private void indexToolStripMenuItem_Click(object sender, EventArgs e)
        {

            Common.OpenUrl(template.HelpContents);
        }

        private void gettingStartedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Common.OpenUrl(template.HelpIntroduction);
        }

        private void contactSolvaRoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Common.OpenUrl("http://www.vendor.example/Help/Contact.html");
        }

        private void purchaseSoftwareToolStripMenuItem_Click(object sender, EventArgs e)
        {

            OrderForm orderForm = new OrderForm();

            orderForm.StartPosition = FormStartPosition.CenterParent;

            orderForm.ShowDialog();
        }

        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {

            if (!isRegistered)
            {
                if (string.IsNullOrEmpty(MainForm.template.MicrosoftURL))
                {

                    OrderForm orderForm = new OrderForm();
                    orderForm.StartPosition = FormStartPosition.CenterParent;

                    orderForm.ShowDialog();

                }
                else
                {
                    OrderForm orderForm = new OrderForm();
                    orderForm.StartPosition = FormStartPosition.CenterParent;

                    orderForm.ShowDialog();
                }
            }

        }

        private void ShowRecordIDHint_Click(object sender, EventArgs e)
        {
            // save the currently viewed record
            SaveRecord(DataNumber);

            ToggleSetting ts = new ToggleSetting();
            ts.tLabel = "Show Record ID Hint";
            ts.state = MainForm.ShowIDHint;
            ts.StartPosition = FormStartPosition.CenterParent;
            ts.ShowDialog();

            MainForm.ShowIDHint = ts.state;

            SaveSettings();

            DisplayRecord(DataNumber);

        }

        /// <summary>
        /// Opens a report over quantity, money, number and derived fields. If the report changes
        /// the static JumpID, the matching record becomes the current one.
        /// </summary>
        private void numbersReportToolStripMenuItem_Click(object sender, EventArgs e)
        {

            int i;
            int goto_rec;

            // First update the current data
            SaveRecord(DataNumber);


            NumbersReport nr = new NumbersReport();

            nr.Text = "Numbers Report";

            // JumpID starts as the current record's ID; a different value after the dialog closes
            // means a record was picked in the report.
            NumbersReport.JumpID = myDatabase[DataNumber - 1].ID;

            NumbersReport.DataTypes.Clear();
            NumbersReport.DataTypes.Add("quantity");
            NumbersReport.DataTypes.Add("money");
            NumbersReport.DataTypes.Add("number");
            NumbersReport.DataTypes.Add("derived");

            nr.StartPosition = FormStartPosition.CenterParent;

            nr.ShowDialog();

            goto_rec = -1;

            // The search is linear and does not stop at the first hit, so if IDs repeat, the last
            // matching record wins.
            if (NumbersReport.JumpID != myDatabase[DataNumber - 1].ID)
            {
                // need to find the right record numberf
                for (i = 0; i < myDatabase.Count; i++)
                {
                    if (NumbersReport.JumpID == myDatabase[i].ID)
                    {
                        goto_rec = i;
                    }
                }
            }

            if (goto_rec > -1)
            {
                // Indexes are 0-based but DataNumber is 1-based. For example, a match at
                // myDatabase[4] gives DataNumber 5.
                DataNumber = goto_rec + 1;
                DisplayRecord(DataNumber);
            }

            nr.Dispose();

        }

        /// <summary>
        /// Works the same way as the numbers report, but covers date fields only.
        /// </summary>
        private void datesReportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // save the currently viewed record
            SaveRecord(DataNumber);

            NumbersReport nr = new NumbersReport();

            nr.Text = "Dates Report";

            NumbersReport.JumpID = myDatabase[DataNumber - 1].ID;

            NumbersReport.DataTypes.Clear();
            NumbersReport.DataTypes.Add("date");

            nr.StartPosition = FormStartPosition.CenterParent;


            nr.ShowDialog();

            int goto_rec;

            int i;
            goto_rec = -1;

            if (NumbersReport.JumpID != myDatabase[DataNumber - 1].ID)
            {
                // need to find the right record numberf
                for (i = 0; i < myDatabase.Count; i++)
                {
                    if (NumbersReport.JumpID == myDatabase[i].ID)
                    {
                        goto_rec = i;
                    }
                }
            }

            // If JumpID is unchanged or matches no record, goto_rec stays -1 and the current
            // record stays.
            if (goto_rec > -1)
            {
                DataNumber = goto_rec + 1;
                DisplayRecord(DataNumber);
            }

            nr.Dispose();
        }

        private void RecordBook_Layout(object sender, LayoutEventArgs e)
        {
            // Keeps a 20-pixel margin between the tab book and the form's client width.
            RecordBook.Width = this.ClientSize.Width - 20;
        }

        private void PrintLabel_Click(object sender, EventArgs e)
        {

            PrintNoteLabelForm plf = new PrintNoteLabelForm();

            // This dialog is placed using the stored graph window position; -1 means no stored
            // position, so the dialog is centred on its parent.
            if (GraphFormLeft != -1)
            {
                plf.StartPosition = FormStartPosition.Manual;
                plf.Location = new Point { X = MainForm.GraphFormLeft, Y = MainForm.GraphFormTop };
            }
            else
            {
                plf.StartPosition = FormStartPosition.CenterParent;
            }

            // Each rich-note tab has a control named "richnote" followed by the tab index; its
            // rich text is passed to the label form.
            RichTextBoxExtended.RichTextBoxExtended rtf = (RichTextBoxExtended.RichTextBoxExtended)GetControlByName(RecordBook, "richnote" + RecordBook.SelectedIndex.ToString());

            plf.rtf = rtf.RichText;

            plf.ShowDialog();

        }

        public void InvoiceOption_Click(object sender, EventArgs e)
        {

            InvoiceForm iForm = new InvoiceForm();

            // Math.Max means a stored size smaller than the form's designed size is ignored. For
            // example, a designed width of 700 and a stored width of 650 gives 700.
            iForm.Width = Math.Max(iForm.Width, MainForm.InvoiceFormWidth);
            iForm.Height = Math.Max(iForm.Height, MainForm.InvoiceFormHeight);

            if (MainForm.InvoiceFormLeft != -1)
            {
                iForm.StartPosition = FormStartPosition.Manual;
                iForm.Location = new Point { X = MainForm.InvoiceFormLeft, Y = MainForm.InvoiceFormTop };
            }
            else
            {
                iForm.StartPosition = FormStartPosition.CenterScreen;
            }

            iForm.record = myDatabase[DataNumber - 1];

            iForm.ShowDialog();

        }

        /// <summary>
        /// Writes the table as a 16-bit row count, a 16-bit column count, then every cell row by
        /// row as a length-prefixed string. Any exception, including one raised for a null cell,
        /// makes it return false.
        /// </summary>
        public static bool SaveTable(string filename, DataTable data)
        {
            try
            {
                // FileMode.OpenOrCreate opens an existing file without emptying it first.
                using (BinaryWriter writer = new BinaryWriter(new FileStream(filename, FileMode.OpenOrCreate)))
                {
                    writer.Write((short)data.Rows.Count);
                    writer.Write((short)data.Columns.Count);

                    for (int rows = 0; rows < data.Rows.Count; rows++)
                    {
                        for (int cols = 0; cols < data.Columns.Count; cols++)
                        {
                            writer.Write(data.Rows[rows].Field<string>(cols));
                        }
                    }
                }

            }
            catch
            {
                return (false);
            }

            return (true);

        }

        /// <summary>
        /// Sets a named field on the first template tab to value. For a text box, the value also
        /// goes into the first row's hidden data of the current record's first tab; for a date
        /// picker, only the control's text changes.
        /// </summary>
        private void setDescriptionTextBox(string name, string value)
        {
            TabDefinition currenttab = template.TabPages[0];
            int fieldnum = FindFieldOnTab(name, currenttab);

            // The field is looked up first, but an empty value or an unknown field name returns
            // before anything is changed.
            if (string.IsNullOrEmpty(value))
            {
                return;
            }

            if (fieldnum == -1)
            {
                return;
            }

            if (currenttab.Fields[fieldnum] is TextBox)
            {
                ((TextBox)currenttab.Fields[fieldnum]).Text = value;
                myDatabase[DataNumber - 1].tab[0].FSData[0].HiddenFieldData[fieldnum] = value;
            }
            else if (currenttab.Fields[fieldnum] is DateTimePicker)
            {
                ((DateTimePicker)currenttab.Fields[fieldnum]).Text = value;
            }

        }

        /// <summary>
        /// The relationships form sets goRec to a record to jump to, or to -1. goRec is used as the
        /// record number as it is.
        /// </summary>
        public void ShowRelationship_Click(object sender, EventArgs e)
        {
            SaveRecord(DataNumber);

            ShowRelationships smf = new ShowRelationships();
            smf.CreateRelationshipForm();

            if (smf.goRec > -1)
            {
                DataNumber = smf.goRec;
                DisplayRecord(DataNumber);
            }

        }

        public void PointOfSale_Click(object sender, EventArgs e)
        {
            // First update the current data
            SaveRecord(DataNumber);

            PointOfSaleForm pos = new PointOfSaleForm();
            pos.ShowDialog();
            // A sale or refund changes the records' quantities, so the record is redrawn.
            DisplayRecord(DataNumber);

        }

        /// <summary>
        /// The checkout form gets a reference to this form, and the record is redrawn after it
        /// closes.
        /// </summary>
        public void Checkout_Click(object sender, EventArgs e)
        {

            SaveRecord(DataNumber);

            CheckoutForm cf = new CheckoutForm();

            cf.mf = this;

            cf.ShowDialog();

            DisplayRecord(DataNumber);

        }

        public void MemberCheck_Click(object sender, EventArgs e)
        {
            // Shows a notice only; it changes no data.
            MessageBox.Show("This function is only available in the full version.");
        }
    }

}
