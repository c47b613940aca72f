namespace DB
{
    partial class ImportCSVForm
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
            this.DisplayPanel = new System.Windows.Forms.Panel();
            this.ImportGrid = new DevExpress.XtraSpreadsheet.SpreadsheetControl();
            this.ControlPanel = new System.Windows.Forms.Panel();
            this.ClearImportBtn = new System.Windows.Forms.Button();
            this.choosepanel = new System.Windows.Forms.Panel();
            this.ChooseFieldBtn = new System.Windows.Forms.Button();
            this.selectedColumn = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.PerformImportBtn = new System.Windows.Forms.Button();
            this.SelectImportFileBtn = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.LoadCSVFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.DisplayPanel.SuspendLayout();
            this.ControlPanel.SuspendLayout();
            this.choosepanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // DisplayPanel
            // 
            this.DisplayPanel.Controls.Add(this.ImportGrid);
            this.DisplayPanel.Location = new System.Drawing.Point(12, 12);
            this.DisplayPanel.Name = "DisplayPanel";
            this.DisplayPanel.Size = new System.Drawing.Size(760, 427);
            this.DisplayPanel.TabIndex = 0;
            // 
            // ImportGrid
            // 
            this.ImportGrid.Location = new System.Drawing.Point(17, 7);
            this.ImportGrid.Name = "ImportGrid";
            this.ImportGrid.Size = new System.Drawing.Size(727, 412);
            this.ImportGrid.TabIndex = 1;
            this.ImportGrid.Text = "ImportGrid";
            this.ImportGrid.CustomDrawColumnHeader += new DevExpress.XtraSpreadsheet.CustomDrawColumnHeaderEventHandler(this.ImportGrid_CustomDrawColumnHeader);
            this.ImportGrid.Click += new System.EventHandler(this.ImportGrid_Click);
            // 
            // ControlPanel
            // 
            this.ControlPanel.Controls.Add(this.ClearImportBtn);
            this.ControlPanel.Controls.Add(this.choosepanel);
            this.ControlPanel.Controls.Add(this.PerformImportBtn);
            this.ControlPanel.Controls.Add(this.SelectImportFileBtn);
            this.ControlPanel.Controls.Add(this.button1);
            this.ControlPanel.Location = new System.Drawing.Point(12, 445);
            this.ControlPanel.Name = "ControlPanel";
            this.ControlPanel.Size = new System.Drawing.Size(760, 105);
            this.ControlPanel.TabIndex = 1;
            // 
            // ClearImportBtn
            // 
            this.ClearImportBtn.Image = global::DB.Properties.Resources.erase;
            this.ClearImportBtn.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ClearImportBtn.Location = new System.Drawing.Point(604, 68);
            this.ClearImportBtn.Name = "ClearImportBtn";
            this.ClearImportBtn.Size = new System.Drawing.Size(140, 25);
            this.ClearImportBtn.TabIndex = 15;
            this.ClearImportBtn.Text = "Clear Import";
            this.ClearImportBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.ClearImportBtn.UseVisualStyleBackColor = true;
            this.ClearImportBtn.Click += new System.EventHandler(this.ClearImportBtn_Click);
            // 
            // choosepanel
            // 
            this.choosepanel.Controls.Add(this.ChooseFieldBtn);
            this.choosepanel.Controls.Add(this.selectedColumn);
            this.choosepanel.Controls.Add(this.label1);
            this.choosepanel.Location = new System.Drawing.Point(17, 18);
            this.choosepanel.Name = "choosepanel";
            this.choosepanel.Size = new System.Drawing.Size(352, 75);
            this.choosepanel.TabIndex = 14;
            // 
            // ChooseFieldBtn
            // 
            this.ChooseFieldBtn.Enabled = false;
            this.ChooseFieldBtn.Image = global::DB.Properties.Resources.edit;
            this.ChooseFieldBtn.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ChooseFieldBtn.Location = new System.Drawing.Point(182, 30);
            this.ChooseFieldBtn.Name = "ChooseFieldBtn";
            this.ChooseFieldBtn.Size = new System.Drawing.Size(159, 25);
            this.ChooseFieldBtn.TabIndex = 14;
            this.ChooseFieldBtn.Text = "Choose Import Field";
            this.ChooseFieldBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.ChooseFieldBtn.UseVisualStyleBackColor = true;
            this.ChooseFieldBtn.Click += new System.EventHandler(this.ChooseFieldBtn_Click);
            // 
            // selectedColumn
            // 
            this.selectedColumn.Location = new System.Drawing.Point(17, 35);
            this.selectedColumn.Name = "selectedColumn";
            this.selectedColumn.Size = new System.Drawing.Size(159, 20);
            this.selectedColumn.TabIndex = 13;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(124, 13);
            this.label1.TabIndex = 12;
            this.label1.Text = "Assign Selected Column:";
            // 
            // PerformImportBtn
            // 
            this.PerformImportBtn.Enabled = false;
            this.PerformImportBtn.Image = global::DB.Properties.Resources.insert;
            this.PerformImportBtn.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.PerformImportBtn.Location = new System.Drawing.Point(604, 37);
            this.PerformImportBtn.Name = "PerformImportBtn";
            this.PerformImportBtn.Size = new System.Drawing.Size(140, 25);
            this.PerformImportBtn.TabIndex = 10;
            this.PerformImportBtn.Text = "Perform Import";
            this.PerformImportBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.PerformImportBtn.UseVisualStyleBackColor = true;
            this.PerformImportBtn.Click += new System.EventHandler(this.PerformImportBtn_Click);
            // 
            // SelectImportFileBtn
            // 
            this.SelectImportFileBtn.Image = global::DB.Properties.Resources.fileopen1;
            this.SelectImportFileBtn.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.SelectImportFileBtn.Location = new System.Drawing.Point(604, 6);
            this.SelectImportFileBtn.Name = "SelectImportFileBtn";
            this.SelectImportFileBtn.Size = new System.Drawing.Size(140, 25);
            this.SelectImportFileBtn.TabIndex = 9;
            this.SelectImportFileBtn.Text = "Select Import File";
            this.SelectImportFileBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.SelectImportFileBtn.UseVisualStyleBackColor = true;
            this.SelectImportFileBtn.Click += new System.EventHandler(this.SelectImportFileBtn_Click);
            // 
            // button1
            // 
            this.button1.Image = global::DB.Properties.Resources.fileopen1;
            this.button1.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button1.Location = new System.Drawing.Point(188, 396);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(140, 25);
            this.button1.TabIndex = 8;
            this.button1.Text = "Load SearchTerms";
            this.button1.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.button1.UseVisualStyleBackColor = true;
            // 
            // ImportCSVForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(784, 562);
            this.Controls.Add(this.ControlPanel);
            this.Controls.Add(this.DisplayPanel);
            this.Name = "ImportCSVForm";
            this.Text = "ImportCSVForm";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ImportCSVForm_FormClosed);
            this.Load += new System.EventHandler(this.ImportCSVForm_Load);
            this.Resize += new System.EventHandler(this.ImportCSVForm_Resize);
            this.DisplayPanel.ResumeLayout(false);
            this.ControlPanel.ResumeLayout(false);
            this.choosepanel.ResumeLayout(false);
            this.choosepanel.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel DisplayPanel;
        private System.Windows.Forms.Panel ControlPanel;
        private System.Windows.Forms.Button SelectImportFileBtn;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.OpenFileDialog LoadCSVFileDialog;
        private DevExpress.XtraSpreadsheet.SpreadsheetControl ImportGrid;
        private System.Windows.Forms.Button PerformImportBtn;
        private System.Windows.Forms.Panel choosepanel;
        private System.Windows.Forms.Button ChooseFieldBtn;
        private System.Windows.Forms.TextBox selectedColumn;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button ClearImportBtn;
    }
}
