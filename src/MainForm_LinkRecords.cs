/*
 * Handles main-form menu and button actions on the current record. Most begin by calling
 * SaveRecord(DataNumber), so on-screen edits reach myDatabase before a dialog or lookup reads it.
 * Actions that change the record then save it or redisplay it. The book lookup fetches JSON from a
 * web service and writes the values into named description fields. LoadTable fills a grid table
 * from a small binary file.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using Newtonsoft.Json;
using System.Runtime.CompilerServices;

namespace DB
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Fills the current record's fields from the first book lookup match for an entered ISBN,
        /// then saves it again.
        /// </summary>
        public void FindBook_Click(Object sender, EventArgs e)
        {
            // Saving first keeps the user's edits before the lookup overwrites fields; the save
            // after filling stores the looked-up values.
            SaveRecord(DataNumber);
            string isbn = "";
            ShowInputDialog("Enter ISBN", ref isbn);
            // An empty entry fetches nothing and leaves the record as saved.
            if (!string.IsNullOrEmpty(isbn))
            {
                try
                {
                    using (var wc = new System.Net.WebClient())
                    {
                        // The lookup address comes from the BookLookup setting, Google Books when unset.
                        string myurl = new IniFile().Read("BookLookup");
                        if (myurl == "")
                            myurl = "https://www.googleapis.com/books/v1/";
                        myurl += "volumes?q=isbn:";
                        myurl += isbn;

                        var json = wc.DownloadString(myurl);
                        dynamic dynamicObject = JsonConvert.DeserializeObject(json);
                        // Only the first match is used. A reply with no items, or a missing
                        // categories or authors list, throws into the catch: it shows the
                        // unavailable message and skips the second save, while fields already
                        // filled stay on screen.
                        dynamic item = dynamicObject.items[0];
                        nameBox.Text = item.volumeInfo.title;
                        setDescriptionTextBox("publisher", (string)item.volumeInfo.publisher);
                        string cat = "";
                        // Joins the entries with commas, so "Fiction" and "History" become
                        // "Fiction, History"; the emptiness check keeps a separator from leading.
                        foreach (dynamic category in item.volumeInfo.categories)
                        {
                            if (!string.IsNullOrEmpty(cat))
                            {
                                cat += ", ";
                            }
                            cat += category;
                        }
                        setDescriptionTextBox("Type", cat);
                        setDescriptionTextBox("copyright", (string)item.volumeInfo.publishedDate);
                        string authors = "";
                        foreach (dynamic author in item.volumeInfo.authors)
                        {
                            if (!string.IsNullOrEmpty(authors))
                            {
                                authors += ", ";
                            }
                            authors += author;
                        }
                        setDescriptionTextBox("Author(s)", authors);
                        setDescriptionTextBox("pages", (string)item.volumeInfo.pageCount);
                        setDescriptionTextBox("isbn", isbn);
                        setDescriptionTextBox("Date Received", DateTime.Now.ToShortDateString());
                        setDescriptionTextBox("quantity", "1");
                        // The description is appended to any existing note text rather than
                        // replacing it, and only when a control named richnote1 is found.
                        RichTextBoxExtended.RichTextBoxExtended desc = (RichTextBoxExtended.RichTextBoxExtended)GetControlByName(RecordBook, "richnote1");
                        if (desc != null)
                        {
                            desc.Text += item.volumeInfo.description;
                        }
                    }
                    SaveRecord(DataNumber);
                }
                catch (Exception)
                {
                    MessageBox.Show("Find book function is not currently available.");
                }
            }
        }
        public void AttendanceForm_Click(Object sender, EventArgs e)
        {
            int tabnumber = 0;
            // Acts only when Common.FindTab reports a "Class List" tab. Its index picks both the
            // page and the grid named from it, so tab 2 uses grid2.
            if (Common.FindTab("Class List", out tabnumber))
            {
                SaveRecord(DataNumber);
                TabPage pagecur = RecordBook.TabPages[tabnumber];
                // SourceGrid is static, so it is set before the form is built. After the dialog
                // closes, the current record is redisplayed.
                AttendanceForm.SourceGrid = GetGrid("grid" + tabnumber.ToString(), pagecur);
                AttendanceForm newForm = new AttendanceForm();
                newForm.record = myDatabase[DataNumber - 1];
                newForm.ShowDialog();
                DisplayRecord(DataNumber);
            }
        }
        /// <summary>
        /// Reads a 16-bit row count, a 16-bit column count, then each row's strings in order; 2
        /// rows of 3 columns means 6 strings. The table must already have enough columns. A missing
        /// file returns true with the table untouched, and any read error returns false, keeping
        /// the rows read so far.
        /// </summary>
        public static bool LoadTable(string filename, System.Data.DataTable data)
        {
            if (!File.Exists(filename))
                return true;
            try
            {
                using (BinaryReader reader = new BinaryReader(new FileStream(filename, FileMode.Open)))
                {
                    // Rows are cleared only once the file has opened, so an open failure keeps the
                    // old rows.
                    data.Rows.Clear();
                    Int16 rowCount = reader.ReadInt16();
                    Int16 colCount = reader.ReadInt16();
                    for (int i = 0; i < rowCount; i++)
                    {
                        System.Data.DataRow row = data.Rows.Add();
                        for (int j = 0; j < colCount; j++)
                        {
                            row[j] = reader.ReadString();
                        }
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }

        }
        private void LinkBtn_Click(object sender, EventArgs e)
        {
            // Lists records linked to the current one by its ID and jumps to the one picked, if
            // any. Disposing is needed because a form shown with ShowDialog is not disposed when
            // it closes.
            QuickSearchResultForm QSearch = new QuickSearchResultForm();
            QSearch.SearchTerm = myDatabase[DataNumber - 1].ID;
            QSearch.mode = "linked";
            QSearch.ShowDialog();
            if (QSearch.selectedrecord != null)
                JumpToRecord(QSearch.selectedrecord);
            QSearch.Dispose();
        }

        private void tabPage1_Click(object sender, EventArgs e)
        {

        }

        private void nameBox_EditValueChanged(object sender, EventArgs e)
        {

        }

        private void RecordTitle_Click(object sender, EventArgs e)
        {
            RecordData tempRec = myDatabase[DataNumber - 1];
            MessageBox.Show("Internal Record ID " + tempRec.ID);
        }

        private void exportImagesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveRecord(DataNumber);
            ExportImagesForm exportForm = new ExportImagesForm();
            // The dialog takes the menu item's caption as its title.
            exportForm.Text = exportImagesToolStripMenuItem.Text;
            CenterForm(exportForm);
            exportForm.ShowDialog();
        }

        private void exportItemDescriptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveRecord(DataNumber);
            ExportItemDescriptionsForm exportForm = new ExportItemDescriptionsForm();
            CenterForm(exportForm);
            exportForm.ShowDialog();

        }

        private void menuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
        }
    }
}
