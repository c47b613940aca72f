/*
 * Moves record data between the in-memory record list myDatabase and the tab controls of the main
 * form. DisplayRecord fills the controls of every template tab from a RecordData, and SaveRecord
 * writes them back, so handlers that need the current on-screen values call SaveRecord(DataNumber)
 * first. DataNumber is a 1-based position in myDatabase that most methods share. Each tab keeps
 * its values in FSData rows whose shape depends on the tab's datatype, and AllocateRecord sets
 * that shape. Other helpers handle field clicks, build a web summary query, make new IDs and auto
 * numbers, and keep shared drop-down notes in step.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SourceGrid;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using LJ.Controls;
using RichTextBoxExtended;
using System.Web;
using DB.Model;
namespace DB
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Handles the buttons of a description tab by matching the button's caption without regard
        /// to case, and falls through to a plain field copy for any other caption.
        /// </summary>
        private void Description_Function_Click(object sender, EventArgs e)
        {
            // Saves first so the record holds what is on screen before the mailing address is
            // rebuilt or another form is opened.
            SaveRecord(DataNumber);
            Button b = sender as Button;
            // The mailing address is built line by line: the record name, street 1, street 2, then
            // a "City, State" line, then country and zip. Nothing happens if no rich edit is named
            // "Mailing Address".
            if ("copy home to mailing address".Equals(b.Text.ToLower()))
            {
                 RichTextBoxExtended.RichTextBoxExtended mailAddress= FindRichEdit("Mailing Address");
                if (mailAddress!=null)
                {
                    // City and state are joined into one line before being appended. For example,
                    // "Springfield" and "IL" give "Springfield, IL".
                    String csz = FindTextBox("Home City").Text;
                    csz += ", " + FindTextBox("Home State").Text;
                    mailAddress.Text = this.nameBox.Text;
                    AppendRichTextBox("Home Street 1", mailAddress);
                    AppendRichTextBox("Home Street 2", mailAddress);
                    mailAddress.Text = mailAddress.Text + "\r\n" + csz;
                    AppendRichTextBox("Home Country", mailAddress);
                    AppendRichTextBox("Home Zip Code", mailAddress);
                }
            } else if("copy work to mailing address".Equals(b.Text.ToLower()))
            {
                RichTextBoxExtended.RichTextBoxExtended mailAddress = FindRichEdit("Mailing Address");
                if (mailAddress != null)
                {
                    String csz = FindTextBox("Work City").Text;
                    csz += ", " + FindTextBox("Work State").Text;
                    mailAddress.Text = this.nameBox.Text;
                    AppendRichTextBox("Work Street 1", mailAddress);
                    AppendRichTextBox("Work Street 2", mailAddress);
                    mailAddress.Text = mailAddress.Text + "\r\n" + csz;
                    AppendRichTextBox("Work Country", mailAddress);
                    AppendRichTextBox("Work Zip Code", mailAddress);
                }
            } else if("find book".Equals(b.Text.ToLower()))
            {
                FindBook_Click(sender, e);
            } else
            {
                // Any other caption copies four home fields into the matching mailing fields by
                // name.
                CopyTextbox("Home Address", "Mailing Address");
                CopyTextbox("Home State", "Mailing State");
                CopyTextbox("Home City", "Mailing City");
                CopyTextbox("Home Zip", "Mailing Zip");
            }
        }

        /// <summary>
        /// Reacts to a click on a description field according to that field's template type. The
        /// field's index comes from the TextBox Tag, and the tab comes from the selected page of
        /// RecordBook.
        /// </summary>
        private void textBox_Click(object sender, EventArgs e)
        {
            TextBox textBox = (TextBox)sender;
            int tabindex, fieldindex;
            string ft;
            tabindex=RecordBook.SelectedIndex;
            TabDefinition def = template.TabPages[tabindex];
            // The Tag holds the field's position in the tab definition, so it indexes both
            // FieldTypes and FieldChoices.
            fieldindex = Convert.ToInt32(textBox.Tag);
            ft = def.FieldTypes[fieldindex].ToLower();
            // A read-only record leaves the box locked and opens no menu or dialog.
            if (readonlyBox.Checked)
            {
                textBox.ReadOnly = true;
                return;
            }
            // Menu fields pop up a drop-down at the mouse position, built from the field's
            // choices. The box is locked while the menu is set up and shown, and released
            // afterward.
            if (ft == "menu")
            {
                textBox.ReadOnly = true;
                ToolStripDropDownMenu m = new ToolStripDropDownMenu();
                m.ShowImageMargin = false;
                // Choices are stored as one string with a newline between items, so "Red\nGreen"
                // becomes two menu entries.
                string[] r = def.FieldChoices[fieldindex].Split('\n');
                GlobalCount = 0;
                CreateMenu(m, r, textBox.Tag, 0);
                m.Show(Cursor.Position);
                textBox.ReadOnly = false;
            }
            // The file dialog opens with the field's current text as its file name, and the
            // dialog's file name is written back into the box afterward.
            if (ft == "file")
            {
                textBox.ReadOnly = true;
                this.OpenFieldFile.FileName = textBox.Text;
                this.OpenFieldFile.ShowDialog();
                textBox.Text = this.OpenFieldFile.FileName;
                textBox.ReadOnly = false;
            }
            // URL and email fields edit two values through URLDialog's static fields. The visible
            // title goes to the box, and the link goes to HiddenFieldData of the stored record.
            if (ft == "url" || ft == "email address")
            {
                RecordData r;
                URLDialog d = new URLDialog();
                // The record is taken straight from myDatabase, so the link is stored in it at
                // once and needs no SaveRecord.
                r = myDatabase[DataNumber - 1];
                URLDialog.mode = ft;
                URLDialog.title = textBox.Text;
                URLDialog.url = r.tab[RecordBook.SelectedIndex].FSData[0].HiddenFieldData[fieldindex];
                CenterForm(d);
                d.ShowDialog();
                textBox.Text = URLDialog.title;
                r.tab[RecordBook.SelectedIndex].FSData[0].HiddenFieldData[fieldindex] = URLDialog.url;
            }
            // Barcode fields save first so the barcode form receives the record with the current
            // screen values, then copy the form's possibly changed barcode back into the box.
            if (ft == "barcode")
            {
                SaveRecord(DataNumber);
                RecordData rec;
                textBox.ReadOnly = true;
                ViewBarcodeForm d = new ViewBarcodeForm();
                d.StartPosition = FormStartPosition.CenterParent;
                d.Barcode = textBox.Text;
                rec = myDatabase[DataNumber - 1];
                d.rec = rec;
                d.ShowDialog();
                textBox.Text = d.Barcode;
                textBox.ReadOnly = false;
            }
        }

        /// <summary>
        /// Searches depth-first through all nested child controls and returns the first control
        /// whose Name matches exactly (case-sensitive). It returns null if none matches.
        /// </summary>
        private Control GetControlByName(Control ctrl, string ctlName)
        {
            foreach (Control i in ctrl.Controls)
            {
                if (string.Compare(i.Name,ctlName,false)==0) return i;
                if (i.HasChildren)
                {
                    Control c = GetControlByName(i, ctlName);
                    if (c != null) return c;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the largest whole number stored in field f of tab t across all records, or 0 if
        /// there are no records. Text that does not parse counts as 0, so values "3", "7" and "abc"
        /// give 7.
        /// </summary>
        public static int HighestNumberInField(int t, int f)
        {
            List<int> list = new List<int> { };
            int i, d, s;
            for (i = 0; i < myDatabase.Count; i++)
            {
                string ss = myDatabase[i].tab[t].FSData[0].DisplayFieldData[f];
                s = 0;
                int.TryParse(ss, out s);
                list.Add(s);
            }
            // After sorting in ascending order, the last element is the maximum.
            list.Sort();
            d = list.Count;
            if (d == 0) return 0; else return list[d - 1];
        }

        /// <summary>
        /// Collects the distinct, non-empty keys (field 0) of notes-dropdown tab t across all
        /// records. These keys fill the combo box's item list.
        /// </summary>
        public List<string> GetAllNotesDropDowns(int t)
        {
            return myDatabase.Where((x) =>
                {
                    return !string.IsNullOrEmpty(x.tab[t].FSData[0].DisplayFieldData[0]);
                })
                .Select((x) =>
                {
                    return x.tab[t].FSData[0].DisplayFieldData[0];
                }).Distinct().ToList();
        }

        /// <summary>
        /// When a key is picked, this loads the note that is stored with that key in any record
        /// into the tab's rich edit.
        /// </summary>
        private void DropDownNotes_Change(object sender, EventArgs e)
        {
            ComboBox cb = (ComboBox)sender;
            // Mono does not always raise TextChanged for a picked key, so the lock is set here too.
            DropNoteChange(sender, e);
            // The combo's Tag holds its tab index, which DisplayRecord sets.
            int n = (int)cb.Tag;
            // Finds the distinct notes (field 1) of all records whose key matches the chosen text.
            // The first one is shown, and nothing changes if no record has that key yet.
            List<string> db = myDatabase.Where(x => x.tab[n].FSData[0].DisplayFieldData[0] == cb.Text).Select(x => x.tab[n].FSData[0].DisplayFieldData[1]).Distinct().ToList();
            if (db.Count > 0) {
                RichTextBoxExtended.RichTextBoxExtended rb = (RichTextBoxExtended.RichTextBoxExtended)GetControlByName(RecordBook, "richdropnote" + n.ToString());
                rb.RichText = db.First();
            }
        }

        /// <summary>
        /// Writes value into the note field of every record whose key for this tab equals key. This
        /// is how records that share a drop-down key keep the same note.
        /// </summary>
        void UpdateDropDowns(int tab, string key, string value)
        {
            myDatabase.Where(x => x.tab[tab].FSData[0].DisplayFieldData[0] == key).Select(x => x.tab[tab].FSData[0]).ToList().ForEach(cc => cc.DisplayFieldData[1] = value);
        }

        /// <summary>
        /// Builds a query string from the current record's title and every description field, with
        /// spaces in field names turned into underscores and values URL-encoded.
        /// </summary>
        public String CreateWebSummaryURL()
        {
            
            string url="";
            RecordData r = myDatabase[DataNumber-1];
            url = url + "itemtitle=" + HttpUtility.UrlEncode(r.Title);
            for (int i = 0; i < template.TabPages.Count; i++)
            {
                TabDefinition def = template.TabPages[i];
                if (def.datatype == "description")
                {
                    for (int j = 0; j < def.Fields.Count; j++)
                    {
                        String fname = def.FieldNames[j].Replace(" ", "_");
                        // A field name that is already in the string is skipped, so when two
                        // description tabs share a field name the first one wins. UrlEncode turns
                        // "&" in values into "%26", so a value cannot look like a field marker.
                        if (url.IndexOf("&"+fname+"=")==-1) { 
                            url = url + "&" + fname+"=";
                            url += HttpUtility.UrlEncode(r.tab[i].FSData[0].DisplayFieldData[j]);
                        }
                    }
                }
            }
            
            return "http://www.vendor.example/quicktable.exe?" + url;
        }

        /// <summary>
        /// Picks the web summary tab when it exists and the record looks filled in.
        /// </summary>
        public void SetDefaultTab()
        {
            // A WebSummaryTab of -1 means the template has no web summary tab.
            if (WebSummaryTab == -1) return;
            // A name without "untitled" in it, in any case, switches to the summary tab right
            // away.
            if (this.nameBox.Text.ToLower().IndexOf("untitled") == -1)
                this.RecordBook.SelectedIndex = WebSummaryTab;

            // Otherwise the summary tab is still chosen when any menu field in a description tab
            // holds a non-empty value.
            RecordData r = myDatabase[DataNumber - 1];
            bool showwebsummary=false;
            for (int i = 0; i < template.TabPages.Count; i++)
            {
                TabDefinition def = template.TabPages[i];
                if (def.datatype == "description")
                {
                    for (int j = 0; j < def.Fields.Count; j++)
                    {
                        if (def.FieldTypes[j].ToLower() == "menu")
                        {
                            TextBox t = (TextBox)def.Fields[j];
                            if (r.tab[i].FSData[0].DisplayFieldData[j] != "")
                                showwebsummary = true;
                        } 
                    }
                }
            }
            if (showwebsummary) this.RecordBook.SelectedIndex = WebSummaryTab;
        }

        /// <summary>
        /// Shows the record at 1-based position d. With an empty database it does nothing.
        /// </summary>
        public void DisplayRecord(int d)
        {
            if (myDatabase.Count>0) DisplayRecord(myDatabase[d - 1], d);

        }

        /// <summary>
        /// Fills every control of every template tab from r, with one branch per tab datatype, then
        /// updates the "d of count" counter.
        /// </summary>
        public void DisplayRecord(RecordData r,int d)
        {
            int i, j;

            // Any positive SearchStatus shows the record as being on the search list.
            if (r.SearchStatus>0)
            {
                this.onSearchListBtn.Checked = true;
            }
            else this.onSearchListBtn.Checked = false;
            this.nameBox.Text = r.Title;
            this.nameBox.SuperTip.Items.Clear();
            // When the option is on, the name box tooltip shows the record's ID.
            if (MainForm.ShowIDHint)
            {
                DevExpress.Utils.SuperToolTip tt = new DevExpress.Utils.SuperToolTip();
                tt.Items.Add("Record ID");
                tt.Items.Add(r.ID);
                this.nameBox.SuperTip = tt;
            }

            // Setting the box raises CheckedChanged, whose handler saves the screen, still showing
            // the previous record, into this one; so it is set quietly and the screen redone.
            if (this.readonlyBox.Checked != r.ReadOnly)
            {
                this.readonlyBox.CheckedChanged -= readonlyBox_CheckedChanged;
                this.readonlyBox.Checked = r.ReadOnly;
                this.readonlyBox.CheckedChanged += readonlyBox_CheckedChanged;
                SetupScreen(false);
            }
            for (i = 0; i < template.TabPages.Count; i++)
            {
                TabDefinition def = template.TabPages[i];
                if (def.datatype=="description")
                {
                    for (j = 0; j < def.Fields.Count; j++)
                    {
                        // These types are plain text boxes that take the stored display text and
                        // the record's read-only state.
                        if (def.FieldTypes[j].ToLower() == "text" || def.FieldTypes[j].ToLower() == "url" || def.FieldTypes[j].ToLower() == "email address" || def.FieldTypes[j].ToLower() == "auto number" || def.FieldTypes[j].ToLower() == "multiline" || def.FieldTypes[j].ToLower()=="number" || def.FieldTypes[j].ToLower()== "money" || def.FieldTypes[j].ToLower()=="barcode" || def.FieldTypes[j].ToLower()=="quantity")
                        {
                            TextBox t = (TextBox)def.Fields[j];
                            t.Text=r.tab[i].FSData[0].DisplayFieldData[j];
                            t.ReadOnly = r.ReadOnly;
                        }
                        else if (def.FieldTypes[j].ToLower()=="menu")
                        {
                             TextBox t = (TextBox)def.Fields[j];
                            // Menu fields show the short display text or the hidden full text,
                            // depending on the ShortDescriptions setting.
                            if (MainForm.ShortDescriptions)
                            t.Text = r.tab[i].FSData[0].DisplayFieldData[j]; else
                                    t.Text = r.tab[i].FSData[0].HiddenFieldData[j];
                        }
                        else if (def.FieldTypes[j].ToLower()=="date")
                        {
                            DateTimePicker t= (DateTimePicker)def.Fields[j];
                            DateTime shown;
                            // The stored text must parse exactly in MainForm.DateFormat to be
                            // shown. An empty string fails the parse and shows blank.
                            if (!DateTime.TryParseExact(r.tab[i].FSData[0].DisplayFieldData[j], MainForm.DateFormat, null, System.Globalization.DateTimeStyles.None, out shown))
                            {
                                // A CustomFormat of a single space makes the picker look blank,
                                // since a DateTimePicker always holds some date and cannot show an
                                // empty value by itself. Text that is no date in the date format,
                                // e.g. a value of a field since retyped to a date, shows blank too.
                                t.CustomFormat = " ";
                            } else
                            {
                                t.CustomFormat =  MainForm.DateFormat;
                                t.Text = r.tab[i].FSData[0].DisplayFieldData[j];
                            }
                            // Mono's picker does not repaint when only its format changes.
                            t.Invalidate();

                        }
                        else if (def.FieldTypes[j].ToLower()=="button")
                        {
                            // Button fields hold no data, and continue also skips the
                            // derived/total check below.
                            continue;
                        }
                        else
                        {
                            TextBox t = (TextBox)def.Fields[j];
                            t.Text = r.tab[i].FSData[0].DisplayFieldData[j];
                            t.ReadOnly = r.ReadOnly;
                        }
                        // Derived and total fields are locked even in an editable record. This
                        // runs after the branches above, so it overrides the ReadOnly value they
                        // set.
                        if (def.FieldTypes[j].ToLower()=="derived" || def.FieldTypes[j].ToLower()=="total")
                        {
                            TextBox t = (TextBox)def.Fields[j];
                            t.ReadOnly=true;
                        }
                    }
                }
                // Checklist labels are reset from the field names, and an item is ticked only for
                // the exact stored string "true".
                if (def.datatype == "checklist")
                {
                    MyListBox l = (MyListBox)GetControlByName(RecordBook, "checklist" + i.ToString());
                    TabData checkdata = r.tab[i];
                    for (int k = 0; k < checkdata.FSData[0].DisplayFieldData.Count; k++)
                    {
                        l.Items[k] = def.FieldNames[k];
                        if (checkdata.FSData[0].DisplayFieldData[k] == "true") l.SetItemChecked(k, true);
                        else l.SetItemChecked(k, false);
                    }
                }
                // In a gridlist tab, FSData holds one FieldRows per column, and DisplayFieldData
                // holds one entry per row. Row 0 of the grid is the header, and column 0 is a
                // checkbox column.
                if (def.datatype == "gridlist")
                {
                    DevAge.Drawing.BorderLine borderlines = new DevAge.Drawing.BorderLine(Color.Silver, 1);
                    DevAge.Drawing.RectangleBorder rb = new DevAge.Drawing.RectangleBorder(borderlines, borderlines);
                    SourceGrid.Cells.Editors.TextBox tb = new SourceGrid.Cells.Editors.TextBox(typeof(string));
                    SourceGrid.Cells.Editors.TextBoxUITypeEditor date = new SourceGrid.Cells.Editors.TextBoxUITypeEditor(typeof(DateTime));
                    CellBackColorAlternate be = new CellBackColorAlternate(Color.White, Color.AliceBlue);
                    be.Border = rb;
                    
                    TabData checkdata = r.tab[i];
                    SourceGrid.Grid grid = (SourceGrid.Grid)def.Fields[0];
                    // The grid is cleared and its header rebuilt on each display so that rows from
                    // a previous record do not remain.
                    grid.Rows.Clear();
                    SourceGrid.Cells.Views.ColumnHeader header = new SourceGrid.Cells.Views.ColumnHeader();
                    DevAge.Drawing.VisualElements.ColumnHeader back = new DevAge.Drawing.VisualElements.ColumnHeader();
                    back.BackColor = Color.SlateGray;
                    back.Border = DevAge.Drawing.RectangleBorder.NoBorder;
                    header.Background = back;
                    header.ForeColor = Color.White;
                    header.Font = new Font(this.Font.FontFamily, 10.0f);
                    grid.ColumnsCount = def.FieldNames.Count;
                    grid.FixedRows = 1;
                    grid.Rows.Insert(0);
                    
                    SourceGrid.Cells.ColumnHeader h = new SourceGrid.Cells.ColumnHeader("");
                    grid.Columns[0].Width = 30;
                    grid[0, 0] = h;

                    for (int jj = 1; jj < def.FieldNames.Count; jj++)
                    {
                       try { 
                        h = new SourceGrid.Cells.ColumnHeader(def.FieldNames[jj]); 
                        // Division comes before the minus one, so a 630-pixel grid with 4 field
                        // names gives (630-30)/4-1 = 149 pixels for each data column.
                        grid.Columns[jj].Width = (grid.Size.Width - 30)/ def.FieldNames.Count() - 1;
                        grid[0, jj] = h;
                        }
                        catch (Exception ee)
                        {
                            Console.WriteLine(ee.Message);
                        }
                    }
                    // The row count comes from the first column's entry count. Grid row jj+1 holds
                    // data row jj because of the header.
                    for (int jj = 0; jj < checkdata.FSData[0].DisplayFieldData.Count; jj++)
                    {
                        try { 
                        grid.Rows.Insert(jj + 1);
                            for (int kk=0; kk < def.FieldNames.Count; kk++)
                            {
                                if (kk==0)
                                {
                                    // Only the exact string "True" ticks the checkbox. Anything
                                    // else is unticked.
                                    if ("True".Equals(checkdata.FSData[kk].DisplayFieldData[jj]))
                                        grid[jj + 1, kk] = new SourceGrid.Cells.CheckBox("", true); else grid[jj + 1, kk]= new SourceGrid.Cells.CheckBox("", false);
                                }
                                else
                                {

                                // Other columns get editable text cells that open on focus, a
                                // single click or any key, with alternating row colours.
                                grid[jj + 1, kk] = new SourceGrid.Cells.Cell(checkdata.FSData[kk].DisplayFieldData[jj]);
                                grid[jj+1, kk].Editor = tb;
                                grid[jj + 1, kk].View = be;
                                grid[jj + 1, kk].Editor.EditableMode = EditableMode.Focus | EditableMode.SingleClick | EditableMode.AnyKey;
                            }
                            }
                        } catch (Exception ee)
                        {
                            Console.WriteLine(ee.Message);
                        }
                    }
                }
                // A notes tab keeps its rich text in field 0.
                if (def.datatype=="notes")
                {
                    RichTextBoxExtended.RichTextBoxExtended t = (RichTextBoxExtended.RichTextBoxExtended)GetControlByName(RecordBook, "richnote" + i.ToString());
                    t.RichText = r.tab[i].FSData[0].DisplayFieldData[0];
                }
                // A notes-dropdown tab holds a key in field 0 and its note in field 1. The handler
                // is removed before it is added so that repeated displays attach it only once.
                if (def.datatype=="notesdropdown")
                {
                    ComboBox cb = (ComboBox)GetControlByName(RecordBook, "cb" + i.ToString());
                    cb.Text = r.tab[i].FSData[0].DisplayFieldData[0];
                    cb.Tag = i;
                    cb.SelectedIndexChanged -= DropDownNotes_Change;
                    cb.SelectedIndexChanged += DropDownNotes_Change;
                    cb.Items.Clear();
                    // The item list is rebuilt from the keys of all records, so keys added in
                    // other records appear here too.
                    List<string> keys = GetAllNotesDropDowns(i);
                    for (int k = 0; k < keys.Count; k++)
                    {
                        cb.Items.Add(keys[k]);
                    }
                    RichTextBoxExtended.RichTextBoxExtended rc = (RichTextBoxExtended.RichTextBoxExtended)GetControlByName(RecordBook, "richdropnote" + i.ToString());
                    rc.RichText = r.tab[i].FSData[0].DisplayFieldData[1];
                        // The note can be edited only when a key is chosen and the record is not
                        // read-only.
                        if (cb.Text=="" || r.ReadOnly)
                        {
                       rc.ReadOnly = true;
                        } else
                    {
                        rc.ReadOnly = false;
                    }
                }
                // A grid tab holds one FieldRows per grid row. The tab's tag is the row to select
                // and mark.
                if (def.datatype=="grid")
                {
                    LJ.Controls.Grid g = (LJ.Controls.Grid)GetControlByName(RecordBook, "grid" + i.ToString());
                    g.ClearAll();
                    TabData td = r.tab[i];
                    for (int k = 0; k < td.FSData.Count; k++)
                    {
                        g.AppendRow();
                        for (int l = 0; l < g.Columns.Count; l++)
                        {
                            g.SetCell(k, l, r.tab[i].FSData[k].DisplayFieldData[l]);
                        }
                    }
                    int n = r.tab[i].tag;
                    g.SelectCell(n, 0);
                    g.MarkRow(n);
                    g.Refresh();
                }
                // An image tab stops any playing video before reloading its list. Its tag is the
                // selected row, where -1 means none.
                if (def.datatype=="image")
                {
                    StopVideo(i);
                    LJ.Controls.Grid g = (LJ.Controls.Grid)GetControlByName(RecordBook, "grid" + i.ToString());
                    g.ClearAll();
                    TabData td = r.tab[i];
                    CheckBox cb = (CheckBox)GetControlByName(RecordBook, "ImageAutoSizeBtn" + i.ToString());
                    cb.Checked = autosizeImage;
                    for (int k = 0; k < td.FSData.Count; k++)
                    {
                        g.AppendRow();
                        // Grid columns 0 and 1 show data items 1 and 2. Item 4 holds the copied
                        // image passed to DisplayImage.
                        for (int l = 1; l < 3; l++)
                        {
                            g.SetCell(k, l-1, r.tab[i].FSData[k].DisplayFieldData[l]);
                        }
                    }
                    int n = r.tab[i].tag;
                    // When no row was selected but rows exist, the first row is used.
                    if (n == -1 && td.FSData.Count>0) { n = 0; }
                    // The image is drawn only for a valid row while this tab is the visible page.
                    // Otherwise the image area is cleared.
                    if (n > -1 && n < td.FSData.Count && this.RecordBook.SelectedIndex==i)
                    {
                        DisplayImage(td.FSData[n].DisplayFieldData[4]);
                    } else
                    {
                        ClearImage();
                    }

                    g.SelectCell(n, 0);
                    g.MarkRow(n);
                    g.Refresh();
                    
                }
            }
            recounter.Text = d.ToString() + " of " + myDatabase.Count.ToString();
        }

        /// <summary>
        /// Copies the screen back into the record at 1-based position d, with one branch per tab
        /// datatype, mirroring DisplayRecord. It does nothing when the database is empty.
        /// </summary>
        public void SaveRecord(int d)
        {
            if (myDatabase.Count < 1) return;
            RecordData r = myDatabase[d - 1];
            r.Title = this.nameBox.Text;
            r.ReadOnly = this.readonlyBox.Checked;
            // Ticking the search box keeps an existing positive SearchStatus and sets 1 only when
            // it was 0. Unticking always resets it to 0.
            if (onSearchListBtn.Checked)
            {
                if (r.SearchStatus==0) r.SearchStatus = 1;
            } else
            {
                r.SearchStatus = 0;
            }
            for (int i = 0; i < template.TabPages.Count; i++)
            {
                TabDefinition def = template.TabPages[i];
                if (def.datatype == "description")
                {
                    for (int j = 0; j < def.Fields.Count; j++)
                    {
                        // These text-box types store their text as the display value. The hidden
                        // value is left as it was.
                        if (def.FieldTypes[j].ToLower() == "url" || def.FieldTypes[j].ToLower() == "multiline" || def.FieldTypes[j].ToLower() == "auto number" || def.FieldTypes[j].ToLower() == "money" || def.FieldTypes[j].ToLower()=="number" || def.FieldTypes[j].ToLower()=="barcode" || def.FieldTypes[j].ToLower()=="quantity")
                        {
                            TextBox t = (TextBox)def.Fields[j];
                            r.tab[i].FSData[0].DisplayFieldData[j] = t.Text;
                        }
                        else if (def.FieldTypes[j].ToLower()=="date")
                        {
                            DateTimePicker t = (DateTimePicker)def.Fields[j];
                            r.tab[i].FSData[0].DisplayFieldData[j] = t.Text;

                        }
                        else if (def.FieldTypes[j].ToLower()=="button" || def.FieldTypes[j].ToLower()=="menu")
                        {

                        }
                        else
                        {
                            // Any other type, text and email address included, is read from its
                            // TextBox. Button and menu fields fall into the empty branch above, so
                            // their stored values are not changed here.
                            TextBox t = (TextBox)def.Fields[j];
                            r.tab[i].FSData[0].DisplayFieldData[j] = t.Text;
                        }
                    }
                }
                // Each checklist item is stored as "true" or "false", the same strings
                // DisplayRecord checks.
                if (def.datatype == "checklist")
                {
                    MyListBox l = (MyListBox)GetControlByName(RecordBook, "checklist" + i.ToString());
                    for (int k = 0; k < l.Items.Count; k++)
                    {
                        if (l.GetItemChecked(k)) r.tab[i].FSData[0].DisplayFieldData[k] = "true";
                        else r.tab[i].FSData[0].DisplayFieldData[k] = "false";
                    }
                }
                if (def.datatype == "notes")
                {
                    RichTextBoxExtended.RichTextBoxExtended t = (RichTextBoxExtended.RichTextBoxExtended)GetControlByName(RecordBook, "richnote" + i.ToString());
                    r.tab[i].FSData[0].DisplayFieldData[0] = t.RichText;
                    r.tab[i].FSData[0].HiddenFieldData[0] = t.Text;
                }
                // Gridlist columns are emptied and refilled from grid rows 1 onward, skipping the
                // header row. The stored row count therefore follows the grid's current row count.
                if (def.datatype == "gridlist")
                {
                    SourceGrid.Grid g = (SourceGrid.Grid)GetControlByName(RecordBook, "grid" + i.ToString());
                    for (int l = 0; l < g.Columns.Count; l++)
                    {
                        r.tab[i].FSData[l].DisplayFieldData.Clear();
                        r.tab[i].FSData[l].HiddenFieldData.Clear();
                    }
                    for (int k = 1; k < g.Rows.Count; k++)
                    {
                        for (int l = 0; l < g.Columns.Count; l++)
                        {
                            String t = g.GetCell(k, l).ToString();
                            r.tab[i].FSData[l].DisplayFieldData.Add(t);
                            // HiddenFieldData gets an empty entry for each cell so it stays the
                            // same length as DisplayFieldData.
                            r.tab[i].FSData[l].HiddenFieldData.Add("");
                        }
                    }
                }
                // The key and note are saved, then copied into every record with the same key, so
                // all of them share the edited note.
                if (def.datatype=="notesdropdown")
                {
                    ComboBox cb = (ComboBox)GetControlByName(RecordBook, "cb" + i.ToString());
                    r.tab[i].FSData[0].DisplayFieldData[0] = cb.Text;
                    RichTextBoxExtended.RichTextBoxExtended rc = (RichTextBoxExtended.RichTextBoxExtended)GetControlByName(RecordBook, "richdropnote" + i.ToString());
                    r.tab[i].FSData[0].DisplayFieldData[1] = rc.RichText;
                    UpdateDropDowns(i, cb.Text, rc.RichText);
                }
            }
            // Writes the record back into its slot in the list.
            myDatabase[d - 1] = r;
        }

        /// <summary>
        /// Makes a 10-character ID, each character drawn from 36 possible values. Values 0 to 25
        /// become letters A to Z, and higher values are shifted by a fixed character offset
        /// instead. Drawing repeats until the ID matches no existing record's ID.
        /// </summary>
        public static string ComputeNewRecordID()
        {
            string s = "";
            int n, r;
            bool b = true;
            Random rand = new Random();
            while (b)
            {
                b = false;
                s = "";
                for (n = 0; n < 10; n++)
                {
                    r = rand.Next(0, 36);
                    if (r > 25)
                    {
                        s += ((char)(r + '\x16')).ToString();
                    }
                    else s += ((char)(r + 'A')).ToString();
                }
                for (int i = 0; i < myDatabase.Count; i++)
                {
                    if (myDatabase[i].ID == s) b = true;
                }
            }
            return s;
        }

        /// <summary>
        /// Builds a new, empty record that matches the current template. The FSData shape for each
        /// tab depends on the tab datatype, and DisplayRecord and SaveRecord index into that same
        /// shape.
        /// </summary>
        public static RecordData AllocateRecord()
        {
            int k, n;
            RecordData r = new RecordData();
            r.tab = new List<TabData> { };
            r.special = new List<SpecialData> { };
            r.ID = ComputeNewRecordID();
            r.SearchStatus = 0;
            r.Title = "";
            for (n = 0; n < template.TabPages.Count; n++)
            {
                TabDefinition t = template.TabPages[n];
                TabData td = new TabData();
                // A tag of -1 means no row is selected. Grid and image tabs start with no FSData
                // rows.
                td.tag = -1;
                td.FSData = new List<FieldRows> { };
                td.FSStream = new MemoryStream();
                // A description tab gets one row with one display and one hidden entry per field,
                // so field index j works in both lists.
                if (t.datatype == "description")
                {
                    FieldRows accessdata = new FieldRows();
                    accessdata.DisplayFieldData = new List<string> { };
                    accessdata.HiddenFieldData = new List<string> { };
                    for (k = 0; k < t.FieldNames.Count; k++)
                    {
                        accessdata.DisplayFieldData.Add("");
                        accessdata.HiddenFieldData.Add("");
                    }
                    td.FSData.Add(accessdata);
                    for (k = 0; k < t.FieldNames.Count; k++)
                    {
                        if (t.FieldTypes[k].ToLower() == "auto number")
                        {
                            string ss;
                            // An auto number is one more than the highest value in that field
                            // across existing records. With stored values 3 and 7 it gets 8, and
                            // with no records it gets 1.
                            ss = (MainForm.HighestNumberInField(n, k) + 1).ToString();
                            td.FSData[0].DisplayFieldData[k] = ss;
                            td.FSData[0].HiddenFieldData[k] = ss;
                        }
                        else 
                        if (t.FieldTypes[k].ToLower()=="number")
                        {
                            td.FSData[0].DisplayFieldData[k] = "0";
                            td.FSData[0].HiddenFieldData[k] = "0";
                        }
                        else if (t.FieldTypes[k].ToLower()=="money")
                        {
                            td.FSData[0].DisplayFieldData[k] = "0.00";
                            td.FSData[0].HiddenFieldData[k] = "0.00";
                        }
                        else if (t.FieldTypes[k].ToLower() == "quantity")
                        {
                            td.FSData[0].DisplayFieldData[k] = "0";
                            td.FSData[0].HiddenFieldData[k] = "0";
                        }
                        else
                        {
                            td.FSData[0].DisplayFieldData[k] = "";
                            td.FSData[0].HiddenFieldData[k] = "";
                        }
                    }
                }
                // A checklist starts with every item unticked.
                if (t.datatype == "checklist")
                {
                    FieldRows accessdata = new FieldRows();
                    accessdata.DisplayFieldData = new List<string> { };
                    accessdata.HiddenFieldData = new List<string> { };
                    td.FSData.Add(accessdata);
                    for (k = 0; k < t.FieldNames.Count; k++)
                    {
                        td.FSData[0].DisplayFieldData.Add("false");
                        td.FSData[0].HiddenFieldData.Add("");
                    }
                }
                if (t.datatype == "notes")
                {
                    FieldRows accessdata = new FieldRows();
                    accessdata.DisplayFieldData = new List<string> { };
                    accessdata.HiddenFieldData = new List<string> { };
                    td.FSData.Add(accessdata);
                    td.FSData[0].DisplayFieldData.Add("");
                    td.FSData[0].HiddenFieldData.Add("");
                }

                // A notes-dropdown tab starts with two empty entries, a key and a note.
                if (t.datatype == "notesdropdown")
                {
                    FieldRows accessdata = new FieldRows();
                    accessdata.DisplayFieldData = new List<string> { };
                    accessdata.HiddenFieldData = new List<string> { };
                    td.FSData.Add(accessdata);
                    td.FSData[0].DisplayFieldData.Add("");
                    td.FSData[0].HiddenFieldData.Add("");
                    td.FSData[0].DisplayFieldData.Add("");
                    td.FSData[0].HiddenFieldData.Add("");
                }
                // A gridlist starts with one FieldRows per column, filled from the tab's default
                // table row by row, with an empty hidden entry for each cell.
                if (t.datatype == "gridlist")
                {

                    LoadTable(n.ToString() + "data.dat", t.DefaultData);
                    for (k = 0; k < t.FieldNames.Count; k++)
                    {
                        FieldRows accessdata = new FieldRows();
                        accessdata.DisplayFieldData = new List<string> { };
                        accessdata.HiddenFieldData = new List<string> { };
                        td.FSData.Add(accessdata);
                    }
                    for (k = 0; k < t.FieldNames.Count; k++)
                    {
                        for (int l = 0; l < t.DefaultData.Rows.Count; l++)
                        {
                            td.FSData[k].DisplayFieldData.Add(t.DefaultData.Rows[l][k].ToString());
                            td.FSData[k].HiddenFieldData.Add("");
                        }
                    }
                }
                r.tab.Add(td);
            }
            // Invoice settings are copied from the default invoice, and the invoice number, text
            // and logo start empty.
            r.Invoice.HeaderText = defaultInvoice.Header;
            r.Invoice.FooterText = defaultInvoice.Footer;
            r.Invoice.FromAddress = defaultInvoice.FromAddress;
            r.Invoice.InvoiceText = "";
            r.Invoice.Tax1Name = defaultInvoice.Tax1Name;
            r.Invoice.Tax1Rate = defaultInvoice.Tax1Rate;
            r.Invoice.Tax1Labor = defaultInvoice.Tax1Labor;
            r.Invoice.Tax1Materials=defaultInvoice.Tax1Materials;
            r.Invoice.Tax1Other=defaultInvoice.Tax1Other;
            r.Invoice.Tax2Name = defaultInvoice.Tax2Name;
            r.Invoice.Tax2Rate = defaultInvoice.Tax2Rate;
            r.Invoice.Tax2Labor = defaultInvoice.Tax2Labor;
            r.Invoice.Tax2Materials = defaultInvoice.Tax2Materials;
            r.Invoice.Tax2Other = defaultInvoice.Tax2Other;
            r.Invoice.InvoiceNumber = "";
            r.Invoice.LogoFile = "";
            r.Invoice.SameAsBill = true;
            return r;
        }

        /// <summary>
        /// Appends a new record, makes it current and shows it on the first tab.
        /// </summary>
        public void CreateNewRecord()
        {
            RecordData rd = AllocateRecord();
            DataNumber++;
            // The title number is one more than the record count before adding, so with 4 records
            // the new title is "Untitled 5".
            rd.Title = "Untitled " + (myDatabase.Count + 1).ToString();
            rd.ReadOnly = false;
            myDatabase.Add(rd);
            // DataNumber is then set to the new last position, whatever the increment above gave.
            DataNumber = myDatabase.Count();
            DisplayRecord(DataNumber);
            RecordBook.SelectedIndex = 0;
        }

        /// <summary>
        /// Saves the current record before a new one is created and shown in its place.
        /// </summary>
        private void tbCreateRecord_Click(object sender, EventArgs e)
         {

            SaveRecord(DataNumber);
            // An unregistered copy refuses to add a record once there are 10 or more.
            if (isRegistered==false && myDatabase.Count() > 9)
            {
                MessageBox.Show("The trial edition is limited to a maximum of 10 records.  If you have any questions please email us at info@vendor.example.");
               return;
            }
            CreateNewRecord();
        }
    }
}
