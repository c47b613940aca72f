/*
 * Edits a title and an address passed through static properties: callers set mode, title and url,
 * Load copies them into the text boxes and relabels the form for email mode, and saveForm writes
 * the boxes back when the form loses focus or Ok is pressed. The Visit button opens the typed
 * address through Common.OpenUrl.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DB
{
    public class URLDialog : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox urlbox;
        private System.Windows.Forms.TextBox titlebox;
        private System.Windows.Forms.Label titlelabel;
        private System.Windows.Forms.Label urllabel;
        private System.Windows.Forms.Button OkBtn;
        private System.Windows.Forms.Button VisitBtn;

        /// <summary>
        /// Static, so every instance shares these values; only the exact string "email address"
        /// selects email mode, and any other value, null included, gives URL mode.
        /// </summary>
        public static string mode { get; set; }
        public static string title { get; set; }
        public static string url { get; set; }

        public URLDialog()
        {
            InitializeComponent();
        }

        private void URLDialog_Load(object sender, EventArgs e)
        {
            this.Icon = System.Drawing.Icon.ExtractAssociatedIcon(Application.ExecutablePath);
            if ( mode == "email address" )
            {
                titlelabel.Text = "Name";
                urllabel.Text = "Email Address";
                this.Text = "Enter Email Address";
                VisitBtn.Text = "Send Email";
            }
            else
            {
                titlelabel.Text = "Title";
                urllabel.Text = "URL";
                this.Text = "Enter URL";
                VisitBtn.Text = "Visit Site";
            }
            titlebox.Text = title;
            urlbox.Text = url;
        }//URLDialog_Load

        private void saveForm()
        {
            title = titlebox.Text;
            url = urlbox.Text;
            // An empty box falls back to the other one, so a title of "" with url "a.com" saves
            // both as "a.com"; if both are empty, both stay empty.
            if ( title == "" ) { title = url; }
            if ( url == "" ) { url = title; }
        }//saveForm

        /// <summary>
        /// Saving on deactivate keeps the statics current even when the dialog is closed without
        /// pressing Ok.
        /// </summary>
        private void URLDialog_Deactivate(object sender, EventArgs e)
        {
            saveForm();
        }//URLDialog_Deactivate

        private void OkBtn_Click(object sender, EventArgs e)
        {
            saveForm();
            Close();
        }//OkBtn_Click

        private void VisitBtn_Click(object sender, EventArgs e)
        {
            if (mode == "email address")
            {
                Common.OpenUrl("mailto:" + urlbox.Text);
                return;
            }

            if (urlbox.Text.ToLower().IndexOf("http://") != 0 && urlbox.Text.ToLower().IndexOf("https://") != 0)
            {
                Common.OpenUrl("http://" + urlbox.Text);
            }
            else
            {
                Common.OpenUrl(urlbox.Text);
            }//check if the url has the http and add it in if necessary
        }//VisitBtn_Click

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }//Dispose

        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.urlbox = new System.Windows.Forms.TextBox();
            this.titlebox = new System.Windows.Forms.TextBox();
            this.titlelabel = new System.Windows.Forms.Label();
            this.urllabel = new System.Windows.Forms.Label();
            this.OkBtn = new System.Windows.Forms.Button();
            this.VisitBtn = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.urlbox);
            this.panel1.Controls.Add(this.titlebox);
            this.panel1.Controls.Add(this.titlelabel);
            this.panel1.Controls.Add(this.urllabel);
            this.panel1.Location = new System.Drawing.Point(12, 12);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(400, 108);
            this.panel1.TabIndex = 0;
            // 
            // urlbox
            // 
            this.urlbox.Location = new System.Drawing.Point(20, 76);
            this.urlbox.Name = "urlbox";
            this.urlbox.Size = new System.Drawing.Size(359, 20);
            this.urlbox.TabIndex = 3;
            // 
            // titlebox
            // 
            this.titlebox.Location = new System.Drawing.Point(20, 31);
            this.titlebox.Name = "titlebox";
            this.titlebox.Size = new System.Drawing.Size(359, 20);
            this.titlebox.TabIndex = 2;
            // 
            // titlelabel
            // 
            this.titlelabel.AutoSize = true;
            this.titlelabel.Location = new System.Drawing.Point(17, 15);
            this.titlelabel.Name = "titlelabel";
            this.titlelabel.Size = new System.Drawing.Size(27, 13);
            this.titlelabel.TabIndex = 1;
            this.titlelabel.Text = "Title";
            // 
            // urllabel
            // 
            this.urllabel.AutoSize = true;
            this.urllabel.Location = new System.Drawing.Point(17, 60);
            this.urllabel.Name = "urllabel";
            this.urllabel.Size = new System.Drawing.Size(29, 13);
            this.urllabel.TabIndex = 0;
            this.urllabel.Text = "URL";
            // 
            // OkBtn
            // 
            this.OkBtn.Image = global::DB.Properties.Resources.check;
            this.OkBtn.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.OkBtn.Location = new System.Drawing.Point(309, 126);
            this.OkBtn.Name = "OkBtn";
            this.OkBtn.Size = new System.Drawing.Size(103, 25);
            this.OkBtn.TabIndex = 14;
            this.OkBtn.Text = "Ok";
            this.OkBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.OkBtn.UseVisualStyleBackColor = true;
            this.OkBtn.Click += new System.EventHandler(this.OkBtn_Click);
            // 
            // VisitBtn
            // 
            this.VisitBtn.Image = global::DB.Properties.Resources.fileopen;
            this.VisitBtn.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.VisitBtn.Location = new System.Drawing.Point(200, 126);
            this.VisitBtn.Name = "VisitBtn";
            this.VisitBtn.Size = new System.Drawing.Size(103, 25);
            this.VisitBtn.TabIndex = 15;
            this.VisitBtn.Text = "Visit";
            this.VisitBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.VisitBtn.UseVisualStyleBackColor = true;
            this.VisitBtn.Click += new System.EventHandler(this.VisitBtn_Click);
            // 
            // URLDialog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(424, 162);
            this.Controls.Add(this.VisitBtn);
            this.Controls.Add(this.OkBtn);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "URLDialog";
            this.Text = "Enter URL";
            this.Deactivate += new System.EventHandler(this.URLDialog_Deactivate);
            this.Load += new System.EventHandler(this.URLDialog_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }//InitializeComponent
    }//URLDialog
}//DB
