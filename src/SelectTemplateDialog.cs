/*
 * Fills the list with the file names from MainForm.GetTemplateFiles when the form loads, and keeps
 * the full paths in files. If any exist, the first one is preselected. Ok, Enter and a
 * double-click on the list all run one handler, which copies the chosen path into SelectedTemplate
 * and closes the form. mainForm must be set before the form loads.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace DB
{
    /// <summary>
    /// Lists the *.ttt files beside the program by name. Ok (or a double-click) sets
    /// SelectedTemplate to the full path of the chosen file; otherwise it stays null.
    /// </summary>
    public class SelectTemplateDialog : Form
    {
        private System.ComponentModel.IContainer components = null;
        public ListBox templateList;
        private Button OkBtn;

        public MainForm mainForm;
        public string SelectedTemplate;
        private string[] files;

        public SelectTemplateDialog()
        {
            InitializeComponent();
        }

        private void SelectTemplateDialog_Load(object sender, EventArgs e)
        {
            this.Icon = System.Drawing.Icon.ExtractAssociatedIcon(Application.ExecutablePath);
            files = mainForm.GetTemplateFiles();
            templateList.Items.Clear();
            foreach (string f in files)
            {
                // Item i shows only the name of files[i], so SelectTemplate can map SelectedIndex
                // straight back to a full path.
                templateList.Items.Add(Path.GetFileName(f));
            }
            if (files.Length > 0)
            {
                templateList.SelectedIndex = 0;
            }
        }

        public void SelectTemplate()
        {
            // SelectedIndex is -1 when the list is empty, and SelectedTemplate then keeps its
            // earlier value.
            if (templateList.SelectedIndex > -1)
            {
                SelectedTemplate = files[templateList.SelectedIndex];
            }
        }

        private void OkBtn_Click(object sender, EventArgs e)
        {
            SelectTemplate();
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
            this.templateList = new ListBox();
            this.OkBtn = new Button();
            this.SuspendLayout();
            Label l = new Label();
            l.Text = "Select a template";
            l.Location = new Point(12, 10);
            l.Size = new Size(280, 18);
            this.templateList.Location = new Point(12, 30);
            this.templateList.Size = new Size(280, 160);
            this.templateList.DoubleClick += new EventHandler(this.OkBtn_Click);
            this.OkBtn.Image = global::DB.Properties.Resources.check;
            this.OkBtn.ImageAlign = ContentAlignment.MiddleRight;
            this.OkBtn.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.OkBtn.Location = new Point(192, 198);
            this.OkBtn.Size = new Size(100, 25);
            this.OkBtn.Text = "Ok";
            this.OkBtn.Click += new EventHandler(this.OkBtn_Click);
            this.AcceptButton = this.OkBtn;
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(304, 235);
            this.Controls.Add(l);
            this.Controls.Add(this.templateList);
            this.Controls.Add(this.OkBtn);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Name = "SelectTemplateDialog";
            this.Text = "Select Template";
            this.Load += new EventHandler(this.SelectTemplateDialog_Load);
            this.ResumeLayout(false);
        }
    }
}
