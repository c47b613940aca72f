namespace DB
{
    partial class DataListForm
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
            LJ.Controls.Column column1 = new LJ.Controls.Column();
            LJ.Controls.Column column2 = new LJ.Controls.Column();
            LJ.Controls.Column column3 = new LJ.Controls.Column();
            this.ControlPanel = new System.Windows.Forms.Panel();
            this.ButtonPanel = new System.Windows.Forms.Panel();
            this.CloseBtn = new System.Windows.Forms.Button();
            this.SortItemBtn = new System.Windows.Forms.Button();
            this.FindItemBtn = new System.Windows.Forms.Button();
            this.RemoveItemBtn = new System.Windows.Forms.Button();
            this.SaveItemBtn = new System.Windows.Forms.Button();
            this.AddItemBtn = new System.Windows.Forms.Button();
            this.Col6Label = new System.Windows.Forms.Label();
            this.field6 = new System.Windows.Forms.TextBox();
            this.field5 = new System.Windows.Forms.TextBox();
            this.field4 = new System.Windows.Forms.TextBox();
            this.field3 = new System.Windows.Forms.TextBox();
            this.field2 = new System.Windows.Forms.TextBox();
            this.field1 = new System.Windows.Forms.TextBox();
            this.Col5Label = new System.Windows.Forms.Label();
            this.Col4Label = new System.Windows.Forms.Label();
            this.Col3Label = new System.Windows.Forms.Label();
            this.Col2Label = new System.Windows.Forms.Label();
            this.Col1Label = new System.Windows.Forms.Label();
            this.DisplayPanel = new System.Windows.Forms.Panel();
            this.DataGrid = new LJ.Controls.Grid();
            this.DoubleClickLabel = new System.Windows.Forms.Label();
            this.CancelBtn = new System.Windows.Forms.Button();
            this.ScanBtn = new System.Windows.Forms.Button();
            this.ControlPanel.SuspendLayout();
            this.ButtonPanel.SuspendLayout();
            this.DisplayPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // ControlPanel
            // 
            this.ControlPanel.Controls.Add(this.ButtonPanel);
            this.ControlPanel.Location = new System.Drawing.Point(8, 508);
            this.ControlPanel.Name = "ControlPanel";
            this.ControlPanel.Size = new System.Drawing.Size(988, 209);
            this.ControlPanel.TabIndex = 0;
            // 
            // ButtonPanel
            // 
            this.ButtonPanel.Controls.Add(this.ScanBtn);
            this.ButtonPanel.Controls.Add(this.CancelBtn);
            this.ButtonPanel.Controls.Add(this.CloseBtn);
            this.ButtonPanel.Controls.Add(this.SortItemBtn);
            this.ButtonPanel.Controls.Add(this.FindItemBtn);
            this.ButtonPanel.Controls.Add(this.RemoveItemBtn);
            this.ButtonPanel.Controls.Add(this.SaveItemBtn);
            this.ButtonPanel.Controls.Add(this.AddItemBtn);
            this.ButtonPanel.Controls.Add(this.Col6Label);
            this.ButtonPanel.Controls.Add(this.field6);
            this.ButtonPanel.Controls.Add(this.field5);
            this.ButtonPanel.Controls.Add(this.field4);
            this.ButtonPanel.Controls.Add(this.field3);
            this.ButtonPanel.Controls.Add(this.field2);
            this.ButtonPanel.Controls.Add(this.field1);
            this.ButtonPanel.Controls.Add(this.Col5Label);
            this.ButtonPanel.Controls.Add(this.Col4Label);
            this.ButtonPanel.Controls.Add(this.Col3Label);
            this.ButtonPanel.Controls.Add(this.Col2Label);
            this.ButtonPanel.Controls.Add(this.Col1Label);
            this.ButtonPanel.Location = new System.Drawing.Point(91, 13);
            this.ButtonPanel.Name = "ButtonPanel";
            this.ButtonPanel.Size = new System.Drawing.Size(784, 181);
            this.ButtonPanel.TabIndex = 0;
            this.ButtonPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.panel2_Paint);
            // 
            // CloseBtn
            // 
            this.CloseBtn.Image = global::DB.Properties.Resources.check;
            this.CloseBtn.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.CloseBtn.Location = new System.Drawing.Point(601, 137);
            this.CloseBtn.Name = "CloseBtn";
            this.CloseBtn.Size = new System.Drawing.Size(142, 25);
            this.CloseBtn.TabIndex = 25;
            this.CloseBtn.Text = "Close";
            this.CloseBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.CloseBtn.UseVisualStyleBackColor = true;
            this.CloseBtn.Click += new System.EventHandler(this.OkBtn_Click);
            // 
            // SortItemBtn
            // 
            this.SortItemBtn.Image = global::DB.Properties.Resources.sort;
            this.SortItemBtn.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.SortItemBtn.Location = new System.Drawing.Point(601, 68);
            this.SortItemBtn.Name = "SortItemBtn";
            this.SortItemBtn.Size = new System.Drawing.Size(142, 25);
            this.SortItemBtn.TabIndex = 24;
            this.SortItemBtn.Text = "Sort";
            this.SortItemBtn.UseVisualStyleBackColor = true;
            this.SortItemBtn.Click += new System.EventHandler(this.SortItemBtn_Click);
            // 
            // FindItemBtn
            // 
            this.FindItemBtn.Image = global::DB.Properties.Resources.find;
            this.FindItemBtn.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.FindItemBtn.Location = new System.Drawing.Point(601, 33);
            this.FindItemBtn.Name = "FindItemBtn";
            this.FindItemBtn.Size = new System.Drawing.Size(142, 25);
            this.FindItemBtn.TabIndex = 23;
            this.FindItemBtn.Text = "Find";
            this.FindItemBtn.UseVisualStyleBackColor = true;
            this.FindItemBtn.Click += new System.EventHandler(this.FindItemBtn_Click);
            // 
            // RemoveItemBtn
            // 
            this.RemoveItemBtn.Enabled = false;
            this.RemoveItemBtn.Image = global::DB.Properties.Resources.@remove;
            this.RemoveItemBtn.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.RemoveItemBtn.Location = new System.Drawing.Point(445, 68);
            this.RemoveItemBtn.Name = "RemoveItemBtn";
            this.RemoveItemBtn.Size = new System.Drawing.Size(140, 25);
            this.RemoveItemBtn.TabIndex = 17;
            this.RemoveItemBtn.Text = "Remove Item";
            this.RemoveItemBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.RemoveItemBtn.UseVisualStyleBackColor = true;
            this.RemoveItemBtn.Click += new System.EventHandler(this.RemoveItemBtn_Click);
            // 
            // SaveItemBtn
            // 
            this.SaveItemBtn.Enabled = false;
            this.SaveItemBtn.Image = global::DB.Properties.Resources.filesave;
            this.SaveItemBtn.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.SaveItemBtn.Location = new System.Drawing.Point(445, 103);
            this.SaveItemBtn.Name = "SaveItemBtn";
            this.SaveItemBtn.Size = new System.Drawing.Size(142, 25);
            this.SaveItemBtn.TabIndex = 16;
            this.SaveItemBtn.Text = "Save";
            this.SaveItemBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.SaveItemBtn.UseVisualStyleBackColor = true;
            this.SaveItemBtn.Click += new System.EventHandler(this.SaveItemBtn_Click);
            // 
            // AddItemBtn
            // 
            this.AddItemBtn.Image = global::DB.Properties.Resources.insert;
            this.AddItemBtn.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.AddItemBtn.Location = new System.Drawing.Point(445, 33);
            this.AddItemBtn.Name = "AddItemBtn";
            this.AddItemBtn.Size = new System.Drawing.Size(140, 25);
            this.AddItemBtn.TabIndex = 12;
            this.AddItemBtn.Text = "Add Item";
            this.AddItemBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.AddItemBtn.UseVisualStyleBackColor = true;
            this.AddItemBtn.Click += new System.EventHandler(this.AddItemBtn_Click);
            // 
            // Col6Label
            // 
            this.Col6Label.AutoSize = true;
            this.Col6Label.Location = new System.Drawing.Point(15, 149);
            this.Col6Label.Name = "Col6Label";
            this.Col6Label.Size = new System.Drawing.Size(38, 13);
            this.Col6Label.TabIndex = 11;
            this.Col6Label.Text = "label 6";
            this.Col6Label.Visible = false;
            // 
            // field6
            // 
            this.field6.Enabled = false;
            this.field6.Location = new System.Drawing.Point(120, 146);
            this.field6.Name = "field6";
            this.field6.Size = new System.Drawing.Size(277, 20);
            this.field6.TabIndex = 10;
            this.field6.Visible = false;
            this.field6.TextChanged += new System.EventHandler(this.field1_TextChanged);
            // 
            // field5
            // 
            this.field5.Enabled = false;
            this.field5.Location = new System.Drawing.Point(120, 120);
            this.field5.Name = "field5";
            this.field5.Size = new System.Drawing.Size(277, 20);
            this.field5.TabIndex = 9;
            this.field5.Visible = false;
            this.field5.TextChanged += new System.EventHandler(this.field1_TextChanged);
            // 
            // field4
            // 
            this.field4.Enabled = false;
            this.field4.Location = new System.Drawing.Point(120, 94);
            this.field4.Name = "field4";
            this.field4.Size = new System.Drawing.Size(277, 20);
            this.field4.TabIndex = 8;
            this.field4.Visible = false;
            this.field4.TextChanged += new System.EventHandler(this.field1_TextChanged);
            // 
            // field3
            // 
            this.field3.Enabled = false;
            this.field3.Location = new System.Drawing.Point(120, 68);
            this.field3.Name = "field3";
            this.field3.Size = new System.Drawing.Size(277, 20);
            this.field3.TabIndex = 7;
            this.field3.Visible = false;
            this.field3.TextChanged += new System.EventHandler(this.field1_TextChanged);
            // 
            // field2
            // 
            this.field2.Enabled = false;
            this.field2.Location = new System.Drawing.Point(120, 42);
            this.field2.Name = "field2";
            this.field2.Size = new System.Drawing.Size(277, 20);
            this.field2.TabIndex = 6;
            this.field2.Visible = false;
            this.field2.TextChanged += new System.EventHandler(this.field1_TextChanged);
            // 
            // field1
            // 
            this.field1.Enabled = false;
            this.field1.Location = new System.Drawing.Point(120, 16);
            this.field1.Name = "field1";
            this.field1.Size = new System.Drawing.Size(277, 20);
            this.field1.TabIndex = 5;
            this.field1.Visible = false;
            this.field1.TextChanged += new System.EventHandler(this.field1_TextChanged);
            // 
            // Col5Label
            // 
            this.Col5Label.AutoSize = true;
            this.Col5Label.Location = new System.Drawing.Point(15, 123);
            this.Col5Label.Name = "Col5Label";
            this.Col5Label.Size = new System.Drawing.Size(38, 13);
            this.Col5Label.TabIndex = 4;
            this.Col5Label.Text = "label 5";
            this.Col5Label.Visible = false;
            this.Col5Label.Click += new System.EventHandler(this.label6_Click);
            // 
            // Col4Label
            // 
            this.Col4Label.AutoSize = true;
            this.Col4Label.Location = new System.Drawing.Point(15, 97);
            this.Col4Label.Name = "Col4Label";
            this.Col4Label.Size = new System.Drawing.Size(38, 13);
            this.Col4Label.TabIndex = 3;
            this.Col4Label.Text = "label 4";
            this.Col4Label.Visible = false;
            // 
            // Col3Label
            // 
            this.Col3Label.AutoSize = true;
            this.Col3Label.Location = new System.Drawing.Point(15, 71);
            this.Col3Label.Name = "Col3Label";
            this.Col3Label.Size = new System.Drawing.Size(38, 13);
            this.Col3Label.TabIndex = 2;
            this.Col3Label.Text = "label 3";
            this.Col3Label.Visible = false;
            // 
            // Col2Label
            // 
            this.Col2Label.AutoSize = true;
            this.Col2Label.Location = new System.Drawing.Point(15, 45);
            this.Col2Label.Name = "Col2Label";
            this.Col2Label.Size = new System.Drawing.Size(38, 13);
            this.Col2Label.TabIndex = 1;
            this.Col2Label.Text = "label 2";
            this.Col2Label.Visible = false;
            // 
            // Col1Label
            // 
            this.Col1Label.AutoSize = true;
            this.Col1Label.Location = new System.Drawing.Point(15, 19);
            this.Col1Label.Name = "Col1Label";
            this.Col1Label.Size = new System.Drawing.Size(38, 13);
            this.Col1Label.TabIndex = 0;
            this.Col1Label.Text = "label 1";
            this.Col1Label.Visible = false;
            // 
            // DisplayPanel
            // 
            this.DisplayPanel.Controls.Add(this.DataGrid);
            this.DisplayPanel.Controls.Add(this.DoubleClickLabel);
            this.DisplayPanel.Location = new System.Drawing.Point(12, 12);
            this.DisplayPanel.Name = "DisplayPanel";
            this.DisplayPanel.Size = new System.Drawing.Size(984, 490);
            this.DisplayPanel.TabIndex = 1;
            // 
            // DataGrid
            // 
            this.DataGrid.BackColor = System.Drawing.SystemColors.Window;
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
            this.DataGrid.Columns.AddRange(new LJ.Controls.Column[] {
            column1,
            column2,
            column3});
            this.DataGrid.HasGridLine = true;
            this.DataGrid.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.DataGrid.Location = new System.Drawing.Point(14, 13);
            this.DataGrid.Name = "DataGrid";
            this.DataGrid.ReadOnly = true;
            this.DataGrid.Size = new System.Drawing.Size(958, 449);
            this.DataGrid.TabIndex = 4;
            this.DataGrid.Text = "grid1";
            this.DataGrid.ActiveCellChanged += new System.EventHandler(this.DataGrid_ActiveCellChanged);
            this.DataGrid.Click += new System.EventHandler(this.DataGrid_Click);
            // 
            // DoubleClickLabel
            // 
            this.DoubleClickLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DoubleClickLabel.ForeColor = System.Drawing.Color.RoyalBlue;
            this.DoubleClickLabel.Location = new System.Drawing.Point(11, 465);
            this.DoubleClickLabel.Name = "DoubleClickLabel";
            this.DoubleClickLabel.Size = new System.Drawing.Size(961, 23);
            this.DoubleClickLabel.TabIndex = 1;
            this.DoubleClickLabel.Text = "Click row to view or edit.";
            this.DoubleClickLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // CancelBtn
            // 
            this.CancelBtn.Image = global::DB.Properties.Resources.cancel;
            this.CancelBtn.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.CancelBtn.Location = new System.Drawing.Point(445, 138);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new System.Drawing.Size(142, 25);
            this.CancelBtn.TabIndex = 26;
            this.CancelBtn.Text = "Cancel";
            this.CancelBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.CancelBtn.UseVisualStyleBackColor = true;
            this.CancelBtn.Click += new System.EventHandler(this.CancelBtn_Click);
            // 
            // ScanBtn
            // 
            this.ScanBtn.Image = global::DB.Properties.Resources.wand;
            this.ScanBtn.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ScanBtn.Location = new System.Drawing.Point(601, 103);
            this.ScanBtn.Name = "ScanBtn";
            this.ScanBtn.Size = new System.Drawing.Size(142, 25);
            this.ScanBtn.TabIndex = 27;
            this.ScanBtn.Text = "Scan";
            this.ScanBtn.UseVisualStyleBackColor = true;
            this.ScanBtn.Click += new System.EventHandler(this.ScanBtn_Click);
            // 
            // DataListForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1008, 729);
            this.Controls.Add(this.DisplayPanel);
            this.Controls.Add(this.ControlPanel);
            this.Name = "DataListForm";
            this.Text = "DataListForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DataListForm_FormClosing);
            this.Load += new System.EventHandler(this.DataListForm_Load);
            this.Resize += new System.EventHandler(this.DataListForm_Resize);
            this.ControlPanel.ResumeLayout(false);
            this.ButtonPanel.ResumeLayout(false);
            this.ButtonPanel.PerformLayout();
            this.DisplayPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel ControlPanel;
        private System.Windows.Forms.Panel ButtonPanel;
        private System.Windows.Forms.TextBox field6;
        private System.Windows.Forms.TextBox field5;
        private System.Windows.Forms.TextBox field4;
        private System.Windows.Forms.TextBox field3;
        private System.Windows.Forms.TextBox field2;
        private System.Windows.Forms.TextBox field1;
        private System.Windows.Forms.Label Col5Label;
        private System.Windows.Forms.Label Col4Label;
        private System.Windows.Forms.Label Col3Label;
        private System.Windows.Forms.Label Col2Label;
        private System.Windows.Forms.Label Col1Label;
        private System.Windows.Forms.Panel DisplayPanel;
        private System.Windows.Forms.Label DoubleClickLabel;
        private System.Windows.Forms.Label Col6Label;
        private System.Windows.Forms.Button SaveItemBtn;
        private System.Windows.Forms.Button AddItemBtn;
        private System.Windows.Forms.Button CloseBtn;
        private System.Windows.Forms.Button SortItemBtn;
        private System.Windows.Forms.Button FindItemBtn;
        private System.Windows.Forms.Button RemoveItemBtn;
        private LJ.Controls.Grid DataGrid;
        private System.Windows.Forms.Button CancelBtn;
        private System.Windows.Forms.Button ScanBtn;
    }
}
