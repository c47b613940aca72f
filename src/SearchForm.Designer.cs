namespace DB
{
    partial class SearchForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            LJ.Controls.Column column1 = new LJ.Controls.Column();
            LJ.Controls.Column column2 = new LJ.Controls.Column();
            LJ.Controls.Column column3 = new LJ.Controls.Column();
            this.SearchControlPanel = new System.Windows.Forms.Panel();
            this.CloseBtn = new System.Windows.Forms.Button();
            this.LoadSearchTermsbtn = new System.Windows.Forms.Button();
            this.SaveSearchTermsBtn = new System.Windows.Forms.Button();
            this.ClearSearchListBtn = new System.Windows.Forms.Button();
            this.SearchBtn = new System.Windows.Forms.Button();
            this.ClearSearchTermsBtn = new System.Windows.Forms.Button();
            this.RemoveSearchTermBtn = new System.Windows.Forms.Button();
            this.AddSearchTermBtn = new System.Windows.Forms.Button();
            this.SearchTermPanel = new System.Windows.Forms.Panel();
            this.searchGrid = new LJ.Controls.Grid();
            this.LoadSearchFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.SaveSearchFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.SearchControlPanel.SuspendLayout();
            this.SearchTermPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // SearchControlPanel
            // 
            this.SearchControlPanel.Controls.Add(this.CloseBtn);
            this.SearchControlPanel.Controls.Add(this.LoadSearchTermsbtn);
            this.SearchControlPanel.Controls.Add(this.SaveSearchTermsBtn);
            this.SearchControlPanel.Controls.Add(this.ClearSearchListBtn);
            this.SearchControlPanel.Controls.Add(this.SearchBtn);
            this.SearchControlPanel.Controls.Add(this.ClearSearchTermsBtn);
            this.SearchControlPanel.Controls.Add(this.RemoveSearchTermBtn);
            this.SearchControlPanel.Controls.Add(this.AddSearchTermBtn);
            this.SearchControlPanel.Location = new System.Drawing.Point(54, 476);
            this.SearchControlPanel.Name = "SearchControlPanel";
            this.SearchControlPanel.Size = new System.Drawing.Size(696, 80);
            this.SearchControlPanel.TabIndex = 3;
            // 
            // CloseBtn
            // 
            this.CloseBtn.Image = global::DB.Properties.Resources.check;
            this.CloseBtn.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.CloseBtn.Location = new System.Drawing.Point(520, 41);
            this.CloseBtn.Name = "CloseBtn";
            this.CloseBtn.Size = new System.Drawing.Size(140, 25);
            this.CloseBtn.TabIndex = 8;
            this.CloseBtn.Text = "Close";
            this.CloseBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.CloseBtn.UseVisualStyleBackColor = true;
            this.CloseBtn.Click += new System.EventHandler(this.CloseBtn_Click);
            // 
            // LoadSearchTermsbtn
            // 
            this.LoadSearchTermsbtn.Image = global::DB.Properties.Resources.fileopen1;
            this.LoadSearchTermsbtn.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.LoadSearchTermsbtn.Location = new System.Drawing.Point(361, 10);
            this.LoadSearchTermsbtn.Name = "LoadSearchTermsbtn";
            this.LoadSearchTermsbtn.Size = new System.Drawing.Size(140, 25);
            this.LoadSearchTermsbtn.TabIndex = 7;
            this.LoadSearchTermsbtn.Text = "Load SearchTerms";
            this.LoadSearchTermsbtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.LoadSearchTermsbtn.UseVisualStyleBackColor = true;
            this.LoadSearchTermsbtn.Click += new System.EventHandler(this.LoadSearchTermsbtn_Click);
            // 
            // SaveSearchTermsBtn
            // 
            this.SaveSearchTermsBtn.Image = global::DB.Properties.Resources.filesave;
            this.SaveSearchTermsBtn.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.SaveSearchTermsBtn.Location = new System.Drawing.Point(361, 41);
            this.SaveSearchTermsBtn.Name = "SaveSearchTermsBtn";
            this.SaveSearchTermsBtn.Size = new System.Drawing.Size(140, 25);
            this.SaveSearchTermsBtn.TabIndex = 6;
            this.SaveSearchTermsBtn.Text = "Save Search Terms";
            this.SaveSearchTermsBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.SaveSearchTermsBtn.UseVisualStyleBackColor = true;
            this.SaveSearchTermsBtn.Click += new System.EventHandler(this.SaveSearchTermsBtn_Click);
            // 
            // ClearSearchListBtn
            // 
            this.ClearSearchListBtn.Image = global::DB.Properties.Resources.erase;
            this.ClearSearchListBtn.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ClearSearchListBtn.Location = new System.Drawing.Point(193, 10);
            this.ClearSearchListBtn.Name = "ClearSearchListBtn";
            this.ClearSearchListBtn.Size = new System.Drawing.Size(140, 25);
            this.ClearSearchListBtn.TabIndex = 5;
            this.ClearSearchListBtn.Text = "Clear Search List";
            this.ClearSearchListBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.ClearSearchListBtn.UseVisualStyleBackColor = true;
            this.ClearSearchListBtn.Click += new System.EventHandler(this.ClearSearchListBtn_Click);
            // 
            // SearchBtn
            // 
            this.SearchBtn.Image = global::DB.Properties.Resources.searchbtn;
            this.SearchBtn.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.SearchBtn.Location = new System.Drawing.Point(520, 10);
            this.SearchBtn.Name = "SearchBtn";
            this.SearchBtn.Size = new System.Drawing.Size(140, 25);
            this.SearchBtn.TabIndex = 4;
            this.SearchBtn.Text = "Search";
            this.SearchBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.SearchBtn.UseVisualStyleBackColor = true;
            this.SearchBtn.Click += new System.EventHandler(this.SearchBtn_Click);
            // 
            // ClearSearchTermsBtn
            // 
            this.ClearSearchTermsBtn.Image = global::DB.Properties.Resources.clearbtn21;
            this.ClearSearchTermsBtn.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ClearSearchTermsBtn.Location = new System.Drawing.Point(193, 41);
            this.ClearSearchTermsBtn.Name = "ClearSearchTermsBtn";
            this.ClearSearchTermsBtn.Size = new System.Drawing.Size(140, 25);
            this.ClearSearchTermsBtn.TabIndex = 3;
            this.ClearSearchTermsBtn.Text = "Clear Search Terms";
            this.ClearSearchTermsBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.ClearSearchTermsBtn.UseVisualStyleBackColor = true;
            this.ClearSearchTermsBtn.Click += new System.EventHandler(this.ClearSearchTermsBtn_Click);
            // 
            // RemoveSearchTermBtn
            // 
            this.RemoveSearchTermBtn.Image = global::DB.Properties.Resources.remove;
            this.RemoveSearchTermBtn.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.RemoveSearchTermBtn.Location = new System.Drawing.Point(30, 41);
            this.RemoveSearchTermBtn.Name = "RemoveSearchTermBtn";
            this.RemoveSearchTermBtn.Size = new System.Drawing.Size(140, 25);
            this.RemoveSearchTermBtn.TabIndex = 2;
            this.RemoveSearchTermBtn.Text = "Remove Search Term";
            this.RemoveSearchTermBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.RemoveSearchTermBtn.UseVisualStyleBackColor = true;
            this.RemoveSearchTermBtn.Click += new System.EventHandler(this.RemoveSearchTermBtn_Click);
            // 
            // AddSearchTermBtn
            // 
            this.AddSearchTermBtn.Image = global::DB.Properties.Resources.insert;
            this.AddSearchTermBtn.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.AddSearchTermBtn.Location = new System.Drawing.Point(30, 10);
            this.AddSearchTermBtn.Name = "AddSearchTermBtn";
            this.AddSearchTermBtn.Size = new System.Drawing.Size(140, 25);
            this.AddSearchTermBtn.TabIndex = 1;
            this.AddSearchTermBtn.Text = "Add Search Term";
            this.AddSearchTermBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.AddSearchTermBtn.UseVisualStyleBackColor = true;
            this.AddSearchTermBtn.Click += new System.EventHandler(this.AddSearchTermBtn_Click);
            // 
            // SearchTermPanel
            // 
            this.SearchTermPanel.Controls.Add(this.searchGrid);
            this.SearchTermPanel.Location = new System.Drawing.Point(12, 12);
            this.SearchTermPanel.Name = "SearchTermPanel";
            this.SearchTermPanel.Size = new System.Drawing.Size(768, 446);
            this.SearchTermPanel.TabIndex = 4;
            // 
            // searchGrid
            // 
            this.searchGrid.BackColor = System.Drawing.SystemColors.Window;
            column1.Image = null;
            column1.Left = 0;
            column1.Text = "Field";
            column1.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            column1.Visible = true;
            column1.Width = 150;
            column2.Image = null;
            column2.Left = 150;
            column2.Text = "Type";
            column2.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            column2.Visible = true;
            column2.Width = 150;
            column3.Image = null;
            column3.Left = 300;
            column3.Text = "Value";
            column3.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            column3.Visible = true;
            column3.Width = 300;
            this.searchGrid.Columns.AddRange(new LJ.Controls.Column[] {
            column1,
            column2,
            column3});
            this.searchGrid.HasGridLine = true;
            this.searchGrid.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.searchGrid.Location = new System.Drawing.Point(17, 16);
            this.searchGrid.Name = "searchGrid";
            this.searchGrid.ReadOnly = true;
            this.searchGrid.Size = new System.Drawing.Size(734, 421);
            this.searchGrid.TabIndex = 3;
            this.searchGrid.Text = "grid1";
            this.searchGrid.Click += new System.EventHandler(this.searchGrid_Click);
            // 
            // LoadSearchFileDialog
            // 
            this.LoadSearchFileDialog.FileName = "openFileDialog1";
            // 
            // SearchForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(794, 568);
            this.Controls.Add(this.SearchTermPanel);
            this.Controls.Add(this.SearchControlPanel);
            this.Name = "SearchForm";
            this.Text = "Search";
            this.Deactivate += new System.EventHandler(this.SearchForm_Deactivate);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SearchForm_FormClosed);
            this.Load += new System.EventHandler(this.SearchForm_Load);
            this.Resize += new System.EventHandler(this.SearchForm_Resize);
            this.SearchControlPanel.ResumeLayout(false);
            this.SearchTermPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel SearchControlPanel;
        private System.Windows.Forms.Panel SearchTermPanel;
        private LJ.Controls.Grid searchGrid;
        private System.Windows.Forms.Button RemoveSearchTermBtn;
        private System.Windows.Forms.Button AddSearchTermBtn;
        private System.Windows.Forms.Button SearchBtn;
        private System.Windows.Forms.Button ClearSearchTermsBtn;
        private System.Windows.Forms.Button ClearSearchListBtn;
        private System.Windows.Forms.Button LoadSearchTermsbtn;
        private System.Windows.Forms.Button SaveSearchTermsBtn;
        private System.Windows.Forms.Button CloseBtn;
        private System.Windows.Forms.OpenFileDialog LoadSearchFileDialog;
        private System.Windows.Forms.SaveFileDialog SaveSearchFileDialog;
    }
}
