using System.Collections.Generic;
using System.Windows.Forms;

namespace DB
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// 1-based index of the current record in myDatabase; shared across all MainForm instances.
        /// </summary>
        public static int DataNumber = 0;
        public DevExpress.XtraEditors.TextEdit nameBox;
        public System.Windows.Forms.TabControl RecordBook;
        private ToolStripMenuItem exportImagesToolStripMenuItem;

        public static string filename;
        /// <summary>
        /// Shared record list indexed by DataNumber - 1.
        /// </summary>
        public static List<RecordData> myDatabase;
    }
}
