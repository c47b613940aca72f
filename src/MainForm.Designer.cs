using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.IO.IsolatedStorage;
using System.Security.Cryptography;
using System.Windows.Forms;
using DevExpress.Spreadsheet;
using DevExpress.XtraCharts;
using DevExpress.XtraReports.UI;
using SourceGrid;
using GenericParsing;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;

namespace DB
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Designer-generated layout; several toolbar buttons and menu items share one Click
        /// handler (e.g. Set Password, Open, Photo Album), so renaming a handler rewires both entry
        /// points.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            this.RecordBook = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.button1 = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.tempgrid = new DevExpress.XtraSpreadsheet.SpreadsheetControl();
            this.checkedListBox1 = new System.Windows.Forms.CheckedListBox();
            this.GridAddRowBtn = new System.Windows.Forms.Button();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.FileMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importCommaDelimitedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setPasswordToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newDatabaseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resetApplicationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.EditMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.newRecordToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteRecordToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyRecordToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteRecordToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.searchToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.graphToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.spreadsheetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.photoAlbumToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.InvoiceOption = new System.Windows.Forms.ToolStripMenuItem();
            this.ReportMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.quickReportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ImageReportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.numbersReportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.datesReportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.UtilitiesMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.scanBarcodeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ShortDescription = new System.Windows.Forms.ToolStripMenuItem();
            this.selectDateFormatToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ShowRecordIDHint = new System.Windows.Forms.ToolStripMenuItem();
            this.exportImagesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportItemDescriptionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DataListMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.calculatorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PublishMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.HelpMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.indexToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gettingStartedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contactSolvaRoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.RegisterMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.enterRegistrationCodeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.purchaseSoftwareToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.AboutMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.AboutApplication = new System.Windows.Forms.ToolStripMenuItem();
            this.debugToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.takeScreenshotsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolBar = new System.Windows.Forms.ToolStrip();
            this.tbPreviousRecord = new System.Windows.Forms.ToolStripButton();
            this.tbNextRecord = new System.Windows.Forms.ToolStripButton();
            this.PreviousSearchBtn = new System.Windows.Forms.ToolStripButton();
            this.NextSearchBtn = new System.Windows.Forms.ToolStripButton();
            this.ScanbarcodeButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tbCreateRecord = new System.Windows.Forms.ToolStripButton();
            this.DeleteButton = new System.Windows.Forms.ToolStripButton();
            this.CopyRecordButton = new System.Windows.Forms.ToolStripButton();
            this.PasteButton = new System.Windows.Forms.ToolStripButton();
            this.SortBtn = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.SearchButton = new System.Windows.Forms.ToolStripButton();
            this.GraphButton = new System.Windows.Forms.ToolStripButton();
            this.ListViewBtn = new System.Windows.Forms.ToolStripButton();
            this.GenerateReportButton = new System.Windows.Forms.ToolStripButton();
            this.ViewAlbumBtn = new System.Windows.Forms.ToolStripButton();
            this.PrintRecordBtn = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.SetPasswordBtn = new System.Windows.Forms.ToolStripButton();
            this.OpenDatabaseBtn = new System.Windows.Forms.ToolStripButton();
            this.SaveDatabaseBtn = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.calculatorStripButton = new System.Windows.Forms.ToolStripButton();
            this.HelpButton = new System.Windows.Forms.ToolStripButton();
            this.ExitButton = new System.Windows.Forms.ToolStripButton();
            this.SpecialFunctionBtn = new System.Windows.Forms.ToolStripLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.LinkedBtn = new System.Windows.Forms.Button();
            this.nameBox = new DevExpress.XtraEditors.TextEdit();
            this.QuickSearch = new System.Windows.Forms.TextBox();
            this.QuickSearchGoBtn = new System.Windows.Forms.Button();
            this.recounter = new System.Windows.Forms.Label();
            this.simpleLine3 = new simpleline.assemblies.simpleLine();
            this.readonlyBox = new System.Windows.Forms.CheckBox();
            this.simpleLine1 = new simpleline.assemblies.simpleLine();
            this.simpleLine2 = new simpleline.assemblies.simpleLine();
            this.label1 = new System.Windows.Forms.Label();
            this.onSearchListBtn = new System.Windows.Forms.CheckBox();
            this.RecordTitle = new System.Windows.Forms.Label();
            this.OpenFieldFile = new System.Windows.Forms.OpenFileDialog();
            this.simpleLine4 = new simpleline.assemblies.simpleLine();
            this.openDatabaseDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveDatabaseDialog = new System.Windows.Forms.SaveFileDialog();
            this.exportFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.RecordBook.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.toolBar.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nameBox.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // RecordBook
            // 
            this.RecordBook.Controls.Add(this.tabPage1);
            this.RecordBook.Controls.Add(this.tabPage2);
            this.RecordBook.Location = new System.Drawing.Point(12, 84);
            this.RecordBook.Name = "RecordBook";
            this.RecordBook.SelectedIndex = 0;
            this.RecordBook.Size = new System.Drawing.Size(768, 470);
            this.RecordBook.TabIndex = 0;
            this.RecordBook.SelectedIndexChanged += new System.EventHandler(this.RecordBook_SelectedIndexChanged);
            this.RecordBook.SelectedIndexChanged += new System.EventHandler(this.RecordBook_TabIndexChanged);
            this.RecordBook.Layout += new System.Windows.Forms.LayoutEventHandler(this.RecordBook_Layout);
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.Color.Transparent;
            this.tabPage1.Controls.Add(this.button1);
            this.tabPage1.Controls.Add(this.textBox1);
            this.tabPage1.Controls.Add(this.checkBox1);
            this.tabPage1.Controls.Add(this.tempgrid);
            this.tabPage1.Controls.Add(this.checkedListBox1);
            this.tabPage1.Controls.Add(this.GridAddRowBtn);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(760, 444);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Description";
            this.tabPage1.Click += new System.EventHandler(this.tabPage1_Click);
            // 
            // button1
            // 
            this.button1.Image = global::DB.Properties.Resources.icon_attachment;
            this.button1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button1.Location = new System.Drawing.Point(507, 119);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 8;
            this.button1.Text = "button1";
            this.button1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            this.button1.Click += new System.EventHandler(this.RecordLink_Click);
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(469, 159);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(100, 20);
            this.textBox1.TabIndex = 7;
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(399, 149);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(80, 17);
            this.checkBox1.TabIndex = 6;
            this.checkBox1.Text = "checkBox1";
            this.checkBox1.TextImageRelation = System.Windows.Forms.TextImageRelation.TextAboveImage;
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // tempgrid
            // 
            this.tempgrid.Location = new System.Drawing.Point(65, 203);
            this.tempgrid.Name = "tempgrid";
            this.tempgrid.Options.Behavior.Column.Resize = DevExpress.XtraSpreadsheet.DocumentCapability.Enabled;
            this.tempgrid.Size = new System.Drawing.Size(559, 224);
            this.tempgrid.TabIndex = 5;
            this.tempgrid.Text = "spreadsheetControl1";
            this.tempgrid.Visible = false;
            // 
            // checkedListBox1
            // 
            this.checkedListBox1.FormattingEnabled = true;
            this.checkedListBox1.Items.AddRange(new object[] {
            "c1",
            "c2",
            "c3"});
            this.checkedListBox1.Location = new System.Drawing.Point(31, 18);
            this.checkedListBox1.MultiColumn = true;
            this.checkedListBox1.Name = "checkedListBox1";
            this.checkedListBox1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.checkedListBox1.Size = new System.Drawing.Size(707, 94);
            this.checkedListBox1.TabIndex = 2;
            // 
            // GridAddRowBtn
            // 
            this.GridAddRowBtn.Location = new System.Drawing.Point(231, 246);
            this.GridAddRowBtn.Name = "GridAddRowBtn";
            this.GridAddRowBtn.Size = new System.Drawing.Size(75, 23);
            this.GridAddRowBtn.TabIndex = 1;
            this.GridAddRowBtn.Text = "GridAddRowBtn";
            this.GridAddRowBtn.UseVisualStyleBackColor = true;
            this.GridAddRowBtn.Click += new System.EventHandler(this.GridAddRowBtn_Click);
            // 
            // tabPage2
            // 
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(760, 444);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.FileMenu,
            this.EditMenu,
            this.viewToolStripMenuItem,
            this.ReportMenu,
            this.UtilitiesMenu,
            this.PublishMenu,
            this.HelpMenu,
            this.RegisterMenu,
            this.AboutMenu,
            this.debugToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(792, 24);
            this.menuStrip1.TabIndex = 1;
            this.menuStrip1.Text = "menuStrip1";
            this.menuStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.menuStrip1_ItemClicked);
            // 
            // FileMenu
            // 
            this.FileMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.saveToolStripMenuItem,
            this.saveAsToolStripMenuItem,
            this.importCommaDelimitedToolStripMenuItem,
            this.setPasswordToolStripMenuItem,
            this.newDatabaseToolStripMenuItem,
            this.resetApplicationToolStripMenuItem});
            this.FileMenu.Name = "FileMenu";
            this.FileMenu.Size = new System.Drawing.Size(37, 20);
            this.FileMenu.Text = "File";
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
            this.openToolStripMenuItem.Text = "Open";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
            this.saveToolStripMenuItem.Text = "Save";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // saveAsToolStripMenuItem
            // 
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            this.saveAsToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
            this.saveAsToolStripMenuItem.Text = "Save As";
            this.saveAsToolStripMenuItem.Click += new System.EventHandler(this.saveAsToolStripMenuItem_Click);
            // 
            // importCommaDelimitedToolStripMenuItem
            // 
            this.importCommaDelimitedToolStripMenuItem.Name = "importCommaDelimitedToolStripMenuItem";
            this.importCommaDelimitedToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
            this.importCommaDelimitedToolStripMenuItem.Text = "Import Comma Delimited";
            this.importCommaDelimitedToolStripMenuItem.Click += new System.EventHandler(this.importCommaDelimitedToolStripMenuItem_Click);
            // 
            // setPasswordToolStripMenuItem
            // 
            this.setPasswordToolStripMenuItem.Name = "setPasswordToolStripMenuItem";
            this.setPasswordToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
            this.setPasswordToolStripMenuItem.Text = "Set Password";
            this.setPasswordToolStripMenuItem.Click += new System.EventHandler(this.SetPasswordBtn_Click);
            // 
            // newDatabaseToolStripMenuItem
            // 
            this.newDatabaseToolStripMenuItem.Name = "newDatabaseToolStripMenuItem";
            this.newDatabaseToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
            this.newDatabaseToolStripMenuItem.Text = "New Database";
            this.newDatabaseToolStripMenuItem.Click += new System.EventHandler(this.newDatabaseToolStripMenuItem_Click);
            // 
            // resetApplicationToolStripMenuItem
            // 
            this.resetApplicationToolStripMenuItem.Name = "resetApplicationToolStripMenuItem";
            this.resetApplicationToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
            this.resetApplicationToolStripMenuItem.Text = "Reset Application";
            this.resetApplicationToolStripMenuItem.Click += new System.EventHandler(this.resetApplicationToolStripMenuItem_Click);
            // 
            // EditMenu
            // 
            this.EditMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newRecordToolStripMenuItem,
            this.deleteRecordToolStripMenuItem,
            this.copyRecordToolStripMenuItem,
            this.pasteRecordToolStripMenuItem});
            this.EditMenu.Name = "EditMenu";
            this.EditMenu.Size = new System.Drawing.Size(39, 20);
            this.EditMenu.Text = "Edit";
            // 
            // newRecordToolStripMenuItem
            // 
            this.newRecordToolStripMenuItem.Name = "newRecordToolStripMenuItem";
            this.newRecordToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.newRecordToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.newRecordToolStripMenuItem.Text = "New Record";
            this.newRecordToolStripMenuItem.Click += new System.EventHandler(this.tbCreateRecord_Click);
            // 
            // deleteRecordToolStripMenuItem
            // 
            this.deleteRecordToolStripMenuItem.Name = "deleteRecordToolStripMenuItem";
            this.deleteRecordToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D)));
            this.deleteRecordToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.deleteRecordToolStripMenuItem.Text = "Delete Record";
            this.deleteRecordToolStripMenuItem.Click += new System.EventHandler(this.DeleteButton_Click);
            // 
            // copyRecordToolStripMenuItem
            // 
            this.copyRecordToolStripMenuItem.Name = "copyRecordToolStripMenuItem";
            this.copyRecordToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.copyRecordToolStripMenuItem.Text = "Copy Record";
            this.copyRecordToolStripMenuItem.Click += new System.EventHandler(this.CopyRecordButton_Click);
            // 
            // pasteRecordToolStripMenuItem
            // 
            this.pasteRecordToolStripMenuItem.Name = "pasteRecordToolStripMenuItem";
            this.pasteRecordToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.pasteRecordToolStripMenuItem.Text = "Paste Record";
            this.pasteRecordToolStripMenuItem.Click += new System.EventHandler(this.pasteRecordToolStripMenuItem_Click);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.searchToolStripMenuItem,
            this.graphToolStripMenuItem,
            this.spreadsheetToolStripMenuItem,
            this.photoAlbumToolStripMenuItem,
            this.InvoiceOption});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.viewToolStripMenuItem.Text = "View";
            // 
            // searchToolStripMenuItem
            // 
            this.searchToolStripMenuItem.Name = "searchToolStripMenuItem";
            this.searchToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
            this.searchToolStripMenuItem.Text = "Search";
            this.searchToolStripMenuItem.Click += new System.EventHandler(this.SearchButton_Click);
            // 
            // graphToolStripMenuItem
            // 
            this.graphToolStripMenuItem.Name = "graphToolStripMenuItem";
            this.graphToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
            this.graphToolStripMenuItem.Text = "Graph";
            this.graphToolStripMenuItem.Click += new System.EventHandler(this.GraphButton_Click);
            // 
            // spreadsheetToolStripMenuItem
            // 
            this.spreadsheetToolStripMenuItem.Name = "spreadsheetToolStripMenuItem";
            this.spreadsheetToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
            this.spreadsheetToolStripMenuItem.Text = "Spreadsheet";
            this.spreadsheetToolStripMenuItem.Click += new System.EventHandler(this.ListViewBtn_Click);
            // 
            // photoAlbumToolStripMenuItem
            // 
            this.photoAlbumToolStripMenuItem.Name = "photoAlbumToolStripMenuItem";
            this.photoAlbumToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
            this.photoAlbumToolStripMenuItem.Text = "Photo Album";
            this.photoAlbumToolStripMenuItem.Click += new System.EventHandler(this.photoAlbumToolStripMenuItem_Click);
            // 
            // InvoiceOption
            // 
            this.InvoiceOption.Name = "InvoiceOption";
            this.InvoiceOption.Size = new System.Drawing.Size(145, 22);
            this.InvoiceOption.Text = "Invoice";
            this.InvoiceOption.Visible = false;
            this.InvoiceOption.Click += new System.EventHandler(this.InvoiceOption_Click);
            // 
            // ReportMenu
            // 
            this.ReportMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.quickReportToolStripMenuItem,
            this.ImageReportToolStripMenuItem,
            this.numbersReportToolStripMenuItem,
            this.datesReportToolStripMenuItem});
            this.ReportMenu.Name = "ReportMenu";
            this.ReportMenu.Size = new System.Drawing.Size(54, 20);
            this.ReportMenu.Text = "Report";
            this.ReportMenu.Click += new System.EventHandler(this.ReportMenu_Click);
            // 
            // quickReportToolStripMenuItem
            // 
            this.quickReportToolStripMenuItem.Name = "quickReportToolStripMenuItem";
            this.quickReportToolStripMenuItem.Size = new System.Drawing.Size(161, 22);
            this.quickReportToolStripMenuItem.Text = "Quick Report";
            this.quickReportToolStripMenuItem.Click += new System.EventHandler(this.quickReportToolStripMenuItem_Click);
            // 
            // ImageReportToolStripMenuItem
            // 
            this.ImageReportToolStripMenuItem.Name = "ImageReportToolStripMenuItem";
            this.ImageReportToolStripMenuItem.Size = new System.Drawing.Size(161, 22);
            this.ImageReportToolStripMenuItem.Text = "Image Report";
            this.ImageReportToolStripMenuItem.Click += new System.EventHandler(this.ImageReportToolStripMenuItem_Click);
            // 
            // numbersReportToolStripMenuItem
            // 
            this.numbersReportToolStripMenuItem.Name = "numbersReportToolStripMenuItem";
            this.numbersReportToolStripMenuItem.Size = new System.Drawing.Size(161, 22);
            this.numbersReportToolStripMenuItem.Text = "Numbers Report";
            this.numbersReportToolStripMenuItem.Click += new System.EventHandler(this.numbersReportToolStripMenuItem_Click);
            // 
            // datesReportToolStripMenuItem
            // 
            this.datesReportToolStripMenuItem.Name = "datesReportToolStripMenuItem";
            this.datesReportToolStripMenuItem.Size = new System.Drawing.Size(161, 22);
            this.datesReportToolStripMenuItem.Text = "Dates Report";
            this.datesReportToolStripMenuItem.Click += new System.EventHandler(this.datesReportToolStripMenuItem_Click);
            // 
            // UtilitiesMenu
            // 
            this.UtilitiesMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.scanBarcodeToolStripMenuItem,
            this.ShortDescription,
            this.selectDateFormatToolStripMenuItem,
            this.ShowRecordIDHint,
            this.exportImagesToolStripMenuItem,
            this.exportItemDescriptionsToolStripMenuItem,
            this.DataListMenuItem,
            this.calculatorToolStripMenuItem});
            this.UtilitiesMenu.Name = "UtilitiesMenu";
            this.UtilitiesMenu.Size = new System.Drawing.Size(58, 20);
            this.UtilitiesMenu.Text = "Utilities";
            // 
            // scanBarcodeToolStripMenuItem
            // 
            this.scanBarcodeToolStripMenuItem.Name = "scanBarcodeToolStripMenuItem";
            this.scanBarcodeToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
            this.scanBarcodeToolStripMenuItem.Text = "Scan Barcode";
            this.scanBarcodeToolStripMenuItem.Click += new System.EventHandler(this.ScanbarcodeButton_Click);
            // 
            // ShortDescription
            // 
            this.ShortDescription.Checked = true;
            this.ShortDescription.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ShortDescription.Name = "ShortDescription";
            this.ShortDescription.Size = new System.Drawing.Size(220, 22);
            this.ShortDescription.Text = "Set Short Description Values";
            this.ShortDescription.Click += new System.EventHandler(this.ShortDescription_Click);
            // 
            // selectDateFormatToolStripMenuItem
            // 
            this.selectDateFormatToolStripMenuItem.Name = "selectDateFormatToolStripMenuItem";
            this.selectDateFormatToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
            this.selectDateFormatToolStripMenuItem.Text = "Select Date Format";
            this.selectDateFormatToolStripMenuItem.Click += new System.EventHandler(this.selectDateFormatToolStripMenuItem_Click);
            // 
            // ShowRecordIDHint
            // 
            this.ShowRecordIDHint.Name = "ShowRecordIDHint";
            this.ShowRecordIDHint.Size = new System.Drawing.Size(220, 22);
            this.ShowRecordIDHint.Text = "Set Show Record ID Hint";
            this.ShowRecordIDHint.Click += new System.EventHandler(this.ShowRecordIDHint_Click);
            // 
            // exportImagesToolStripMenuItem
            // 
            this.exportImagesToolStripMenuItem.Name = "exportImagesToolStripMenuItem";
            this.exportImagesToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
            this.exportImagesToolStripMenuItem.Text = "Export Images";
            this.exportImagesToolStripMenuItem.Visible = false;
            this.exportImagesToolStripMenuItem.Click += new System.EventHandler(this.exportImagesToolStripMenuItem_Click);
            // 
            // exportItemDescriptionsToolStripMenuItem
            // 
            this.exportItemDescriptionsToolStripMenuItem.Name = "exportItemDescriptionsToolStripMenuItem";
            this.exportItemDescriptionsToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
            this.exportItemDescriptionsToolStripMenuItem.Text = "Export Item Descriptions";
            this.exportItemDescriptionsToolStripMenuItem.Visible = false;
            this.exportItemDescriptionsToolStripMenuItem.Click += new System.EventHandler(this.exportItemDescriptionsToolStripMenuItem_Click);
            // 
            // DataListMenuItem
            // 
            this.DataListMenuItem.Name = "DataListMenuItem";
            this.DataListMenuItem.Size = new System.Drawing.Size(220, 22);
            this.DataListMenuItem.Text = "Data List";
            this.DataListMenuItem.Visible = false;
            this.DataListMenuItem.Click += new System.EventHandler(this.DataListMenuItem_Click);
            // 
            // calculatorToolStripMenuItem
            // 
            this.calculatorToolStripMenuItem.Name = "calculatorToolStripMenuItem";
            this.calculatorToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
            this.calculatorToolStripMenuItem.Text = "Calculator";
            this.calculatorToolStripMenuItem.Click += new System.EventHandler(this.calculatorToolStripMenuItem_Click);
            // 
            // PublishMenu
            // 
            this.PublishMenu.Name = "PublishMenu";
            this.PublishMenu.Size = new System.Drawing.Size(58, 20);
            this.PublishMenu.Text = "Publish";
            this.PublishMenu.Click += new System.EventHandler(this.PublishMenu_Click);
            // 
            // HelpMenu
            // 
            this.HelpMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.indexToolStripMenuItem,
            this.gettingStartedToolStripMenuItem,
            this.contactSolvaRoToolStripMenuItem});
            this.HelpMenu.Name = "HelpMenu";
            this.HelpMenu.Size = new System.Drawing.Size(44, 20);
            this.HelpMenu.Text = "Help";
            // 
            // indexToolStripMenuItem
            // 
            this.indexToolStripMenuItem.Name = "indexToolStripMenuItem";
            this.indexToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.indexToolStripMenuItem.Text = "Index";
            this.indexToolStripMenuItem.Click += new System.EventHandler(this.indexToolStripMenuItem_Click);
            // 
            // gettingStartedToolStripMenuItem
            // 
            this.gettingStartedToolStripMenuItem.Name = "gettingStartedToolStripMenuItem";
            this.gettingStartedToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.gettingStartedToolStripMenuItem.Text = "Getting Started";
            this.gettingStartedToolStripMenuItem.Click += new System.EventHandler(this.gettingStartedToolStripMenuItem_Click);
            // 
            // contactSolvaRoToolStripMenuItem
            // 
            this.contactSolvaRoToolStripMenuItem.Name = "contactSolvaRoToolStripMenuItem";
            this.contactSolvaRoToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.contactSolvaRoToolStripMenuItem.Text = "Contact SolvaRo";
            this.contactSolvaRoToolStripMenuItem.Click += new System.EventHandler(this.contactSolvaRoToolStripMenuItem_Click);
            // 
            // RegisterMenu
            // 
            this.RegisterMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.enterRegistrationCodeToolStripMenuItem,
            this.purchaseSoftwareToolStripMenuItem});
            this.RegisterMenu.Name = "RegisterMenu";
            this.RegisterMenu.Size = new System.Drawing.Size(61, 20);
            this.RegisterMenu.Text = "Register";
            // 
            // enterRegistrationCodeToolStripMenuItem
            // 
            this.enterRegistrationCodeToolStripMenuItem.Name = "enterRegistrationCodeToolStripMenuItem";
            this.enterRegistrationCodeToolStripMenuItem.Size = new System.Drawing.Size(198, 22);
            this.enterRegistrationCodeToolStripMenuItem.Text = "Enter Registration Code";
            this.enterRegistrationCodeToolStripMenuItem.Click += new System.EventHandler(this.enterRegistrationCodeToolStripMenuItem_Click);
            // 
            // purchaseSoftwareToolStripMenuItem
            // 
            this.purchaseSoftwareToolStripMenuItem.Name = "purchaseSoftwareToolStripMenuItem";
            this.purchaseSoftwareToolStripMenuItem.Size = new System.Drawing.Size(198, 22);
            this.purchaseSoftwareToolStripMenuItem.Text = "Purchase Software";
            this.purchaseSoftwareToolStripMenuItem.Click += new System.EventHandler(this.purchaseSoftwareToolStripMenuItem_Click);
            // 
            // AboutMenu
            // 
            this.AboutMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AboutApplication});
            this.AboutMenu.Name = "AboutMenu";
            this.AboutMenu.Size = new System.Drawing.Size(52, 20);
            this.AboutMenu.Text = "About";
            // 
            // AboutApplication
            // 
            this.AboutApplication.Name = "AboutApplication";
            this.AboutApplication.Size = new System.Drawing.Size(171, 22);
            this.AboutApplication.Text = "About Application";
            this.AboutApplication.Click += new System.EventHandler(this.AboutApplication_Click);
            // 
            // debugToolStripMenuItem
            // 
            this.debugToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.takeScreenshotsToolStripMenuItem,
            this.createDataToolStripMenuItem});
            this.debugToolStripMenuItem.Name = "debugToolStripMenuItem";
            this.debugToolStripMenuItem.Size = new System.Drawing.Size(54, 20);
            this.debugToolStripMenuItem.Text = "Debug";
            // 
            // takeScreenshotsToolStripMenuItem
            // 
            this.takeScreenshotsToolStripMenuItem.Name = "takeScreenshotsToolStripMenuItem";
            this.takeScreenshotsToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
            this.takeScreenshotsToolStripMenuItem.Text = "Take Screenshots";
            this.takeScreenshotsToolStripMenuItem.Click += new System.EventHandler(this.takeScreenshotsToolStripMenuItem_Click);
            // 
            // createDataToolStripMenuItem
            // 
            this.createDataToolStripMenuItem.Name = "createDataToolStripMenuItem";
            this.createDataToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
            this.createDataToolStripMenuItem.Text = "Create Data";
            this.createDataToolStripMenuItem.Click += new System.EventHandler(this.createDataToolStripMenuItem_Click);
            // 
            // toolBar
            // 
            this.toolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbPreviousRecord,
            this.tbNextRecord,
            this.PreviousSearchBtn,
            this.NextSearchBtn,
            this.ScanbarcodeButton,
            this.toolStripSeparator1,
            this.tbCreateRecord,
            this.DeleteButton,
            this.CopyRecordButton,
            this.PasteButton,
            this.SortBtn,
            this.toolStripSeparator2,
            this.SearchButton,
            this.GraphButton,
            this.ListViewBtn,
            this.GenerateReportButton,
            this.ViewAlbumBtn,
            this.PrintRecordBtn,
            this.toolStripSeparator3,
            this.SetPasswordBtn,
            this.OpenDatabaseBtn,
            this.SaveDatabaseBtn,
            this.toolStripSeparator4,
            this.calculatorStripButton,
            this.HelpButton,
            this.ExitButton,
            this.SpecialFunctionBtn});
            this.toolBar.Location = new System.Drawing.Point(0, 24);
            this.toolBar.Name = "toolBar";
            this.toolBar.Size = new System.Drawing.Size(792, 25);
            this.toolBar.TabIndex = 2;
            this.toolBar.Text = "toolStrip1";
            // 
            // tbPreviousRecord
            // 
            this.tbPreviousRecord.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbPreviousRecord.Image = ((System.Drawing.Image)(resources.GetObject("tbPreviousRecord.Image")));
            this.tbPreviousRecord.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbPreviousRecord.Name = "tbPreviousRecord";
            this.tbPreviousRecord.Size = new System.Drawing.Size(23, 22);
            this.tbPreviousRecord.Text = "Previous Record";
            this.tbPreviousRecord.Click += new System.EventHandler(this.tbPreviousRecord_Click);
            // 
            // tbNextRecord
            // 
            this.tbNextRecord.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbNextRecord.Image = ((System.Drawing.Image)(resources.GetObject("tbNextRecord.Image")));
            this.tbNextRecord.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbNextRecord.Name = "tbNextRecord";
            this.tbNextRecord.Size = new System.Drawing.Size(23, 22);
            this.tbNextRecord.Text = "Next Record";
            this.tbNextRecord.Click += new System.EventHandler(this.tbNextRecord_Click);
            // 
            // PreviousSearchBtn
            // 
            this.PreviousSearchBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.PreviousSearchBtn.Image = ((System.Drawing.Image)(resources.GetObject("PreviousSearchBtn.Image")));
            this.PreviousSearchBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.PreviousSearchBtn.Name = "PreviousSearchBtn";
            this.PreviousSearchBtn.Size = new System.Drawing.Size(23, 22);
            this.PreviousSearchBtn.Text = "Previous Search List Record";
            this.PreviousSearchBtn.Click += new System.EventHandler(this.PreviousSearchBtn_Click);
            // 
            // NextSearchBtn
            // 
            this.NextSearchBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.NextSearchBtn.Image = ((System.Drawing.Image)(resources.GetObject("NextSearchBtn.Image")));
            this.NextSearchBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.NextSearchBtn.Name = "NextSearchBtn";
            this.NextSearchBtn.Size = new System.Drawing.Size(23, 22);
            this.NextSearchBtn.Text = "Next Search List Record";
            this.NextSearchBtn.Click += new System.EventHandler(this.NextSearchBtn_Click);
            // 
            // ScanbarcodeButton
            // 
            this.ScanbarcodeButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ScanbarcodeButton.Image = ((System.Drawing.Image)(resources.GetObject("ScanbarcodeButton.Image")));
            this.ScanbarcodeButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ScanbarcodeButton.Name = "ScanbarcodeButton";
            this.ScanbarcodeButton.Size = new System.Drawing.Size(23, 22);
            this.ScanbarcodeButton.Text = "Scan Barcode";
            this.ScanbarcodeButton.Click += new System.EventHandler(this.ScanbarcodeButton_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // tbCreateRecord
            // 
            this.tbCreateRecord.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbCreateRecord.Image = ((System.Drawing.Image)(resources.GetObject("tbCreateRecord.Image")));
            this.tbCreateRecord.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbCreateRecord.Name = "tbCreateRecord";
            this.tbCreateRecord.Size = new System.Drawing.Size(23, 22);
            this.tbCreateRecord.Text = "Create New Record";
            this.tbCreateRecord.Click += new System.EventHandler(this.tbCreateRecord_Click);
            // 
            // DeleteButton
            // 
            this.DeleteButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.DeleteButton.Image = ((System.Drawing.Image)(resources.GetObject("DeleteButton.Image")));
            this.DeleteButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DeleteButton.Name = "DeleteButton";
            this.DeleteButton.Size = new System.Drawing.Size(23, 22);
            this.DeleteButton.Text = "Remove Record";
            this.DeleteButton.Click += new System.EventHandler(this.DeleteButton_Click);
            // 
            // CopyRecordButton
            // 
            this.CopyRecordButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.CopyRecordButton.Image = ((System.Drawing.Image)(resources.GetObject("CopyRecordButton.Image")));
            this.CopyRecordButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.CopyRecordButton.Name = "CopyRecordButton";
            this.CopyRecordButton.Size = new System.Drawing.Size(23, 22);
            this.CopyRecordButton.Text = "Copy Record";
            this.CopyRecordButton.Click += new System.EventHandler(this.CopyRecordButton_Click);
            // 
            // PasteButton
            // 
            this.PasteButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.PasteButton.Enabled = false;
            this.PasteButton.Image = ((System.Drawing.Image)(resources.GetObject("PasteButton.Image")));
            this.PasteButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.PasteButton.Name = "PasteButton";
            this.PasteButton.Size = new System.Drawing.Size(23, 22);
            this.PasteButton.Text = "Paste Record";
            this.PasteButton.Click += new System.EventHandler(this.PasteButton_Click);
            // 
            // SortBtn
            // 
            this.SortBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.SortBtn.Image = ((System.Drawing.Image)(resources.GetObject("SortBtn.Image")));
            this.SortBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SortBtn.Name = "SortBtn";
            this.SortBtn.Size = new System.Drawing.Size(23, 22);
            this.SortBtn.Text = "Sort Database";
            this.SortBtn.Click += new System.EventHandler(this.SortBtn_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // SearchButton
            // 
            this.SearchButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.SearchButton.Image = ((System.Drawing.Image)(resources.GetObject("SearchButton.Image")));
            this.SearchButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SearchButton.Name = "SearchButton";
            this.SearchButton.Size = new System.Drawing.Size(23, 22);
            this.SearchButton.Text = "Search Records";
            this.SearchButton.Click += new System.EventHandler(this.SearchButton_Click);
            // 
            // GraphButton
            // 
            this.GraphButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.GraphButton.Image = ((System.Drawing.Image)(resources.GetObject("GraphButton.Image")));
            this.GraphButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.GraphButton.Name = "GraphButton";
            this.GraphButton.Size = new System.Drawing.Size(23, 22);
            this.GraphButton.Text = "Generate Graph";
            this.GraphButton.Click += new System.EventHandler(this.GraphButton_Click);
            // 
            // ListViewBtn
            // 
            this.ListViewBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ListViewBtn.Image = ((System.Drawing.Image)(resources.GetObject("ListViewBtn.Image")));
            this.ListViewBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ListViewBtn.Name = "ListViewBtn";
            this.ListViewBtn.Size = new System.Drawing.Size(23, 22);
            this.ListViewBtn.Text = "List View";
            this.ListViewBtn.Click += new System.EventHandler(this.ListViewBtn_Click);
            // 
            // GenerateReportButton
            // 
            this.GenerateReportButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.GenerateReportButton.Image = ((System.Drawing.Image)(resources.GetObject("GenerateReportButton.Image")));
            this.GenerateReportButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.GenerateReportButton.Name = "GenerateReportButton";
            this.GenerateReportButton.Size = new System.Drawing.Size(23, 22);
            this.GenerateReportButton.Text = "Generate Report";
            this.GenerateReportButton.Click += new System.EventHandler(this.GenerateReportButton_Click);
            // 
            // ViewAlbumBtn
            // 
            this.ViewAlbumBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ViewAlbumBtn.Image = ((System.Drawing.Image)(resources.GetObject("ViewAlbumBtn.Image")));
            this.ViewAlbumBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ViewAlbumBtn.Name = "ViewAlbumBtn";
            this.ViewAlbumBtn.Size = new System.Drawing.Size(23, 22);
            this.ViewAlbumBtn.Text = "Photo Album";
            this.ViewAlbumBtn.Click += new System.EventHandler(this.photoAlbumToolStripMenuItem_Click);
            // 
            // PrintRecordBtn
            // 
            this.PrintRecordBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.PrintRecordBtn.Image = ((System.Drawing.Image)(resources.GetObject("PrintRecordBtn.Image")));
            this.PrintRecordBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.PrintRecordBtn.Name = "PrintRecordBtn";
            this.PrintRecordBtn.Size = new System.Drawing.Size(23, 22);
            this.PrintRecordBtn.Text = "Print Record";
            this.PrintRecordBtn.Click += new System.EventHandler(this.PrintRecordBtn_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // SetPasswordBtn
            // 
            this.SetPasswordBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.SetPasswordBtn.Image = ((System.Drawing.Image)(resources.GetObject("SetPasswordBtn.Image")));
            this.SetPasswordBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SetPasswordBtn.Name = "SetPasswordBtn";
            this.SetPasswordBtn.Size = new System.Drawing.Size(23, 22);
            this.SetPasswordBtn.Text = "Set Password";
            this.SetPasswordBtn.Click += new System.EventHandler(this.SetPasswordBtn_Click);
            // 
            // OpenDatabaseBtn
            // 
            this.OpenDatabaseBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.OpenDatabaseBtn.Image = ((System.Drawing.Image)(resources.GetObject("OpenDatabaseBtn.Image")));
            this.OpenDatabaseBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.OpenDatabaseBtn.Name = "OpenDatabaseBtn";
            this.OpenDatabaseBtn.Size = new System.Drawing.Size(23, 22);
            this.OpenDatabaseBtn.Text = "Open Database";
            this.OpenDatabaseBtn.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // SaveDatabaseBtn
            // 
            this.SaveDatabaseBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.SaveDatabaseBtn.Image = ((System.Drawing.Image)(resources.GetObject("SaveDatabaseBtn.Image")));
            this.SaveDatabaseBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SaveDatabaseBtn.Name = "SaveDatabaseBtn";
            this.SaveDatabaseBtn.Size = new System.Drawing.Size(23, 22);
            this.SaveDatabaseBtn.Text = "Save Database";
            this.SaveDatabaseBtn.Click += new System.EventHandler(this.SaveDatabaseBtn_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // calculatorStripButton
            // 
            this.calculatorStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.calculatorStripButton.Image = global::DB.Properties.Resources.Calculator1;
            this.calculatorStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.calculatorStripButton.Name = "calculatorStripButton";
            this.calculatorStripButton.Size = new System.Drawing.Size(23, 22);
            this.calculatorStripButton.Text = "Calculator";
            this.calculatorStripButton.Click += new System.EventHandler(this.calculatorToolStripMenuItem_Click);
            // 
            // HelpButton
            // 
            this.HelpButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.HelpButton.Image = ((System.Drawing.Image)(resources.GetObject("HelpButton.Image")));
            this.HelpButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.HelpButton.Name = "HelpButton";
            this.HelpButton.Size = new System.Drawing.Size(23, 22);
            this.HelpButton.Text = "Help";
            this.HelpButton.Click += new System.EventHandler(this.HelpButton_Click);
            // 
            // ExitButton
            // 
            this.ExitButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ExitButton.Image = ((System.Drawing.Image)(resources.GetObject("ExitButton.Image")));
            this.ExitButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ExitButton.Name = "ExitButton";
            this.ExitButton.Size = new System.Drawing.Size(23, 22);
            this.ExitButton.Text = "Exit Program";
            this.ExitButton.Click += new System.EventHandler(this.ExitButton_Click);
            // 
            // SpecialFunctionBtn
            // 
            this.SpecialFunctionBtn.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.SpecialFunctionBtn.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Underline);
            this.SpecialFunctionBtn.ForeColor = System.Drawing.Color.MediumBlue;
            this.SpecialFunctionBtn.Name = "SpecialFunctionBtn";
            this.SpecialFunctionBtn.Size = new System.Drawing.Size(44, 22);
            this.SpecialFunctionBtn.Text = "Special";
            this.SpecialFunctionBtn.Visible = false;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.LightSkyBlue;
            this.panel1.Controls.Add(this.LinkedBtn);
            this.panel1.Controls.Add(this.nameBox);
            this.panel1.Controls.Add(this.QuickSearch);
            this.panel1.Controls.Add(this.QuickSearchGoBtn);
            this.panel1.Controls.Add(this.recounter);
            this.panel1.Controls.Add(this.simpleLine3);
            this.panel1.Controls.Add(this.readonlyBox);
            this.panel1.Controls.Add(this.simpleLine1);
            this.panel1.Controls.Add(this.simpleLine2);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.onSearchListBtn);
            this.panel1.Controls.Add(this.RecordTitle);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.panel1.Location = new System.Drawing.Point(0, 49);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(792, 26);
            this.panel1.TabIndex = 3;
            // 
            // LinkedBtn
            // 
            this.LinkedBtn.Location = new System.Drawing.Point(228, 2);
            this.LinkedBtn.Name = "LinkedBtn";
            this.LinkedBtn.Size = new System.Drawing.Size(53, 23);
            this.LinkedBtn.TabIndex = 13;
            this.LinkedBtn.Text = "Linked";
            this.LinkedBtn.UseVisualStyleBackColor = true;
            this.LinkedBtn.Click += new System.EventHandler(this.LinkBtn_Click);
            // 
            // nameBox
            // 
            this.nameBox.Location = new System.Drawing.Point(44, 3);
            this.nameBox.Name = "nameBox";
            this.nameBox.Size = new System.Drawing.Size(178, 20);
            toolTipTitleItem1.Text = "Record ID";
            toolTipItem1.LeftIndent = 6;
            toolTipItem1.Text = "test";
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            this.nameBox.SuperTip = superToolTip1;
            this.nameBox.TabIndex = 12;
            this.nameBox.EditValueChanged += new System.EventHandler(this.nameBox_EditValueChanged);
            // 
            // QuickSearch
            // 
            this.QuickSearch.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.QuickSearch.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.QuickSearch.Location = new System.Drawing.Point(328, 3);
            this.QuickSearch.Name = "QuickSearch";
            this.QuickSearch.Size = new System.Drawing.Size(110, 20);
            this.QuickSearch.TabIndex = 4;
            this.QuickSearch.Enter += new System.EventHandler(this.QuickSearch_Enter);
            // 
            // QuickSearchGoBtn
            // 
            this.QuickSearchGoBtn.Location = new System.Drawing.Point(444, 2);
            this.QuickSearchGoBtn.Name = "QuickSearchGoBtn";
            this.QuickSearchGoBtn.Size = new System.Drawing.Size(53, 23);
            this.QuickSearchGoBtn.TabIndex = 11;
            this.QuickSearchGoBtn.Text = "Go";
            this.QuickSearchGoBtn.UseVisualStyleBackColor = true;
            this.QuickSearchGoBtn.Click += new System.EventHandler(this.QuickSearchGoBtn_Click);
            // 
            // recounter
            // 
            this.recounter.AutoSize = true;
            this.recounter.Location = new System.Drawing.Point(697, 6);
            this.recounter.Name = "recounter";
            this.recounter.Size = new System.Drawing.Size(25, 13);
            this.recounter.TabIndex = 10;
            this.recounter.Text = "1 of";
            // 
            // simpleLine3
            // 
            this.simpleLine3.FillColor = System.Drawing.Color.Transparent;
            this.simpleLine3.FitToParent = false;
            this.simpleLine3.Gradient = System.Drawing.Color.Transparent;
            this.simpleLine3.GradientAngle = simpleline.assemblies.GradientDirection.Right_Down;
            this.simpleLine3.LineColor = System.Drawing.Color.Black;
            this.simpleLine3.LineWidth = 1;
            this.simpleLine3.Location = new System.Drawing.Point(690, 0);
            this.simpleLine3.Name = "simpleLine3";
            this.simpleLine3.Size = new System.Drawing.Size(1, 50);
            this.simpleLine3.Style = simpleline.assemblies.LineStyle.Vertical;
            this.simpleLine3.TabIndex = 9;
            this.simpleLine3.UseGradient = false;
            // 
            // readonlyBox
            // 
            this.readonlyBox.AutoSize = true;
            this.readonlyBox.Location = new System.Drawing.Point(510, 4);
            this.readonlyBox.Name = "readonlyBox";
            this.readonlyBox.Size = new System.Drawing.Size(76, 17);
            this.readonlyBox.TabIndex = 8;
            this.readonlyBox.Text = "Read Only";
            this.readonlyBox.UseVisualStyleBackColor = true;
            this.readonlyBox.CheckedChanged += new System.EventHandler(this.readonlyBox_CheckedChanged);
            this.readonlyBox.Click += new System.EventHandler(this.readonlyBox_Click);
            // 
            // simpleLine1
            // 
            this.simpleLine1.FillColor = System.Drawing.Color.Transparent;
            this.simpleLine1.FitToParent = false;
            this.simpleLine1.Gradient = System.Drawing.Color.Transparent;
            this.simpleLine1.GradientAngle = simpleline.assemblies.GradientDirection.Right_Down;
            this.simpleLine1.LineColor = System.Drawing.Color.Black;
            this.simpleLine1.LineWidth = 1;
            this.simpleLine1.Location = new System.Drawing.Point(503, 0);
            this.simpleLine1.Name = "simpleLine1";
            this.simpleLine1.Size = new System.Drawing.Size(1, 50);
            this.simpleLine1.Style = simpleline.assemblies.LineStyle.Vertical;
            this.simpleLine1.TabIndex = 7;
            this.simpleLine1.UseGradient = false;
            // 
            // simpleLine2
            // 
            this.simpleLine2.FillColor = System.Drawing.Color.Transparent;
            this.simpleLine2.FitToParent = false;
            this.simpleLine2.Gradient = System.Drawing.Color.Transparent;
            this.simpleLine2.GradientAngle = simpleline.assemblies.GradientDirection.Right_Down;
            this.simpleLine2.LineColor = System.Drawing.Color.Black;
            this.simpleLine2.LineWidth = 1;
            this.simpleLine2.Location = new System.Drawing.Point(287, 3);
            this.simpleLine2.Name = "simpleLine2";
            this.simpleLine2.Size = new System.Drawing.Size(1, 50);
            this.simpleLine2.Style = simpleline.assemblies.LineStyle.Vertical;
            this.simpleLine2.TabIndex = 6;
            this.simpleLine2.UseGradient = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(295, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(27, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Find";
            // 
            // onSearchListBtn
            // 
            this.onSearchListBtn.AutoSize = true;
            this.onSearchListBtn.Location = new System.Drawing.Point(592, 5);
            this.onSearchListBtn.Name = "onSearchListBtn";
            this.onSearchListBtn.Size = new System.Drawing.Size(96, 17);
            this.onSearchListBtn.TabIndex = 2;
            this.onSearchListBtn.Text = "On Search List";
            this.onSearchListBtn.UseVisualStyleBackColor = true;
            // 
            // RecordTitle
            // 
            this.RecordTitle.AutoSize = true;
            this.RecordTitle.Location = new System.Drawing.Point(3, 6);
            this.RecordTitle.Name = "RecordTitle";
            this.RecordTitle.Size = new System.Drawing.Size(35, 13);
            this.RecordTitle.TabIndex = 0;
            this.RecordTitle.Text = "Name";
            this.RecordTitle.Click += new System.EventHandler(this.RecordTitle_Click);
            // 
            // simpleLine4
            // 
            this.simpleLine4.FillColor = System.Drawing.Color.Transparent;
            this.simpleLine4.FitToParent = false;
            this.simpleLine4.Gradient = System.Drawing.Color.Transparent;
            this.simpleLine4.GradientAngle = simpleline.assemblies.GradientDirection.Right_Left;
            this.simpleLine4.LineColor = System.Drawing.Color.Black;
            this.simpleLine4.LineWidth = 1;
            this.simpleLine4.Location = new System.Drawing.Point(0, 74);
            this.simpleLine4.Name = "simpleLine4";
            this.simpleLine4.Size = new System.Drawing.Size(800, 1);
            this.simpleLine4.Style = simpleline.assemblies.LineStyle.Horizontal;
            this.simpleLine4.TabIndex = 4;
            this.simpleLine4.UseGradient = false;
            // 
            // openDatabaseDialog
            // 
            this.openDatabaseDialog.FileName = "openFileDialog1";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(792, 569);
            this.Controls.Add(this.simpleLine4);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.toolBar);
            this.Controls.Add(this.RecordBook);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "MainForm";
            this.Text = "Tracker Ten";
            this.Activated += new System.EventHandler(this.MainForm_Activated);
            this.Deactivate += new System.EventHandler(this.MainForm_Deactivate);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.Leave += new System.EventHandler(this.MainForm_Leave);
            this.Resize += new System.EventHandler(this.MainForm_Resize);
            this.RecordBook.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.toolBar.ResumeLayout(false);
            this.toolBar.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nameBox.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
