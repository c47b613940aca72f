namespace DB
{
    partial class ScanBarcodeForm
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
            this.StatusLabel = new System.Windows.Forms.Label();
            this.GoBtn = new System.Windows.Forms.Button();
            this.QuantityBox = new System.Windows.Forms.TextBox();
            this.QuantityLabel = new System.Windows.Forms.Label();
            this.ActionPanel = new System.Windows.Forms.Panel();
            this.modeBox = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.DisplayBtn = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.RemoveBtn = new System.Windows.Forms.RadioButton();
            this.AddBtn = new System.Windows.Forms.RadioButton();
            this.JumpBtn = new System.Windows.Forms.RadioButton();
            this.BarcodeBox = new System.Windows.Forms.TextBox();
            this.BarcodeLabel = new System.Windows.Forms.Label();
            this.OkBtn = new System.Windows.Forms.Button();
            this.InstructionsLabel = new RichTextLabelDemoCS.RichTextLabel();
            this.panel1.SuspendLayout();
            this.ActionPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.InstructionsLabel);
            this.panel1.Controls.Add(this.StatusLabel);
            this.panel1.Controls.Add(this.GoBtn);
            this.panel1.Controls.Add(this.QuantityBox);
            this.panel1.Controls.Add(this.QuantityLabel);
            this.panel1.Controls.Add(this.ActionPanel);
            this.panel1.Controls.Add(this.BarcodeBox);
            this.panel1.Controls.Add(this.BarcodeLabel);
            this.panel1.Location = new System.Drawing.Point(12, 12);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(386, 407);
            this.panel1.TabIndex = 0;
            // 
            // StatusLabel
            // 
            this.StatusLabel.AutoSize = true;
            this.StatusLabel.Location = new System.Drawing.Point(13, 95);
            this.StatusLabel.Name = "StatusLabel";
            this.StatusLabel.Size = new System.Drawing.Size(75, 13);
            this.StatusLabel.TabIndex = 24;
            this.StatusLabel.Text = "Scan Barcode";
            // 
            // GoBtn
            // 
            this.GoBtn.Image = global::DB.Properties.Resources.find2;
            this.GoBtn.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.GoBtn.Location = new System.Drawing.Point(287, 89);
            this.GoBtn.Name = "GoBtn";
            this.GoBtn.Size = new System.Drawing.Size(87, 25);
            this.GoBtn.TabIndex = 23;
            this.GoBtn.Text = "Go";
            this.GoBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.GoBtn.UseVisualStyleBackColor = true;
            this.GoBtn.Click += new System.EventHandler(this.GoBtn_Click);
            // 
            // QuantityBox
            // 
            this.QuantityBox.Location = new System.Drawing.Point(115, 53);
            this.QuantityBox.Name = "QuantityBox";
            this.QuantityBox.Size = new System.Drawing.Size(259, 20);
            this.QuantityBox.TabIndex = 21;
            // 
            // QuantityLabel
            // 
            this.QuantityLabel.AutoSize = true;
            this.QuantityLabel.Location = new System.Drawing.Point(13, 60);
            this.QuantityLabel.Name = "QuantityLabel";
            this.QuantityLabel.Size = new System.Drawing.Size(46, 13);
            this.QuantityLabel.TabIndex = 20;
            this.QuantityLabel.Text = "Quantity";
            // 
            // ActionPanel
            // 
            this.ActionPanel.Controls.Add(this.modeBox);
            this.ActionPanel.Controls.Add(this.label3);
            this.ActionPanel.Controls.Add(this.DisplayBtn);
            this.ActionPanel.Controls.Add(this.label2);
            this.ActionPanel.Controls.Add(this.RemoveBtn);
            this.ActionPanel.Controls.Add(this.AddBtn);
            this.ActionPanel.Controls.Add(this.JumpBtn);
            this.ActionPanel.Location = new System.Drawing.Point(16, 120);
            this.ActionPanel.Name = "ActionPanel";
            this.ActionPanel.Size = new System.Drawing.Size(358, 142);
            this.ActionPanel.TabIndex = 19;
            // 
            // modeBox
            // 
            this.modeBox.FormattingEnabled = true;
            this.modeBox.Items.AddRange(new object[] {
            "Single Item",
            "Multiple Items",
            "Items with Detail"});
            this.modeBox.Location = new System.Drawing.Point(203, 39);
            this.modeBox.Name = "modeBox";
            this.modeBox.Size = new System.Drawing.Size(141, 21);
            this.modeBox.TabIndex = 19;
            this.modeBox.Text = "Single Item";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(200, 16);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(38, 13);
            this.label3.TabIndex = 18;
            this.label3.Text = "Mode";
            // 
            // DisplayBtn
            // 
            this.DisplayBtn.AutoSize = true;
            this.DisplayBtn.Location = new System.Drawing.Point(26, 62);
            this.DisplayBtn.Name = "DisplayBtn";
            this.DisplayBtn.Size = new System.Drawing.Size(101, 17);
            this.DisplayBtn.TabIndex = 17;
            this.DisplayBtn.Text = "Display Quantity";
            this.DisplayBtn.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(3, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(56, 13);
            this.label2.TabIndex = 15;
            this.label2.Text = "Function";
            // 
            // RemoveBtn
            // 
            this.RemoveBtn.AutoSize = true;
            this.RemoveBtn.Location = new System.Drawing.Point(26, 108);
            this.RemoveBtn.Name = "RemoveBtn";
            this.RemoveBtn.Size = new System.Drawing.Size(107, 17);
            this.RemoveBtn.TabIndex = 2;
            this.RemoveBtn.Text = "Remove Quantity";
            this.RemoveBtn.UseVisualStyleBackColor = true;
            // 
            // AddBtn
            // 
            this.AddBtn.AutoSize = true;
            this.AddBtn.Location = new System.Drawing.Point(26, 85);
            this.AddBtn.Name = "AddBtn";
            this.AddBtn.Size = new System.Drawing.Size(98, 17);
            this.AddBtn.TabIndex = 1;
            this.AddBtn.Text = "Add to Quantity";
            this.AddBtn.UseVisualStyleBackColor = true;
            // 
            // JumpBtn
            // 
            this.JumpBtn.AutoSize = true;
            this.JumpBtn.Checked = true;
            this.JumpBtn.Location = new System.Drawing.Point(26, 39);
            this.JumpBtn.Name = "JumpBtn";
            this.JumpBtn.Size = new System.Drawing.Size(135, 17);
            this.JumpBtn.TabIndex = 0;
            this.JumpBtn.TabStop = true;
            this.JumpBtn.Text = "Jump to Item and Close";
            this.JumpBtn.UseVisualStyleBackColor = true;
            // 
            // BarcodeBox
            // 
            this.BarcodeBox.Location = new System.Drawing.Point(115, 19);
            this.BarcodeBox.Name = "BarcodeBox";
            this.BarcodeBox.Size = new System.Drawing.Size(259, 20);
            this.BarcodeBox.TabIndex = 15;
            this.BarcodeBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.BarcodeBox_KeyPress);
            // 
            // BarcodeLabel
            // 
            this.BarcodeLabel.AutoSize = true;
            this.BarcodeLabel.Location = new System.Drawing.Point(13, 22);
            this.BarcodeLabel.Name = "BarcodeLabel";
            this.BarcodeLabel.Size = new System.Drawing.Size(47, 13);
            this.BarcodeLabel.TabIndex = 14;
            this.BarcodeLabel.Text = "Barcode";
            // 
            // OkBtn
            // 
            this.OkBtn.Image = global::DB.Properties.Resources.check;
            this.OkBtn.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.OkBtn.Location = new System.Drawing.Point(311, 425);
            this.OkBtn.Name = "OkBtn";
            this.OkBtn.Size = new System.Drawing.Size(87, 25);
            this.OkBtn.TabIndex = 13;
            this.OkBtn.Text = "Ok";
            this.OkBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.OkBtn.UseVisualStyleBackColor = true;
            this.OkBtn.Click += new System.EventHandler(this.OkBtn_Click);
            // 
            // InstructionsLabel
            // 
            this.InstructionsLabel.Location = new System.Drawing.Point(16, 268);
            this.InstructionsLabel.Name = "InstructionsLabel";
            this.InstructionsLabel.RtfResourceName = "DB.scanbarcodeinstructions.rtf";
            this.InstructionsLabel.Size = new System.Drawing.Size(358, 124);
            this.InstructionsLabel.TabIndex = 25;
            // 
            // ScanBarcodeForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(407, 462);
            this.Controls.Add(this.OkBtn);
            this.Controls.Add(this.panel1);
            this.Name = "ScanBarcodeForm";
            this.Text = "Scan Barcode";
            this.Load += new System.EventHandler(this.ScanBarcodeForm_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ActionPanel.ResumeLayout(false);
            this.ActionPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button OkBtn;
        private System.Windows.Forms.TextBox BarcodeBox;
        private System.Windows.Forms.Label BarcodeLabel;
        private System.Windows.Forms.Panel ActionPanel;
        private System.Windows.Forms.TextBox QuantityBox;
        private System.Windows.Forms.Label QuantityLabel;
        private System.Windows.Forms.RadioButton JumpBtn;
        private System.Windows.Forms.RadioButton RemoveBtn;
        private System.Windows.Forms.RadioButton AddBtn;
        private System.Windows.Forms.Button GoBtn;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label StatusLabel;
        private System.Windows.Forms.RadioButton DisplayBtn;
        private System.Windows.Forms.ComboBox modeBox;
        private System.Windows.Forms.Label label3;
        private RichTextLabelDemoCS.RichTextLabel InstructionsLabel;
    }
}
