namespace DB
{
  partial class EditTableForm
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
      this.DisplayPanel = new System.Windows.Forms.Panel();
      this.data = new LJ.Controls.Grid();
      this.ControlPanel = new System.Windows.Forms.Panel();
      this.label1 = new System.Windows.Forms.Label();
      this.MoveDownBtn = new System.Windows.Forms.Button();
      this.MoveUpBtn = new System.Windows.Forms.Button();
      this.removeFieldBtn = new System.Windows.Forms.Button();
      this.addFieldBtn = new System.Windows.Forms.Button();
      this.CloseBtn = new System.Windows.Forms.Button();
      this.DisplayPanel.SuspendLayout();
      this.ControlPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // DisplayPanel
      // 
      this.DisplayPanel.Controls.Add(this.data);
      this.DisplayPanel.Location = new System.Drawing.Point(12, 12);
      this.DisplayPanel.Name = "DisplayPanel";
      this.DisplayPanel.Size = new System.Drawing.Size(972, 638);
      this.DisplayPanel.TabIndex = 0;
      // 
      // data
      // 
      this.data.BackColor = System.Drawing.SystemColors.Window;
      column1.Image = null;
      column1.Left = 0;
      column1.Text = "C1";
      column1.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
      column1.Visible = true;
      column1.Width = 150;
      this.data.Columns.AddRange(new LJ.Controls.Column[] {
            column1});
      this.data.HasGridLine = true;
      this.data.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 10F);
      this.data.Location = new System.Drawing.Point(15, 13);
      this.data.Name = "data";
      this.data.ReadOnly = true;
      this.data.Size = new System.Drawing.Size(937, 609);
      this.data.TabIndex = 4;
      this.data.Text = "grid1";
      this.data.Click += new System.EventHandler(this.data_Click);
      // 
      // ControlPanel
      // 
      this.ControlPanel.Controls.Add(this.label1);
      this.ControlPanel.Controls.Add(this.MoveDownBtn);
      this.ControlPanel.Controls.Add(this.MoveUpBtn);
      this.ControlPanel.Controls.Add(this.removeFieldBtn);
      this.ControlPanel.Controls.Add(this.addFieldBtn);
      this.ControlPanel.Controls.Add(this.CloseBtn);
      this.ControlPanel.Location = new System.Drawing.Point(12, 666);
      this.ControlPanel.Name = "ControlPanel";
      this.ControlPanel.Size = new System.Drawing.Size(972, 52);
      this.ControlPanel.TabIndex = 1;
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label1.Location = new System.Drawing.Point(12, 20);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(180, 16);
      this.label1.TabIndex = 14;
      this.label1.Text = "Double click row to edit entry.";
      // 
      // MoveDownBtn
      // 
      this.MoveDownBtn.Image = global::DB.Properties.Resources.downarrow;
      this.MoveDownBtn.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.MoveDownBtn.Location = new System.Drawing.Point(228, 14);
      this.MoveDownBtn.Name = "MoveDownBtn";
      this.MoveDownBtn.Size = new System.Drawing.Size(140, 25);
      this.MoveDownBtn.TabIndex = 13;
      this.MoveDownBtn.Text = "Move Down";
      this.MoveDownBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
      this.MoveDownBtn.UseVisualStyleBackColor = true;
      this.MoveDownBtn.Click += new System.EventHandler(this.MoveRowBtn_Click);
      // 
      // MoveUpBtn
      // 
      this.MoveUpBtn.Image = global::DB.Properties.Resources.uparrow;
      this.MoveUpBtn.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.MoveUpBtn.Location = new System.Drawing.Point(374, 14);
      this.MoveUpBtn.Name = "MoveUpBtn";
      this.MoveUpBtn.Size = new System.Drawing.Size(140, 25);
      this.MoveUpBtn.TabIndex = 12;
      this.MoveUpBtn.Text = "Move Up";
      this.MoveUpBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
      this.MoveUpBtn.UseVisualStyleBackColor = true;
      this.MoveUpBtn.Click += new System.EventHandler(this.MoveRowBtn_Click);
      // 
      // removeFieldBtn
      // 
      this.removeFieldBtn.Image = global::DB.Properties.Resources.remove;
      this.removeFieldBtn.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.removeFieldBtn.Location = new System.Drawing.Point(520, 14);
      this.removeFieldBtn.Name = "removeFieldBtn";
      this.removeFieldBtn.Size = new System.Drawing.Size(140, 25);
      this.removeFieldBtn.TabIndex = 11;
      this.removeFieldBtn.Text = "Remove";
      this.removeFieldBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
      this.removeFieldBtn.UseVisualStyleBackColor = true;
      this.removeFieldBtn.Click += new System.EventHandler(this.removeFieldBtn_Click);
      // 
      // addFieldBtn
      // 
      this.addFieldBtn.Image = global::DB.Properties.Resources.insert;
      this.addFieldBtn.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.addFieldBtn.Location = new System.Drawing.Point(666, 14);
      this.addFieldBtn.Name = "addFieldBtn";
      this.addFieldBtn.Size = new System.Drawing.Size(140, 25);
      this.addFieldBtn.TabIndex = 10;
      this.addFieldBtn.Text = "Insert";
      this.addFieldBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
      this.addFieldBtn.UseVisualStyleBackColor = true;
      this.addFieldBtn.Click += new System.EventHandler(this.addFieldBtn_Click);
      // 
      // CloseBtn
      // 
      this.CloseBtn.Image = global::DB.Properties.Resources.check;
      this.CloseBtn.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.CloseBtn.Location = new System.Drawing.Point(812, 14);
      this.CloseBtn.Name = "CloseBtn";
      this.CloseBtn.Size = new System.Drawing.Size(140, 25);
      this.CloseBtn.TabIndex = 9;
      this.CloseBtn.Text = "Close";
      this.CloseBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
      this.CloseBtn.UseVisualStyleBackColor = true;
      this.CloseBtn.Click += new System.EventHandler(this.CloseBtn_Click);
      // 
      // EditTableForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(1008, 730);
      this.Controls.Add(this.ControlPanel);
      this.Controls.Add(this.DisplayPanel);
      this.Name = "EditTableForm";
      this.Text = "EditTable";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EditTableForm_FormClosing);
      this.Load += new System.EventHandler(this.EditTable_Load);
      this.DisplayPanel.ResumeLayout(false);
      this.ControlPanel.ResumeLayout(false);
      this.ControlPanel.PerformLayout();
      this.ResumeLayout(false);

    }

    #endregion
  }
}
