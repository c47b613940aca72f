/*
 * Shows one row per field and lets the user edit the values of a single default row. On Load it
 * reads the static lists FieldNames, FieldTypes and FieldValues, so callers must fill them first.
 * Each row gets a label and a text box or date picker, and each control is appended to DFields so
 * that index i always refers to field i. Clicking a menu-type box builds a nested drop-down from
 * FieldChoices, and clicking a url or email box opens URLDialog. Text changes recompute Charge
 * from Quantity × Price and from Hours × Rate. OK copies every control's text into FieldValues and
 * Result and sets save.
 */
#pragma warning disable IDE1006
#pragma warning disable SYSLIB0004

using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Drawing;
using System.Collections.Generic;
using System.Data;
using LJ.Controls;

namespace DB
{
  /// <summary>
  /// Dialog that edits the field values of one default row.
  /// </summary>
  public partial class EditGridDefaultDialog : Form
  {
    /// <summary>
    /// Panel that holds the field rows; Load replaces it each time the dialog opens.
    /// </summary>
    public static Panel p;
    /// <summary>
    /// Cursor into the choices array, shared by the recursive CreateMenu calls so that each call
    /// resumes where the last one stopped.
    /// </summary>
    public int GlobalCount;
    public static List<string> FieldNames { get; set; }
    public static List<string> FieldTypes { get; set; }
    public static List<string> FieldValues { get; set; }
    public static List<string> FieldChoices { get; set; }
    public static List<string> FSHiddenData { get; set; }
    public static List<string> FieldUpdate { get; set; }
    public static List<string> FieldUpdateFunction { get; set; }
    /// <summary>
    /// The field controls in field order, each a TextBox or a DateTimePicker; the handlers index it
    /// by the control's Tag.
    /// </summary>
    public static List<object> DFields { get; set; }
    public static bool save { get; set; }
    public static int SelectedIndex { get; set; }
    /// <summary>
    /// Control texts in field order, appended only by OK_Click.
    /// </summary>
    public static List<string> Result { get; set; }

    public EditGridDefaultDialog()
    {
      //
      // The InitializeComponent() call is required for Windows Forms designer support.
      //
      InitializeComponent();
    }

    private void MenuClick(object sender, System.EventArgs e)
    {
      var mnu = (ToolStripMenuItem)sender;
      // Tag holds the field index, and the cast assumes the menu belongs to a text box.
      TextBox el = (TextBox)DFields[Convert.ToInt32(mnu.Tag)];
      if (mnu.Text == "Add Category")
      {
        MenuChoiceForm form = new MenuChoiceForm();
        int tag = Convert.ToInt32(mnu.Tag);
        // The choices string is passed in and read back through the static MenuChoiceForm.fchoices
        // around the modal dialog, so an added category shows the next time the box is clicked and
        // the menu is rebuilt.
        MenuChoiceForm.fchoices = FieldChoices[tag];
        MainForm.CenterForm(form);
        form.ShowDialog();
        form.Dispose();
        FieldChoices[tag] = MenuChoiceForm.fchoices;
      }
      else if (mnu.Text == "Clear Field")
      {
        el.Text = "";
      }
      else el.Text = mnu.Text;
    }

    public void FieldLabel_Click(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Each choice line is a tab-separated path, and its depth is its number of tabs. A line at
    /// this level is added here, a deeper line is nested under the last item added, and a shallower
    /// line ends this level. For example, "Fruit", "Fruit\tApple", "Fruit\tPear", "Veg" gives Fruit
    /// with Apple and Pear under it, then Veg. A deeper line before any choice nests under Clear
    /// Field.
    /// </summary>
    private void CreateMenu(System.Windows.Forms.ToolStripDropDownMenu mnu, string[] choices, object tag, int level)
    {
      // Every submenu also starts with the two fixed items, because the recursion passes each
      // submenu back into this method.
      mnu.Items.Clear();
      var addItem = (ToolStripDropDownItem)mnu.Items.Add("Add Category");
      addItem.Click += new System.EventHandler(MenuClick);
      addItem.Tag = tag;
      var clearItem = (ToolStripDropDownItem)mnu.Items.Add("Clear Field");
      clearItem.Click += new System.EventHandler(MenuClick);
      clearItem.Tag = tag;
      while (GlobalCount < choices.Count())
      {
        var items = choices[GlobalCount].Split('\t');
        if (level == items.Count() - 1)
        {
          // Strips the '\r' left over when CRLF text is split on '\n'.
          var item = items[level].TrimEnd('\r', '\n');

          var mnuNew = (ToolStripDropDownItem)mnu.Items.Add(item);
          mnuNew.Click += new System.EventHandler(MenuClick);
          mnuNew.Tag = tag;
          // The cursor advances only here. The deeper branch leaves it alone so that the recursive
          // call consumes that line.
          GlobalCount++;
        }
        else if (items.Count() - 1 > level)
        {
          var mnuNew = (ToolStripDropDownItem)mnu.Items[mnu.Items.Count - 1];
          CreateMenu((ToolStripDropDownMenu)mnuNew.DropDown, choices, tag, level + 1);
        }
        else break;
      };
    }

    private System.Windows.Forms.ToolStripDropDownMenu mnu;
    private void gridtextBox_Click(object sender, System.EventArgs e)
    {
      TextBox tb = (TextBox)sender;
      // The Tag is the field index set by AddDataBox.
      int t = Convert.ToInt32(tb.Tag);
      string ft = FieldTypes[t].ToLower();
      if (ft == "menu")
      {
        tb.ReadOnly = true;
        // The menu of the last click is disposed, so menus do not pile up.
        if (mnu != null) mnu.Dispose();
        mnu = new System.Windows.Forms.ToolStripDropDownMenu();
        mnu.ShowImageMargin = false;
        string menuitems = FieldChoices[t];

        string[] choices = menuitems.Split('\n');
        // The cursor must be reset before each build, or a second click would start past the end
        // and add no choices.
        GlobalCount = 0;

        CreateMenu(mnu, choices, tb.Tag, 0);

        mnu.Show(this, new Point(tb.Left, tb.Top));
        tb.ReadOnly = false;
      }
      if (ft == "url" || ft == "email address")
      {
        URLDialog form = new URLDialog();
        URLDialog.mode = ft;
        URLDialog.title = tb.Text;
        // The visible text is the title, and the link itself stays in FSHiddenData[t]. OK_Click
        // does not copy it into FieldValues or Result.
        URLDialog.url = FSHiddenData[t];
        MainForm.CenterForm(form);
        form.ShowDialog();
        form.Dispose();
        tb.Text = URLDialog.title;
        FSHiddenData[t] = URLDialog.url;
      }
    }

    private bool multiplying;
    private void gridtextBox_Change(object sender, System.EventArgs e)
    {
      // Both pairs run on every change. If a tab has both pairs, Hours × Rate runs last and its
      // product is the one left in Charge. The write to Charge raises this handler again, which
      // then does nothing, or the two products would overwrite each other without end.
      if (multiplying) return;
      multiplying = true;
      CheckMultiplyFields("Charge", "Quantity", "Price");
      CheckMultiplyFields("Charge", "Hours", "Rate");
      multiplying = false;
    }

    /// <summary>
    /// The three fields are looked up by name without regard to case. It returns without any change
    /// if a field is missing, its control is not yet created, or an operand is not a decimal.
    /// </summary>
    public void CheckMultiplyFields(string result, string first, string second)
    {
      int resi = FindField(result);
      if (resi == -1) return;
      int fi = FindField(first);
      if (fi == -1) return;
      int si = FindField(second);
      if (si == -1) return;
      // TextChanged fires while AddDataBox is still adding boxes in order, so a field whose
      // control does not exist yet ends the check.
      if (DFields.Count <= fi) return;
      if (DFields.Count <= si) return;
      if (DFields.Count <= resi) return;
      TextBox qTb = (TextBox)DFields[fi];
      TextBox pTb = (TextBox)DFields[si];
      TextBox cTb = (TextBox)DFields[resi];
      decimal q = 0;
      // An empty or non-numeric operand leaves the result box as it was.
      if (!decimal.TryParse(qTb.Text, out q)) return; 
      decimal p = 0;
      if (!decimal.TryParse(pTb.Text, out p)) return;
      // For example, 3 × 2.345 = 7.035 rounds to 7.04, with halves rounded away from zero.
      cTb.Text = decimal.Round(q * p,2, MidpointRounding.AwayFromZero).ToString();
    }

    /// <summary>
    /// Returns the index of the first name that matches without regard to case, or -1. A null name
    /// or null FieldNames throws inside the try and also yields -1.
    /// </summary>
    public int FindField(string name)
    {
      try
      {
        for (int n = 0; n < FieldNames.Count; n++)
        {
          if (name.ToLower().Equals(FieldNames[n].ToLower())) return n;
        }
      }
      catch (Exception)
      {
        return -1;
      }
      return -1;
    }

    /// <summary>
    /// Row i is placed at y = 20 + 30·i from its index, so field 3 sits at 110. The label is 140
    /// wide at x 20, and the control starts at x 160.
    /// </summary>
    public void AddDataBox(string labelcaption, int top, int tag, int width, string dt, string value, Panel p)
    {
      try
      {
        int rowHeight = 30;
        int startx = 20;

        Label fieldLabel = new Label();
        fieldLabel.Text = labelcaption;
        fieldLabel.Width = 140;
        fieldLabel.Top = 20 + tag * rowHeight;
        fieldLabel.Left = startx;
        p.Controls.Add(fieldLabel);
        fieldLabel.Tag = tag;
        // Every field gets one control, so DFields[i] stays field i's control: text, menu, file,
        // money, number, quantity and any other type get a text box.
        if (dt != "url" && dt != "email address" && dt != "date")
        {
          TextBox textField = new TextBox();
          textField.Top = 20 + tag * rowHeight;
          textField.Left = startx + 140;
          textField.Tag = tag;
          textField.Width = width;
          textField.Click += new System.EventHandler(gridtextBox_Click);
          // Only plain boxes are wired to recompute products, so url, email and date fields never
          // trigger it.
          textField.TextChanged += new System.EventHandler(gridtextBox_Change);
          p.Controls.Add(textField);
          DFields.Add(textField);
          // Text is set after the box is added to DFields, so the TextChanged this raises already
          // finds the box's own control.
          textField.Text = value;
        }
        else if (dt == "url" || dt == "email address")
        {
          TextBox textField = new TextBox();
          textField.Top = 20 + tag * rowHeight;
          textField.Left = startx + 140;
          textField.Tag = tag;
          textField.Width = width;
          textField.Font = new Font(textField.Font, FontStyle.Underline);
          textField.ForeColor = Color.Blue;
          textField.Click += new System.EventHandler(gridtextBox_Click);

          p.Controls.Add(textField);
          DFields.Add(textField);
          textField.Text = value;
        }
        else if (dt == "date")
        {
          DateTimePicker dtp = new DateTimePicker();
          dtp.Top = 20 + tag * rowHeight;
          dtp.Left = startx + 140;
          dtp.Tag = tag;
          dtp.Width = width;
          dtp.Format = DateTimePickerFormat.Custom;
          dtp.CustomFormat = MainForm.DateFormat;
          p.Controls.Add(dtp);
          DFields.Add(dtp);
          DateTime result = new DateTime();
          // A value that does not parse leaves the picker at its default date.
          if (DateTime.TryParse(value.Trim(), out result))
          {
            dtp.Text = value;
          }
        }
      }
      catch (Exception)
      {
        throw;
      }
    }

    private void EditGridDefaultDialog_Load(object sender, System.EventArgs e)
    {
      Icon = Icon.ExtractAssociatedIcon(Application.ExecutablePath);
      // The window grows 30 pixels per field plus room for four more rows. For 5 fields that gives
      // 270, and the panel then gets 270 − 90 = 180.
      Height = (FieldNames.Count + 4) * 30;
      Width = 410;

      // Both lists are recreated on each load, so control indices restart at 0 and OK does not
      // append to old results.
      DFields = new List<object>();
      p = new Panel();
      p.Left = 10;
      p.Width = Size.Width - 35;
      p.Top = 10;
      p.Height = Size.Height - 90;
      Result = new List<string>();

      int i = 0;
      for (i = 0; i < FieldNames.Count; i++)
      {
        // Types are lowercased here, and the comparisons in this file expect lowercase.
        AddDataBox(FieldNames[i], 10, i, 200, FieldTypes[i].ToLower(), FieldValues[i], p);
      }

      MainForm.AddBevel(p,"");
      Controls.Add(p);

      var b1 = new Button();
      b1.Top = p.Top + p.Height + 10;
      b1.Left = p.Left + p.Width - 107;
      b1.Width = 110;
      b1.Height = 23;
      b1.Image = Properties.Resources.check;
      b1.ImageAlign = ContentAlignment.MiddleRight;
      b1.TextImageRelation = TextImageRelation.ImageBeforeText;
      b1.Text = "OK";
      b1.Click += new System.EventHandler(OK_Click);
      Controls.Add(b1);

      var cancel = new Button();
      cancel.Top = p.Top + p.Height + 10;
      cancel.Left = b1.Left - 110;
      cancel.Width = 110;
      cancel.Height = 23;
      cancel.Image = Properties.Resources.cancel;
      cancel.ImageAlign = ContentAlignment.MiddleRight;
      cancel.TextImageRelation = TextImageRelation.ImageBeforeText;
      cancel.Click += new System.EventHandler(Cancel_Click);
      cancel.Text = "Cancel";
      Controls.Add(cancel);

      // save stays false unless OK is pressed, so closing by the title bar counts as Cancel.
      // Result is filled only by OK_Click.
      save = false;
    }

    private void EditGridDialog_Deactivate(object sender, EventArgs e)
    {
    }

    private void OK_Click(object sender, EventArgs e)
    {

      save = true;
      for (int index = 0; index < DFields.Count; index++)
      {
        // Types are lowercased, as AddDataBox received them.
        if (FieldTypes[index].ToLower() == "date")
        {
          // A picker's Text follows MainForm.DateFormat, so the saved date takes that format. Even
          // when the original value did not parse, the date shown in the picker is saved.
          var el = (DateTimePicker)DFields[index];
          FieldValues[index] = el.Text;
          Result.Add(el.Text);
        }
        else
        {
          var el = (TextBox)DFields[index];
          FieldValues[index] = el.Text;
          Result.Add(el.Text);
        }
      }
      Close();
    }

    private void Cancel_Click(object sender, EventArgs e)
    {
      // Cancel leaves Result empty and FieldValues unchanged.
      save = false;
      Close();
    }
  }
}
