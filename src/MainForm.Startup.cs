/*
 * Sets up the main window at start-up. It picks and loads a template, checks the stored
 * registration code, loads settings and the default invoice, prepares the image folder and a blank
 * record, then offers to reopen a database. If no valid template is found, the constructor stops
 * early and arranges for the form to close as soon as it is shown. The shared static drop-down
 * menus (report, export, help, field) are rebuilt on every use, with one handler on all items that
 * tells them apart by their text. ReturnBaseFieldValue and ReturnHiddenFieldValue read a record's
 * field by tab name and field index through the static template.
 */
using DevExpress.XtraPdfViewer;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using GenericParsing;
using Newtonsoft.Json;
using simpleline;
using simpleline.assemblies;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Media;
using System.Reflection;
using System.Security.Principal;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using WMPLib;

namespace DB
{
    public partial class MainForm : Form
    {
        public int WebSummaryTab = -1;
        /// <summary>
        /// Path of the template in use, set by GetTemplate; ExtractTemplate briefly puts the bare
        /// resource name here before its caller replaces it with the full path.
        /// </summary>
        public static string templateFile = "";
        public DataFile dataFile;
        /// <summary>
        /// Folder for images under the data path; the constructor sets it and creates it if
        /// missing.
        /// </summary>
        public static string ImagePath;
        /// <summary>
        /// Copied from RecordTitle.Text in the constructor and used as the first item of both field
        /// menus.
        /// </summary>
        public static string rectitle;
        /// <summary>
        /// These shared menus are cleared and refilled by the Create*Menu methods, so they must
        /// already hold instances before any of those methods runs.
        /// </summary>
        public static ToolStripDropDownMenu FieldMenu;
        public static ToolStripDropDownMenu ExportMenu;
        public static ToolStripDropDownMenu THelpMenu;
        public static ToolStripDropDownMenu TReportMenu;
        public static TabData Datalist;
        public static Bitmap memoryImage;
        public LJ.Controls.Grid TempGrid;
        public static FindDialog find = new FindDialog();
        public static int NextFindCol = 0;
        public static int NextFindRow = -1;

        private IContainer components;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem FileMenu;
        private ToolStripMenuItem ReportMenu;
        private ToolStripMenuItem AboutMenu;
        public ToolStripMenuItem saveToolStripMenuItem;
        public ToolStripMenuItem saveAsToolStripMenuItem;
        private ToolStrip toolBar;
        private Panel panel1;
        private ToolStripButton tbPreviousRecord;
        private ToolStripButton tbNextRecord;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton tbCreateRecord;
        private ToolStripButton ExitButton;
        public Label RecordTitle;
        private OpenFileDialog OpenFieldFile;
        private Button GridAddRowBtn;
        private ToolStripMenuItem EditMenu;
        private ToolStripMenuItem HelpMenu;
        private ToolStripMenuItem UtilitiesMenu;
        private ToolStripMenuItem PublishMenu;
        private ToolStripMenuItem RegisterMenu;
        private ToolStripMenuItem AboutApplication;
        private ToolStripMenuItem importCommaDelimitedToolStripMenuItem;
        private ToolStripButton PreviousSearchBtn;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton NextSearchBtn;
        private ToolStripButton GraphButton;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton DeleteButton;
        private ToolStripButton SearchButton;
        private ToolStripButton CopyRecordButton;
        private ToolStripButton PasteButton;
        private ToolStripButton ScanbarcodeButton;
        public ToolStripButton SaveDatabaseBtn;
        private ToolStripButton PrintRecordBtn;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripButton GenerateReportButton;
        private ToolStripButton HelpButton;
        private ToolStripButton ListViewBtn;
        private ToolStripButton SetPasswordBtn;
        private CheckedListBox checkedListBox1;
        private ToolStripMenuItem newRecordToolStripMenuItem;
        private ToolStripMenuItem deleteRecordToolStripMenuItem;
        private ToolStripMenuItem copyRecordToolStripMenuItem;
        private ToolStripMenuItem pasteRecordToolStripMenuItem;
        private ToolStripMenuItem ImageReportToolStripMenuItem;
        private ToolStripMenuItem viewToolStripMenuItem;
        private ToolStripMenuItem spreadsheetToolStripMenuItem;
        private ToolStripMenuItem photoAlbumToolStripMenuItem;
        private ToolStripMenuItem setPasswordToolStripMenuItem;
        private CheckBox onSearchListBtn;
        private ToolStripButton SortBtn;
        private TextBox QuickSearch;
        private Label label1;
        private simpleLine simpleLine2;
        private simpleLine simpleLine3;
        private CheckBox readonlyBox;
        private simpleLine simpleLine1;
        private simpleLine simpleLine4;
        private Label recounter;
        private ToolStripMenuItem quickReportToolStripMenuItem;
        private ToolStripMenuItem scanBarcodeToolStripMenuItem;
        private ToolStripMenuItem enterRegistrationCodeToolStripMenuItem;
        private ToolStripMenuItem purchaseSoftwareToolStripMenuItem;
        private ToolStripMenuItem indexToolStripMenuItem;
        private ToolStripMenuItem gettingStartedToolStripMenuItem;
        private OpenFileDialog openDatabaseDialog;
        private SaveFileDialog saveDatabaseDialog;
        private Button QuickSearchGoBtn;
        private ToolStripMenuItem contactSolvaRoToolStripMenuItem;
        private ToolStripMenuItem searchToolStripMenuItem;
        private ToolStripMenuItem graphToolStripMenuItem;
        private ToolStripMenuItem ShortDescription;
        private ToolStripButton ViewAlbumBtn;
        private ToolStripMenuItem resetApplicationToolStripMenuItem;
        private ToolStripMenuItem selectDateFormatToolStripMenuItem;
        private DevExpress.XtraSpreadsheet.SpreadsheetControl tempgrid;
        private SaveFileDialog exportFileDialog;
        private CheckBox checkBox1;
        private ToolStripMenuItem ShowRecordIDHint;
        private TextBox textBox1;
        private ToolStripMenuItem numbersReportToolStripMenuItem;
        private ToolStripMenuItem datesReportToolStripMenuItem;
        public ToolStripMenuItem InvoiceOption;
        public ToolStripLabel SpecialFunctionBtn;
        public Button LinkedBtn;
        private Button button1;
        private ToolStripMenuItem exportItemDescriptionsToolStripMenuItem;
        public ToolStripMenuItem DataListMenuItem;
        public ToolStripMenuItem openToolStripMenuItem;
        public ToolStripMenuItem newDatabaseToolStripMenuItem;
        public ToolStripButton OpenDatabaseBtn;
        private ToolStripMenuItem debugToolStripMenuItem;
        private ToolStripMenuItem takeScreenshotsToolStripMenuItem;
        private ToolStripMenuItem createDataToolStripMenuItem;
        private ToolStripMenuItem calculatorToolStripMenuItem;
        private ToolStripButton calculatorStripButton;


        public MainForm()
        {
            // InitializeComponent must run first because InitializeTemplateArea sets PasteButton
            // and AboutApplication.
            InitializeComponent();
            // dataFile must exist before the template step, since GetTemplate loads the template
            // through dataFile.LoadTTTemplate.
            dataFile = new DataFile(this);
            if (!InitializeTemplateArea())
            {
                // With no usable template, the form closes once it is shown, and its deactivate
                // and closing handlers are unhooked first so they do not run against an empty
                // form.
                Shown += MyForm_CloseOnStart;
                Deactivate -= MainForm_Deactivate;
                FormClosed -= MainForm_FormClosed;
                FormClosing -= MainForm_FormClosing;
                return;
            }

            // code
            IniFile settings = new IniFile(null);
            string rcode = settings.Read("code", null);
            // The stored code decides isRegistered; CheckCode compares it against regCode.
            isRegistered = CheckCode(rcode, this);
            LoadSettings();
            dataFile.LoadDefaultInvoice();
            // PANEL FUNCTIONS
            ImagePath = Common.DataPath("") + "\\Images";
            if (!Directory.Exists(ImagePath)) Directory.CreateDirectory(ImagePath);

            // SetupScreen runs before RecordTitle.Text is copied into rectitle, and a blank record
            // is created before any database is loaded.
            SetupScreen(true);
            DataNumber = 0;
            rectitle = RecordTitle.Text;
            CreateNewRecord();

            ShowSplash();
            // In single-file mode the fixed data.trt under the data path is loaded if it exists;
            // otherwise the filename already set is offered for reopening.
            if (SpecialFunctions.SingleFile(this))
            {
                filename = Common.DataPath("") + "\\data.trt";
                if (System.IO.File.Exists(filename))
                    dataFile.LoadDatabase(filename);
            }
            else
            {
                // An empty filename means there is nothing to offer; a missing file or a "No"
                // answer clears filename, so nothing is treated as open.
                if (!filename.Equals(""))
                    if (System.IO.File.Exists(filename))
                    {
                        if (MessageBox.Show("Would you like to open " + filename + "?", "Confirmation", MessageBoxButtons.YesNo) == DialogResult.Yes)
                            dataFile.LoadDatabase(filename);
                        else
                            filename = "";
                    }
                    else filename = "";
            }
        }

   


        private byte[] GetResourceTemplate(string name)
        {
            // Single throws unless exactly one resource name matches; for example, a name of
            // "app.ttt" matches "Root.app.ttt" because it both ends with the name and contains
            // ".app.ttt".
            var resource = Assembly.GetExecutingAssembly().GetManifestResourceNames()
                .Single(str => str.EndsWith(name) && str.Contains("." + name));
            using (var s = Assembly.GetExecutingAssembly().GetManifestResourceStream(resource))
            {
                if (s == null) return null;
                // The whole stream is read into a buffer sized to its length with one Read call; a
                // null stream yields null.
                byte[] fileData = new byte[s.Length];
                s.Read(fileData, 0, fileData.Length);

                return fileData;
            }
        }

        private void MyForm_CloseOnStart(object sender, EventArgs e)
        {
            Close();
        }

        public static void PayPalBuyNow()
        {
            // A configured paypalurl takes priority; otherwise a PayPal single-item payment link
            // is built from the template's application name and purchase price, in USD.
            string url = "";
            if (!string.IsNullOrEmpty(paypalurl))
            {
                url = paypalurl;
            }

            else {
                string business = "info@vendor.example"; //your email id
                string item_name = template.ApplicationName; //name of your product
                string country_code = "US"; //payment receive location
                string currency_code = "USD";  //compatible currency for receiving payment
                string amount = template.PurchasePrice; //price of product

                url += "https://www.paypal.com/cgi-bin/webscr?cmd=_xclick&business=" + business + "&lc=" + country_code +
                    "&item_name=" + item_name + "&currency_code=" + currency_code +
                    "&bn=PP%2dDonationsBF&amount=" + amount;

            }

            Common.OpenUrl(url);
        }

        /// <summary>
        /// To ensure the program is running in admin mode
        /// </summary>
        public void AdminMode()
        {
            // Shows a message only when the current Windows user is in the Administrators role;
            // otherwise it does nothing.
            WindowsIdentity identity = WindowsIdentity.GetCurrent();
            WindowsPrincipal principal = new WindowsPrincipal(identity);
            bool elevated = principal.IsInRole(WindowsBuiltInRole.Administrator);
            if (elevated)
            {
                MessageBox.Show("You are good to go - application running in elevated mode", "Good job", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        public string[] GetTemplateFiles()
        {
            // Looks for .ttt template files only in the executable's own folder, without searching
            // subfolders.
            return Directory.GetFiles(Path.GetDirectoryName(
                Assembly.GetExecutingAssembly().Location), "*.ttt");
        }

        public void TaskMessage(string message)
        {
            MessageBox.Show("Info:" + message);
        }

        public async Task<string> GetLicenseInfo()
        {
            // Always returns an empty string.
            return "";
        }

        private String ExtractTemplate()
        {
            templateFile = AppTemplate;
            string appName = AppName;
            byte[] templateData = GetResourceTemplate(templateFile);
            // The embedded template is written, overwriting any existing file, into the data
            // folder for AppName, and that full path is returned.
            File.WriteAllBytes(Common.DataPath(appName) + "\\" + templateFile, templateData);
            return Common.DataPath(appName) + "\\" + templateFile;
        }

        public bool GetTemplate()
        {
            // Order of choice: with no .ttt file beside the executable the embedded template is
            // extracted, even if a file was passed on the command line; else a valid command-line
            // file wins; else a lone .ttt file is used; else the user picks one in a dialog.
            string[] pickme = GetTemplateFiles();
            string[] args = Environment.GetCommandLineArgs();
            string cl_template = "";
            // args[0] is the executable path, so a count of two means exactly one argument; it is
            // used only if that file exists.
            if (args.Count() == 2)
            {
                if (File.Exists(args[1])) {
                    cl_template = args[1];
                }
            }
            if (pickme.Count() == 0)
            {
                templateFile = ExtractTemplate();
            }
            else if (!string.IsNullOrEmpty(cl_template))
            {
                templateFile = cl_template;
            }
            else if (pickme.Count() == 1)
            {
                templateFile = pickme[0];
            }
            else
            {
                SelectTemplateDialog std = new SelectTemplateDialog();
                std.mainForm = this;
                std.ShowDialog();
                templateFile = std.SelectedTemplate;
            }
            template = dataFile.LoadTTTemplate(templateFile);
            // A template counts as valid only if it has an application name; on failure the
            // message is shown and false lets the caller abort start-up.
            if (String.IsNullOrEmpty(template.ApplicationName))
            {
                MessageBox.Show("Template not valid.", "Error");
                return false;
            } else return true;
        }

        /// <summary>
        /// Check code
        /// </summary>
        /// <param name="ecode"></param>
        /// <returns></returns>
        public bool CheckCode(string ecode, MainForm mf)
        {
            string reg = ecode;
            // Codes of three characters or fewer are rejected. The first character must be a digit
            // v between 1 and the code length; the character at position v is removed, then the
            // leading digit. Example: "3abXcd" gives v = 3, Remove(2,1) leaves "3aXcd",
            // Remove(0,1) leaves "aXcd", which is encrypted and compared with regCode. With v = 1
            // the digit itself is removed first and then the next character.
            if (reg.Length > 3)
            {
                string q = reg.Substring(0, 1);
                int v = -1;
                if (!int.TryParse(q, out v)) return false;
                if (v < 1 || v > reg.Length) return false;
                reg = reg.Remove(v - 1, 1);
                reg = reg.Remove(0, 1);
                reg = Crypto.EncryptStringAES(reg, "REGISTRATION_KEY_PLACEHOLDER");
                if (reg == regCode) return true;
                else return false;
            }
            return false;
        }

        public static void SheetToTable(DevExpress.Spreadsheet.Worksheet w, DataTable d, int cols, int rows)
        {
            // Both rows and columns are cleared, so the table ends up shaped exactly cols by rows,
            // with columns named C0, C1 and so on, filled from the sheet's top-left cells.
            d.Clear();
            d.Columns.Clear();
            for (int i = 0; i < cols; ++i)
                d.Columns.Add("C" + i);

            for (int i = 0; i < rows; ++i)
            {
                var dataRow = d.Rows.Add();

                for (int y = 0; y < cols; ++y)
                {
                    dataRow[y] = ((DevExpress.Spreadsheet.Range)w.Cells[i, y]).Value;
                }
            }
        }

        public static void CreateReportMenu(EventHandler handler)
        {
            // Clearing first is needed because the menu is rebuilt on every button click; without
            // it the items and their handlers would pile up.
            TReportMenu.Items.Clear();
            TReportMenu.ShowImageMargin = false;

            // Item texts must match the strings ReportMenuClick compares against, since that
            // handler dispatches by text.
            var quickReport = TReportMenu.Items.Add("Quick Report");
            quickReport.Click += handler;
            var imageReport = TReportMenu.Items.Add("Image Report");
            imageReport.Click += handler;
        }

        private void GenerateReportButton_Click(object sender, EventArgs e)
        {
            CreateReportMenu(new EventHandler(ReportMenuClick));
            // The menu opens at the current mouse position on the screen.
            TReportMenu.Show(new Point(Cursor.Position.X, Cursor.Position.Y));
        }
        private void ReportMenuClick(object sender, EventArgs e)
        {
            // Dispatch is by the clicked item's text, so renaming a menu entry without updating
            // these checks silently disables it.
            ToolStripMenuItem mi = (ToolStripMenuItem)sender;
            if (mi.Text.Equals("Quick Report"))
                quickReportToolStripMenuItem_Click(sender, e);
            if (mi.Text.Equals("Image Report"))
                ImageReportToolStripMenuItem_Click(sender, e);
        }

        public static void CreateExportMenu(EventHandler handler)
        {
            // All export items share the one handler, which has to tell them apart by their text.
            ExportMenu.Items.Clear();
            ExportMenu.ShowImageMargin = false;

            var expCSV = ExportMenu.Items.Add("Export to CSV");
            expCSV.Click += handler;
            var expExcel = ExportMenu.Items.Add("Export to Excel");
            expExcel.Click += handler;
            var expHTML = ExportMenu.Items.Add("Export to HTML");
            expHTML.Click += handler;
            var expPDF = ExportMenu.Items.Add("Export to PDF");
            expPDF.Click += handler;
        }
        public static void CreateHelpMenu(EventHandler handler)
        {
            // Rebuilt on every help-button click; texts must match the checks in HelpMenuClick.
            THelpMenu.Items.Clear();
            THelpMenu.ShowImageMargin = false;

            var gettingStarted = THelpMenu.Items.Add("Getting Started");
            gettingStarted.Click += handler;
            var index = THelpMenu.Items.Add("Index");
            index.Click += handler;
            var contact = THelpMenu.Items.Add("Contact SolvaRo");
            contact.Click += handler;
        }

        private void HelpButton_Click(object sender, EventArgs e)
        {
           CreateHelpMenu(new EventHandler(HelpMenuClick));
            THelpMenu.Show(new Point(Cursor.Position.X, Cursor.Position.Y));
        }

        private void HelpMenuClick(object sender, EventArgs e)
        {
            ToolStripItem mi = (ToolStripItem)sender;
            if (mi.Text.Equals("Getting Started"))
                gettingStartedToolStripMenuItem_Click(sender, e);
            if (mi.Text.Equals("Index"))
                indexToolStripMenuItem_Click(sender, e);
            if (mi.Text.Equals("Contact SolvaRo"))
                contactSolvaRoToolStripMenuItem_Click(sender, e);
        }



        /// <summary>
        /// A tg of -1 stands for the record title (the tag given to the title item of the field
        /// menus) and returns the record's ToString. Otherwise every tab named t is scanned for
        /// field index tg, and the first one that yields values wins. Example for a gridlist:
        /// column 0 holding "True","False","True" and column 2 holding "a","b","c" with tg = 2
        /// gives "a","c". For other tab types, each FSData entry contributes its value at index i.
        /// </summary>
        public static List<string> ReturnBaseFieldValue(string t, int tg, RecordData r)
        {
            List<string> x = new List<string>();
            if (tg == -1)
            {
                x.Add(r.ToString());
                return x;
            }
            // Tabs are matched by name and record tabs are indexed by the same position n, so
            // r.tab must line up with template.TabPages.
            for (int n = 0; n < template.TabPages.Count(); n++)
            {
                TabDefinition m = template.TabPages[n];
                if (m.name == t)
                {
                    // The inner loop only checks that tg is a valid field index for this tab; a tg
                    // past the field count falls through to the fallback.
                    for (int i = 0; i < m.FieldNames.Count; i++)
                    {
                        if (i == tg)
                        {
                            // A gridlist is stored by column: FSData[column].DisplayFieldData[row].
                            // Column 0 holds "True" on ticked rows, and each ticked row
                            // contributes its value in column i.
                            if (m.datatype.Equals("gridlist"))
                            {
                                for (int k = 0; k < r.tab[n].FSData[0].DisplayFieldData.Count; k++)
                                {
                                    if ("True".Equals(r.tab[n].FSData[0].DisplayFieldData[k]))
                                        x.Add(r.tab[n].FSData[i].DisplayFieldData[k]);
                                }
                                // With no ticked row the search goes on to later tabs of the
                                // same name and may end with the single empty string.
                                if (x.Count > 0) return x;

                            }
                            else
                            {
                                for (int j = 0; j < r.tab[n].FSData.Count; j++)
                                    x.Add(r.tab[n].FSData[j].DisplayFieldData[i]);
                                if (x.Count > 0)
                                    return x;
                            }
                        }
                    }
                }
            }
            // With no match, the result is a single empty string rather than an empty list, so
            // callers can always read the first element.
            x.Add("");
            return x;
        }

        /// <summary>
        /// Reads the hidden value from the first FSData entry only; the first tab named t with a
        /// valid tg answers, and a tg of -1 returns the record's ToString as above.
        /// </summary>
        public static string ReturnHiddenFieldValue(string t, int tg, RecordData r)
        {
            if (tg == -1)
                return r.ToString();
            for (int n = 0; n < template.TabPages.Count(); n++)
            {
                TabDefinition m = template.TabPages[n];
                if (m.name == t)
                {
                    for (int i = 0; i < m.FieldNames.Count; i++)
                    {
                        if (i == tg)
                            return r.tab[n].FSData[0].HiddenFieldData[i];
                    }
                }
            }
            return "";
        }


        public static void CreateDescriptionFieldMenu(EventHandler handler)
        {
            FieldMenu.Items.Clear();
            FieldMenu.ShowImageMargin = false;

            // The title item carries tag -1 and an empty tab, which ReturnBaseFieldValue and
            // ReturnHiddenFieldValue treat as the record itself.
            var t = FieldMenu.Items.Add(rectitle) as ToolStripDropDownItem;
            t.Click += handler;
            t.Tag = new ListDisplayField() { tab = "", field = rectitle, tag = -1 };

            int cnt = 0;
            for (int j = 0; j < template.TabPages.Count(); j++)
            {
                TabDefinition td = template.TabPages[j];
                // Only tabs of the "description" type add entries; each entry's tag holds the tab
                // name and the field's index in that tab, which is what the field-value lookups
                // expect.
                if (td.datatype == "description")
                    for (int i = 0; i < td.FieldNames.Count; i++)
                    {
                        var fx = FieldMenu.Items.Add(td.FieldNames[i]) as ToolStripDropDownItem;
                        fx.Click += handler;
                        fx.Tag = new ListDisplayField() { tab = td.name, field = td.FieldNames[i], tag = i };
                        cnt++;
                    }
            }

        }

        /// <summary>
        /// Same title item as the description menu, followed by one entry per given string tagged
        /// with its list index; these entries carry no tab name.
        /// </summary>
        public static void CreateCustomFieldMenu(List<string> items, EventHandler handler)
        {
            FieldMenu.Items.Clear();
            FieldMenu.ShowImageMargin = false;
            var t = FieldMenu.Items.Add(rectitle) as ToolStripDropDownItem;
            t.Click += handler;
            t.Tag = new ListDisplayField() { tab = "", field = rectitle, tag = -1 };

            for (int i = 0; i < items.Count(); i++)
            {
                var f = FieldMenu.Items.Add(items[i]) as ToolStripDropDownItem;
                f.Click += handler;
                f.Tag = new ListDisplayField() { field = items[i], tag = i };
            }
        }

        public bool InitializeTemplateArea()
        {
            bool retVal = GetTemplate();
            if (!retVal)
            {
                // Exiting does not stop this method: on failure the remaining lines still run and
                // false is returned, which the constructor uses to schedule closing.
                if (Application.MessageLoop)
                {
                    // WinForms app
                    Application.Exit();
                }
                else
                {
                    // Console app
                    System.Environment.Exit(1);
                }
            }

            // Paste stays disabled until something has been copied.
            PasteButton.Enabled = false;
            AboutApplication.Text = "About " + template.ApplicationName;

            // Runs for every template load because the field-category list depends on the
            // template's price.
            UpdatePriceFunctions();
            return retVal;
        }
        public bool MicrosoftTemplate()
        {
            // Always returns true.
            return true;
        }

        public void UpdatePriceFunctions()
        {
            System.Text.RegularExpressions.Regex digAndDot = new System.Text.RegularExpressions.Regex("[^0-9.]");
            // Everything but digits and dots is stripped before parsing; for example "$49.99"
            // becomes "49.99", which is below 75, so "Barcode" is dropped from FieldCats.
            string price = digAndDot.Replace(template.PurchasePrice, "");
            double ip = 1000.0;
            // TryParse sets ip to 0 when parsing fails, overwriting the 1000 default, so an empty
            // or malformed price such as "1.2.3" also removes "Barcode".
            double.TryParse(price, out ip);
            if (ip < 75.0)
            {
                FieldCats = FieldCats.Where(x => !x.Equals("Barcode")).ToArray();
            }
            // The categories are always re-sorted alphabetically, whether or not "Barcode" was
            // removed.
            FieldCats = FieldCats.OrderBy(x => x).ToArray();
        }
    }
}
