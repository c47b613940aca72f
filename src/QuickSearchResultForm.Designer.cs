namespace DB
{
    partial class QuickSearchResultForm
    {
        private System.ComponentModel.IContainer components = null;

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
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.QuickSearchResults = new System.Windows.Forms.CheckedListBox();
            this.OkBtn = new System.Windows.Forms.Button();
            this.SelectAllBtn = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.QuickSearchResults);
            this.panel1.Location = new System.Drawing.Point(12, 12);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(360, 324);
            this.panel1.TabIndex = 0;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(10, 291);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(338, 24);
            this.label1.TabIndex = 1;
            this.label1.Text = "Double Click To View.  Checked items will be added to search list.";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // QuickSearchResults
            // 
            this.QuickSearchResults.FormattingEnabled = true;
            this.QuickSearchResults.Location = new System.Drawing.Point(13, 14);
            this.QuickSearchResults.Name = "QuickSearchResults";
            this.QuickSearchResults.Size = new System.Drawing.Size(335, 274);
            this.QuickSearchResults.TabIndex = 0;
            this.QuickSearchResults.DoubleClick += new System.EventHandler(this.QuickSearchResults_DoubleClick);
            // 
            // OkBtn
            // 
            this.OkBtn.Image = global::DB.Properties.Resources.check;
            this.OkBtn.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.OkBtn.Location = new System.Drawing.Point(283, 352);
            this.OkBtn.Name = "OkBtn";
            this.OkBtn.Size = new System.Drawing.Size(89, 25);
            this.OkBtn.TabIndex = 14;
            this.OkBtn.Text = "Ok";
            this.OkBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.OkBtn.UseVisualStyleBackColor = true;
            this.OkBtn.Click += new System.EventHandler(this.OkBtn_Click);
            // 
            // SelectAllBtn
            // 
            this.SelectAllBtn.Image = global::DB.Properties.Resources.edit;
            this.SelectAllBtn.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.SelectAllBtn.Location = new System.Drawing.Point(188, 352);
            this.SelectAllBtn.Name = "SelectAllBtn";
            this.SelectAllBtn.Size = new System.Drawing.Size(89, 25);
            this.SelectAllBtn.TabIndex = 15;
            this.SelectAllBtn.Text = "Select All";
            this.SelectAllBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.SelectAllBtn.UseVisualStyleBackColor = true;
            this.SelectAllBtn.Click += new System.EventHandler(this.SelectAllBtn_Click);
            // 
            // QuickSearchResultForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(384, 386);
            this.Controls.Add(this.SelectAllBtn);
            this.Controls.Add(this.OkBtn);
            this.Controls.Add(this.panel1);
            this.Name = "QuickSearchResultForm";
            this.Text = "Search Results";
            this.Load += new System.EventHandler(this.QuickSearchResultForm_Load);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button OkBtn;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckedListBox QuickSearchResults;
        private System.Windows.Forms.Button SelectAllBtn;
    }
}
