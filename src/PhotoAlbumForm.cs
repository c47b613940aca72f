/*
 * Shows thumbnails of every image row of every record. Load fills the category box with "All" plus
 * the distinct lines of FieldChoices. Selecting index 0 raises SelectedIndexChanged, which calls
 * FillAlbum. FillAlbum clears the old thumbnails and adds one panel per matching row; each
 * PictureBox's Tag carries the path and caption that ShowImage needs when the thumbnail is
 * clicked. Each thumbnail and the view box hold their own Bitmap copy, which ClearAlbum and
 * FormClosed dispose. Closing also stores the form's size and position in MainForm's static
 * fields.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace DB
{
    /// <summary>
    /// Album of the images of every record (rows of the image tabs, slot 4 the copied file),
    /// shown as thumbnails with the record title and image title under each. The category box
    /// filters on slot 2; its choices come from FieldChoices. Clicking a thumbnail shows it larger.
    /// </summary>
    public class PhotoAlbumForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        public ComboBox categoryBox;
        public FlowLayoutPanel album;
        public PictureBox viewBox;
        public Label viewLabel;
        private Panel topPanel;
        private Panel viewPanel;

        public static List<string> FieldChoices = new List<string>();

        public PhotoAlbumForm()
        {
            InitializeComponent();
        }

        private void PhotoAlbumForm_Load(object sender, EventArgs e)
        {
            this.Icon = System.Drawing.Icon.ExtractAssociatedIcon(Application.ExecutablePath);
            categoryBox.Items.Add("All");
            foreach (string choices in FieldChoices)
            {
                // A null entry counts as empty. Each line is trimmed, which also drops a trailing
                // "\r", and a trimmed line already in the box is skipped, so duplicates across
                // fields appear once.
                foreach (string c in (choices ?? "").Split('\n'))
                {
                    if (c.Trim() != "" && !categoryBox.Items.Contains(c.Trim())) categoryBox.Items.Add(c.Trim());
                }
            }
            // Selecting fills the album through SelectedIndexChanged.
            categoryBox.SelectedIndex = 0;
        }

        private void categoryBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            FillAlbum(categoryBox.Text);
        }

        /// <summary>
        /// Rebuilds the thumbnails for one category, or for all with "All". Rows whose file is
        /// missing or not an image are left out.
        /// </summary>
        public void FillAlbum(string category)
        {
            // Old thumbnails are disposed first so their bitmaps are freed before new ones are
            // made.
            ClearAlbum(album);
            album.SuspendLayout();
            foreach (RecordData rec in MainForm.myDatabase)
            {
                // The bound on rec.tab.Count skips template tabs that a record has no data for.
                for (int t = 0; t < MainForm.template.TabPages.Count && t < rec.tab.Count; t++)
                {
                    if (MainForm.template.TabPages[t].datatype != "image") continue;
                    foreach (FieldRows row in rec.tab[t].FSData)
                    {
                        List<string> d = row.DisplayFieldData;
                        // The Count check comes first so that d[4] and the later d[2] and d[1] are
                        // only read when the row has at least five slots.
                        if (d.Count < 5 || !File.Exists(d[4]) || !MainForm.IsImage(Path.GetExtension(d[4]))) continue;
                        // An exact, case-sensitive match on the trimmed slot 2; "All" lets every
                        // row through.
                        if (category != "All" && d[2].Trim() != category) continue;
                        // Backslashes become the platform separator in the path stored for
                        // display.
                        AddThumbnail(d[4].Replace('\\', Path.DirectorySeparatorChar), rec.Title, d[1]);
                    }
                }
            }
            album.ResumeLayout();
        }

        private void AddThumbnail(string path, string recordTitle, string imageTitle)
        {
            Panel p = new Panel();
            p.Size = new Size(160, 200);
            PictureBox pb = new PictureBox();
            pb.Bounds = new Rectangle(5, 5, 150, 150);
            pb.SizeMode = PictureBoxSizeMode.CenterImage;
            pb.Cursor = Cursors.Hand;
            pb.Tag = new string[] { path, recordTitle + " - " + imageTitle };
            try
            {
                // Image.FromFile keeps the file locked until disposed, so a scaled Bitmap copy is
                // made and the original is released at the end of the using block.
                // GenerateImageDimensions sizes the copy to fit the 150 by 150 box.
                using (Image img = Image.FromFile(path))
                {
                    pb.Image = new Bitmap(img, MainForm.GenerateImageDimensions(img.Width, img.Height, 150, 150));
                }
            }
            catch (Exception) { }
            pb.Click += new EventHandler(thumbnail_Click);
            Label l = new Label();
            l.Bounds = new Rectangle(0, 157, 160, 40);
            l.TextAlign = ContentAlignment.TopCenter;
            l.Text = recordTitle + Environment.NewLine + imageTitle;
            p.Controls.Add(pb);
            p.Controls.Add(l);
            album.Controls.Add(p);
        }

        private void thumbnail_Click(object sender, EventArgs e)
        {
            string[] tag = (string[])((PictureBox)sender).Tag;
            ShowImage(tag[0], tag[1]);
        }

        /// <summary>
        /// Shows the file at full size in the view box, fitted to it.
        /// </summary>
        public void ShowImage(string path, string caption)
        {
            // The old bitmap is disposed before replacement, and the field is set to null so a
            // failed load leaves the box empty instead of holding a disposed image.
            if (viewBox.Image != null) viewBox.Image.Dispose();
            viewBox.Image = null;
            try
            {
                // A Bitmap copy again lets the file lock go once the using block ends.
                using (Image img = Image.FromFile(path)) viewBox.Image = new Bitmap(img);
            }
            catch (Exception) { }
            viewLabel.Text = caption;
        }

        private static void ClearAlbum(Control album)
        {
            // Disposing a control removes it from its parent's Controls, which is what shrinks
            // album.Controls and ends the loop. Controls[0] of each panel is its PictureBox
            // because AddThumbnail adds it before the label.
            while (album.Controls.Count > 0)
            {
                Control p = album.Controls[0];
                Image img = ((PictureBox)p.Controls[0]).Image;
                if (img != null) img.Dispose();
                p.Dispose();
            }
        }

        private void PhotoAlbumForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Size and position go into MainForm's static fields before the bitmaps are freed.
            MainForm.PhotoAlbumHeight = Height;
            MainForm.PhotoAlbumWidth = Width;
            MainForm.PhotoAlbumFormLeft = Left;
            MainForm.PhotoAlbumFormTop = Top;
            ClearAlbum(album);
            if (viewBox.Image != null) viewBox.Image.Dispose();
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
            this.topPanel = new Panel();
            this.categoryBox = new ComboBox();
            this.album = new FlowLayoutPanel();
            this.viewPanel = new Panel();
            this.viewBox = new PictureBox();
            this.viewLabel = new Label();
            this.SuspendLayout();
            Label l = new Label();
            l.Text = "Category";
            l.Location = new Point(10, 13);
            l.Width = 60;
            this.categoryBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.categoryBox.Location = new Point(75, 10);
            this.categoryBox.Width = 200;
            this.categoryBox.SelectedIndexChanged += new EventHandler(this.categoryBox_SelectedIndexChanged);
            this.topPanel.Dock = DockStyle.Top;
            this.topPanel.Height = 40;
            this.topPanel.Controls.Add(l);
            this.topPanel.Controls.Add(this.categoryBox);
            this.viewBox.Dock = DockStyle.Fill;
            this.viewBox.SizeMode = PictureBoxSizeMode.Zoom;
            this.viewLabel.Dock = DockStyle.Bottom;
            this.viewLabel.Height = 30;
            this.viewLabel.TextAlign = ContentAlignment.MiddleCenter;
            this.viewPanel.Dock = DockStyle.Right;
            this.viewPanel.Width = 360;
            this.viewPanel.BorderStyle = BorderStyle.FixedSingle;
            this.viewPanel.Controls.Add(this.viewBox);
            this.viewPanel.Controls.Add(this.viewLabel);
            this.album.Dock = DockStyle.Fill;
            this.album.AutoScroll = true;
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(784, 561);
            this.MinimumSize = new Size(600, 400);
            this.Controls.Add(this.album);
            this.Controls.Add(this.viewPanel);
            this.Controls.Add(this.topPanel);
            this.Name = "PhotoAlbumForm";
            this.Text = "Photo Album";
            this.FormClosed += new FormClosedEventHandler(this.PhotoAlbumForm_FormClosed);
            this.Load += new EventHandler(this.PhotoAlbumForm_Load);
            this.ResumeLayout(false);
        }
    }
}
