/*
 * Builds and drives the record-entry screen from the static template: SetupScreen walks
 * template.TabPages, creating or reusing one RecordBook page per template page and handing it to a
 * renderer chosen by the page's datatype. For description pages, RenderDescriptionTab divides the
 * fields between a left and a right panel by weight, and AddDataBox picks a control kind from each
 * field's type. Each control is appended to TabDefinition.Fields, and each label's caption is
 * recorded in the shared ListDisplay. The event handlers then find controls again by field index
 * or name, write menu choices into the current record, and recompute derived and total fields
 * whenever text changes.
 */
namespace DB
{
    using Bevel;
    using DevExpress.XtraReports;
    using DevExpress.XtraReports.UI;
    using GenericParsing;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO.Compression;
    using System.Linq;
    using System.Windows.Forms;
    using System.Xml.Serialization;

    public partial class MainForm : Form
    {
        /// <summary>
        /// Shared template that every method here reads. SetupScreen renders template page i into
        /// RecordBook.TabPages[i], so the handlers use RecordBook.SelectedIndex to index
        /// template.TabPages.
        /// </summary>
        public static TemplateDefintion template = new TemplateDefintion();
        /// <summary>
        /// Read position in the choices array for CreateMenu, which advances it across its
        /// recursive calls and never resets it, so each menu build begins at whatever value it
        /// holds.
        /// </summary>
        public static int GlobalCount = 0;
        /// <summary>
        /// Border given to both description panels; AddBevel draws a frame over each panel as well.
        /// </summary>
        public static BorderStyle bs = BorderStyle.None;

        /// <summary>
        /// One entry per displayed field, keyed by tab name and field tag. SetupScreen clears it
        /// and adds the title entry first, and AddDataBox then adds or renames the entry for each
        /// field.
        /// </summary>
        public static List<ListDisplayField> ListDisplay = new List<ListDisplayField>();

        /// <summary>
        /// Day, three-letter month and four-digit year joined by hyphens; DateChange reapplies it
        /// after the clear button has blanked a picker.
        /// </summary>
        public static string DateFormat = "dd-MMM-yyyy";

        /// <summary>
        /// Places a label and, according to the field type dt, an input control at row `top` of
        /// panel p; the pixel top is 20 + top * hspace, so with hspace 30, row 3 sits at 110.
        /// Control names join the tab name, a kind code and the tag, and each control is added only
        /// when p does not already contain it, so the getters can hand back controls left by an
        /// earlier render.
        /// </summary>
        public void AddDataBox(string labelcaption, int hspace, int top, int left, int tag, int width, string dt, TabDefinition d, Panel p)
        {
            Label lb = GetLabel(d.name + ":lb:" + tag.ToString(), p);
            lb.Text = labelcaption;
            lb.Width = 120;
            lb.Top = 20 + top * hspace;
            lb.Left = left;
            // Unsubscribing before subscribing keeps a single Click handler on a label that is
            // reused across repeated renders; the text box handlers below follow the same pattern.
            lb.Click -= FieldLabel_Click;
            lb.Click += FieldLabel_Click;

            if (!p.Controls.Contains(lb))
            {
                p.Controls.Add(lb);
            }
            // The tag is the field's index in the tab definition; FieldLabel_Click converts it
            // back to index FieldTypes and FieldChoices.
            lb.Tag = tag;

            // Each of these types gets a plain text box. A dt value that matches none of the
            // branches gets only the label and its list entry, with no input control and no entry
            // in d.Fields.
            if (dt == "text" || dt == "menu" || dt == "file" || dt == "auto number" || dt == "money" || dt == "number" || dt == "barcode" || dt == "quantity" || dt == "derived" || dt == "total")
            {
                TextBox tb = GetTextbox(d.name + ":tb:" + tag.ToString(), p);
                tb.Top = 20 + top * hspace;
                tb.Left = left + 120;
                tb.Tag = tag;
                // With the width of panel width - 130 passed in by RenderDescriptionTab, the box
                // runs from left + 120 to left + 90 + width.
                tb.Width = width - 30;
                
                tb.Click -= textBox_Click;
                tb.Click += textBox_Click;
                tb.TextChanged -= textBox_Changed;
                tb.TextChanged += textBox_Changed;


                if (!p.Controls.Contains(tb))
                {
                    p.Controls.Add(tb);
                }
                // Controls are appended in render order, and lookups elsewhere such as t.Fields[f]
                // treat the position as the field index.
                d.Fields.Add(tb);
            }
            else if (dt == "invisible")
            {
                TextBox tb = GetTextbox(d.name + ":tb:" + tag.ToString(), p);
                tb.Top = 20 + top * hspace;
                tb.Left = left + 120;
                tb.Tag = tag;
                tb.Width = width - 30;

                tb.Click -= textBox_Click;
                tb.Click += textBox_Click;
                tb.TextChanged -= textBox_Changed;
                tb.TextChanged += textBox_Changed;


                if (!p.Controls.Contains(tb))
                {
                    p.Controls.Add(tb);
                }
                // Hidden, but it still takes its place in Fields so the later indices stay
                // aligned; textBox_Changed also stops gathering a total's fields at an invisible
                // field.
                tb.Visible = false;
                d.Fields.Add(tb);

            }
            else if (dt == "url" || dt == "email address")
            {
                TextBox tb = GetTextbox(d.name + ":tb:" + tag.ToString(), p);
                tb.Top = 20 + top * hspace;
                tb.Left = left + 120;
                tb.Tag = tag;
                tb.Width = width - 30;
                // Underlined blue text, and no TextChanged handler, so editing these fields does
                // not start the derived and total recomputation.
                tb.Font = new Font(tb.Font, FontStyle.Underline);
                tb.ForeColor = Color.Blue;

                tb.Click -= textBox_Click;
                tb.Click += textBox_Click;

                if (!p.Controls.Contains(tb))
                {
                    p.Controls.Add(tb);

                }
                d.Fields.Add(tb);
            }
            else if (dt == "date")
            {
                DateTimePicker dtp = GetDateTimePicker(d.name + ":dt:" + tag.ToString(), null);
                dtp.Top = 20 + top * hspace;
                dtp.Left = left + 120;
                dtp.Tag = tag;
                // The picker is 60 pixels narrower than the full width, which leaves room for the
                // clear button beside it.
                dtp.Width = width - 60;

                dtp.Format = DateTimePickerFormat.Custom;
                dtp.CustomFormat = DateFormat;
                dtp.ValueChanged -= DateChange;
                dtp.ValueChanged += DateChange;


                if (!p.Controls.Contains(dtp))
                {
                    p.Controls.Add(dtp);
                }
                d.Fields.Add(dtp);
                
                // The button's Tag holds the picker itself, which is how DateClearBtn_Click
                // reaches the control to blank.
                Button clear = GetButton(d.name + ":dcb" + tag.ToString() + ":DateClearBtn", p);
                clear.Width = 25;
                clear.Height = 20;
                clear.Text = "";
                clear.Top = 20 + top * hspace;
                // This works out to left + width + 61; the picker ends at left + 120 + (width -
                // 60) = left + width + 60, so the button starts one pixel past the picker's right
                // edge.
                clear.Left = left + 90 + (width - 29);
                clear.Tag = dtp;
                clear.Image = Properties.Resources.clearbtn21;
                clear.ImageAlign = ContentAlignment.MiddleRight;
                clear.TextImageRelation = TextImageRelation.ImageBeforeText;

                // The Click handler is attached only when the button is newly added, so a button
                // that is reused keeps its single subscription.
                if (!p.Controls.Contains(clear))
                {
                    clear.Click += DateClearBtn_Click;
                    p.Controls.Add(clear);
                }
            }
            else if (dt == "record link")
            {
                // Uses the kind code "rl". Clicking the box opens the selection dialog through
                // RecordLinkSelect_Click.
                TextBox tb = GetTextbox(d.name + ":rl:" + tag.ToString(), p);
                tb.Top = 20 + top * hspace;
                tb.Left = left + 120;
                tb.Tag = tag;
                tb.Width = width - 60;

                tb.Click -= RecordLinkSelect_Click;
                tb.Click += RecordLinkSelect_Click;

                if (!p.Controls.Contains(tb))
                {
                    p.Controls.Add(tb);
                }
                d.Fields.Add(tb);


                // This button's Tag holds the link text box, and RecordLink_Click reads that box
                // to jump to the linked record.
                Button clear = GetButton(d.name + ":dcb" + tag.ToString() + ":RecordLinkBtn", p);
                clear.Width = 25;
                clear.Height = 20;
                clear.Text = "";
                clear.Top = 20 + top * hspace;
                clear.Left = left + 90 + (width - 29);
                clear.Tag = tb;
                clear.Image = Properties.Resources.icon_attachment;
                clear.ImageAlign = ContentAlignment.MiddleRight;
                clear.TextImageRelation = TextImageRelation.ImageBeforeText;

                if (!p.Controls.Contains(clear))
                {
                    clear.Click += RecordLink_Click;
                    p.Controls.Add(clear);
                }
            }

            // Matches on tab name and tag, renaming an existing entry's caption or adding a new
            // displayed entry. ListDisplayField is a struct (d1 is used with no constructor call),
            // so a changed copy has to be written back into the list.
            bool FoundListDisplayField = false;
            for (int i = 0; i < ListDisplay.Count; i++)
            {
                ListDisplayField f = ListDisplay[i];
                if (f.tab.Equals(d.name) && f.tag == tag)
                {
                    FoundListDisplayField = true;
                    f.field = labelcaption;
                    // Without this store the caption change would be made only on the local copy
                    // and then lost.
                    ListDisplay[i] = f;
                }

            }

            if (!FoundListDisplayField)
            {
                ListDisplayField d1;
                d1.tab = d.name;
                d1.field = labelcaption;
                d1.display = true;
                d1.tag = tag;
                ListDisplay.Add(d1);
            }


        }

        /// <summary>
        /// With a name, reuses the first control of that name found anywhere under p, searching
        /// nested children too, and otherwise adds a new bevel; with no name it always adds a new
        /// one. In both cases the bevel is then stretched to cover the whole panel as a frame.
        /// </summary>
        public static BevelControl AddBevel(Panel p, string name = "")
        {
            BevelControl bevel = new BevelControl();
            if (name != "")
            {
                Control[] found = p.Controls.Find(name, true);
                if (found.Count() > 0)
                {
                    bevel = (BevelControl)found.First();
                }
                else
                {
                    p.Controls.Add(bevel);
                }
            }
            else
            {
                p.Controls.Add(bevel);
            }


            bevel.Name = name;
            bevel.BevelType = BevelType.Frame;
            bevel.Left = 0;
            bevel.Width = p.Width;
            bevel.Top = 0;
            bevel.Height = p.Height;
            bevel.Refresh();

            return bevel;
        }
        /// <summary>
        /// Follows the same steps as AddBevel, for a TableLayoutPanel.
        /// </summary>
        public static BevelControl AddTableLayoutBevel(TableLayoutPanel p, string name = "")
        {
            BevelControl bevel = new BevelControl();
            if (name != "")
            {
                Control[] found = p.Controls.Find(name, true);
                if (found.Count() > 0)
                {
                    bevel = (BevelControl)found.First();
                }
                else
                {
                    p.Controls.Add(bevel);
                }
            }
            else
            {
                p.Controls.Add(bevel);
            }


            bevel.Name = name;
            bevel.BevelType = BevelType.Frame;
            bevel.Left = 0;
            bevel.Width = p.Width;
            bevel.Top = 0;
            bevel.Height = p.Height;
            bevel.Refresh();

            return bevel;
        }

        /// <summary>
        /// Lays a description tab's fields out in two columns of roughly equal height. A multiline
        /// field weighs 5 and any other field 1, and the split is the first index at which the
        /// running weight passes half the total. For example, the types text, multiline, text, text
        /// weigh 1, 5, 1, 1 for a total of 8 and a half of 4; the running total reaches 6 at index
        /// 1, so only field 0 goes left and fields 1 to 3 go right.
        /// </summary>
        public void RenderDescriptionTab(TabPage t, TabDefinition d)
        {

            int i;
            int hspace = 30;
            int left = 10;
            int actualTotal = 0;
            // For any non-empty type list, the loop below always overwrites this value, so it
            // takes effect only when FieldTypes is empty, where it is 0.
            int split = d.FieldNames.Count / 2;
            List<int> fieldSpace = new List<int>();

            for (int j = 0; j < d.FieldTypes.Count; j++)
            {
                if ("multiline".Equals(d.FieldTypes[j]))
                {
                    fieldSpace.Add(5);
                    actualTotal += 5;
                }
                else
                {
                    fieldSpace.Add(1);
                    actualTotal++;
                }
            }

            int total = 0;
            for (int j = 0; j < fieldSpace.Count; j++)
            {
                total += fieldSpace[j];
                if (total > actualTotal / 2)
                {
                    split = j;
                    break;
                }
            }


            t.Name = d.name;
            Panel pleft = GetPanel(t.Name + ":left", t); 
            Panel pright = GetPanel(t.Name + ":right", t); 


            pleft.Width = (t.Width / 2) - 20;
            pleft.Left = 10;
            pleft.Height = t.Height - 20;
            pleft.BorderStyle = bs;
            pleft.Top = 10;
            // Fields is rebuilt from empty on each render: the left column's controls first, then
            // the right column's, in field order.
            d.Fields.Clear();

            if (!t.Controls.Contains(pleft))
            {
                t.Controls.Add(pleft);
            }
            i = 0;

            // i counts rows. A multiline field takes three rows (2 here plus the shared i++), and
            // every other field takes one.
            for (int j = 0; j < split; j++)
            {
                if ("multiline".Equals(d.FieldTypes[j].ToLower()))
                {
                    AddMultiLine(d.FieldNames[j], hspace, i, left, j, pleft.Width - 130, d.FieldTypes[j].ToLower(), d, pleft);
                    i += 2;
                }
                else if ("button".Equals(d.FieldTypes[j].ToLower()))
                {
                    AddButton(d.FieldNames[j], hspace, i, left, j, pleft.Width - 130, d.FieldTypes[j].ToLower(), d, pleft);
                }
                else
                {
                    AddDataBox(d.FieldNames[j], hspace, i, left, j, pleft.Width - 130, d.FieldTypes[j].ToLower(), d, pleft);
                }
                i++;
            }
            // A fixed name for each panel's bevel lets a re-render find and reuse it rather than
            // stack a second one.
            MainForm.AddBevel(pleft, t.Name + "bevel:left");


            pright.Width = (t.Width / 2) - 20;
            pright.Left = (t.Width / 2) + 10;
            pright.Height = t.Height - 20;
            pright.BorderStyle = bs;
            pright.Top = 10;

            if (!t.Controls.Contains(pright))
            {
                t.Controls.Add(pright);
            }
            // Starting i at split makes i - split the row within the right column.
            i = split;

            for (int j = split; j < d.FieldNames.Count; j++)
            {
                if ("multiline".Equals(d.FieldTypes[j].ToLower()))
                {
                    // Fields that would run past the bottom of the panel end the loop, so the
                    // remaining fields get no control and no Fields entry. For a height of 300, a
                    // data row r fits while (r + 1) * 30 + 21 <= 300, which gives rows 0 to 8; row
                    // 9 needs 321.
                    if ((((i - split) * hspace) + 71) > pright.Height)
                    {
                        break;
                    }
                    // Passing pleft.Width is harmless because both panels have the same width,
                    // (t.Width / 2) - 20.
                    AddMultiLine(d.FieldNames[j], hspace, i - split, left, j, pleft.Width - 130, d.FieldTypes[j].ToLower(), d, pright);
                    i += 2;
                }
                else if ("button".Equals(d.FieldTypes[j].ToLower()))
                {
                    // Buttons are placed without the height check that the other field kinds go
                    // through.
                    AddButton(d.FieldNames[j], hspace, i - split, left, j, pleft.Width - 130, d.FieldTypes[j].ToLower(), d, pright);
                }
                else 
                {
                    if ((((i - split + 1) * hspace) + 21) > pright.Height)
                    {
                        break;
                    }
                    AddDataBox(d.FieldNames[j], hspace, i - split, left, j, pleft.Width - 130, d.FieldTypes[j].ToLower(), d, pright);
                }
                i++;
            }
            MainForm.AddBevel(pright, t.Name + "bevel:right");

            // Once any description tab has been rendered, the menu item for exporting item
            // descriptions is shown.
            exportItemDescriptionsToolStripMenuItem.Visible = true;
        }


        public void AddTabPage(string s)
        {
            RecordBook.TabPages.Add(s);
            // Mono sizes a page only once the tab control has a handle; the tabs are laid out
            // from the page size before that, so the page takes the display area now.
            RecordBook.TabPages[RecordBook.TabPages.Count - 1].Bounds = RecordBook.DisplayRectangle;
            RecordBook.TabPages[RecordBook.TabPages.Count - 1].Tag = RecordBook.TabPages[RecordBook.TabPages.Count - 1];
        }
        

        /// <summary>
        /// Rebuilds the shared autocomplete list from the current database.
        /// </summary>
        private void RecordLink_Enter(object sender, EventArgs e)
        {
            LoadAutoComplete();
        }
        /// <summary>
        /// Saves the current record, then jumps to the first record in database order, other than
        /// the current one, whose ID occurs anywhere in the link box's text. DataNumber is 1-based,
        /// so the current record sits at index DataNumber - 1; a box reading "Widget (A12)" matches
        /// a record whose ID is "A12".
        /// </summary>
        private void RecordLink_Click(object sender, EventArgs e)
        {
            TextBox tb = (sender as Button).Tag as TextBox;
            SaveRecord(DataNumber);
            for (int i = 0; i < myDatabase.Count; i++)
            {
                if (i != DataNumber - 1 && (!string.IsNullOrEmpty(tb.Text) )&& tb.Text.Contains(myDatabase[i].ID))
                {
                    DataNumber = (i + 1);
                    DisplayRecord(DataNumber);
                    // The box now shows the new record's link, which must not be followed on.
                    break;
                }
            }
        }
        
        private void RecordLinkSelect_Click(object sender, EventArgs e)
        {
            // Saving first keeps the current edits, and saving again after the box is set stores
            // the selected link with the record.
            SaveRecord(DataNumber);

            RecordLinkForm rlf = new RecordLinkForm();
            CenterForm(rlf);
            rlf.ShowDialog();
            if (!string.IsNullOrEmpty(rlf.Selected))
            {   
                (sender as TextBox).Text = rlf.Selected;
                SaveRecord(DataNumber);
            }
        }

        /// <summary>
        /// Entries take the form of the title followed by the ID in parentheses, which is the text
        /// that RecordLink_Click searches by ID.
        /// </summary>
        public static AutoCompleteStringCollection acsc = new AutoCompleteStringCollection();


        public void LoadAutoComplete()
        {
            acsc.Clear();
            foreach (RecordData d in myDatabase)
            {
                acsc.Add(d.Title + " (" + d.ID + ")");
            }
        }


        /// <summary>
        /// Builds screen from template data
        /// </summary>
        public void SetupScreen(bool first)
        {
            try
            {
                // Pages are cleared and recreated only when there are fewer pages than the template
                // defines; otherwise existing pages are resized and re-rendered in place. A first
                // setup (start, open, new database) clears each description page, whose fields may
                // have moved between its panels.
                bool clear = first;
                if (RecordBook.TabPages.Count < template.TabPages.Count)
                {
                    first = true;
                }
                else
                {
                    first = false;
                }

                if (first)
                {
                    RecordBook.TabPages.Clear();
                }
                // The first entry is the record title, with an empty tab and tag -1, so no field
                // lookup by tab and tag ever matches it.
                ListDisplay.Clear();

                int i;
                TabDefinition tab;
                ListDisplayField f;
                f.tab = "";
                f.field = RecordTitle.Text;
                f.display = true;
                f.tag = -1;
                ListDisplay.Add(f);

                SpecialFunctions.SetupSpecialFunctions(this);

 

                for (i = 0; i < template.TabPages.Count; i++)
                {
                    tab = template.TabPages[i];

                    if (first)
                    {
                        AddTabPage(tab.name);
                    }
                    else
                    {
                        // On a re-render the existing page is widened to match RecordBook, because
                        // the renderers size their panels from the page's width.
                        RecordBook.TabPages[i].Width = RecordBook.Width - 8;
                    }

                    // The datatype names are compared exactly, and a page of any other datatype
                    // gets a tab but no content.
                    if (tab.datatype == "description")
                    {
                        if (clear) RecordBook.TabPages[i].Controls.Clear();
                        RenderDescriptionTab(RecordBook.TabPages[i], template.TabPages[i]);
                    }
                    else if (tab.datatype == "notes")
                    {
                        RenderNotesTab(RecordBook.TabPages[i], template.TabPages[i], i);
                    }
                    else if (tab.datatype == "notesdropdown")
                    {
                        RenderNotesWithDropDownTab(RecordBook.TabPages[i], template.TabPages[i], i);
                    }
                    else if (tab.datatype == "checklist")
                    {
                        RenderCheckListTab(RecordBook.TabPages[i], template.TabPages[i], i);
                    }
                    else if (tab.datatype == "grid")
                    {
                        RenderGridTab(RecordBook.TabPages[i], template.TabPages[i], i);
                    }
                    else if (tab.datatype == "gridlist")
                    {
                        RenderSourceGridListTab(RecordBook.TabPages[i], template.TabPages[i], i);
                    }
                    else if (tab.datatype == "image")
                    {
                        RenderImageTab(RecordBook.TabPages[i], template.TabPages[i], i);
                    }

                }
                if (template.ApplicationName.Contains("WSS"))
                {

                    RecordBook.TabPages[0].BackColor = Color.AliceBlue;
                    RecordBook.TabPages[1].BackColor = Color.Bisque;
                    RecordBook.TabPages[2].BackColor = Color.DarkKhaki;
                    RecordBook.TabPages[3].BackColor = Color.YellowGreen;
                }

                // Each setup replaces these menus with new, empty ones.
                FieldMenu = new ToolStripDropDownMenu();
                ExportMenu = new ToolStripDropDownMenu();
                THelpMenu = new ToolStripDropDownMenu();
                TReportMenu = new ToolStripDropDownMenu();
            }
            catch (Exception ex)
            {
                // Before a template is loaded (the form's first resize) there is nothing to set up.
                if (template.TabPages != null)
                    MessageBox.Show("The screen could not be set up: " + ex.Message);
            }
        }
        /// <summary>
        /// Returns the shown text of the first description field named exactly fname, searching the
        /// tabs in template order and reading the record's first FSData row at the same tab and
        /// field indices; it returns "" when no field matches. This relies on rec.tab being aligned
        /// index for index with template.TabPages.
        /// </summary>
        public static string FindFieldValue(string fname, RecordData rec)
        {
            for (int i = 0; i < template.TabPages.Count; i++)
            {
                if (template.TabPages[i].datatype == "description")
                {
                    for (int j = 0; j < template.TabPages[i].FieldNames.Count; j++)
                    {
                        if (template.TabPages[i].FieldNames[j] == fname)
                        {
                            return rec.tab[i].FSData[0].DisplayFieldData[j];
                        }
                    }
                }
            }
            return "";
        }
        /// <summary>
        /// Saves the record, then opens the field setup dialog, passing the field's data through
        /// FieldSetupForm's static members. When the dialog sets save, the new name, type and
        /// choices are written into the template, the page is rebuilt, the matching ListDisplay
        /// caption is renamed, and the record is shown again in the new controls.
        /// </summary>
        public void FieldLabel_Click(object sender, EventArgs e)
        {
            SaveRecord(DataNumber);
            FieldSetupForm fsf = new FieldSetupForm();
            Label s = (Label)sender;
            TabDefinition tempTab = template.TabPages[RecordBook.SelectedIndex];
            int tag = Convert.ToInt32(s.Tag);
            FieldSetupForm.fname = s.Text;
            FieldSetupForm.ftype = tempTab.FieldTypes[tag];
            FieldSetupForm.fchoices = tempTab.FieldChoices[tag];
            CenterForm(fsf);
            fsf.ShowDialog();
            if (FieldSetupForm.save)
            {
                s.Text = FieldSetupForm.fname;
                tempTab.FieldNames[tag] = FieldSetupForm.fname;
                tempTab.FieldTypes[tag] = FieldSetupForm.ftype;
                tempTab.FieldChoices[tag] = FieldSetupForm.fchoices;

                // Clearing first matters when the type changes, for example from text to date: the
                // control names carry a kind code, so the old text box would otherwise stay on the
                // panel beside the new picker.
                RecordBook.TabPages[RecordBook.SelectedIndex].Controls.Clear();

                RenderDescriptionTab(RecordBook.TabPages[RecordBook.SelectedIndex], tempTab);
                for (int i = 0; i < ListDisplay.Count; i++)
                {
                    ListDisplayField f = ListDisplay[i];
                    if (f.tab == RecordBook.TabPages[RecordBook.SelectedIndex].Name && f.tag == tag)
                    {
                        f.field = FieldSetupForm.fname;
                        ListDisplay[i] = f;
                    }

                }
                // The controls were just recreated, so the record's values are loaded into them
                // again.
                DisplayRecord(DataNumber);

            }
        }

        /// <summary>
        /// The menu item's Tag is the field index, which selects both the text box and the record's
        /// data slot. Cancel does nothing and Add Category edits the field's choices. Any other
        /// item is a choice: its text becomes the shown value, and the hidden value is the item's
        /// path up through its parent items, so "Hammer" under "Hand" under "Tools" stores "Tools :
        /// Hand : Hammer". Any exception ends the handler without a message.
        /// </summary>
        void MenuClick(object sender, EventArgs e)
        {
            try
            {
                ToolStripMenuItem s = (ToolStripMenuItem)sender;
                TabDefinition tempTab = template.TabPages[RecordBook.SelectedIndex];
                TextBox tb = (TextBox)tempTab.Fields[Convert.ToInt32(s.Tag)];
                RecordData rd = myDatabase[DataNumber - 1];
                if (s.Text == "Add Category")
                {
                    MenuChoiceForm mcf = new MenuChoiceForm();
                    int tag = Convert.ToInt32(s.Tag);
                    MenuChoiceForm.fchoices = tempTab.FieldChoices[tag];
                    CenterForm(mcf);
                    mcf.ShowDialog();
                    // The choices are copied back from the dialog's static member after it closes.
                    tempTab.FieldChoices[tag] = MenuChoiceForm.fchoices;


                }
                else if (s.Text == "Clear Field")
                {
                    tb.Text = "";
                    rd.tab[RecordBook.SelectedIndex].FSData[0].DisplayFieldData[Convert.ToInt32(s.Tag)] = "";
                    rd.tab[RecordBook.SelectedIndex].FSData[0].HiddenFieldData[Convert.ToInt32(s.Tag)] = "";
                }
                else if (s.Text != "Cancel")
                {
                    tb.Text = s.Text;
                    rd.tab[RecordBook.SelectedIndex].FSData[0].DisplayFieldData[Convert.ToInt32(s.Tag)] = s.Text;

                    string hd = s.Text;

                    ToolStripMenuItem parent = s;
                    // The loop climbs until it reaches an item with no OwnerItem, which is a
                    // choice placed directly on the top menu.
                    while (parent.OwnerItem != null)
                    {
                        hd = parent.OwnerItem?.ToString() + " : " + hd;
                        parent = (ToolStripMenuItem)parent.OwnerItem;
                    }
                    rd.tab[RecordBook.SelectedIndex].FSData[0].HiddenFieldData[Convert.ToInt32(s.Tag)] = hd;
                }

            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Fills menu c from lines whose tab count gives their depth. Every menu first gets Cancel,
        /// Add Category and Clear Field. A line at this level becomes an item, a deeper line is
        /// built into the dropdown of the last item added, and a shallower line returns control to
        /// the caller. For example, "Tools", "\tHand", "\t\tHammer", "Paint" yields Tools &gt; Hand
        /// &gt; Hammer, with Paint on the top menu again.
        /// </summary>
        private void CreateMenu(ToolStripDropDownMenu c, string[] choices, object tag, int level)
        {
            c.Items.Clear();
            ToolStripDropDownItem command = (ToolStripDropDownItem)c.Items.Add("Cancel");
            command.Click += MenuClick;
            command.Tag = tag;
            command = (ToolStripDropDownItem)c.Items.Add("Add Category");
            command.Click += MenuClick;
            command.Tag = tag;
            command = (ToolStripDropDownItem)c.Items.Add("Clear Field");
            command.Click += MenuClick;
            command.Tag = tag;


            while (GlobalCount < choices.Count())
            {
                // Splitting on tabs gives depth + 1 parts, so the text of a line at level n is
                // split[n].
                string[] split = choices[GlobalCount].Split('\t');
                ToolStripDropDownItem i;
                if (split.Count() - 1 == level)
                {
                    string parent = split[level];

                    // Only trailing carriage returns and line feeds are removed from the item
                    // text.
                    parent = parent.TrimEnd('\r', '\n');
                    i = (ToolStripDropDownItem)c.Items.Add(parent);
                    i.Click += MenuClick;
                    i.Tag = tag;
                    GlobalCount++;
                }
                else if (split.Count() - 1 > level)
                {
                    i = (ToolStripDropDownItem)c.Items[c.Items.Count - 1];
                    // This does not advance GlobalCount here; the recursive call consumes the
                    // deeper lines and returns at the first line that is not deeper than its
                    // level.
                    CreateMenu((ToolStripDropDownMenu)i.DropDown, choices, tag, level + 1);
                }
                else //previous level done
                {
                    return;
                }
            }
        }


        /// <summary>
        /// Centres the form over the first open application form, not necessarily this one. A
        /// parent at (100, 100) sized 800 x 600 places a 400 x 300 dialog at (300, 250).
        /// </summary>
        public static void CenterForm(Form theForm)
        {
            Form parent = System.Windows.Forms.Application.OpenForms[0];
            theForm.StartPosition = FormStartPosition.Manual;
            Point parentLocation = new Point(parent.Location.X + (parent.Width - theForm.Width) / 2, parent.Location.Y + (parent.Height - theForm.Height) / 2);
            theForm.Location = parentLocation;
        }

        /// <summary>
        /// Keeps the selected tab's drop-down note box read-only while the combo box is empty, so
        /// notes can be typed only once a choice has been made.
        /// </summary>
        private void DropNoteChange(object sender, EventArgs e)
        {
            ComboBox cb = (ComboBox)sender;

            TabDefinition tab = template.TabPages[RecordBook.SelectedIndex];
            string richtextname = "richdropnote" + RecordBook.SelectedIndex.ToString();
            Control[] rt = this.Controls.Find(richtextname, true);
            if (rt.Count() > 0)
            {
                RichTextBoxExtended.RichTextBoxExtended r = (RichTextBoxExtended.RichTextBoxExtended)rt.First();
                if (cb.Text == "")
                {
                    r.ReadOnly = true;
                }
                else
                {
                    r.ReadOnly = false;
                }
            }
        }
        /// <summary>
        /// Returns the index of the first field whose name matches while ignoring case, or -1 when
        /// there is none.
        /// </summary>
        int FindFieldOnTab(string fieldname, TabDefinition t)
        {
            int result = -1;
            for (int i = 0; i < t.FieldNames.Count; i++)
            {
                if (t.FieldNames[i].ToLower() == fieldname.ToLower())
                {
                    return i;
                }
            }
            return result;

        }
        /// <summary>
        /// Sums the parsed text of the named fields on the selected tab, or on the tab given by a
        /// non-negative tab. Text that does not parse counts as 0, because TryParse leaves 0 on
        /// failure. "#.##" keeps at most two decimals and drops zeros, so 3.5 + 1.25 gives "4.75",
        /// 0.5 gives ".5" and 0 gives "".
        /// </summary>
        string TotalFields(List<string> fields, int tab = -1)
        {
            TabDefinition t = template.TabPages[RecordBook.SelectedIndex];
            double result = 0;
            if (tab > -1)
            {
                t = template.TabPages[tab];
            }
            for (int i = 0; i < fields.Count; i++)
            {
                int f = FindFieldOnTab(fields[i], t);
                // A date field above the total is read by its shown text, which counts as 0.
                Control n = (Control)t.Fields[f];
                double dn = 0;
                Double.TryParse(n.Text, out dn);
                result += dn;
            }
            return result.ToString("#.##");
        }
        /// <summary>
        /// Returns the first field's number minus the second's, formatted as in TotalFields, so a
        /// sale price of 10 and a cost price of 7.5 give "2.5". When either name is missing it
        /// returns def, and the callers pass the box's current text so it stays as it is.
        /// </summary>
        string AutoDifferenceFields(string s1, string s2, string def, int tab = -1)
        {
            TabDefinition t = template.TabPages[RecordBook.SelectedIndex];
            if (tab > -1)
            {
                t = template.TabPages[tab];
            }
            int f1 = FindFieldOnTab(s1, t);
            int f2 = FindFieldOnTab(s2, t);

            if (f1 > -1 && f2 > -1)
            {
                TextBox t1 = (TextBox)t.Fields[f1];
                TextBox t2 = (TextBox)t.Fields[f2];
                double tbp1 = 0, tbp2 = 0;
                Double.TryParse(t1.Text, out tbp1);
                Double.TryParse(t2.Text, out tbp2);
                return ((tbp1 - tbp2)).ToString("#.##");
            }
            else
            {
                return def;
            }
        }
        /// <summary>
        /// Multiplies the two named fields on the selected tab, falling back to def when either
        /// name is missing.
        /// </summary>
        string AutoMultiplyFields(string s1, string s2, string def)
        {
            TabDefinition t = template.TabPages[RecordBook.SelectedIndex];
            int f1 = FindFieldOnTab(s1, t);
            int f2 = FindFieldOnTab(s2, t);

            if (f1 > -1 && f2 > -1)
            {
                TextBox t1 = (TextBox)t.Fields[f1];
                TextBox t2 = (TextBox)t.Fields[f2];
                double tbp1 = 0, tbp2 = 0;
                Double.TryParse(t1.Text, out tbp1);
                Double.TryParse(t2.Text, out tbp2);
                return ((tbp1 * tbp2)).ToString("#.##");
            }
            else
            {
                return def;
            }
        }
        /// <summary>
        /// Adds the two named fields on the selected tab, falling back to def when either name is
        /// missing.
        /// </summary>
        string AutoAddFields(string s1, string s2, string def)
        {
            TabDefinition t = template.TabPages[RecordBook.SelectedIndex];
            int f1 = FindFieldOnTab(s1, t);
            int f2 = FindFieldOnTab(s2, t);

            if (f1 > -1 && f2 > -1)
            {
                TextBox t1 = (TextBox)t.Fields[f1];
                TextBox t2 = (TextBox)t.Fields[f2];
                double tbp1 = 0, tbp2 = 0;
                Double.TryParse(t1.Text, out tbp1);
                Double.TryParse(t2.Text, out tbp2);
                return ((tbp1 + tbp2)).ToString("#.##");
            }
            else
            {
                return def;
            }
        }

        /// <summary>
        /// Works on the first template tab whatever page is selected, passing tab 0 so that
        /// AutoDifferenceFields reads the same tab's fields.
        /// </summary>
        private void StockWarning()
        {
            TabDefinition t = template.TabPages[0];
            for (int j = 0; j < t.FieldTypes.Count; j++)
            {
                if (t.FieldNames[j] == "Required (automatic)")
                {
                    TextBox tb = (TextBox)t.Fields[j];
                    tb.Text = AutoDifferenceFields("Desired Stock", "Current Stock", tb.Text, 0);
                    int i = -1;
                    Int32.TryParse(tb.Text, out i);
                    if (i > -1)
                    {
                        MessageBox.Show("Warning: Desired stock has fallen below current stock.");
                    }
                }
            }
        }

        /// <summary>
        /// Runs on any edit to a text-box field and recomputes every derived and total field on the
        /// selected tab, working in field order.
        /// </summary>
        private void textBox_Changed(object sender, EventArgs e)
        {
            TabDefinition t = template.TabPages[RecordBook.SelectedIndex];
            for (int j = 0; j < t.FieldTypes.Count; j++)
            {
                if ("derived".Equals(t.FieldTypes[j].ToLower()))
                {
                    TextBox tb = (TextBox)t.Fields[j];
                    if (t.FieldNames[j] == "Profit (automatic)")
                    {
                        tb.Text = AutoDifferenceFields("Sale Price", "Cost Price", tb.Text, -1);
                    }
                    if (t.FieldNames[j] == "Unit Profit (automatic)")
                    {
                        tb.Text = AutoDifferenceFields("Rental Charge", "Total Expenses",tb.Text,-1);
                    }
                    if (t.FieldNames[j] == "Required (automatic)")
                    {
                        tb.Text = AutoDifferenceFields("Desired Stock", "Current Stock", tb.Text, -1);
                    }
                    if (t.FieldNames[j] == "TOTAL $ / HR")
                    {
                        // The markup percentage times the salary goes through StringMath with
                        // "100", and the result is then combined with the salary field's text.
                        string markup = AutoMultiplyFields("% OF MARKUP", "SALARY   $ / HR", tb.Text);
                        markup = StringMath.DivideMoneyStrings(markup, "100");
                        int i = FindFieldOnTab("SALARY   $ / HR", t);
                        tb.Text = StringMath.AddMoneyStrings(markup, (t.Fields[i] as TextBox).Text);
                    }
                }
                // A total gathers the fields directly above it, going upward until it reaches an
                // invisible field or the top of the tab. With the types invisible, money, money,
                // total, the total field sums fields 2 and 1.
                if ("total".Equals(t.FieldTypes[j].ToLower()))
                {
                    List<string> fns = new List<string>();
                    for (int k = j - 1; k > -1; k--)
                    {
                        if ("invisible".Equals(t.FieldTypes[k].ToLower()))
                        {
                            break;
                        }
                        fns.Add(t.FieldNames[k]);
                    }
                    TextBox tb = (TextBox)t.Fields[j];
                    tb.Text = TotalFields(fns);
                    
                }
            }
        }

        /// <summary>
        /// Puts the date format back whenever the value changes, which makes a picker blanked by
        /// the clear button show its date again once a new one is picked.
        /// </summary>
        void DateChange(object sender, EventArgs e)
        {
            DateTimePicker dtp = (DateTimePicker)sender;
            dtp.CustomFormat = DateFormat;
        }

        void DateClearBtn_Click(object sender, EventArgs e)
        {

            DateTimePicker dtp = (DateTimePicker)((Button)sender).Tag;
            // Removes up to 100 subscriptions, so that DateChange cannot restore DateFormat while
            // the picker is being blanked; exactly one handler is attached again at the end.
            for (int i = 0; i < 100; i++)
            {
                dtp.ValueChanged -= DateChange;
            }
            // A single space as the custom format makes the picker show a blank.
            dtp.CustomFormat = " ";
            dtp.Text = "";
            dtp.Invalidate();
            dtp.ValueChanged += DateChange;
        }

        /// <summary>
        /// Matches the name while ignoring case and skips fields whose type is exactly "invisible";
        /// it returns null when no field matches.
        /// </summary>
        public TextBox FindTextBox(string name)
        {
            TabDefinition t = template.TabPages[RecordBook.SelectedIndex];
            name = name.ToLower();
            for (int i = 0; i < t.FieldNames.Count; i++)
            {
                if (name.Equals(t.FieldNames[i].ToLower()) && (!"invisible".Equals(t.FieldTypes[i])))
                {
                    return (TextBox)t.Fields[i];
                }
            }
            return null;
        }
        /// <summary>
        /// Does nothing unless both fields are found.
        /// </summary>
        public void CopyTextbox(string source, string dest)
        {
            TextBox ts = FindTextBox(source);
            TextBox td = FindTextBox(dest);
            if (ts != null && td != null)
            {
                td.Text = ts.Text;
            }
        }
        /// <summary>
        /// Appends the field's text on a new line, and only when that text is non-empty.
        /// </summary>
        public void AppendRichTextBox(string source, RichTextBoxExtended.RichTextBoxExtended rtb)
        {
            TextBox ts = FindTextBox(source);
            if (ts != null && rtb != null && !string.IsNullOrEmpty(ts.Text))
            {
                rtb.Text = rtb.Text + "\r\n" + ts.Text;
            }
        }
        /// <summary>
        /// Matches the tab name while ignoring case, then looks under RecordBook for the control
        /// named "richnote" followed by that tab's index; it returns null when no tab matches.
        /// </summary>
        private RichTextBoxExtended.RichTextBoxExtended FindRichEdit(string name)
        {
            for (int i = 0; i < template.TabPages.Count; i++)
            {
                if (template.TabPages[i].name.ToLower().Equals(name.ToLower()))
                {
                    return (RichTextBoxExtended.RichTextBoxExtended)GetControlByName(RecordBook, "richnote" + i.ToString());
                }
            }
            return null;
        }

    }


}
