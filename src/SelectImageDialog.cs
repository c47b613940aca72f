/*
 * Edits one image row held in the static Field lists. Load pads every list to the eight slots and
 * fills the controls, and changing the path reloads the preview and may default the title. Ok runs
 * SaveImage, which copies the file under MainForm.ImagePath when needed, writes the slots and sets
 * save; Cancel and closing leave save false.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace DB
{
    /// <summary>
    /// Adds or edits one image row. The caller fills the static lists (one entry per field of the
    /// image tab) and reads them back when save is true. Slots as in MainForm.AddDraggedImage:
    /// 0 date added, 1 title, 2 category, 3 notes, 4 copy under MainForm.ImagePath named
    /// ID-ImageID.ext, 5 extension, 6 source path, 7 image id.
    /// </summary>
    public class SelectImageDialog : Form
    {
        private System.ComponentModel.IContainer components = null;
        public TextBox pathBox;
        public TextBox titleBox;
        public ComboBox categoryBox;
        public TextBox notesBox;
        public PictureBox preview;
        private Label msgLabel;
        private Button BrowseBtn;
        private Button OkBtn;
        private Button CancelBtn;
        private OpenFileDialog openDialog;

        /// <summary>
        /// Record part of a new copy's name, used only when slot 4 holds no name to take it from.
        /// </summary>
        public static string ID;
        public static string ImageID;
        /// <summary>
        /// Parallel lists with one entry per field of the image tab, shared with the caller rather
        /// than held per form; they must be filled before the dialog loads.
        /// </summary>
        public static List<string> FieldNames;
        public static List<string> FieldTypes;
        public static List<string> FieldValues;
        public static List<string> FieldChoices;
        public static List<string> FSHiddenData;
        public static List<string> FieldUpdate;
        public static List<string> FieldUpdateFunction;
        /// <summary>
        /// False from Load until SaveImage succeeds; the caller reads it to decide whether to keep
        /// the slots.
        /// </summary>
        public static bool save;

        /// <summary>
        /// Its length fixes the slot count, and it names slots added to a short FieldNames.
        /// </summary>
        private static readonly string[] SlotNames = { "Date", "Title", "Category", "Notes", "Image Path", "Image Type", "Original Path", "Picture ID" };

        public SelectImageDialog()
        {
            InitializeComponent();
        }

        private void SelectImageDialog_Load(object sender, EventArgs e)
        {
            this.Icon = System.Drawing.Icon.ExtractAssociatedIcon(Application.ExecutablePath);
            save = false;
            // Every list gets the eight slots, since the caller writes slot 7 and rebuilds the tab
            // definition from these lists.
            for (int i = FieldValues.Count; i < SlotNames.Length; i++)
            {
                FieldValues.Add("");
                FSHiddenData.Add("");
            }
            // The other lists catch up to FieldValues: with five names and eight values, slots 5
            // to 7 are named Image Type, Original Path and Picture ID and typed Text, while only a
            // slot 0 added here is typed Date.
            for (int i = FieldNames.Count; i < FieldValues.Count; i++)
            {
                FieldNames.Add(i < SlotNames.Length ? SlotNames[i] : "");
                FieldTypes.Add(i == 0 ? "Date" : "Text");
                FieldChoices.Add("");
                FieldUpdate.Add("");
                FieldUpdateFunction.Add("");
            }
            // Slot 2's choices are lines; trimming removes the carriage return of CRLF endings,
            // and blank lines are skipped.
            foreach (string c in (FieldChoices[2] ?? "").Split('\n'))
            {
                if (c.Trim() != "") categoryBox.Items.Add(c.Trim());
            }
            // Setting the path raises TextChanged, which can put the file name into the empty
            // title; the next line then restores the stored title, even an empty one.
            pathBox.Text = FieldValues[6];
            titleBox.Text = FieldValues[1];
            categoryBox.Text = FieldValues[2];
            notesBox.Text = FieldValues[3];
        }

        private void BrowseBtn_Click(object sender, EventArgs e)
        {
            openDialog.FileName = pathBox.Text;
            if (openDialog.ShowDialog() == DialogResult.OK)
            {
                pathBox.Text = openDialog.FileName;
            }
        }

        private void pathBox_TextChanged(object sender, EventArgs e)
        {
            if (preview.Image != null)
            {
                preview.Image.Dispose();
                preview.Image = null;
            }
            // A file that cannot be read as an image leaves the preview empty, and the error is
            // swallowed.
            try
            {
                if (File.Exists(pathBox.Text) && MainForm.IsImage(Path.GetExtension(pathBox.Text)))
                {
                    // A copy is shown, so the file itself is not kept locked.
                    using (Image img = Image.FromFile(pathBox.Text)) preview.Image = new Bitmap(img);
                }
            }
            catch (Exception) { }
            // The title defaults to the file name without extension only while it is empty.
            if (titleBox.Text == "" && File.Exists(pathBox.Text)) titleBox.Text = Path.GetFileNameWithoutExtension(pathBox.Text);
        }

        /// <summary>
        /// Copies the chosen file as AddDraggedImage does and fills FieldValues and FSHiddenData.
        /// A row whose source path is unchanged keeps its copy. Returns false, with the reason on
        /// the form, when the file does not exist.
        /// </summary>
        public bool SaveImage()
        {
            string file = pathBox.Text;
            if (!File.Exists(file))
            {
                msgLabel.Text = "Choose an existing file.";
                return false;
            }
            // A copy is made when the source differs from slot 6 or the copy in slot 4 is gone; a
            // new row has an empty slot 6, so it always copies.
            if (file != FieldValues[6] || !File.Exists(FieldValues[4]))
            {
                // The edit caller does not set ID, so an existing copy keeps the record part of
                // its name ("ID-ImageID.ext").
                string rid = ID;
                // For an old copy "imgs\R12-5.jpg", the text between the last separator and the
                // last dash, "R12", is reused; with no dash after a separator, as in an empty
                // slot, ID is used.
                string old = FieldValues[4];
                int sep = old.LastIndexOfAny(new char[] { '\\', '/' });
                int dash = old.LastIndexOf('-');
                if (dash > sep)
                {
                    rid = old.Substring(sep + 1, dash - sep - 1);
                }
                string path = MainForm.ImagePath + "\\" + rid + "-" + ImageID + Path.GetExtension(file);
                // File.Copy does not overwrite, so an older copy under the same name is deleted
                // first.
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
                File.Copy(file, path);
                FieldValues[4] = path;
            }
            // The date is set on the first save only, so edits keep the date the image was added.
            if (string.IsNullOrEmpty(FieldValues[0])) FieldValues[0] = DateTime.Now.ToString();
            FieldValues[1] = titleBox.Text;
            FieldValues[2] = categoryBox.Text.Trim();
            FieldValues[3] = notesBox.Text;
            FieldValues[5] = Path.GetExtension(file);
            FieldValues[6] = file;
            FieldValues[7] = ImageID;
            // A category typed in that is not a choice yet becomes one.
            if (FieldValues[2] != "" && !categoryBox.Items.Contains(FieldValues[2]))
            {
                // Trailing line breaks are trimmed before the new line is appended: "A\r\nB\r\n"
                // plus "C" gives "A\r\nB\nC", and an empty list gives just "C".
                FieldChoices[2] = (string.IsNullOrEmpty(FieldChoices[2]) ? "" : FieldChoices[2].TrimEnd('\r', '\n') + "\n") + FieldValues[2];
            }
            save = true;
            return true;
        }

        private void OkBtn_Click(object sender, EventArgs e)
        {
            if (SaveImage())
            {
                Close();
            }
        }

        private void CancelBtn_Click(object sender, EventArgs e)
        {
            save = false;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The preview holds a bitmap copy that belongs to this form, so it is disposed here.
            if (disposing && preview.Image != null)
            {
                preview.Image.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Places the label at x 12, 3 pixels lower so it lines up with the control's text, and the
        /// control at x 85, 300 wide; it returns the control so the caller can keep it.
        /// </summary>
        private T AddField<T>(T c, string label, int y, int height) where T : Control
        {
            Label l = new Label();
            l.Text = label;
            l.Location = new Point(12, y + 3);
            l.Width = 70;
            c.Location = new Point(85, y);
            c.Size = new Size(300, height);
            Controls.Add(l);
            Controls.Add(c);
            return c;
        }

        private void InitializeComponent()
        {
            this.openDialog = new OpenFileDialog();
            this.openDialog.Filter = "Images|*.bmp;*.jpg;*.jpeg;*.gif;*.png;*.jfif|All Files|*.*";
            this.SuspendLayout();
            this.pathBox = AddField(new TextBox(), "File", 12, 20);
            this.pathBox.Width = 220;
            this.pathBox.TextChanged += new EventHandler(this.pathBox_TextChanged);
            this.BrowseBtn = new Button();
            this.BrowseBtn.Location = new Point(310, 11);
            this.BrowseBtn.Size = new Size(75, 23);
            this.BrowseBtn.Text = "Browse...";
            this.BrowseBtn.Click += new EventHandler(this.BrowseBtn_Click);
            this.Controls.Add(this.BrowseBtn);
            this.titleBox = AddField(new TextBox(), "Title", 42, 20);
            this.categoryBox = AddField(new ComboBox(), "Category", 72, 21);
            this.notesBox = AddField(new TextBox(), "Notes", 102, 60);
            this.notesBox.Multiline = true;
            this.notesBox.ScrollBars = ScrollBars.Vertical;
            this.preview = new PictureBox();
            this.preview.Location = new Point(400, 12);
            this.preview.Size = new Size(150, 150);
            this.preview.SizeMode = PictureBoxSizeMode.Zoom;
            this.preview.BorderStyle = BorderStyle.FixedSingle;
            this.Controls.Add(this.preview);
            this.msgLabel = new Label();
            this.msgLabel.ForeColor = Color.Red;
            this.msgLabel.Location = new Point(12, 178);
            this.msgLabel.Size = new Size(320, 20);
            this.Controls.Add(this.msgLabel);
            this.OkBtn = new Button();
            this.OkBtn.Image = global::DB.Properties.Resources.check;
            this.OkBtn.ImageAlign = ContentAlignment.MiddleRight;
            this.OkBtn.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.OkBtn.Location = new Point(450, 175);
            this.OkBtn.Size = new Size(100, 25);
            this.OkBtn.Text = "Ok";
            this.OkBtn.Click += new EventHandler(this.OkBtn_Click);
            this.Controls.Add(this.OkBtn);
            this.CancelBtn = new Button();
            this.CancelBtn.Image = global::DB.Properties.Resources.cancel;
            this.CancelBtn.ImageAlign = ContentAlignment.MiddleRight;
            this.CancelBtn.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.CancelBtn.Location = new Point(344, 175);
            this.CancelBtn.Size = new Size(100, 25);
            this.CancelBtn.Text = "Cancel";
            this.CancelBtn.Click += new EventHandler(this.CancelBtn_Click);
            this.Controls.Add(this.CancelBtn);
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(562, 212);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "SelectImageDialog";
            this.Text = "Select Image";
            this.Load += new EventHandler(this.SelectImageDialog_Load);
            this.ResumeLayout(false);
        }
    }
}
