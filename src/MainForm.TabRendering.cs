/*
 * Builds and lays out the WinForms controls for several kinds of record tab: plain notes, notes
 * with a drop-down, a SourceGrid list, an editable grid with row buttons, and an image list with a
 * picture, video and PDF preview area. It also has helpers that add a multi-line field or a button
 * to a field panel, and a double-click handler that jumps from a linked grid row to another
 * record. Each render method sets the page name from the TabDefinition first, then requests each
 * control by a name built from that page name or from TabIndex, and sizes it from the page or
 * panel it sits in. A control is added to its container, and its Click handler attached, only when
 * the container does not already hold it. Other handlers use remove-then-add, so a control the
 * container already holds keeps a single subscription. Results go back into the shared
 * TabDefinition (Fields, notebox, pbox, pdfviewer), and on most tabs the readonlyBox checkbox is
 * read again on every call to enable or lock the editing controls.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using SourceGrid;
using GenericParsing;
using System.Security.Cryptography;
using LJ.Controls;
using RichTextBoxExtended;
using DevExpress.XtraReports.UI;
using DevExpress.XtraNavBar;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.Utils;
using System.Web;
using DevExpress.LookAndFeel;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using System.Linq;
using DevExpress.XtraPrinting;
using System.Net.NetworkInformation;
using System.Xml.Serialization;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Newtonsoft.Json;

namespace DB
{
    public partial class MainForm
    {
        /// <summary>
        /// Lays out a notes tab as one bordered panel inset 20 px inside the page, holding a rich
        /// text editor with a Print Label button under its right end. For a 600 x 400 page the
        /// panel is 560 x 360, the editor is 520 x 305 at (20, 20), and the button sits at (440,
        /// 335).
        /// </summary>
        public void RenderNotesTab(TabPage t, TabDefinition d, int TabIndex)
        {
            // Every control name below is built from t.Name, so the page must take the
            // definition's name before any control is requested.
            t.Name = d.name;
            Panel panel = GetPanel(t.Name + ":main");
            panel.Width = t.Width - 40;
            panel.Left = 20;
            panel.Height = t.Height - 40;
            panel.Top = 20;
            panel.BorderStyle = bs;

            if (!t.Controls.Contains(panel))
                t.Controls.Add(panel);

            // The editor's name depends only on TabIndex ("richnote" plus the index), so each tab
            // index has its own editor.
            RichTextBoxExtended.RichTextBoxExtended rtb = GetRichTextBoxExtended("richnote" + TabIndex.ToString(), panel);
            rtb.Width = panel.Width - 40;
            rtb.Left = 20;
            rtb.Height = panel.Height - 55;
            rtb.Top = 20;
            rtb.BorderStyle = BorderStyle.FixedSingle;
            // The editor is emptied on every render, so note text has to be loaded after this call
            // returns.
            rtb.RichText = "";
            rtb.Name = "richnote" + TabIndex.ToString();
            if (!panel.Controls.Contains(rtb))
                panel.Controls.Add(rtb);
            // The definition keeps the editor's name, not the control itself, so other code finds
            // the editor by that name.
            d.notebox = rtb.Name;

            Button print = GetButton(t.Name + "PrintLabel", panel);
            print.Width = 100;
            print.Height = 25;
            print.Text = "Print Label";
            // The editor ends at panel.Height - 35, so the button's top is panel.Height - 25 and
            // its 25 px height ends at the panel's bottom edge. Its left, rtb.Width - 80, equals
            // panel.Width - 120, so its right edge lines up with the editor's at panel.Width - 20.
            print.Top = rtb.Top + rtb.Height + 10;
            print.Left = rtb.Width - 80;
            print.Image = DB.Properties.Resources.print;
            print.ImageAlign = ContentAlignment.MiddleRight;
            print.TextImageRelation = TextImageRelation.ImageBeforeText;
            // The Click handler is attached only when the button is first added, so rendering the
            // tab again does not stack PrintLabel_Click calls.
            if (!panel.Controls.Contains(print))
            {
                print.Click += new EventHandler(PrintLabel_Click);
                panel.Controls.Add(print);
            }

            // The read-only state follows readonlyBox each time the tab is rendered, so rendering
            // again after the box changes updates the editor.
            if (readonlyBox.Checked)
                rtb.ReadOnly = true;
            else
                rtb.ReadOnly = false;
            
        }
        /// <summary>
        /// Lays out a notes tab with a captioned combo box in the top row and a captioned rich text
        /// editor below it. FieldNames must hold at least two entries: index 0 captions the combo
        /// box and index 1 captions the editor.
        /// </summary>
        public void RenderNotesWithDropDownTab(TabPage t, TabDefinition d, int TabIndex)
        {
            t.Name = d.name;
            Panel panel = GetPanel(t.Name + ":main");
            panel.Width = t.Width - 40;
            panel.Left = 20;
            panel.Height = t.Height - 40;
            panel.Top = 20;
            panel.BorderStyle = bs;
            if (!t.Controls.Contains(panel))
                t.Controls.Add(panel);

            Label l = GetLabel(t.Name + ":lbsupp", panel);
            l.Left = 20;
            l.Width = 80;
            l.Top = 20;
            l.Text = d.FieldNames[0];
            if (!panel.Controls.Contains(l))
                panel.Controls.Add(l);

            ComboBox lutDrop = GetComboBox("cb" + TabIndex.ToString(), panel);
            lutDrop.Top = 20;
            lutDrop.Left = 100;
            lutDrop.Width = panel.Width - 120;
            lutDrop.Height = 25;
            lutDrop.Name = "cb" + TabIndex.ToString();
            // In C#, removing a delegate that is not subscribed does nothing, and an equal
            // delegate (same target and method) removes an earlier one. The pair therefore leaves
            // exactly one DropNoteChange subscription however many times the tab is rendered.
            lutDrop.TextChanged -= new EventHandler(DropNoteChange);
            lutDrop.TextChanged += new EventHandler(DropNoteChange);
            if (!panel.Controls.Contains(lutDrop))
                panel.Controls.Add(lutDrop);
            Label la = GetLabel(t.Name + ":lbaddr", panel);
            la.Left = 20;
            la.Width = 80;
            la.Top = 70;
            la.Text = d.FieldNames[1];
            if (!panel.Controls.Contains(la))
                panel.Controls.Add(la);

            RichTextBoxExtended.RichTextBoxExtended rtb = GetRichTextBoxExtended("richdropnote" + TabIndex.ToString(), panel);
            rtb.Width = panel.Width - 120;
            rtb.Left = 100;
            // The editor's top is 70 and its height is panel.Height - 90, so its bottom is at
            // panel.Height - 20. Its left is 100, which leaves the first 100 px for the caption
            // column.
            rtb.Height = panel.Height - 90;
            rtb.Top = 70;
            rtb.BorderStyle = BorderStyle.FixedSingle;
            rtb.RichText = "";
            rtb.Name = "richdropnote" + TabIndex.ToString();
            if (!panel.Controls.Contains(rtb))
                panel.Controls.Add(rtb);
            d.notebox = rtb.Name;

            // In read-only mode the combo box is disabled as well, so the selection that drives
            // DropNoteChange cannot be changed.
            if (readonlyBox.Checked)
            {
                rtb.ReadOnly = true;
                lutDrop.Enabled = false;
            }
            else
            {
                rtb.ReadOnly = false;
                lutDrop.Enabled = true;
            }
        }    
        /// <summary>
        /// Lays out a SourceGrid list: a grid panel, then a 40 px control panel 10 px below it
        /// holding an Edit Default button. For a 400 px tall page the grid panel runs from 20 to
        /// 330 and the control panel from 340 to 380. This method does not read readonlyBox.
        /// </summary>
        public void RenderSourceGridListTab(TabPage t, TabDefinition g, int TabIndex)
        {
            t.Name = g.name;
            Panel gridPanel = GetPanel(t.Name + ":MainPanel", t);
            gridPanel.Width = t.Width - 40;
            gridPanel.Left = 20;
            gridPanel.Height = t.Height - 90;
            gridPanel.Top = 20;
            gridPanel.BorderStyle = bs;
            if (!t.Controls.Contains(gridPanel))
                t.Controls.Add(gridPanel);

            SourceGrid.Grid grid = GetSourceGrid("grid" + TabIndex.ToString(), gridPanel);
            grid.Name = "grid" + TabIndex.ToString();
            grid.AutoSize = true;
            grid.Width = gridPanel.Width - 40;
            grid.Left = 20;
            grid.Height = gridPanel.Height - 40;
            grid.Top = 20;
            // The grid is added to the definition's Fields list on every call, whether or not it
            // was already placed.
            g.Fields.Add(grid);

            if (!gridPanel.Controls.Contains(grid))
            {
                gridPanel.Controls.Add(grid);
            }

            Panel ctlPanel = GetPanel(t.Name + ":ControlPanel", t);
            ctlPanel.Width = t.Width - 40;
            ctlPanel.Left = 20;
            ctlPanel.Height = 40;
            ctlPanel.Top = gridPanel.Top + gridPanel.Height + 10;
            ctlPanel.BorderStyle = bs; 
            if (!t.Controls.Contains(ctlPanel))
                t.Controls.Add(ctlPanel);

            Button edit = GetButton(t.Name + "EditGrid", ctlPanel);
            edit.Width = 100;
            edit.Height = 25;
            edit.Text = "Edit Default";
            edit.Top = 7;
            // With a 100 px button at ctlPanel.Width - 110, the button's right edge sits 10 px
            // inside the control panel.
            edit.Left = ctlPanel.Width-110;
            edit.Image = DB.Properties.Resources.edit;
            edit.ImageAlign = ContentAlignment.MiddleRight;
            edit.TextImageRelation = TextImageRelation.ImageBeforeText;
            if (!ctlPanel.Controls.Contains(edit))
            {
                edit.Click += new EventHandler(EditDefaultGridBtn_Click);
                ctlPanel.Controls.Add(edit);
            }

            // Bevels are added by name, one for each panel, after their contents are placed.
            AddBevel(ctlPanel, t.Name + ":ControlPanelBevel");
            AddBevel(gridPanel, t.Name + ":MainPanelBevel");
        }        
        /// <summary>
        /// Lays out an editable grid with an 80 px control panel below it. The control panel holds
        /// eight buttons in two rows: Add/Remove, Move Up/Move Down, Find/Edit, and Export/Print.
        /// For a 500 px tall page the grid panel spans 20 to 400 and the control panel 410 to 490.
        /// </summary>
        public void RenderGridTab(TabPage t, TabDefinition g, int TabIndex)
        {
            t.Name = g.name;
            Panel gridPanel = GetPanel(t.Name + ":MainPanel", t);
            gridPanel.Width = t.Width - 40;
            gridPanel.Left = 20;
            gridPanel.Height = t.Height - 120;
            gridPanel.Top = 20;
            gridPanel.BorderStyle = bs;
            if (!t.Controls.Contains(gridPanel))
                t.Controls.Add(gridPanel);

            LJ.Controls.Grid grid = GetGrid("grid" + TabIndex.ToString(), gridPanel);
            grid.Name = "grid" + TabIndex.ToString();
            grid.Width = gridPanel.Width - 40;
            grid.Left = 20;
            grid.Height = gridPanel.Height - 40;
            grid.Top = 20;
            // ActiveCellChanged uses remove-then-add, so it is wired on every render without
            // doubling.
            grid.ActiveCellChanged -= new EventHandler(grid_ActiveCellChanged);
            grid.ActiveCellChanged += new EventHandler(grid_ActiveCellChanged);

            g.Fields.Add(grid);

            // Columns are built only when the grid is first placed: one column per FieldNames
            // entry, in order. The column positions therefore match the field positions that
            // Grid_Click relies on.
            if (!gridPanel.Controls.Contains(grid))
            {
                for (int i = 0; i < g.FieldNames.Count; i++)
                {
                    LJ.Controls.Column c = new LJ.Controls.Column();
                    c.Text = g.FieldNames[i];
                    grid.Columns.Add(c);
                }
                gridPanel.Controls.Add(grid);
            }
            AddBevel(gridPanel, t.Name + ":MainPanelBevel");

            // The hint label and the double-click navigation are set up only for tabs that have a
            // field of type "record link".
            if (g.FieldTypes.Contains("record link"))
            {
                Label linkWarning = GetLabel(t.Name + ":LinkWarning", gridPanel);
                linkWarning.Top = 2;
                linkWarning.Left = 20;
                linkWarning.Width = gridPanel.Width - 40;
                linkWarning.Height = 18;
                linkWarning.AutoSize = false;
                linkWarning.Text = "To view linked record, double click selected row";
                linkWarning.ForeColor = Color.Blue;
                linkWarning.TextAlign = ContentAlignment.MiddleCenter;
                if (!gridPanel.Controls.Contains(linkWarning))
                    gridPanel.Controls.Add(linkWarning);
                // The label sits at top 2 with height 18, ending where the grid begins at 20, and
                // BringToFront keeps it above the panel's other children.
                linkWarning.BringToFront();

                grid.DoubleClick -= new EventHandler(Grid_Click);
                grid.DoubleClick += new EventHandler(Grid_Click);
            }

            Panel ctlPanel = GetPanel(t.Name + ":ControlPanel", t);
            ctlPanel.Width = t.Width - 40;
            ctlPanel.Left = 20;
            ctlPanel.Height = 80;
            ctlPanel.Top = gridPanel.Top + gridPanel.Height + 10;
            ctlPanel.BorderStyle = bs;
            if (!t.Controls.Contains(ctlPanel))
                t.Controls.Add(ctlPanel);

            // The four button columns start at offT + 15 and end at offT + 445, and offT is half
            // of whatever width is left after 445 px. For a control panel 865 px wide, offT is
            // 210, the columns start at 225, 335, 445 and 555, and the last one ends at 655.
            int offT = (ctlPanel.Width - 445) / 2;

            Button add = GetButton(t.Name + "AddRow", ctlPanel);
            add.Width = 100;
            add.Height = 25;
            add.Text = "Add";
            add.Top = 10;
            add.Left = offT + 15;
            add.Image = DB.Properties.Resources.insert;
            add.ImageAlign = ContentAlignment.MiddleRight;
            add.TextImageRelation = TextImageRelation.ImageBeforeText;
            if (!ctlPanel.Controls.Contains(add))
            {
                add.Click += new EventHandler(GridAddRowBtn_Click);
                ctlPanel.Controls.Add(add);
            }

            Button remove = GetButton(t.Name + "RemoveRow", ctlPanel);
            remove.Width =100;
            remove.Height = 25;
            remove.Text = "Remove";
            remove.Top = 45;
            remove.Left = offT + 15;
            remove.Image = DB.Properties.Resources.remove;
            remove.ImageAlign = ContentAlignment.MiddleRight;
            remove.TextImageRelation = TextImageRelation.ImageBeforeText;
            if (!ctlPanel.Controls.Contains(remove))
            {
                remove.Click += new EventHandler(GridRemoveRowBtn_Click);
                ctlPanel.Controls.Add(remove);
            }
            
            Button up = GetButton(t.Name + "MoveUp", ctlPanel);
            up.Width = 100;
            up.Height = 25;
            up.Text = "Move Up";
            up.Top = 10;
            up.Left = offT+125;
            up.Image = DB.Properties.Resources.uparrow;
            up.ImageAlign = ContentAlignment.MiddleRight;
            up.TextImageRelation = TextImageRelation.ImageBeforeText;
            if (!ctlPanel.Controls.Contains(up))
            {
                up.Click += new EventHandler(MoveRowBtn_Click);
                ctlPanel.Controls.Add(up);
            }

            Button down = GetButton(t.Name + "MoveDown", ctlPanel);
            down.Width = 100;
            down.Height = 25;
            down.Text = "Move Down";
            down.Top = 45;
            down.Left = offT + 125;
            down.Image = DB.Properties.Resources.downarrow;
            down.ImageAlign = ContentAlignment.MiddleRight;
            down.TextImageRelation = TextImageRelation.ImageBeforeText;
            if (!ctlPanel.Controls.Contains(down))
            {
                down.Click += new EventHandler(MoveRowBtn_Click);
                ctlPanel.Controls.Add(down);
            }

            Button find = GetButton(t.Name + "FindGrid", ctlPanel);
            find.Width = 100;
            find.Height = 25;
            find.Text = "Find";
            find.Top = 10;
            find.Left = offT + 235;
            find.Image = DB.Properties.Resources.find2;
            find.ImageAlign = ContentAlignment.MiddleRight;
            find.TextImageRelation = TextImageRelation.ImageBeforeText;
            if (!ctlPanel.Controls.Contains(find))
            {
                find.Click += new EventHandler(FindGridBtn_Click);
                ctlPanel.Controls.Add(find);
            }

            Button edit = GetButton(t.Name + "EditGrid", ctlPanel);
            edit.Width = 100;
            edit.Height = 25;
            edit.Text = "Edit";
            edit.Top = 45;
            edit.Left = offT + 235;
            edit.Image = DB.Properties.Resources.edit;
            edit.ImageAlign = ContentAlignment.MiddleRight;
            edit.TextImageRelation = TextImageRelation.ImageBeforeText;
            if (!ctlPanel.Controls.Contains(edit))
            {
                edit.Click += new EventHandler(EditGridBtn_Click);
                ctlPanel.Controls.Add(edit);
            }

            Button print = GetButton(t.Name + "PrintGrid", ctlPanel);
            print.Width = 100;
            print.Height = 25;
            print.Text = "Print";
            print.Top = 45;
            print.Left = offT + 345;
            print.Image = DB.Properties.Resources.print;
            print.ImageAlign = ContentAlignment.MiddleRight;
            print.TextImageRelation = TextImageRelation.ImageBeforeText;
            if (!ctlPanel.Controls.Contains(print))
            {
                // The Print handler is chosen once, when the button is first added. If an invoice
                // template file is found, InvoiceOption_Click is used and InvoiceVersion is set;
                // otherwise PrintGridBtn_Click is used. Later renders keep whichever handler was
                // chosen first.
                if (SpecialFunctions.TemplateFile(SpecialFunctions.InvoiceTemplates))
                {
                    print.Click += new EventHandler(InvoiceOption_Click);
                    InvoiceVersion = true;
                }
                else                                   
                {
                    print.Click += new EventHandler(PrintGridBtn_Click);
                    
                }
                ctlPanel.Controls.Add(print);
            }

            Button export = GetButton(t.Name + "ExportGrid", ctlPanel);
            export.Width = 100;
            export.Height = 25;
            export.Text = "Export";
            export.Top = 10;
            export.Left = offT + 345;
            export.Image = DB.Properties.Resources.export1;
            export.ImageAlign = ContentAlignment.MiddleRight;
            export.TextImageRelation = TextImageRelation.ImageBeforeText;
            if (!ctlPanel.Controls.Contains(export))
            {
                export.Click += new EventHandler(ExportGridBtn_Click);
                ctlPanel.Controls.Add(export);
            }

            AddBevel(ctlPanel, t.Name + ":ControlPanelBevel");

            // Only the five editing buttons follow readonlyBox. Find, Print and Export are not
            // changed here.
            if (readonlyBox.Checked)
            {
                add.Enabled = false;
                remove.Enabled = false;
                up.Enabled = false;
                down.Enabled = false;
                edit.Enabled = false;
            }
            else
            {
                add.Enabled = true;
                remove.Enabled = true;
                up.Enabled = true;
                down.Enabled = true;
                edit.Enabled = true;
            }
        }
        /// <summary>
        /// Handles a double-click on a grid that has a "record link" field. It reads the link cell
        /// of the marked row and displays the database entry whose ID occurs in that text.
        /// </summary>
        private void Grid_Click(object sender, EventArgs e)
        {
            // The record currently shown is passed to SaveRecord while DataNumber still points at
            // it, before the handler switches to another record.
            SaveRecord(DataNumber);
            LJ.Controls.Grid grid = sender as LJ.Controls.Grid;
            // The column is the tab's "record link" field, the type the handler is added for.
            int ld = template.TabPages[RecordBook.SelectedIndex].FieldTypes.IndexOf("record link");
            // The row comes from the grid's marked row, and the column from the link field's
            // position in FieldTypes. The two match because RenderGridTab builds one column per
            // field, in order.
            int r = grid.GetMarkRow();
            string s = grid.GetCell(r, ld);
            // The test is a substring match on ID, and DataNumber is 1-based: a match at list
            // index 4 gives DataNumber 5. The loop does not stop at the first match, so each
            // matching entry is displayed in turn and the last one stays on screen.
            for (int i = 0; i < myDatabase.Count; i++)
            {                
                if (s.Contains(myDatabase[i].ID))
                {
                    DataNumber = i + 1;
                    DisplayRecord(DataNumber);
                }
            }
        }
        /// <summary>
        /// Lays out an image tab: a 230 px control column on the left and a preview area to its
        /// right. The picture box, video player and PDF viewer all fill the same preview bounds.
        /// </summary>
        public void RenderImageTab(TabPage t, TabDefinition g, int TabIndex)
        {
            Panel picPanel = GetPanel(t.Name + ":PicturePanel", t);
            // The preview panel starts at 260 and ends 15 px before the page's right edge. The
            // control panel spans 15 to 245, which leaves a 15 px gap between them.
            picPanel.Width = t.Width - 275;
            picPanel.Left = 260;
            picPanel.Height = t.Height - 20;
            picPanel.Top = 10;
            picPanel.BorderStyle = BorderStyle.None;
            if (!t.Controls.Contains(picPanel))
                t.Controls.Add(picPanel);

            Panel ctlPanel = GetPanel(t.Name + ":ControlPanel", t);
            ctlPanel.Width = 230;
            ctlPanel.Height = t.Height-20;
            ctlPanel.Top = 10;
            ctlPanel.Left = 15;
            ctlPanel.BorderStyle = bs;
            if (!t.Controls.Contains(ctlPanel))
                t.Controls.Add(ctlPanel);

            PictureBox pb = GetPictureBox("picture" + TabIndex.ToString(), picPanel);
            pb.Left = 0;
            pb.Top = 0;
            pb.Width = picPanel.Width;
            pb.Height = picPanel.Height;
            pb.BorderStyle = BorderStyle.FixedSingle;
            pb.Name = "picture" + TabIndex.ToString();
            g.pbox = pb.Name;
            if (!picPanel.Controls.Contains(pb))
                picPanel.Controls.Add(pb);
            pb.Visible = true;

            // If the media player cannot be created or placed, the exception is swallowed and the
            // tab renders without it. The PDF viewer block below is guarded the same way.
            try
            {
                AxWMPLib.AxWindowsMediaPlayer vp = GetVideoPlayer("videoplayer" + TabIndex.ToString(), picPanel);
                vp.Left = 0;
                vp.Top = 0;
                vp.Width = picPanel.Width;
                vp.Height = picPanel.Height;
                if (!picPanel.Controls.Contains(vp))
                    picPanel.Controls.Add(vp);
            }
            catch (Exception)
            {

            }

            try
            {
                DevExpress.XtraPdfViewer.PdfViewer p = GetPDFViewer("pdfviewer" + TabIndex.ToString(), picPanel);
                p.Left = 0;
                p.Top = 0;
                p.Width = picPanel.Width;
                p.Height = picPanel.Height;
                p.LookAndFeel.UseDefaultLookAndFeel = true;
                p.LookAndFeel.Style = LookAndFeelStyle.UltraFlat;
                p.BorderStyle = BorderStyle.FixedSingle;
                p.Name = "pdfviewer" + TabIndex.ToString();
                // The PDF viewer starts hidden and the picture box visible, so by default an image
                // is shown. The viewer's name is stored in the definition so it can be found
                // later.
                p.Visible = false;
                g.pdfviewer = p.Name;
                if (!picPanel.Controls.Contains(p))
                    picPanel.Controls.Add(p);
            } catch (Exception)
            {

            }

            AddBevel(picPanel, t.Name + ":PicturePanelBevel");
            
            // The grid's height is ctlPanel.Height - 160, which leaves room below it for three
            // rows of buttons, the Autosize checkbox and the hint.
            LJ.Controls.Grid grid = GetGrid("grid" + TabIndex.ToString(), t);
            grid.Name = "grid" + TabIndex.ToString();
            grid.Width = ctlPanel.Width-20;
            grid.Left = 10;
            grid.Height = ctlPanel.Height - 160;
            grid.Top = 20;
            g.Fields.Add(grid);
            if (!ctlPanel.Controls.Contains(grid))
            {
                grid.ActiveCellChanged += new EventHandler(ImageGrid_CellChange);
                // Only FieldNames[1] and FieldNames[2] become columns, so the definition needs at
                // least three field names. ImageGrid_CellChange is attached only on first
                // placement.
                for (int i = 1; i < 3; i++)
                {
                    LJ.Controls.Column l = new LJ.Controls.Column();
                    l.Text = g.FieldNames[i];
                    grid.Columns.Add(l);
                }
                ctlPanel.Controls.Add(grid);
            }
            // Dropping files onto the grid goes through image_DragEnter and image_DragDrop. Both
            // handlers are rewired with remove-then-add on every render.
            grid.AllowDrop = true;
            grid.DragEnter -= new DragEventHandler(image_DragEnter);
            grid.DragEnter += new DragEventHandler(image_DragEnter);
            grid.DragDrop -= new DragEventHandler(image_DragDrop);
            grid.DragDrop += new DragEventHandler(image_DragDrop);

            // Because the grid ends at ctlPanel.Height - 140, offT is ctlPanel.Height - 120. The
            // button rows then sit at offT, offT + 30 and offT + 60.
            int offT = grid.Top + grid.Height + 20;            

            Button add = GetButton(t.Name + "AddImageRow", ctlPanel);
            add.Width = 90;
            add.Height = 25;
            add.Text = "Add";
            add.Top = offT;            
            add.Image = DB.Properties.Resources.image;
            add.ImageAlign = ContentAlignment.MiddleRight;
            add.TextImageRelation = TextImageRelation.ImageBeforeText;
            add.Left = 15;
            if (!ctlPanel.Controls.Contains(add))
            {
                add.Click += new EventHandler(ImageGridAddRowBtn_Click);
                ctlPanel.Controls.Add(add);
            }

            Button remove = GetButton(t.Name + "ImageRemoveBtn", ctlPanel);
            remove.Width = 90;
            remove.Height = 25;
            remove.Text = "Remove";
            remove.Top = offT;
            remove.Left = 120;            
            remove.Image = DB.Properties.Resources.trash;
            remove.ImageAlign = ContentAlignment.MiddleRight;
            remove.TextImageRelation = TextImageRelation.ImageBeforeText;
            if (!ctlPanel.Controls.Contains(remove))
            {
                ctlPanel.Controls.Add(remove);
                remove.Click += new EventHandler(GridImageRemoveRowBtn_Click);
            }
            
            Button up = GetButton(t.Name + "ImageUpBtn", ctlPanel);
            up.Width = 90;
            up.Height = 25;
            up.Text = "Move Up";
            up.Top = offT + 30;
            up.Left = 15;
            up.Image = DB.Properties.Resources.uparrow;
            up.ImageAlign = ContentAlignment.MiddleRight;
            up.TextImageRelation = TextImageRelation.ImageBeforeText;
            if (!ctlPanel.Controls.Contains(up))
            {
                up.Click += new EventHandler(MoveRowBtn_Click);
                ctlPanel.Controls.Add(up);
            }

            Button down = GetButton(t.Name + "ImageDownBtn", ctlPanel);
            down.Width = 90;
            down.Height = 25;
            down.Text = "Move Down";
            down.Top = offT + 30;
            down.Left = 120;
            down.Image = DB.Properties.Resources.downarrow;
            down.ImageAlign = ContentAlignment.MiddleRight;
            down.TextImageRelation = TextImageRelation.ImageBeforeText;
            if (!ctlPanel.Controls.Contains(down))
            {
                down.Click += new EventHandler(MoveRowBtn_Click);
                ctlPanel.Controls.Add(down);
            }

            Button edit = GetButton(t.Name + "ImageEditBtn", ctlPanel);
            edit.Width = 90;
            edit.Height = 25;
            edit.Text = "Edit";
            edit.Top = offT + 60;
            edit.Left = 15;
            edit.Image = DB.Properties.Resources.edit;
            edit.ImageAlign = ContentAlignment.MiddleRight;
            edit.TextImageRelation = TextImageRelation.ImageBeforeText;
            if (!ctlPanel.Controls.Contains(edit))
            {                
                edit.Click += new EventHandler(EditImageGridBtn_Click);
                ctlPanel.Controls.Add(edit);
            }

            CheckBox autoSize = GetCheckbox("ImageAutoSizeBtn" + TabIndex.ToString(), ctlPanel);
            autoSize.Width = 90;
            autoSize.Height = 25;
            autoSize.Text = "Autosize";
            autoSize.Top = offT + 65;
            autoSize.Left = 120;
            autoSize.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            autoSize.CheckAlign = System.Drawing.ContentAlignment.MiddleLeft;
            autoSize.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            autoSize.AutoSize = true;
            // The checkbox gets a new Font with the Edit button's family and size, so its text
            // matches the buttons next to it.
            autoSize.Font = new Font(edit.Font.FontFamily, edit.Font.Size);
            if (!ctlPanel.Controls.Contains(autoSize))
            {
                autoSize.CheckedChanged -= AutoSizeUpdate_Click;
                autoSize.CheckedChanged += AutoSizeUpdate_Click;
                ctlPanel.Controls.Add(autoSize);
            }
            
            AddBevel(ctlPanel, t.Name + ":ImagePanelBevel");

            // The hint's top is offT + 90 and its height 20, so it ends at ctlPanel.Height - 10,
            // just inside the control panel.
            Label hint = GetLabel("ddhint:lb:0", ctlPanel);
            hint.Width = ctlPanel.Width - 4;
            hint.TextAlign = ContentAlignment.MiddleCenter;
            hint.AutoSize = false;
            hint.Text = "Hint: you can drag and drop files to the list.";
            hint.Left = 2;
            hint.Height = 20;
            hint.Top = autoSize.Top + 25;
            if (!ctlPanel.Contains(hint))
            {
                ctlPanel.Controls.Add(hint);
                hint.BringToFront();
            }

            // The five buttons follow readonlyBox. The Autosize checkbox is not changed here.
            if (readonlyBox.Checked)
            {
                add.Enabled = false;
                remove.Enabled = false;
                up.Enabled = false;
                down.Enabled = false;
                edit.Enabled = false;
            }
            else
            {
                add.Enabled = true;
                remove.Enabled = true;
                up.Enabled = true;
                down.Enabled = true;
                edit.Enabled = true;
            }

            // Rendering an image tab relabels the shared export menu item with this tab's name and
            // makes it visible.
            exportImagesToolStripMenuItem.Text = "Export " + g.name;
            exportImagesToolStripMenuItem.Visible = true;
        }     
        /// <summary>
        /// Styles a field's text box by data type: "url" and "email address" get blue underlined
        /// text, and every other type gets regular black text.
        /// </summary>
        public void SetBoxStyle(TextBox text, string dt)
        {
            // The box is reset to regular black first, so a box that was styled as a link loses
            // the underline when dt is any other type.
            text.Font = new Font(text.Font, FontStyle.Regular);
            text.ForeColor = Color.Black;
            if (dt == "url" || dt == "email address")
            {
                text.Font = new Font(text.Font, FontStyle.Underline);
                text.ForeColor = Color.Blue;
            }
        }
        /// <summary>
        /// Adds a captioned 80 px tall multi-line text box to a field panel, registers it in the
        /// definition, and makes sure ListDisplay has an entry for this tab and tag.
        /// </summary>
        public void AddMultiLine(string labelcaption, int hspace, int top, int left, int tag, int width, string dt, TabDefinition d, Panel p)
        {
            // CONSTRUCT LABEL
            Label l = GetLabel(d.name + ":lb:" + tag.ToString(), p);
            l.Text = labelcaption;
            l.Width = 120;
            // Rows are spaced by hspace: with top = 2 and hspace = 30 the label and the box sit at
            // 20 + 60 = 80. The label takes 120 px, and the box starts at left + 120.
            l.Top = 20 + top * hspace;
            l.Left = left;
            // Handlers use remove-then-add so repeated layout keeps one subscription.
            l.Click -= new EventHandler(FieldLabel_Click);
            l.Click += new EventHandler(FieldLabel_Click);
            if (!p.Controls.Contains(l))
                p.Controls.Add(l);
            l.Tag = tag;

            // CONSTRUCT TEXT BOX
            TextBox text = GetTextbox(d.name + ":tb:" + tag.ToString(), p);
            text.Multiline = true;
            text.Top = 20 + top * hspace;
            text.Left = left + 120;
            text.Tag = tag;
            text.Width = width - 30;
            text.Height = 80;
            text.Click -= new EventHandler(textBox_Click);
            text.Click += new EventHandler(textBox_Click);
            text.TextChanged -= new EventHandler(textBox_Changed);
            text.TextChanged += new EventHandler(textBox_Changed);

            if (!p.Controls.Contains(text))
                p.Controls.Add(text);

            // The text box is added to the definition's Fields list on every call.
            d.Fields.Add(text);

            // Every ListDisplay entry with the same tab name and tag gets the new caption and
            // keeps its display flag. If none matches, a new entry is added with display set to
            // true.
            bool found = false;                        
            for (int i = 0; i < ListDisplay.Count; i++)
            {
                ListDisplayField x = ListDisplay[i];
                if (x.tab.Equals(d.name) && x.tag == tag)
                {
                    found = true;
                    x.field = labelcaption;
                    ListDisplay[i] = x;
                }                
            }
            if (!found)
            {
                ListDisplayField x = new ListDisplayField();
                x.tab = d.name;
                x.field = labelcaption;
                x.display = true;
                x.tag = tag;
                ListDisplay.Add(x);
            }
        }
        /// <summary>
        /// Adds a 25 px button to a field panel in place of a text box, with the caption as its
        /// text and the tag stored for Description_Function_Click.
        /// </summary>
        public void AddButton(string labelcaption, int hspace, int top, int left, int tag, int width, string dt, TabDefinition d, Panel p)
        {            
            // CONSTRUCT BUTTON
            Button button = GetButton(d.name + ":tb:" + tag.ToString(), p);
            // It uses the same top formula, left + 120 offset and ":tb:" name pattern as the text
            // box fields, so a button field takes the place a text box would have for that tag.
            button.Top = 20 + top * hspace;            
            button.Left = left + 120;
            button.Tag = tag;
            button.Width = width - 30;
            button.Text = labelcaption;
            button.Height = 25;
            button.Click -= new EventHandler(Description_Function_Click);
            button.Click += new EventHandler(Description_Function_Click);
            
            if (!p.Controls.Contains(button))
                p.Controls.Add(button);

            // The button is added to the definition's Fields list like the other field controls.
            d.Fields.Add(button);
        }
    }
}
