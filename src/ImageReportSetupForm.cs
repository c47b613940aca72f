using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace DB
{
    /// <summary>
    /// Setup and output of the image report. Each record is drawn by Render (its description
    /// fields plus the images of the image tabs, slot 4, titled by slot 1) into one PNG file in
    /// the chosen folder, or DataPath when none is given. The first page is shown as a preview.
    /// The settings live in DataPath\imgrpt.tmp, which MainForm deletes when it starts.
    /// </summary>
    public class ImageReportSetupForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        public CheckBox titleCheck, imageTitlesCheck, labelsCheck, frameCheck, dividerCheck;
        public NumericUpDown marginBox, imageSpaceBox, columnsBox, widthBox, heightBox, fontSizeBox;
        public ComboBox layoutBox;
        public ComboBox fontBox;
        public Button borderColorBtn, fontColorBtn, imageTitleColorBtn;
        public TextBox folderBox;
        public PictureBox preview;
        public Label resultLabel;
        private Panel setupPanel;
        private Button BrowseBtn;
        private Button GenerateBtn;
        private Button CloseBtn;
        private FolderBrowserDialog folderDialog;
        private CheckBox[] checks;
        private NumericUpDown[] numbers;
        private Button[] colours;

        public ImageReportSetupForm()
        {
            InitializeComponent();
        }

        private string SettingsFile()
        {
            return Common.DataPath("") + "\\imgrpt.tmp";
        }

        private void ImageReportSetupForm_Load(object sender, EventArgs e)
        {
            this.Icon = System.Drawing.Icon.ExtractAssociatedIcon(Application.ExecutablePath);
            foreach (FontFamily f in FontFamily.Families)
            {
                fontBox.Items.Add(f.Name);
            }
            fontBox.Text = "Arial";
            if (fontBox.SelectedIndex < 0) fontBox.Text = FontFamily.GenericSansSerif.Name;
            LoadSettings();
        }

        /// <summary>
        /// One line per setting: the check boxes, the numbers, the layout, the font, the colours
        /// as ARGB and the folder. A missing or damaged file leaves the defaults.
        /// </summary>
        public void LoadSettings()
        {
            if (!File.Exists(SettingsFile())) return;
            try
            {
                string[] s = File.ReadAllLines(SettingsFile());
                int k = 0;
                foreach (CheckBox c in checks) c.Checked = bool.Parse(s[k++]);
                foreach (NumericUpDown n in numbers) n.Value = int.Parse(s[k++]);
                layoutBox.SelectedIndex = int.Parse(s[k++]);
                fontBox.Text = s[k++];
                foreach (Button b in colours) b.BackColor = Color.FromArgb(int.Parse(s[k++]));
                folderBox.Text = s[k++];
            }
            catch (Exception) { }
        }

        public void SaveSettings()
        {
            List<string> s = new List<string>();
            foreach (CheckBox c in checks) s.Add(c.Checked.ToString());
            foreach (NumericUpDown n in numbers) s.Add(((int)n.Value).ToString());
            s.Add(layoutBox.SelectedIndex.ToString());
            s.Add(fontBox.Text);
            foreach (Button b in colours) s.Add(b.BackColor.ToArgb().ToString());
            s.Add(folderBox.Text);
            File.WriteAllLines(SettingsFile(), s.ToArray());
        }

        private void ColorBtn_Click(object sender, EventArgs e)
        {
            Button b = (Button)sender;
            using (ColorDialog cd = new ColorDialog())
            {
                cd.Color = b.BackColor;
                if (cd.ShowDialog() == DialogResult.OK) b.BackColor = cd.Color;
            }
        }

        private void BrowseBtn_Click(object sender, EventArgs e)
        {
            folderDialog.SelectedPath = folderBox.Text;
            if (folderDialog.ShowDialog() == DialogResult.OK)
            {
                folderBox.Text = folderDialog.SelectedPath;
            }
        }

        /// <summary>
        /// Renders every record into "&lt;number&gt; &lt;title&gt;.png" and returns how many files
        /// were written. Guid, invisible and button fields are left out of the text.
        /// </summary>
        public int Generate()
        {
            string folder = folderBox.Text.Trim();
            if (folder == "") folder = Common.DataPath("");
            Directory.CreateDirectory(folder);
            SaveSettings();
            string family = fontBox.Text;
            double size = (double)fontSizeBox.Value;
            int count = 0;
            for (int i = 0; i < MainForm.myDatabase.Count; i++)
            {
                RecordData rec = MainForm.myDatabase[i];
                List<string> names = new List<string>(), values = new List<string>();
                List<string> paths = new List<string>(), titles = new List<string>();
                for (int t = 0; t < MainForm.template.TabPages.Count && t < rec.tab.Count; t++)
                {
                    TabDefinition td = MainForm.template.TabPages[t];
                    if (td.datatype == "description")
                    {
                        for (int j = 0; j < td.FieldNames.Count; j++)
                        {
                            string type = td.FieldTypes[j].ToLower();
                            if (type == "guid" || type == "invisible" || type == "button") continue;
                            names.Add(td.FieldNames[j]);
                            values.Add(rec.tab[t].FSData[0].DisplayFieldData[j]);
                        }
                    }
                    else if (td.datatype == "image")
                    {
                        foreach (FieldRows row in rec.tab[t].FSData)
                        {
                            string p = row.DisplayFieldData[4];
                            if (!File.Exists(p) || !MainForm.IsImage(Path.GetExtension(p))) continue;
                            paths.Add(p.Replace('\\', Path.DirectorySeparatorChar));
                            titles.Add(row.DisplayFieldData[1]);
                        }
                    }
                }
                // Render needs at least one field name.
                if (names.Count == 0)
                {
                    names.Add("Title");
                    values.Add(rec.Title);
                }
                Render r = new Render((int)widthBox.Value, (int)heightBox.Value);
                r.IncludeRecordTitle = titleCheck.Checked;
                r.IncludeImageTitles = imageTitlesCheck.Checked;
                r.IncludeFieldLabels = labelsCheck.Checked;
                r.IncludeFrame = frameCheck.Checked;
                r.IncludeImageDivider = dividerCheck.Checked;
                r.RecordMargin = (double)marginBox.Value;
                r.ImageSpace = (double)imageSpaceBox.Value;
                r.TextColumns = (int)columnsBox.Value;
                r.BorderColor = borderColorBtn.BackColor;
                r.ReportFontColor = fontColorBtn.BackColor;
                r.ImageTitleFontColor = imageTitleColorBtn.BackColor;
                r.SetTextFont(family, size, size * 2);
                r.SetTitleFont(family, size * 3, size);
                r.SetImageTitleFont(family, size * 2, size);
                r.RecordTitle = rec.Title;
                r.SetFieldNames(names);
                r.SetFieldValues(values);
                r.SetImagePaths(paths);
                r.ImageTitles = titles;
                MemoryStream ms = r.RenderRecord(layoutBox.SelectedIndex + 1);
                string name = ((i + 1).ToString("000") + " " + rec.Title).Trim();
                foreach (char c in Path.GetInvalidFileNameChars())
                {
                    name = name.Replace(c, '_');
                }
                File.WriteAllBytes(Path.Combine(folder, name + ".png"), ms.ToArray());
                if (i == 0)
                {
                    if (preview.Image != null) preview.Image.Dispose();
                    ms.Position = 0;
                    using (Bitmap b = new Bitmap(ms)) preview.Image = new Bitmap(b);
                }
                count++;
            }
            resultLabel.Text = count + " page(s) written to " + folder;
            return count;
        }

        private void GenerateBtn_Click(object sender, EventArgs e)
        {
            Generate();
        }

        private void CloseBtn_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void ImageReportSetupForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            SaveSettings();
            MainForm.ImageReportFormHeight = Height;
            MainForm.ImageReportFormWidth = Width;
            MainForm.ImageReportFormLeft = Left;
            MainForm.ImageReportFormTop = Top;
            if (preview.Image != null) preview.Image.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private int row = 10;

        private void AddLabel(string text)
        {
            Label l = new Label();
            l.Text = text;
            l.Location = new Point(10, row + 3);
            l.Width = 120;
            setupPanel.Controls.Add(l);
        }

        private CheckBox AddCheck(string text, bool on)
        {
            CheckBox c = new CheckBox();
            c.Text = text;
            c.Checked = on;
            c.Location = new Point(10, row);
            c.Width = 220;
            setupPanel.Controls.Add(c);
            row += 24;
            return c;
        }

        private NumericUpDown AddNumber(string text, int min, int max, int value)
        {
            AddLabel(text);
            NumericUpDown n = new NumericUpDown();
            n.Minimum = min;
            n.Maximum = max;
            n.Value = value;
            n.Location = new Point(135, row);
            n.Width = 90;
            setupPanel.Controls.Add(n);
            row += 26;
            return n;
        }

        private Button AddColour(string text, Color c)
        {
            AddLabel(text);
            Button b = new Button();
            b.BackColor = c;
            b.Location = new Point(135, row);
            b.Size = new Size(90, 22);
            b.Click += new EventHandler(ColorBtn_Click);
            setupPanel.Controls.Add(b);
            row += 26;
            return b;
        }

        private ComboBox AddCombo(string text)
        {
            AddLabel(text);
            ComboBox c = new ComboBox();
            c.DropDownStyle = ComboBoxStyle.DropDownList;
            c.Location = new Point(135, row);
            c.Width = 120;
            setupPanel.Controls.Add(c);
            row += 26;
            return c;
        }

        private Button AddButton(string text, int x, EventHandler click)
        {
            Button b = new Button();
            b.Text = text;
            b.Location = new Point(x, row);
            b.Size = new Size(80, 25);
            b.Click += click;
            setupPanel.Controls.Add(b);
            return b;
        }

        private void InitializeComponent()
        {
            this.folderDialog = new FolderBrowserDialog();
            this.setupPanel = new Panel();
            this.preview = new PictureBox();
            this.SuspendLayout();
            this.setupPanel.Dock = DockStyle.Left;
            this.setupPanel.Width = 270;
            this.setupPanel.AutoScroll = true;
            this.titleCheck = AddCheck("Record Title", true);
            this.imageTitlesCheck = AddCheck("Image Titles", false);
            this.labelsCheck = AddCheck("Field Labels", true);
            this.frameCheck = AddCheck("Frame", true);
            this.dividerCheck = AddCheck("Image Divider", true);
            this.layoutBox = AddCombo("Layout");
            this.layoutBox.Items.AddRange(new object[] { "Images Top", "Images Bottom", "Images Right", "Images Left" });
            this.layoutBox.SelectedIndex = 0;
            this.marginBox = AddNumber("Record Margin", 0, 200, 10);
            this.imageSpaceBox = AddNumber("Image Space (%)", 10, 90, 40);
            this.columnsBox = AddNumber("Text Columns", 1, 6, 2);
            this.widthBox = AddNumber("Page Width", 200, 5000, 1600);
            this.heightBox = AddNumber("Page Height", 200, 5000, 1000);
            this.fontBox = AddCombo("Font");
            this.fontSizeBox = AddNumber("Font Size", 4, 40, 10);
            this.fontColorBtn = AddColour("Text Colour", Color.Black);
            this.imageTitleColorBtn = AddColour("Image Title Colour", Color.DarkBlue);
            this.borderColorBtn = AddColour("Frame Colour", Color.Gray);
            AddLabel("Output Folder");
            row += 22;
            this.folderBox = new TextBox();
            this.folderBox.Location = new Point(10, row);
            this.folderBox.Width = 160;
            this.setupPanel.Controls.Add(this.folderBox);
            this.BrowseBtn = AddButton("Browse...", 175, new EventHandler(this.BrowseBtn_Click));
            this.BrowseBtn.Height = 22;
            row += 30;
            this.GenerateBtn = AddButton("Generate", 60, new EventHandler(this.GenerateBtn_Click));
            this.CloseBtn = AddButton("Close", 145, new EventHandler(this.CloseBtn_Click));
            row += 30;
            this.resultLabel = new Label();
            this.resultLabel.Location = new Point(10, row);
            this.resultLabel.Size = new Size(240, 40);
            this.setupPanel.Controls.Add(this.resultLabel);
            this.checks = new CheckBox[] { titleCheck, imageTitlesCheck, labelsCheck, frameCheck, dividerCheck };
            this.numbers = new NumericUpDown[] { marginBox, imageSpaceBox, columnsBox, widthBox, heightBox, fontSizeBox };
            this.colours = new Button[] { fontColorBtn, imageTitleColorBtn, borderColorBtn };
            this.preview.Dock = DockStyle.Fill;
            this.preview.SizeMode = PictureBoxSizeMode.Zoom;
            this.preview.BorderStyle = BorderStyle.FixedSingle;
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(800, 560);
            this.MinimumSize = new Size(500, 400);
            this.Controls.Add(this.preview);
            this.Controls.Add(this.setupPanel);
            this.Name = "ImageReportSetupForm";
            this.Text = "Image Report";
            this.FormClosed += new FormClosedEventHandler(this.ImageReportSetupForm_FormClosed);
            this.Load += new EventHandler(this.ImageReportSetupForm_Load);
            this.ResumeLayout(false);
        }
    }
}
