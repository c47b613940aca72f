/*
 * Edits the default rows of the template tab chosen by EditGridDefaultDialog.SelectedIndex in an
 * on-screen grid. Load reads the tab's "<n>data.dat" table into the grid, with one column per
 * field name. Adding a row and clicking a row both open EditGridDefaultDialog, pass it the tab's
 * field definitions through its static lists, and read its Result back when save is set. The move
 * handler swaps cell values between neighbouring rows. EditTableForm_FormClosing copies every grid
 * row back into the tab's DefaultData and passes the table to MainForm.SaveTable.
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
  /// Form that edits the default rows of a tab.
  /// </summary>
  public partial class EditTableForm : Form
  {
    private Panel DisplayPanel;
    private Panel ControlPanel;
    private Button CloseBtn;
    private Button addFieldBtn;
    private Button removeFieldBtn;
    private Button MoveUpBtn;
    private Label label1;
    private Button MoveDownBtn;
    /// <summary>
    /// The grid is the working copy while the form is open; the tab's DefaultData is rebuilt from
    /// it only in the closing handler.
    /// </summary>
    public Grid data;

    public EditTableForm()
    {
      InitializeComponent();
    }

    private void EditTable_Load(object sender, EventArgs e)
    {
      MainForm.AddBevel(DisplayPanel,"");
      MainForm.AddBevel(ControlPanel,"");
      TabDefinition td = MainForm.template.TabPages[EditGridDefaultDialog.SelectedIndex];
      // With SelectedIndex 0 the file name is "0data.dat", the same name the closing handler saves
      // under.
      MainForm.LoadTable(EditGridDefaultDialog.SelectedIndex.ToString() + "data.dat", td.DefaultData);
      // Column i is built from field name i, the position that the dialog calls and the closing
      // handler rely on.
      data.Columns.Clear();
      for (int i = 0; i < td.FieldNames.Count; i++)
      {
        Column c = new Column();
        c.Text = td.FieldNames[i];
        data.Columns.Add(c);
      }
      for (int row = 0; row < td.DefaultData.Rows.Count; row++)
      {
        // Each row is appended before its cells are set, so grid row numbers match table row
        // numbers.
        data.AppendRow();
        for (int col = 0; col < td.DefaultData.Columns.Count; col++)
        {
          data.SetCell(row,col, td.DefaultData.Rows[row].Field<string>(col));
        }
      }
    }

    private void CloseBtn_Click(object sender, EventArgs e)
    {
      Close();
    }

    private List<string> SaveRow(int r)
    {
      var result = new List<string>();
      for (int i = 0; i < data.Columns.Count; i++)
      {
        result.Add(data.GetCell(r,i));
      }
      return result;

    }

    /// <summary>
    /// Only cell values move. With np 1 and r 2, row 1 is saved, row 2 is copied into it, and then
    /// the saved values go into row 2.
    /// </summary>
    private void SwapRows(int np, int r)
    {
      var saveRow = SaveRow(np); 
      for (int i = 0; i < data.Columns.Count; i++)
      {
        data.SetCell(np, i, data.GetCell(r, i));
      }
      for (int i = 0; i < data.Columns.Count; i++)
      {
        data.SetCell(r, i, saveRow[i]);
      }
    }
    /// <summary>
    /// Both move buttons share this handler and are told apart by their Text; anything other than
    /// "Move Up" moves down.
    /// </summary>
    private void MoveRowBtn_Click(object sender, EventArgs e)
    {
      var g = data;
      if (g.Rows.Count == 0) return;
      var b = (Button)sender;
      var row = g.ActivateCell.row;
      if (row < 0 || g.Rows.Count < 1 || row > g.Rows.Count - 1) return;
      int newp;
      if (b.Text == "Move Up")
      {
        // At the top, or below at the bottom, no swap happens and the row just stays selected.
        if (row > 0)
        {
          newp = row - 1;
          SwapRows(newp, row);
        }
        else newp = row;
      }
      else
      {
        if (row < g.Rows.Count - 1)
        {
          newp = row + 1;
          SwapRows(newp, row);
        }
        else newp = row;
      }
      // Marking and activating the new position keeps the moved row selected, so repeated clicks
      // keep moving it. For example, Move Up on row 2 swaps rows 1 and 2 and selects row 1.
      g.MarkRow(newp);
      g.ActivateCell.row = newp;
    }

    private void addFieldBtn_Click(object sender, EventArgs e)
    {
      var td = MainForm.template.TabPages[EditGridDefaultDialog.SelectedIndex];
      EditGridDefaultDialog form = new EditGridDefaultDialog();
      // The dialog reads these static lists as parallel lists indexed by field, so they are
      // rebuilt on every call rather than appended to.
      EditGridDefaultDialog.FieldNames = new List<string>();
      EditGridDefaultDialog.FieldTypes = new List<string>();
      EditGridDefaultDialog.FieldValues = new List<string>();
      EditGridDefaultDialog.FieldChoices = new List<string>();
      EditGridDefaultDialog.FSHiddenData = new List<string>();
      EditGridDefaultDialog.FieldUpdate = new List<string>();
      EditGridDefaultDialog.FieldUpdateFunction = new List<string>();
      for (int i = 0; i < td.FieldNames.Count; i++)
      {
        EditGridDefaultDialog.FieldNames.Add(td.FieldNames[i]);
        EditGridDefaultDialog.FieldTypes.Add(td.FieldTypes[i]);
        EditGridDefaultDialog.FieldChoices.Add(td.FieldChoices[i]);
        EditGridDefaultDialog.FieldValues.Add(string.Empty);
        EditGridDefaultDialog.FSHiddenData.Add(string.Empty);
        EditGridDefaultDialog.FieldUpdate.Add(td.FieldUpdate[i]);
        EditGridDefaultDialog.FieldUpdateFunction.Add(td.FieldUpdateFunction[i]);
      }
      MainForm.CenterForm(form);
      form.Text = "Edit Default " + td.name;
      form.ShowDialog();
      form.Dispose();
      if (EditGridDefaultDialog.save)
      {
        // The new row goes in at the active row. With no row active it goes at the last row's
        // index, which is clamped to 0 for an empty grid.
        var r = data.ActivateCell.row;
        if (r == -1)
        {
          r = data.Rows.Count - 1;
          if (r < 0) r = 0;
        }
        data.InsertRow(r);
        // Result is applied by position: field i goes into column i.
        for (int i = 0; i < EditGridDefaultDialog.Result.Count; i++)
        {
          data.SetCell(r, i, EditGridDefaultDialog.Result[i]);
        }
      }
    }

    private void removeFieldBtn_Click(object sender, EventArgs e)
    {
      int r = data.ActivateCell.row;
      if (r == -1)
      {
        MessageBox.Show("No row selected.", "Confirmation", MessageBoxButtons.OK);
        return;
      }
      DialogResult res = MessageBox.Show("Are you sure you want to remove the selected row?", "Confirmation", MessageBoxButtons.YesNo);
      if (res == DialogResult.No) return;
      data.RemoveRow(r);
    }

    private void data_Click(object sender, EventArgs e)
    {
      var r = data.ActivateCell.row;
      var td = MainForm.template.TabPages[EditGridDefaultDialog.SelectedIndex];
      EditGridDefaultDialog form = new EditGridDefaultDialog();
      EditGridDefaultDialog.FieldNames = new List<string>();
      EditGridDefaultDialog.FieldTypes = new List<string>();
      EditGridDefaultDialog.FieldValues = new List<string>();
      EditGridDefaultDialog.FieldChoices = new List<string>();
      EditGridDefaultDialog.FSHiddenData = new List<string>();
      EditGridDefaultDialog.FieldUpdate = new List<string>();
      EditGridDefaultDialog.FieldUpdateFunction = new List<string>();
      for (int i = 0; i < td.FieldNames.Count; i++)
      {
        EditGridDefaultDialog.FieldNames.Add(td.FieldNames[i]);
        EditGridDefaultDialog.FieldTypes.Add(td.FieldTypes[i]);
        EditGridDefaultDialog.FieldChoices.Add(td.FieldChoices[i]);
        // Unlike adding, the fields are filled from the clicked row's cells, and a saved Result
        // overwrites that same row.
        EditGridDefaultDialog.FieldValues.Add(data.GetCell(r,i));
        EditGridDefaultDialog.FSHiddenData.Add(string.Empty);
        EditGridDefaultDialog.FieldUpdate.Add(td.FieldUpdate[i]);
        EditGridDefaultDialog.FieldUpdateFunction.Add(td.FieldUpdateFunction[i]);
      }
      MainForm.CenterForm(form);
      form.Text = "Edit Default " + td.name;
      form.ShowDialog();
      form.Dispose();
      if (EditGridDefaultDialog.save)
      {
        for (int i = 0; i < EditGridDefaultDialog.Result.Count; i++)
        {
          data.SetCell(r, i, EditGridDefaultDialog.Result[i]);
        }
      }
    }

    private void EditTableForm_FormClosing(object sender, FormClosingEventArgs e)
    {
      var td = MainForm.template.TabPages[EditGridDefaultDialog.SelectedIndex];
      // Clearing and refilling carries removals and reorders over, so the table ends up with the
      // grid's rows in the grid's order.
      td.DefaultData.Rows.Clear();
      for (int row = 0; row < data.Rows.Count; row++)
      {
        var r = td.DefaultData.Rows.Add();
        for (int col = 0; col < data.Columns.Count; col++)
        {
          r[col] = data.GetCell(row,col);
        }
      }
      MainForm.SaveTable(EditGridDefaultDialog.SelectedIndex.ToString() + "data.dat", td.DefaultData);
    }
  }
}
