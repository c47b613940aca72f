/*
 * Exercises the Images tab (index 6): adding, editing, moving and removing entries through
 * SelectImageDialog or drag and drop, showing the picture, PDF or video viewer for the selected
 * row, and the album, export and report features. Source files are small solid-colour PNGs or
 * one-character files created under TestApp.Home/pics. Their extensions alone decide how they are
 * handled. Assertions read the first record's tab 6 rows, where DisplayFieldData[1] is the title,
 * [4] the path of the stored copy and [5] the extension.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DB.Tests
{
    public class ImagesTests
    {
        /// <summary>
        /// The index of the Images tab in records.ttt, used both for selecting the tab and for
        /// reading the record's rows.
        /// </summary>
        const int Tab = 6; // the "Images" tab of records.ttt

        static MainForm Open()
        {
            MainForm mf = TestApp.Start();
            mf.RecordBook.SelectedIndex = Tab;
            Application.DoEvents();
            Directory.CreateDirectory(Path.Combine(TestApp.Home, "pics"));
            return mf;
        }

        static string Png(string name, Color c)
        {
            string p = Path.Combine(TestApp.Home, "pics", name);
            // A 40×30 bitmap filled with one colour, so the centre pixel identifies which image is
            // shown.
            using (Bitmap b = new Bitmap(40, 30))
            {
                using (Graphics g = Graphics.FromImage(b)) g.Clear(c);
                b.Save(p, System.Drawing.Imaging.ImageFormat.Png);
            }
            return p;
        }

        static string Other(string name)
        {
            string p = Path.Combine(TestApp.Home, "pics", name);
            // One character of content is enough, since only the extension is examined in these
            // tests.
            File.WriteAllText(p, "x");
            return p;
        }

        static T Named<T>(MainForm mf, string name) where T : Control
        {
            return (T)TestApp.All(mf).First(c => c.Name == name);
        }

        static List<FieldRows> Rows()
        {
            return MainForm.myDatabase[0].tab[Tab].FSData;
        }

        static void Press(MainForm mf, string text)
        {
            ((Button)TestApp.All(mf.RecordBook.TabPages[Tab]).First(c => c is Button && c.Text == text)).PerformClick();
            // The button is looked up by text within tab page 6 only, so buttons with the same
            // label on other tabs are not pressed.
            Application.DoEvents();
        }

        static void Add(MainForm mf, string file, string title = null, string category = null)
        {
            // The path and the optional title and category are filled in the select dialog; any
            // other form that appears is answered OK.
            TestApp.Answering(f =>
            {
                SelectImageDialog d = f as SelectImageDialog;
                if (d == null) { TestApp.Press(f, "OK"); return; }
                d.pathBox.Text = file;
                if (title != null) d.titleBox.Text = title;
                if (category != null) d.categoryBox.Text = category;
                TestApp.Press(d, "Ok");
            }, () => Press(mf, "Add"));
        }

        static void Drop(MainForm mf, params string[] files)
        {
            // Passing null builds a text payload instead of a file list, to check that a drop with
            // no files adds nothing; image_DragDrop is private, so it is invoked by reflection
            // with the grid as sender.
            var e = new DragEventArgs(files == null ? new DataObject(DataFormats.Text, "note") : new DataObject(DataFormats.FileDrop, files), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy);
            TestApp.Answering(f => TestApp.Press(f, "OK"), () =>
                typeof(MainForm).GetMethod("image_DragDrop", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(mf, new object[] { Named<LJ.Controls.Grid>(mf, "grid6"), e }));
        }

        static void Select(MainForm mf, int row)
        {
            LJ.Controls.Grid g = Named<LJ.Controls.Grid>(mf, "grid6");
            g.SelectCell(row, 0);
            TestApp.Click(mf, "ImageGrid_CellChange", g);
        }

        static int Shown(MainForm mf)
        {
            Bitmap b = (Bitmap)Named<PictureBox>(mf, "picture6").Image;
            // The ARGB value of the centre pixel of the displayed image, compared with the colour
            // its PNG was filled with.
            return b.GetPixel(b.Width / 2, b.Height / 2).ToArgb();
        }

        [Fact]
        public void AddEditMoveRemoveAndShowImagesPdfsAndMedia()
        {
            TestApp.Run(() =>
            {
                MainForm mf = Open();
                string red = Png("red.png", Color.Red), blue = Png("blue.png", Color.Blue);
                // The path is typed one character at a time, so the dialog sees every partial
                // path; the title then defaults to the file name without extension, "red".
                TestApp.Answering(f => { foreach (char c in red) ((SelectImageDialog)f).pathBox.Text += c; TestApp.Press(f, "Ok"); }, () => Press(mf, "Add"));
                Add(mf, blue, "Sky");
                Add(mf, Other("doc.pdf"));
                Assert.Equal(new[] { "red", "Sky", "doc" }, Rows().Select(r => r.DisplayFieldData[1]));
                // Every row's path points to a copy under MainForm.ImagePath, not to the source
                // file.
                Assert.All(Rows(), r => Assert.True(File.Exists(r.DisplayFieldData[4]) && r.DisplayFieldData[4].StartsWith(MainForm.ImagePath)));
                var pdf = Named<DevExpress.XtraPdfViewer.PdfViewer>(mf, "pdfviewer6");
                Assert.True(pdf.Visible);
                // The last added row is a PDF, so the PDF viewer is shown with that row's copy.
                Assert.Equal(Rows()[2].DisplayFieldData[4], pdf.DocumentFilePath);

                Add(mf, Png("green.png", Color.Lime));
                Assert.Equal(3, Rows().Count);

                // The source of the blue image is deleted before selecting its row; the blue still
                // shows because the record reads its own copy.
                File.Delete(blue);
                Select(mf, 1);
                Assert.Equal(Color.Blue.ToArgb(), Shown(mf));

                Select(mf, 0);
                TestApp.Answering(f => { ((SelectImageDialog)f).titleBox.Text = "Ruby"; TestApp.Press(f, "Ok"); }, () => Press(mf, "Edit"));
                Assert.Equal("Ruby", Rows()[0].DisplayFieldData[1]);
                Select(mf, 0);
                // Row 0 ("Ruby") moves down, giving the order Sky, Ruby, doc.
                Press(mf, "Move Down");
                Assert.Equal(new[] { "Sky", "Ruby", "doc" }, Rows().Select(r => r.DisplayFieldData[1]));

                Select(mf, 2);
                string copy = Rows()[2].DisplayFieldData[4];
                // Confirming the removal also deletes that row's copied file.
                TestApp.Answering(f => TestApp.Press(f, "Yes"), () => Press(mf, "Remove"));
                Assert.Equal(2, Rows().Count);
                Assert.False(File.Exists(copy));

                Add(mf, Other("clip.mpg"));
                var player = Named<AxWMPLib.AxWindowsMediaPlayer>(mf, "videoplayer6");
                Assert.True(player.Visible);
                Assert.Equal(Rows()[2].DisplayFieldData[4], player.URL);

                CheckBox auto = Named<CheckBox>(mf, "ImageAutoSizeBtn6");
                auto.Checked = !auto.Checked;
                Application.DoEvents();
                // Toggling the check box updates the form's private autosizeImage flag to match.
                Assert.Equal(auto.Checked, TestApp.Get<bool>(mf, "autosizeImage"));
                // With autosize on, a gif (an indexed image) is fitted to the box too.
                auto.Checked = true;
                var gif = new MemoryStream();
                new Bitmap(40, 30).Save(gif, System.Drawing.Imaging.ImageFormat.Gif);
                // Row 1's copied file is overwritten with a 40×30 GIF; after reselecting, a
                // displayed size other than 40×30 shows it was fitted to the box.
                File.WriteAllBytes(Rows()[1].DisplayFieldData[4], gif.ToArray());
                Select(mf, 1);
                Assert.NotEqual(new Size(40, 30), Named<PictureBox>(mf, "picture6").Image.Size);
            });
        }

        [Fact]
        public void DroppedFilesGetOneSlotPerFieldAndTheRecordShowsTheCopy()
        {
            TestApp.Run(() =>
            {
                MainForm mf = Open();
                string red = Png("red.png", Color.Red);
                // Of the four dropped files, b.txt is not added, so three rows remain, with
                // extensions .png, .mpg and .png; each row gets all 8 field slots.
                Drop(mf, red, Other("a.mpg"), Other("b.txt"), Png("blue.png", Color.Blue));
                Assert.Equal(new[] { ".png", ".mpg", ".png" }, Rows().Select(r => r.DisplayFieldData[5]));
                Assert.All(Rows(), r => Assert.Equal(8, r.DisplayFieldData.Count));
                Drop(mf, Png("green.png", Color.Lime));
                Assert.Equal(3, Rows().Count);
                Drop(mf, null);
                Assert.Equal(3, Rows().Count);

                // All source files are deleted; the Activated handler must reload the current
                // row's image from the stored copy, so the last added row shows blue.
                foreach (string p in Directory.GetFiles(Path.GetDirectoryName(red)))
                    File.Delete(p);
                Named<PictureBox>(mf, "picture6").Image = null;
                TestApp.Click(mf, "MainForm_Activated");
                Assert.Equal(Color.Blue.ToArgb(), Shown(mf));
                Select(mf, 0);
                Assert.Equal(Color.Red.ToArgb(), Shown(mf));
                Select(mf, 1);
                Assert.True(Named<AxWMPLib.AxWindowsMediaPlayer>(mf, "videoplayer6").Visible);
            });
        }

        [Fact]
        public void PhotoAlbumShowsTheImagesByCategory()
        {
            TestApp.Run(() =>
            {
                MainForm mf = Open();
                Drop(mf, Png("red.png", Color.Red));
                Add(mf, Png("blue.png", Color.Blue), "Sky", "Photo");
                int all = 0, photos = 0;
                Image big = null;
                TestApp.Answering(f =>
                {
                    PhotoAlbumForm a = (PhotoAlbumForm)f;
                    // Each album entry holds a PictureBox as its first child; both images are
                    // counted, then choosing category "Photo" leaves only the one added with that
                    // category.
                    all = a.album.Controls.Cast<Control>().Count(p => ((PictureBox)p.Controls[0]).Image != null);
                    a.categoryBox.SelectedItem = "Photo";
                    photos = a.album.Controls.Count;
                    a.ShowImage(((string[])a.album.Controls[0].Controls[0].Tag)[0], "");
                    // The viewer image is cloned before Close, so the pixel check reads a bitmap
                    // the test owns.
                    big = (Image)a.viewBox.Image.Clone();
                    a.Close();
                }, () => TestApp.Click(mf, "photoAlbumToolStripMenuItem_Click"));
                Assert.Equal(2, all);
                Assert.Equal(1, photos);
                // (20, 15) is the centre of the 40×30 image, so its colour identifies the blue
                // file.
                Assert.Equal(Color.Blue.ToArgb(), ((Bitmap)big).GetPixel(20, 15).ToArgb());
            });
        }

        [Fact]
        public void ExportImagesCopiesTheFilesNamedByRecordAndTitle()
        {
            TestApp.Run(() =>
            {
                MainForm mf = Open();
                string red = Png("red.png", Color.Red);
                // The same file is dropped twice, so two rows share the title "red".
                Drop(mf, red, red);
                string dir = Path.Combine(TestApp.Home, "out");
                TestApp.Answering(f =>
                {
                    ((ExportImagesForm)f).folderBox.Text = dir;
                    TestApp.Press(f, "Export");
                    TestApp.Press(f, "Close");
                }, () => TestApp.Click(mf, "exportImagesToolStripMenuItem_Click"));
                // Exported names combine record title and image title; the content matches the
                // source byte for byte, and the duplicate name gets a " (2)" suffix.
                Assert.Equal(File.ReadAllBytes(red), File.ReadAllBytes(Path.Combine(dir, "Untitled 1 - red.png")));
                Assert.True(File.Exists(Path.Combine(dir, "Untitled 1 - red (2).png")));
            });
        }

        [Fact]
        public void ExportItemDescriptionsWritesOneCsvLinePerRecord()
        {
            TestApp.Run(() =>
            {
                MainForm mf = Open();
                mf.RecordBook.SelectedIndex = 0;
                TabDefinition t = MainForm.template.TabPages[0];
                // A second record, "Untitled 2", is created, and its Item field gets a value
                // containing a comma.
                TestApp.Click(mf, "tbCreateRecord_Click");
                ((TextBox)t.Fields[t.FieldNames.IndexOf("Item")]).Text = "Saw, big";
                string file = Path.Combine(TestApp.Home, "items.csv");
                TestApp.Answering(f =>
                {
                    ((ExportItemDescriptionsForm)f).fileBox.Text = file;
                    TestApp.Press(f, "Export");
                    TestApp.Press(f, "Close");
                }, () => TestApp.Click(mf, "exportItemDescriptionsToolStripMenuItem_Click"));
                string[] lines = File.ReadAllLines(file);
                // One header line plus one line for each of the two records; the comma forces the
                // Item value into quotes.
                Assert.Equal(3, lines.Length);
                Assert.StartsWith("Title,Item,Category,", lines[0]);
                Assert.StartsWith("Untitled 2,\"Saw, big\",", lines[2]);
            });
        }

        [Fact]
        public void ImageReportRendersEachRecordToAPngAndVerticalLayoutsDrawTheTitle()
        {
            TestApp.Run(() =>
            {
                MainForm mf = Open();
                Drop(mf, Png("red.png", Color.Red));
                string dir = Path.Combine(TestApp.Home, "report");
                var pages = new List<byte[]>();
                foreach (bool title in new[] { true, false })
                    TestApp.Answering(f =>
                    {
                        ImageReportSetupForm r = (ImageReportSetupForm)f;
                        r.folderBox.Text = dir;
                        // Layout index 2 is used for both passes, once with the title drawn and
                        // once without; each pass regenerates the same file for record 1.
                        r.layoutBox.SelectedIndex = 2;
                        r.titleCheck.Checked = title;
                        TestApp.Press(f, "Generate");
                        pages.Add(File.ReadAllBytes(Path.Combine(dir, "001 Untitled 1.png")));
                        TestApp.Press(f, "Close");
                    }, () => TestApp.Click(mf, "ImageReportToolStripMenuItem_Click"));
                using (Bitmap b = new Bitmap(new MemoryStream(pages[0])))
                {
                    // Each page is 1600×1000, and the point (1280, 200) lies on the red image.
                    Assert.Equal(new Size(1600, 1000), b.Size);
                    Assert.Equal(Color.Red.ToArgb(), b.GetPixel(1600 - 320, 200).ToArgb());
                }
                // The two passes must produce different bytes, which shows the title changes the
                // page.
                Assert.NotEqual(pages[0], pages[1]);
            });
        }
    }
}
