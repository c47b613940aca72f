/*
 * Holds the application's shared state as static fields of the main form, so every form and
 * handler reads and writes the same record list, current position and settings without passing
 * them between each other. The records live in myDatabase, and DataNumber marks the current one;
 * the handlers elsewhere reach it as myDatabase[DataNumber - 1]. The remaining fields carry the
 * template and application names, the field type list, invoice settings, display options and the
 * window sizes and positions of the secondary forms.
 */
using System.Collections.Generic;
using System.Data;
using DB.Model;
using System.Windows.Forms;

namespace DB
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Position of the current record counted from 1, not a list index: record 3 is read as
        /// myDatabase[DataNumber - 1], which is index 2.
        /// </summary>
        public static int DataNumber = 0;
        public DevExpress.XtraEditors.TextEdit nameBox;
        public System.Windows.Forms.TabControl RecordBook;
        private ToolStripMenuItem exportImagesToolStripMenuItem;

        public static string filename;
        /// <summary>
        /// The loaded records; handlers index it by DataNumber, so its order decides which record
        /// each position shows.
        /// </summary>
        public static List<RecordData> myDatabase = new List<RecordData>();
        public static List<RecordData> mySortedDatabase = new List<RecordData>();
        public static RecordData SaveArea;

        public static bool isRegistered;
        public static string regCode = "";
        public static string paypalurl;
        public static string AppTemplate = "records.ttt";
        public static string AppName = "Records";
        /// <summary>
        /// Seventeen field type names in alphabetical order, from Auto Number to URL.
        /// </summary>
        public static string[] FieldCats = { "Auto Number", "Barcode", "Button", "Date", "Derived", "Email Address", "File", "Invisible", "Menu", "Money", "Multiline", "Number", "Quantity", "Record Link", "Text", "Total", "URL" };
        public static string fullpassword = "";
        public static string readonlypassword = "";
        public static DefaultInvoice defaultInvoice;
        public static bool InvoiceVersion = false;
        public static DataTable temptable = new DataTable();
        public static int DisplayColumns, DisplayFullRows;
        public static bool autosizeImage, ShowIDHint, ShortDescriptions;
        public static string starthelpurl;
        /// <summary>
        /// Starts null, since it has no initializer, while sForm below is created once when the
        /// class loads and is then shared.
        /// </summary>
        public static ListViewForm lvForm;
        public static SearchForm sForm = new SearchForm();

        // Saved form positions and sizes, in memory only; -1 for Left or Top means centre the form.
        public static int GraphFormWidth = 800, GraphFormHeight = 600, GraphFormLeft = -1, GraphFormTop = -1;
        public static int ListViewFormWidth = 800, ListViewFormHeight = 604, ListViewFormLeft = -1, ListViewFormTop = -1;
        public static int QuickReportFormWidth = 600, QuickReportFormHeight = 650, QuickReportFormLeft = -1, QuickReportFormTop = -1;
        public static int PhotoAlbumWidth = 800, PhotoAlbumHeight = 600, PhotoAlbumFormLeft = -1, PhotoAlbumFormTop = -1;
        public static int SearchFormWidth = 810, SearchFormHeight = 606, SearchFormLeft = -1, SearchFormTop = -1;
        public static int ImportFormWidth = 800, ImportFormHeight = 600, ImportFormLeft = -1, ImportFormTop = -1;
        public static int ImageReportFormWidth = 800, ImageReportFormHeight = 600, ImageReportFormLeft = -1, ImageReportFormTop = -1;
        public static int InvoiceFormWidth = 900, InvoiceFormHeight = 700, InvoiceFormLeft = -1, InvoiceFormTop = -1;
        public static int ScanBarcodeFormLeft = -1, ScanBarcodeFormTop = -1;
    }
}
