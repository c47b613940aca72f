/*
 * Two dialogs that ask for the terms of a search on one field: a from/to range, entered as text or
 * as dates, and a single term with partial-match and case-sensitive options. The caller fills the
 * public fields before the form loads. The Load handler copies them into the controls. Ok copies
 * the edited values back and clears cancel, so after the dialog closes the caller checks cancel
 * and then reads the same fields.
 */
using System;

using System.Data.OleDb;
using System.Drawing;
using System.Web;
using System.Windows.Forms;
using Microsoft.CSharp;

using System.Data.SqlClient;
using DevExpress.XtraEditors.Controls;





using Microsoft.Win32;

using System.Text.RegularExpressions;

namespace DB{
    public class GetSearchRangeTerms : System.Windows.Forms.Form{
        /// <summary>
        /// Picks the two date pickers instead of the two text boxes. It must be set before Load
        /// runs, and Ok reads from the same pair that Load showed.
        /// </summary>
        public bool DateMode = false;

        private System.ComponentModel.IContainer components = null;
        private TextBox fromTerm;
        private Button OkBtn;
        private Label searchlabel;
        private Button cancelBtn;
        private Label label1;
        private Label label2;
        private TextBox toTerm;
        private DateTimePicker FromDate;
        private DateTimePicker ToDate;

        public GetSearchRangeTerms(){
            InitializeComponent();
        }

        // Stays true unless Ok is pressed, so closing by the title bar counts as Cancel.
        public bool cancel = true;
        public string fieldname = "";
        /// <summary>
        /// Serves as both input and output: it pre-fills the From control on Load and receives the
        /// edited From value on Ok. On Cancel it keeps its earlier value.
        /// </summary>
        public string fromvalue = "";
        public string tovalue = "";

        private void GetSearchRangeTerms_Load(object sender, EventArgs e){
            Icon = Icon.ExtractAssociatedIcon(Application.ExecutablePath);
            searchlabel.Text = "Search " + fieldname + " for ";
            fromTerm.Visible = false;
            toTerm.Visible = false;
            FromDate.Visible = false;
            ToDate.Visible = false;

            // Both pickers use MainForm.DateFormat, so in date mode the strings returned in
            // fromvalue and tovalue follow that pattern.
            FromDate.Format = DateTimePickerFormat.Custom;
            FromDate.CustomFormat = MainForm.DateFormat;
            ToDate.Format = DateTimePickerFormat.Custom;
            ToDate.CustomFormat = MainForm.DateFormat;

            // Both pairs sit at the same positions, so only one pair is made visible.
            if(!DateMode){
                fromTerm.Visible = true;
                toTerm.Visible = true;
                fromTerm.Text = fromvalue;
                toTerm.Text = tovalue;
            }else{
                FromDate.Visible = true;
                ToDate.Visible = true;
                FromDate.Text = fromvalue;
                ToDate.Text = tovalue;
            }
        }

        private void OkBtn_Click(object sender, EventArgs e){
            cancel = false;

            if(!DateMode){
                fromvalue = fromTerm.Text;
                tovalue = toTerm.Text;
            }else{
                fromvalue = FromDate.Text;
                tovalue = ToDate.Text;
            }

            Close();
        }

        private void cancelBtn_Click(object sender, EventArgs e){
            cancel = true;
            Close();
        }

        protected override void Dispose(bool disposing){
            if(disposing && components != null){
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent(){
            fromTerm = new TextBox();
            OkBtn = new Button();
            searchlabel = new Label();
            cancelBtn = new Button();
            label1 = new Label();
            label2 = new Label();
            toTerm = new TextBox();
            FromDate = new DateTimePicker();
            ToDate = new DateTimePicker();
            SuspendLayout();

            fromTerm.Location = new Point(68, 40);
            fromTerm.Name = "fromTerm";
            fromTerm.Size = new Size(212, 20);
            fromTerm.TabIndex = 0;

            OkBtn.Image = DB.Properties.Resources.check;
            OkBtn.ImageAlign = ContentAlignment.MiddleRight;
            OkBtn.Location = new Point(193, 109);
            OkBtn.Name = "OkBtn";
            OkBtn.Size = new Size(87, 25);
            OkBtn.TabIndex = 13;
            OkBtn.Text = "Ok";
            OkBtn.TextImageRelation = TextImageRelation.ImageBeforeText;
            OkBtn.UseVisualStyleBackColor = true;
            OkBtn.Click += new EventHandler(OkBtn_Click);

            searchlabel.AutoSize = true;
            searchlabel.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            searchlabel.Location = new Point(13, 14);
            searchlabel.Name = "searchlabel";
            searchlabel.Size = new Size(69, 13);
            searchlabel.TabIndex = 14;
            searchlabel.Text = "Search For";

            cancelBtn.Image = DB.Properties.Resources.cancel;
            cancelBtn.ImageAlign = ContentAlignment.MiddleRight;
            cancelBtn.Location = new Point(100, 109);
            cancelBtn.Name = "cancelBtn";
            cancelBtn.Size = new Size(87, 25);
            cancelBtn.TabIndex = 15;
            cancelBtn.Text = "Cancel";
            cancelBtn.TextImageRelation = TextImageRelation.ImageBeforeText;
            cancelBtn.UseVisualStyleBackColor = true;
            cancelBtn.Click += new EventHandler(cancelBtn_Click);

            label1.AutoSize = true;
            label1.Location = new Point(12, 40);
            label1.Name = "label1";
            label1.Size = new Size(30, 13);
            label1.TabIndex = 16;
            label1.Text = "From";

            label2.AutoSize = true;
            label2.Location = new Point(13, 76);
            label2.Name = "label2";
            label2.Size = new Size(20, 13);
            label2.TabIndex = 17;
            label2.Text = "To";

            toTerm.Location = new Point(68, 73);
            toTerm.Name = "toTerm";
            toTerm.Size = new Size(212, 20);
            toTerm.TabIndex = 18;

            FromDate.Location = new Point(68, 40);
            FromDate.Name = "FromDate";
            FromDate.Size = new Size(212, 20);
            FromDate.TabIndex = 19;

            ToDate.Location = new Point(68, 73);
            ToDate.Name = "ToDate";
            ToDate.Size = new Size(212, 20);
            ToDate.TabIndex = 20;

            AutoScaleMode = AutoScaleMode.None;
            ClientSize = new Size(292, 144);
            Controls.Add(ToDate);
            Controls.Add(FromDate);
            Controls.Add(toTerm);
            Controls.Add(label2);
            Controls.Add(label1);
            Controls.Add(cancelBtn);
            Controls.Add(searchlabel);
            Controls.Add(OkBtn);
            Controls.Add(fromTerm);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Name = "GetSearchRangeTerms";
            Text = "Search Term Range";
            Load += new EventHandler(GetSearchRangeTerms_Load);
            ResumeLayout(false);
            PerformLayout();
        }
    }

    /// <summary>
    /// Asks for one search term on a field, along with the partial-match and case-sensitive
    /// options.
    /// </summary>
    public class GetSingleSearchTerm : System.Windows.Forms.Form{
        private System.ComponentModel.IContainer components = null;
        private TextBox searchTerm;
        private Button OkBtn;
        private Label searchlabel;
        private Button cancelBtn;
        private TextBox sTerm;
        private CheckBox caseSensitiveBtn;
        private CheckBox partialMatchBtn;

        public GetSingleSearchTerm(){
            InitializeComponent();
        }
        /// <summary>
        /// Both flags work in two directions: their values on entry set the check boxes, and Ok
        /// writes the boxes back into them.
        /// </summary>
        public bool casesensitive = false;
        public bool partialmatch = false;
        // Stays true unless Ok is pressed, so closing by the title bar counts as Cancel.
        public bool cancel = true;
        public string fieldname = "";
        public string fieldvalue = "";

        private void GetSingleSearchTerm_Load(object sender, EventArgs e){
            Icon = Icon.ExtractAssociatedIcon(Application.ExecutablePath);
            caseSensitiveBtn.Checked = casesensitive;
            partialMatchBtn.Checked = partialmatch;
            searchlabel.Text = "Search " + fieldname + " for ";
            sTerm.Text = fieldvalue;
            sTerm.Focus();
        }

        private void OkBtn_Click(object sender, EventArgs e){
            cancel = false;
            casesensitive = caseSensitiveBtn.Checked;
            partialmatch = partialMatchBtn.Checked;
            // Only Ok writes the edited term and the flags back, so a cancelled dialog leaves the
            // caller's values unchanged.
            fieldvalue = sTerm.Text;
            Close();
        }

        private void cancelBtn_Click(object sender, EventArgs e){
            cancel = true;
            Close();
        }

        protected override void Dispose(bool disposing){
            if(disposing && components != null){
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent(){
            searchlabel = new Label();
            sTerm = new TextBox();
            caseSensitiveBtn = new CheckBox();
            partialMatchBtn = new CheckBox();
            cancelBtn = new Button();
            OkBtn = new Button();
            SuspendLayout();

            searchlabel.AutoSize = true;
            searchlabel.Location = new Point(13, 14);
            searchlabel.Name = "searchlabel";
            searchlabel.Size = new Size(59, 13);
            searchlabel.TabIndex = 14;
            searchlabel.Text = "Search For";

            sTerm.Location = new Point(16, 34);
            sTerm.Name = "sTerm";
            sTerm.Size = new Size(264, 20);
            sTerm.TabIndex = 16;

            caseSensitiveBtn.AutoSize = true;
            caseSensitiveBtn.Location = new Point(110, 60);
            caseSensitiveBtn.Name = "caseSensitiveBtn";
            caseSensitiveBtn.Size = new Size(96, 17);
            caseSensitiveBtn.TabIndex = 17;
            caseSensitiveBtn.Text = "Case Sensitive";
            caseSensitiveBtn.UseVisualStyleBackColor = true;

            partialMatchBtn.AutoSize = true;
            partialMatchBtn.Location = new Point(16, 60);
            partialMatchBtn.Name = "partialMatchBtn";
            partialMatchBtn.Size = new Size(88, 17);
            partialMatchBtn.TabIndex = 18;
            partialMatchBtn.Text = "Partial Match";
            partialMatchBtn.UseVisualStyleBackColor = true;

            cancelBtn.Image = DB.Properties.Resources.cancel;
            cancelBtn.ImageAlign = ContentAlignment.MiddleRight;
            cancelBtn.Location = new Point(100, 88);
            cancelBtn.Name = "cancelBtn";
            cancelBtn.Size = new Size(87, 25);
            cancelBtn.TabIndex = 15;
            cancelBtn.Text = "Cancel";
            cancelBtn.TextImageRelation = TextImageRelation.ImageBeforeText;
            cancelBtn.UseVisualStyleBackColor = true;
            cancelBtn.Click += new EventHandler(cancelBtn_Click);

            OkBtn.Image = DB.Properties.Resources.check;
            OkBtn.ImageAlign = ContentAlignment.MiddleRight;
            OkBtn.Location = new Point(193, 88);
            OkBtn.Name = "OkBtn";
            OkBtn.Size = new Size(87, 25);
            OkBtn.TabIndex = 13;
            OkBtn.Text = "Ok";
            OkBtn.TextImageRelation = TextImageRelation.ImageBeforeText;
            OkBtn.UseVisualStyleBackColor = true;
            OkBtn.Click += new EventHandler(OkBtn_Click);

            AutoScaleMode = AutoScaleMode.None;
            ClientSize = new Size(292, 127);
            Controls.Add(partialMatchBtn);
            Controls.Add(caseSensitiveBtn);
            Controls.Add(sTerm);
            Controls.Add(cancelBtn);
            Controls.Add(searchlabel);
            Controls.Add(OkBtn);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Name = "GetSingleSearchTerm";
            Text = "Search Term";
            Load += new EventHandler(GetSingleSearchTerm_Load);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
