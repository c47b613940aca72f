namespace DB
{
    partial class GraphForm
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
			DevExpress.XtraCharts.XYDiagram xyDiagram1 = new DevExpress.XtraCharts.XYDiagram();
			DevExpress.XtraCharts.Series series1 = new DevExpress.XtraCharts.Series();
			DevExpress.XtraCharts.Series series2 = new DevExpress.XtraCharts.Series();
			this.chart = new DevExpress.XtraCharts.ChartControl();
			this.controlPanel = new System.Windows.Forms.Panel();
			this.buttonPanel = new System.Windows.Forms.Panel();
			this.button1 = new System.Windows.Forms.Button();
			this.Points = new DevExpress.XtraEditors.SpinEdit();
			this.label3 = new System.Windows.Forms.Label();
			this.TypeBox = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.Categories = new DevExpress.XtraTreeList.TreeList();
			this.label1 = new System.Windows.Forms.Label();
			this.navBarGroup1 = new DevExpress.XtraNavBar.NavBarGroup();
			((System.ComponentModel.ISupportInitialize)(this.chart)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(xyDiagram1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(series1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(series2)).BeginInit();
			this.controlPanel.SuspendLayout();
			this.buttonPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.Points.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Categories)).BeginInit();
			this.SuspendLayout();
			// 
			// chart
			// 
			this.chart.Cursor = System.Windows.Forms.Cursors.Default;
			xyDiagram1.AxisX.VisibleInPanesSerializable = "-1";
			xyDiagram1.AxisX.WholeRange.AutoSideMargins = true;
			xyDiagram1.AxisY.VisibleInPanesSerializable = "-1";
			xyDiagram1.AxisY.WholeRange.AutoSideMargins = true;
			this.chart.Diagram = xyDiagram1;
			this.chart.Location = new System.Drawing.Point(224, 12);
			this.chart.Name = "chart";
			series1.Name = "Series 1";
			series2.Name = "Series 2";
			this.chart.SeriesSerializable = new DevExpress.XtraCharts.Series[] {
        series1,
        series2};
			this.chart.Size = new System.Drawing.Size(548, 542);
			this.chart.TabIndex = 5;
			// 
			// controlPanel
			// 
			this.controlPanel.Controls.Add(this.buttonPanel);
			this.controlPanel.Controls.Add(this.Points);
			this.controlPanel.Controls.Add(this.label3);
			this.controlPanel.Controls.Add(this.TypeBox);
			this.controlPanel.Controls.Add(this.label2);
			this.controlPanel.Controls.Add(this.Categories);
			this.controlPanel.Controls.Add(this.label1);
			this.controlPanel.Location = new System.Drawing.Point(12, 12);
			this.controlPanel.Name = "controlPanel";
			this.controlPanel.Size = new System.Drawing.Size(206, 542);
			this.controlPanel.TabIndex = 4;
			// 
			// buttonPanel
			// 
			this.buttonPanel.Controls.Add(this.button1);
			this.buttonPanel.Location = new System.Drawing.Point(8, 502);
			this.buttonPanel.Name = "buttonPanel";
			this.buttonPanel.Size = new System.Drawing.Size(184, 36);
			this.buttonPanel.TabIndex = 21;
			// 
			// button1
			// 
			this.button1.Image = global::DB.Properties.Resources.print;
			this.button1.Location = new System.Drawing.Point(43, 3);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(101, 30);
			this.button1.TabIndex = 0;
			this.button1.Text = "Print Graph";
			this.button1.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.PrintGraphBtn_Click);
			// 
			// Points
			// 
			this.Points.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.Points.Enabled = false;
			this.Points.Location = new System.Drawing.Point(8, 80);
			this.Points.Name = "Points";
			this.Points.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.Points.Size = new System.Drawing.Size(184, 20);
			this.Points.TabIndex = 20;
			this.Points.EditValueChanged += new System.EventHandler(this.Points_EditValueChanged);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(3, 63);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(36, 13);
			this.label3.TabIndex = 19;
			this.label3.Text = "Points";
			// 
			// TypeBox
			// 
			this.TypeBox.FormattingEnabled = true;
			this.TypeBox.Items.AddRange(new object[] {
            "Category",
            "Numeric",
            "Year",
            "Month",
            "Day"});
			this.TypeBox.Location = new System.Drawing.Point(6, 28);
			this.TypeBox.Name = "TypeBox";
			this.TypeBox.Size = new System.Drawing.Size(186, 21);
			this.TypeBox.TabIndex = 18;
			this.TypeBox.Text = "Category";
			this.TypeBox.SelectedIndexChanged += new System.EventHandler(this.TypeBox_SelectedIndexChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(3, 11);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(31, 13);
			this.label2.TabIndex = 17;
			this.label2.Text = "Type";
			// 
			// Categories
			// 
			this.Categories.Location = new System.Drawing.Point(6, 131);
			this.Categories.Name = "Categories";
			this.Categories.Size = new System.Drawing.Size(186, 365);
			this.Categories.TabIndex = 16;
			this.Categories.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.Categories_FocusedNodeChanged);
			this.Categories.Click += new System.EventHandler(this.Categories_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(5, 115);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(29, 13);
			this.label1.TabIndex = 14;
			this.label1.Text = "Field";
			// 
			// navBarGroup1
			// 
			this.navBarGroup1.Caption = "navBarGroup1";
			this.navBarGroup1.Expanded = true;
			this.navBarGroup1.Name = "navBarGroup1";
			// 
			// GraphForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(784, 562);
			this.Controls.Add(this.chart);
			this.Controls.Add(this.controlPanel);
			this.Name = "GraphForm";
			this.Text = "Graph";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.GraphForm_FormClosed);
			this.Load += new System.EventHandler(this.GraphForm_Load);
			this.Resize += new System.EventHandler(this.GraphForm_Resize);
			this.controlPanel.ResumeLayout(false);
			this.controlPanel.PerformLayout();
			this.buttonPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.Points.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Categories)).EndInit();
			((System.ComponentModel.ISupportInitialize)(xyDiagram1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(series1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(series2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chart)).EndInit();
			this.ResumeLayout(false);

		}

        #endregion
        private System.Windows.Forms.Panel controlPanel;
        private DevExpress.XtraCharts.ChartControl chart;
        private DevExpress.XtraNavBar.NavBarGroup navBarGroup1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private DevExpress.XtraEditors.SpinEdit Points;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox TypeBox;
        private System.Windows.Forms.Panel buttonPanel;
        private System.Windows.Forms.Button button1;
		public DevExpress.XtraTreeList.TreeList Categories;
	}
}
