/*
 * Copies the picture files of one image tab, across every record in MainForm.myDatabase, into a
 * folder the user picks or types. Browse only fills the folder box. ExportImages reads the shared
 * template to choose the tab, then takes each row's source path from field 4 and its image title
 * from field 1. A set of destination paths built during one call keeps two rows from writing to
 * the same name.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace DB
{
    /// <summary>
    /// Copies the image files (slot 4) of one image tab, for every record, into a chosen folder.
    /// The tab is the one named in the caption ("Export &lt;tab name&gt;", set by the caller), or
    /// the last image tab. Each file is named "&lt;record title&gt; - &lt;image title&gt;".
    /// </summary>
    public class ExportImagesForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        public TextBox folderBox;
        public Label resultLabel;
        private Button BrowseBtn;
        private Button ExportBtn;
        private Button CloseBtn;
        private FolderBrowserDialog folderDialog;

        public ExportImagesForm()
        {
            InitializeComponent();
        }

        private void ExportImagesForm_Load(object sender, EventArgs e)
        {
            this.Icon = System.Drawing.Icon.ExtractAssociatedIcon(Application.ExecutablePath);
        }

        private void BrowseBtn_Click(object sender, EventArgs e)
        {
            // The dialog opens at whatever folder is already typed, and the box changes only when
            // the user confirms with OK.
            folderDialog.SelectedPath = folderBox.Text;
            if (folderDialog.ShowDialog() == DialogResult.OK)
            {
                folderBox.Text = folderDialog.SelectedPath;
            }
        }

        /// <summary>
        /// Copies the files and returns how many were written; the count is also shown on the
        /// form. Names taken twice in one export get " (2)", " (3)" and so on.
        /// </summary>
        public int ExportImages()
        {
            string folder = folderBox.Text.Trim();
            if (folder == "")
            {
                resultLabel.Text = "Choose a folder.";
                return 0;
            }
            // Creates any missing folders along the path and does nothing when the folder already
            // exists.
            Directory.CreateDirectory(folder);
            // A tab named in the caption sticks once found; otherwise the last image tab wins.
            int tab = -1;
            for (int t = 0; t < MainForm.template.TabPages.Count; t++)
            {
                // With image tabs 0 "Photos" and 2 "Scans" and the caption "Export Photos", t=0
                // sets tab 0; at t=2 the caption matches "Export Photos", so tab stays 0. With the
                // caption "Export Images", tab moves on to 2.
                if (MainForm.template.TabPages[t].datatype == "image" && (tab == -1 || Text != "Export " + MainForm.template.TabPages[tab].name))
                {
                    tab = t;
                }
            }
            int count = 0;
            HashSet<string> used = new HashSet<string>();
            foreach (RecordData rec in MainForm.myDatabase)
            {
                // tab -1 means the template has no image tab; the break ends the loop over all
                // records, not only the current one.
                if (tab == -1 || tab >= rec.tab.Count) break;
                foreach (FieldRows row in rec.tab[tab].FSData)
                {
                    string src = row.DisplayFieldData[4];
                    // Rows whose path is empty or points to no file are skipped and not counted.
                    if (!File.Exists(src)) continue;
                    string name = rec.Title + " - " + row.DisplayFieldData[1];
                    // Characters the file system rejects become underscores, so "Box: A/B" turns
                    // into "Box_ A_B".
                    foreach (char c in Path.GetInvalidFileNameChars())
                    {
                        name = name.Replace(c, '_');
                    }
                    string dest = Path.Combine(folder, name + Path.GetExtension(src));
                    // The first "Cat - Front.jpg" is free. The second finds it taken, so n=2 gives
                    // "Cat - Front (2).jpg". A third tries (2), finds it used, and gets (3).
                    for (int n = 2; used.Contains(dest); n++)
                    {
                        dest = Path.Combine(folder, name + " (" + n + ")" + Path.GetExtension(src));
                    }
                    used.Add(dest);
                    // The third argument lets a file already in the folder be replaced.
                    File.Copy(src, dest, true);
                    count++;
                }
            }
            resultLabel.Text = count + " image file(s) written to " + folder;
            return count;
        }

        private void ExportBtn_Click(object sender, EventArgs e)
        {
            ExportImages();
        }

        private void CloseBtn_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.folderDialog = new FolderBrowserDialog();
            this.folderBox = new TextBox();
            this.resultLabel = new Label();
            this.BrowseBtn = new Button();
            this.ExportBtn = new Button();
            this.CloseBtn = new Button();
            this.SuspendLayout();
            Label l = new Label();
            l.Text = "Folder";
            l.Location = new Point(12, 18);
            l.Width = 50;
            this.folderBox.Location = new Point(65, 15);
            this.folderBox.Width = 260;
            this.BrowseBtn.Location = new Point(331, 14);
            this.BrowseBtn.Size = new Size(75, 23);
            this.BrowseBtn.Text = "Browse...";
            this.BrowseBtn.Click += new EventHandler(this.BrowseBtn_Click);
            this.resultLabel.Location = new Point(12, 48);
            this.resultLabel.Size = new Size(394, 20);
            this.ExportBtn.Image = global::DB.Properties.Resources.export1;
            this.ExportBtn.ImageAlign = ContentAlignment.MiddleRight;
            this.ExportBtn.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.ExportBtn.Location = new Point(200, 78);
            this.ExportBtn.Size = new Size(100, 25);
            this.ExportBtn.Text = "Export";
            this.ExportBtn.Click += new EventHandler(this.ExportBtn_Click);
            this.CloseBtn.Image = global::DB.Properties.Resources.cancel;
            this.CloseBtn.ImageAlign = ContentAlignment.MiddleRight;
            this.CloseBtn.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.CloseBtn.Location = new Point(306, 78);
            this.CloseBtn.Size = new Size(100, 25);
            this.CloseBtn.Text = "Close";
            this.CloseBtn.Click += new EventHandler(this.CloseBtn_Click);
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(418, 115);
            this.Controls.Add(l);
            this.Controls.Add(this.folderBox);
            this.Controls.Add(this.BrowseBtn);
            this.Controls.Add(this.resultLabel);
            this.Controls.Add(this.ExportBtn);
            this.Controls.Add(this.CloseBtn);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "ExportImagesForm";
            this.Text = "Export Images";
            this.Load += new EventHandler(this.ExportImagesForm_Load);
            this.ResumeLayout(false);
        }
    }
}
