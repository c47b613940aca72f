/*
 * Edits one field definition through static properties shared with the caller: fname, ftype and
 * fchoices go in before ShowDialog and come back out when save is true. Load fills the controls
 * and resets save. The selected type decides whether the plain choices box or the menu button
 * shows. Menu choices are held in their own field and pass to and from MenuChoiceForm by the same
 * kind of static hand-off.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DB
{
    /// <summary>
    /// Edits a description field's name, type and choices. The caller sets fname, ftype and
    /// fchoices, and reads them back when save is true (Ok); Cancel leaves save false.
    /// </summary>
    public class FieldSetupForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label nameLabel;
        private Label typeLabel;
        private Label choicesLabel;
        public TextBox nameBox;
        public ComboBox typeBox;
        public TextBox choicesBox;
        public Button menuBtn;
        private Button OkBtn;
        private Button CancelBtn;
        // The menu definition, edited through MenuChoiceForm when the type is Menu.
        private string menuChoices;

        public static string fname { get; set; }
        public static string ftype { get; set; }
        public static string fchoices { get; set; }
        public static bool save { get; set; }

        public FieldSetupForm()
        {
            InitializeComponent();
        }

        private void FieldSetupForm_Load(object sender, EventArgs e)
        {
            this.Icon = System.Drawing.Icon.ExtractAssociatedIcon(Application.ExecutablePath);
            // Reset here so a value left by an earlier showing cannot count as Ok.
            save = false;
            nameBox.Text = fname;
            menuChoices = fchoices ?? "";
            choicesBox.Text = menuChoices;
            typeBox.Items.AddRange(MainForm.FieldCats);
            // A type missing from the list (such as a hidden Barcode) is kept as it is.
            string t = ftype ?? "";
            // The match ignores case, so a stored "menu" selects the "Menu" entry.
            string cat = MainForm.FieldCats.FirstOrDefault(c => c.ToLower() == t.ToLower());
            // An empty type adds nothing and leaves the list with no selection.
            if (cat == null && t != "")
            {
                typeBox.Items.Add(cat = t);
            }
            typeBox.SelectedItem = cat;
            // Called directly because when nothing gets selected no SelectedIndexChanged fires,
            // and the controls still need their visibility set.
            TypeBox_SelectedIndexChanged(null, null);
        }

        private bool IsMenu()
        {
            return typeBox.Text.ToLower() == "menu";
        }

        private void TypeBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The button and the box sit in the same spot, so only one of them shows at a time.
            menuBtn.Visible = IsMenu();
            choicesBox.Visible = !IsMenu();
        }

        private void NameBox_TextChanged(object sender, EventArgs e)
        {
            OkBtn.Enabled = nameBox.Text.Trim() != "";
        }

        private void MenuBtn_Click(object sender, EventArgs e)
        {
            MenuChoiceForm mcf = new MenuChoiceForm();
            // The choices go in and come back through MenuChoiceForm's static property, taking
            // whatever that form leaves there when it closes.
            MenuChoiceForm.fchoices = menuChoices;
            MainForm.CenterForm(mcf);
            mcf.ShowDialog();
            menuChoices = MenuChoiceForm.fchoices;
        }

        /// <summary>
        /// The type is stored lowercase, as the templates and the code comparing types use it.
        /// </summary>
        public void SaveField()
        {
            fname = nameBox.Text;
            ftype = typeBox.Text.ToLower();
            // A Menu type keeps the list edited through MenuChoiceForm; other types keep the box
            // text.
            fchoices = IsMenu() ? menuChoices : choicesBox.Text;
            save = true;
        }

        private void OkBtn_Click(object sender, EventArgs e)
        {
            SaveField();
            Close();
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
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.nameLabel = new Label();
            this.typeLabel = new Label();
            this.choicesLabel = new Label();
            this.nameBox = new TextBox();
            this.typeBox = new ComboBox();
            this.choicesBox = new TextBox();
            this.menuBtn = new Button();
            this.OkBtn = new Button();
            this.CancelBtn = new Button();
            this.SuspendLayout();
            this.nameLabel.AutoSize = true;
            this.nameLabel.Location = new Point(12, 15);
            this.nameLabel.Text = "Field Name";
            this.nameBox.Location = new Point(90, 12);
            this.nameBox.Size = new Size(274, 20);
            this.nameBox.TextChanged += new EventHandler(this.NameBox_TextChanged);
            this.typeLabel.AutoSize = true;
            this.typeLabel.Location = new Point(12, 45);
            this.typeLabel.Text = "Field Type";
            this.typeBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.typeBox.Location = new Point(90, 42);
            this.typeBox.Size = new Size(274, 21);
            this.typeBox.SelectedIndexChanged += new EventHandler(this.TypeBox_SelectedIndexChanged);
            this.choicesLabel.AutoSize = true;
            this.choicesLabel.Location = new Point(12, 75);
            this.choicesLabel.Text = "Choices";
            this.choicesBox.Location = new Point(90, 72);
            this.choicesBox.Size = new Size(274, 20);
            this.menuBtn.Location = new Point(90, 70);
            this.menuBtn.Size = new Size(160, 25);
            this.menuBtn.Text = "Edit Menu Choices...";
            this.menuBtn.Click += new EventHandler(this.MenuBtn_Click);
            this.OkBtn.Image = global::DB.Properties.Resources.check;
            this.OkBtn.Location = new Point(152, 108);
            this.OkBtn.Size = new Size(103, 25);
            this.OkBtn.Text = "Ok";
            this.OkBtn.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.OkBtn.Click += new EventHandler(this.OkBtn_Click);
            this.CancelBtn.Image = global::DB.Properties.Resources.cancel;
            this.CancelBtn.Location = new Point(261, 108);
            this.CancelBtn.Size = new Size(103, 25);
            this.CancelBtn.Text = "Cancel";
            this.CancelBtn.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.CancelBtn.Click += new EventHandler(this.CancelBtn_Click);
            this.AcceptButton = this.OkBtn;
            this.CancelButton = this.CancelBtn;
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(376, 145);
            this.Controls.Add(this.nameBox);
            this.Controls.Add(this.typeBox);
            this.Controls.Add(this.choicesBox);
            this.Controls.Add(this.menuBtn);
            this.Controls.Add(this.OkBtn);
            this.Controls.Add(this.CancelBtn);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.typeLabel);
            this.Controls.Add(this.choicesLabel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FieldSetupForm";
            this.Text = "Field Setup";
            this.Load += new EventHandler(this.FieldSetupForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
