/*
 * Lists each record of MainForm.myDatabase as "Title (ID)" and narrows the list as the find box
 * changes. A double-click stores the chosen text in Selected and closes the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace DB
{
  public class RecordLinkForm : Form
  {
    /// <summary>
    /// Stays empty unless an entry is double-clicked; the Ok button closes without setting it.
    /// </summary>
    public string Selected = "";

    private IContainer components;
    private Button OkBtn;
    private Panel panel1;
    private ListBoxControl listBox;
    private Label FindLabel;
    private TextEdit findEdit;
    private Label label1;

    public RecordLinkForm()
    {
      InitializeComponent();
      MainForm.AddBevel(panel1, "");
    }

    private void RecordLinkForm_Load(object sender, EventArgs e)
    {
      LoadList();
    }

    public void LoadList(string s = "")
    {
      listBox.Items.Clear();
      foreach (RecordData r in MainForm.myDatabase)
      {
        // Case-insensitive prefix match: typing "ab" keeps "Abc" but drops "Cab". Empty text keeps
        // every record.
        if (string.IsNullOrEmpty(s) || r.Title.ToLower().IndexOf(s.ToLower()) == 0)
          listBox.Items.Add(r.Title + " (" + r.ID + ")");
      }
    }

    private void OkBtn_Click(object sender, EventArgs e)
    {
      Close();
    }

    private void listBox_DoubleClick(object sender, EventArgs e)
    {
      // Index -1 means nothing is selected, so a double-click on blank space does nothing.
      if (listBox.SelectedIndex > -1)
      {
        Selected = listBox.Items[listBox.SelectedIndex].ToString();
        Close();
      }
    }

    private void findEdit_TextChanged(object sender, EventArgs e)
    {
      LoadList(findEdit.Text);
    }

    private void RecordLinkForm_Shown(object sender, EventArgs e)
    {
      // Focusing here lets typing filter the list at once.
      findEdit.Focus();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
        components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      OkBtn = new Button();
      panel1 = new Panel();
      label1 = new Label();
      findEdit = new TextEdit();
      FindLabel = new Label();
      listBox = new ListBoxControl();
      panel1.SuspendLayout();
      ((ISupportInitialize)findEdit.Properties).BeginInit();
      ((ISupportInitialize)listBox).BeginInit();
      SuspendLayout();
      //
      // OkBtn
      //
      OkBtn.Image = DB.Properties.Resources.check;
      OkBtn.ImageAlign = ContentAlignment.MiddleRight;
      OkBtn.Location = new Point(283, 352);
      OkBtn.Name = "OkBtn";
      OkBtn.Size = new Size(89, 25);
      OkBtn.TabIndex = 15;
      OkBtn.Text = "Ok";
      OkBtn.TextImageRelation = TextImageRelation.ImageBeforeText;
      OkBtn.UseVisualStyleBackColor = true;
      OkBtn.Click += new EventHandler(OkBtn_Click);
      //
      // panel1
      //
      panel1.Controls.Add(listBox);
      panel1.Controls.Add(FindLabel);
      panel1.Controls.Add(findEdit);
      panel1.Controls.Add(label1);
      panel1.Location = new Point(12, 12);
      panel1.Name = "panel1";
      panel1.Size = new Size(360, 324);
      panel1.TabIndex = 16;
      //
      // label1
      //
      label1.Location = new Point(10, 291);
      label1.Name = "label1";
      label1.Size = new Size(338, 24);
      label1.TabIndex = 1;
      label1.Text = "Double Click to Select.";
      label1.TextAlign = ContentAlignment.MiddleCenter;
      //
      // findEdit
      //
      findEdit.Location = new Point(43, 12);
      findEdit.Name = "findEdit";
      findEdit.Size = new Size(305, 20);
      findEdit.TabIndex = 2;
      findEdit.TextChanged += new EventHandler(findEdit_TextChanged);
      //
      // FindLabel
      //
      FindLabel.AutoSize = true;
      FindLabel.Location = new Point(10, 15);
      FindLabel.Name = "FindLabel";
      FindLabel.Size = new Size(27, 13);
      FindLabel.TabIndex = 3;
      FindLabel.Text = "Find";
      FindLabel.TextAlign = ContentAlignment.MiddleLeft;
      //
      // listBox
      //
      listBox.Location = new Point(13, 38);
      listBox.Name = "listBox";
      listBox.Size = new Size(335, 250);
      listBox.TabIndex = 4;
      listBox.DoubleClick += new EventHandler(listBox_DoubleClick);
      //
      // RecordLinkForm
      //
      AutoScaleDimensions = new SizeF(6f, 13f);
      AutoScaleMode = AutoScaleMode.Font;
      ClientSize = new Size(384, 386);
      Controls.Add(panel1);
      Controls.Add(OkBtn);
      FormBorderStyle = FormBorderStyle.FixedSingle;
      Name = "RecordLinkForm";
      Text = "Record Link";
      Load += new EventHandler(RecordLinkForm_Load);
      Shown += new EventHandler(RecordLinkForm_Shown);
      panel1.ResumeLayout(false);
      panel1.PerformLayout();
      ((ISupportInitialize)findEdit.Properties).EndInit();
      ((ISupportInitialize)listBox).EndInit();
      ResumeLayout(false);
    }
  }
}
