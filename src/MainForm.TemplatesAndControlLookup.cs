/*
 * Builds the form's in-memory record template, the ordered `template.TabPages` list of
 * `TabDefinition` entries, either from a parsed Delphi template or from a fixed test layout, and
 * provides the helpers the rendering code uses on that template. Each `TabDefinition` carries
 * parallel lists (names, types, choices, update targets, update functions) that are filled column
 * by column, so index i means the same field in every list. `DescriptionFieldList` turns the
 * description tabs into "Tab - Field" strings, the same form the grid tabs use for their update
 * targets. The `Get*` methods find an existing control by name anywhere under a parent or hand
 * back a new unattached one, which lets render code such as `RenderCheckListTab` run repeatedly
 * without duplicating controls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using WMPLib;
using AxWMPLib;


namespace DB
{
    public partial class MainForm : Form
    {

        #region tools


        /// <summary>
        /// Converts a parsed Delphi template into seven tabs appended in this order: Description,
        /// Details, the named grid, Use History, Features, Images, and the named notes tab. The
        /// order they are added is the order they sit in `template.TabPages`, which `StopVideo` and
        /// `DescriptionFieldList` walk by index.
        /// </summary>
        public void InitializeDelphiTemplate(ReadDelphi.DelphiTemplate dt)
        {

            // Runs before any tab is appended, so every `TabPages.Add` below goes into the
            // template area prepared here.
            InitializeTemplateArea();

            template.ApplicationName = dt.ApplicationName;
            // Only a name that starts with the prefix (case-insensitive) is trimmed. "data tracker
            // for" is 16 characters, so `Substring(17)` also drops the character after it. For
            // example, "Data Tracker for Books" becomes "Books" and the About text becomes
            // "Tracker Ten for Books". A null `ApplicationName` throws here.
            if (dt.ApplicationName.ToLower().IndexOf("data tracker for") == 0)
            {
                template.ApplicationName = dt.ApplicationName.Substring(17);
                AboutApplication.Text = "Tracker Ten for " + template.ApplicationName;
            }
            int i;
            #region desctiption


            // Every list is created empty rather than left null, and `notebox`, `pbox` and
            // `checkbox` start as empty strings. Later code reads these members on every tab,
            // whatever its datatype.
            TabDefinition descTab = new TabDefinition();
            descTab.name = "Description";
            descTab.datatype = "description";
            descTab.FieldNames = new System.Collections.Generic.List<string>();
            descTab.FieldTypes = new System.Collections.Generic.List<string>();
            descTab.FieldChoices = new System.Collections.Generic.List<string>();
            descTab.Fields = new System.Collections.Generic.List<object>();
            descTab.notebox = "";
            descTab.pbox = "";
            descTab.checkbox = "";
            descTab.FieldUpdate = new System.Collections.Generic.List<string>();
            descTab.FieldUpdateFunction = new System.Collections.Generic.List<string>();
            i = 0;
            // Each description field becomes a "Menu" field. This relies on `DescriptionMenus`
            // having at least as many entries as `DescriptionFields`, each of them a `Stream`.
            while (i < dt.DescriptionFields.Count)
            {
                descTab.FieldNames.Add(dt.DescriptionFields[i]);
                descTab.FieldTypes.Add("Menu");
                // The whole menu stream is read into one string and stored unchanged as that
                // field's choices, so the menu's format is whatever the stream holds.
                string afields = new System.IO.StreamReader((System.IO.Stream)dt.DescriptionMenus[i]).ReadToEnd();
                descTab.FieldChoices.Add(afields);
                i++;
            }

            i = 0;
            // Detail fields follow the menu fields in the same tab, so their indexes continue
            // after the last menu field. Only `FieldNames`, `FieldTypes` and `FieldChoices` grow
            // here; this tab's `FieldUpdate` lists stay empty.
            while (i < dt.DetailFields.Count)
            {
                string a = dt.DetailFields[i];
                // The rename happens before the type test, so "Stock Number" is stored as
                // "Barcode" and then typed "barcode" by the chain below.
                if (a == "Stock Number") a = "Barcode";
                descTab.FieldNames.Add(a);
                // This is a case-insensitive keyword match where the first hit wins. For example,
                // "Purchase Date" gives date, "Replacement Cost" gives money, "Current Stock"
                // gives quantity, "Desired Stock" gives number, and "Location" falls through to
                // text. A name with two keywords, such as "Date of Cost", takes the earlier one
                // (date).
                if (a.ToLower().IndexOf("date") > -1) descTab.FieldTypes.Add("date");
                else if (a.ToLower().IndexOf("cost") > -1) descTab.FieldTypes.Add("money");
                else if (a.ToLower().IndexOf("value") > -1) descTab.FieldTypes.Add("money");
                else if (a.ToLower().IndexOf("revenue") > -1) descTab.FieldTypes.Add("money");
                else if (a.ToLower().IndexOf("barcode") > -1) descTab.FieldTypes.Add("barcode");
                else if (a.ToLower().IndexOf("desired stock") > -1) descTab.FieldTypes.Add("number");
                else if (a.ToLower().IndexOf("current stock") > -1) descTab.FieldTypes.Add("quantity");
                else descTab.FieldTypes.Add("text");

                // Detail fields have no menu, but an empty entry keeps `FieldChoices` aligned with
                // `FieldNames`.
                descTab.FieldChoices.Add("");
                i++;
            }

            template.TabPages.Add(descTab);
            #endregion
            #region details
            TabDefinition tab1 = new TabDefinition();
            tab1.name = "Details";
            tab1.datatype = "notes";
            tab1.FieldNames = new System.Collections.Generic.List<string>();
            tab1.FieldNames.Add("notes");
            tab1.FieldTypes = new System.Collections.Generic.List<string>();
            tab1.FieldChoices = new System.Collections.Generic.List<string>();
            tab1.FieldUpdate = new System.Collections.Generic.List<string>();
            tab1.FieldUpdateFunction = new System.Collections.Generic.List<string>();
            tab1.Fields = new System.Collections.Generic.List<object>();
            tab1.notebox = "";
            tab1.pbox = "";
            tab1.checkbox = "";
            template.TabPages.Add(tab1);
            #endregion
            #region grid1
            // A `datatag` of -1 is set on both grid tabs and on no other tab here. The column
            // names come from `dt.GridHeadings` and the column types from `dt.GridDefinitions`.
            TabDefinition tab2 = new TabDefinition();
            tab2.datatag = -1;
            tab2.datatype = "grid";
            tab2.name = dt.GridName;
            tab2.FieldNames = new System.Collections.Generic.List<string>();
            tab2.FieldTypes = new System.Collections.Generic.List<string>();
            tab2.FieldChoices = new System.Collections.Generic.List<string>();
            tab2.Fields = new System.Collections.Generic.List<object>();
            tab2.FieldUpdate = new System.Collections.Generic.List<string>();
            tab2.FieldUpdateFunction = new System.Collections.Generic.List<string>();
            tab2.notebox = "";
            tab2.pbox = "";
            tab2.checkbox = "";
            i = 0;
            while (i < dt.GridHeadings.Count)
            {
                tab2.FieldNames.Add(dt.GridHeadings[i]);
                i++;
            }

            i = 0;
            // This loop is bounded by `GridDefinitions` but indexes `GridHeadings` and
            // `FieldNames` with the same i, so it needs at least as many headings as definitions.
            while (i < dt.GridDefinitions.Count)
            {
                string a = dt.GridDefinitions[i].ToLower();
                // The heading overrides the Delphi column definition. "Quantity Received" contains
                // "quantity" and becomes number, a heading with "cost" becomes money, and any
                // other column keeps its definition lowercased, e.g. "DATE" gives "date".
                if (dt.GridHeadings[i].ToLower().IndexOf("quantity") > -1) tab2.FieldTypes.Add("number");
                else if (dt.GridHeadings[i].ToLower().IndexOf("cost") > -1) tab2.FieldTypes.Add("money");
                else tab2.FieldTypes.Add(a);
                tab2.FieldChoices.Add("");
                // Two exact headings feed totals back into description fields: received quantities
                // are added to "Description - Current Stock" and costs to "Description - Cost".
                // Every other column gets empty strings, so the update lists stay the same length
                // as `FieldNames`.
                if (tab2.FieldNames[i] == "Quantity Received")
                {
                    tab2.FieldUpdate.Add("Description - Current Stock");
                    tab2.FieldUpdateFunction.Add("Add");
                }
                else if (tab2.FieldNames[i] == "Cost")
                {
                    tab2.FieldUpdate.Add("Description - Cost");
                    tab2.FieldUpdateFunction.Add("Add");
                }
                else
                {
                    tab2.FieldUpdate.Add("");
                    tab2.FieldUpdateFunction.Add("");
                }
                i++;
            }

            template.TabPages.Add(tab2);
            #endregion
            #region grid2
            // A fixed five-column grid. Each statement line below adds one column to all five
            // parallel lists at once, which keeps them aligned.
            TabDefinition tab3 = new TabDefinition();
            tab3.datatag = -1;
            tab3.datatype = "grid";
            tab3.name = "Use History";
            tab3.FieldNames = new System.Collections.Generic.List<string>();
            tab3.FieldTypes = new System.Collections.Generic.List<string>();
            tab3.FieldChoices = new System.Collections.Generic.List<string>();
            tab3.Fields = new System.Collections.Generic.List<object>();
            tab3.FieldUpdate = new System.Collections.Generic.List<string>();
            tab3.FieldUpdateFunction = new System.Collections.Generic.List<string>();
            tab3.notebox = "";
            tab3.pbox = "";
            tab3.checkbox = "";
            tab3.FieldNames.Add("Date"); tab3.FieldTypes.Add("date"); tab3.FieldChoices.Add(""); tab3.FieldUpdate.Add(""); tab3.FieldUpdateFunction.Add("");
            // Used quantities are subtracted from "Description - Current Stock", the opposite of
            // the received-quantity column in the previous grid.
            tab3.FieldNames.Add("Quanity Used"); tab3.FieldTypes.Add("number"); tab3.FieldChoices.Add(""); tab3.FieldUpdate.Add("Description - Current Stock"); tab3.FieldUpdateFunction.Add("Subtract");
            tab3.FieldNames.Add("Recipient"); tab3.FieldTypes.Add("text"); tab3.FieldChoices.Add(""); tab3.FieldUpdate.Add(""); tab3.FieldUpdateFunction.Add("");
            // Values are added to "Description - Value". The target string uses the same "Tab -
            // Field" form that `DescriptionFieldList` produces.
            tab3.FieldNames.Add("Value"); tab3.FieldTypes.Add("money"); tab3.FieldChoices.Add(""); tab3.FieldUpdate.Add("Description - Value"); tab3.FieldUpdateFunction.Add("Add");
            tab3.FieldNames.Add("Notes"); tab3.FieldTypes.Add("text"); tab3.FieldChoices.Add(""); tab3.FieldUpdate.Add(""); tab3.FieldUpdateFunction.Add("");
            template.TabPages.Add(tab3);
            #endregion

            #region features
            // One checklist item is created per Delphi feature field, all of type "Text". Only
            // names, types and choices are filled, so this tab's update lists stay empty.
            TabDefinition tab2b = new TabDefinition();
            tab2b.name = "Features";
            tab2b.datatype = "checklist";
            tab2b.FieldNames = new System.Collections.Generic.List<string>();
            tab2b.FieldTypes = new System.Collections.Generic.List<string>();
            tab2b.FieldChoices = new System.Collections.Generic.List<string>();
            tab2b.FieldUpdate = new System.Collections.Generic.List<string>();
            tab2b.FieldUpdateFunction = new System.Collections.Generic.List<string>();
            tab2b.Fields = new System.Collections.Generic.List<object>();
            tab2b.notebox = "";
            tab2b.pbox = "";
            tab2b.checkbox = "";
            i = 0;
            while (i < dt.FeatureFields.Count)
            {
                tab2b.FieldNames.Add(dt.FeatureFields[i]);
                tab2b.FieldTypes.Add("Text");
                tab2b.FieldChoices.Add("");
                i++;
            }
            template.TabPages.Add(tab2b);
            #endregion
            #region images
            // An image tab has eight fixed fields. The names are added first, and the loop below
            // then creates exactly eight blank entries in each of the other lists.
            TabDefinition itab = new TabDefinition();
            itab.name = "Images";
            itab.datatype = "image";
            itab.FieldNames = new System.Collections.Generic.List<string>();
            itab.FieldTypes = new System.Collections.Generic.List<string>();
            itab.FieldChoices = new System.Collections.Generic.List<string>();
            itab.FieldUpdate = new System.Collections.Generic.List<string>();
            itab.FieldUpdateFunction = new System.Collections.Generic.List<string>();
            itab.Fields = new System.Collections.Generic.List<object>();
            itab.notebox = "";
            itab.pbox = "";
            itab.checkbox = "";
            itab.FieldNames.Add("Date"); itab.FieldNames.Add("Title"); itab.FieldNames.Add("Category"); itab.FieldNames.Add("Notes");
            itab.FieldNames.Add("Image Path"); itab.FieldNames.Add("Image Type"); itab.FieldNames.Add("Original Path"); itab.FieldNames.Add("Pciture ID");
            i = 0;
            // The count 8 must match the eight names above, or the index assignments that follow
            // would go past the end of `FieldTypes`.
            while (i < 8)
            {
                itab.FieldTypes.Add("");
                itab.FieldChoices.Add("");
                itab.FieldUpdate.Add("");
                itab.FieldUpdateFunction.Add("");
                i++;
            }

            // The types are set by position after the blanks exist. Index 0 is the date and index
            // 3 is the notes, matching the name order above.
            itab.FieldTypes[0] = "Date";
            itab.FieldTypes[1] = "Text";
            itab.FieldTypes[2] = "Category";
            itab.FieldTypes[3] = "Notes";
            itab.FieldTypes[4] = "Text";
            itab.FieldTypes[5] = "Text";
            itab.FieldTypes[6] = "Text";
            itab.FieldTypes[7] = "Text";

            template.TabPages.Add(itab);
            #endregion
            #region commands
            // The tab's name and its two field names come from the Delphi template, and its
            // datatype is "notesdropdown". The type, choice and update lists are left empty.
            TabDefinition notesTab = new TabDefinition();
            notesTab.name = dt.NotesName;
            notesTab.datatype = "notesdropdown";
            notesTab.FieldNames = new System.Collections.Generic.List<string>();
            notesTab.FieldNames.Add(dt.Notes1);
            notesTab.FieldNames.Add(dt.Notes2);
            notesTab.FieldTypes = new System.Collections.Generic.List<string>();
            notesTab.FieldChoices = new System.Collections.Generic.List<string>();
            notesTab.FieldUpdate = new System.Collections.Generic.List<string>();
            notesTab.FieldUpdateFunction = new System.Collections.Generic.List<string>();
            notesTab.Fields = new System.Collections.Generic.List<object>();
            notesTab.notebox = "";
            notesTab.pbox = "";
            notesTab.checkbox = "";

            template.TabPages.Add(notesTab);
            #endregion

        }

        /// <summary>
        /// Builds a hard-coded layout with two description tabs, a grid, a notes tab, an image tab
        /// and a checklist, using generated names such as "Field 1" to "Field 10".
        /// </summary>
        public void InitializeTestTemplate()
        {

            InitializeTemplateArea();

            int i;
            #region desctiption


            TabDefinition td = new TabDefinition();
            td.name = "Description";
            td.datatype = "description";
            td.FieldNames = new System.Collections.Generic.List<string>();
            td.FieldTypes = new System.Collections.Generic.List<string>();
            td.FieldChoices = new System.Collections.Generic.List<string>();
            td.Fields = new System.Collections.Generic.List<object>();
            td.notebox = "";
            td.pbox = "";
            td.checkbox = "";
            td.FieldUpdate = new System.Collections.Generic.List<string>();
            td.FieldUpdateFunction = new System.Collections.Generic.List<string>();
            // Only names, types and choices are filled for these fields, so the description tabs'
            // `FieldUpdate` lists stay empty.
            for (i = 0; i < 10; i++)
            {
                td.FieldNames.Add("Field " + (i + 1).ToString()); td.FieldTypes.Add("Text"); td.FieldChoices.Add("");
            }
            // The third field becomes a Menu, but its choice entry stays the empty string added in
            // the loop.
            td.FieldTypes[2] = "Menu";
            template.TabPages.Add(td);
            #endregion
            #region description2
            TabDefinition td2 = new TabDefinition();
            td2.name = "Other";
            td2.datatype = "description";
            td2.FieldNames = new System.Collections.Generic.List<string>();
            td2.FieldTypes = new System.Collections.Generic.List<string>();
            td2.FieldChoices = new System.Collections.Generic.List<string>();
            td2.Fields = new System.Collections.Generic.List<object>();
            td2.notebox = "";
            td2.pbox = "";
            td2.checkbox = "";
            td2.FieldUpdate = new System.Collections.Generic.List<string>();
            td2.FieldUpdateFunction = new System.Collections.Generic.List<string>();
            for (i = 0; i < 10; i++)
            {
                td2.FieldNames.Add("Other " + (i + 1).ToString()); td2.FieldTypes.Add("Text"); td2.FieldChoices.Add("");
            }
            template.TabPages.Add(td2);
            #endregion
            #region grid1
            TabDefinition tab4 = new TabDefinition();
            tab4.datatype = "grid";
            tab4.name = "First Grid";
            tab4.FieldNames = new System.Collections.Generic.List<string>();
            tab4.FieldTypes = new System.Collections.Generic.List<string>();
            tab4.FieldChoices = new System.Collections.Generic.List<string>();
            tab4.Fields = new System.Collections.Generic.List<object>();
            tab4.FieldUpdate = new System.Collections.Generic.List<string>();
            tab4.FieldUpdateFunction = new System.Collections.Generic.List<string>();
            tab4.notebox = "";
            tab4.pbox = "";
            tab4.checkbox = "";

            tab4.FieldNames.Add("test");
            tab4.FieldNames.Add("test 2");
            tab4.FieldNames.Add("test 3");

            // One entry per column keeps all four lists aligned with the three names. The next
            // lines then retype column 0 as date and column 1 as url, and column 2 stays Text.
            for (i = 0; i < 3; i++)
            {
                tab4.FieldTypes.Add("Text");
                tab4.FieldChoices.Add("");
                tab4.FieldUpdate.Add("");
                tab4.FieldUpdateFunction.Add("");
            }

            tab4.FieldTypes[0] = "date";
            tab4.FieldTypes[1] = "url";
            template.TabPages.Add(tab4);
            #endregion
            #region notes
            TabDefinition tab5 = new TabDefinition();
            tab5.name = "note area";
            tab5.datatype = "notes";
            tab5.FieldNames = new System.Collections.Generic.List<string>();
            tab5.FieldTypes = new System.Collections.Generic.List<string>();
            tab5.FieldChoices = new System.Collections.Generic.List<string>();
            tab5.FieldUpdate = new System.Collections.Generic.List<string>();
            tab5.FieldUpdateFunction = new System.Collections.Generic.List<string>();
            tab5.Fields = new System.Collections.Generic.List<object>();
            tab5.notebox = "";
            tab5.pbox = "";
            tab5.checkbox = "";
            template.TabPages.Add(tab5);
            #endregion
            #region image
            TabDefinition tab6 = new TabDefinition();
            tab6.name = "images";
            tab6.datatype = "image";
            tab6.FieldNames = new System.Collections.Generic.List<string>();
            tab6.FieldTypes = new System.Collections.Generic.List<string>();
            tab6.FieldChoices = new System.Collections.Generic.List<string>();
            tab6.FieldUpdate = new System.Collections.Generic.List<string>();
            tab6.FieldUpdateFunction = new System.Collections.Generic.List<string>();
            tab6.Fields = new System.Collections.Generic.List<object>();
            tab6.notebox = "";
            tab6.pbox = "";
            tab6.checkbox = "";
            tab6.FieldNames.Add("Date"); tab6.FieldNames.Add("Title"); tab6.FieldNames.Add("Category"); tab6.FieldNames.Add("Notes");
            tab6.FieldNames.Add("Image Path"); tab6.FieldNames.Add("Image Type"); tab6.FieldNames.Add("Original Path"); tab6.FieldNames.Add("Pciture ID");
            // The same eight-field image layout as the Delphi template, built with a for loop
            // instead of a while loop.
            for (i = 0; i < 8; i++)
            {
                tab6.FieldTypes.Add("");
                tab6.FieldChoices.Add("");
                tab6.FieldUpdate.Add("");
                tab6.FieldUpdateFunction.Add("");
            }

            tab6.FieldTypes[0] = "Date";
            tab6.FieldTypes[1] = "Text";
            tab6.FieldTypes[2] = "Category";
            tab6.FieldTypes[3] = "Notes";
            tab6.FieldTypes[4] = "Text";
            tab6.FieldTypes[5] = "Text";
            tab6.FieldTypes[6] = "Text";
            tab6.FieldTypes[7] = "Text";

            template.TabPages.Add(tab6);
            #endregion
            #region checklist
            // A checklist tab with ten items, "Check 1" to "Check 10".
            TabDefinition tab7 = new TabDefinition();
            tab7.name = "Check Area";
            tab7.datatype = "checklist";
            tab7.FieldNames = new System.Collections.Generic.List<string>();
            tab7.FieldTypes = new System.Collections.Generic.List<string>();
            tab7.FieldChoices = new System.Collections.Generic.List<string>();
            tab7.FieldUpdate = new System.Collections.Generic.List<string>();
            tab7.FieldUpdateFunction = new System.Collections.Generic.List<string>();
            tab7.Fields = new System.Collections.Generic.List<object>();
            tab7.notebox = "";
            tab7.pbox = "";
            tab7.checkbox = "";
            for (i = 0; i < 10; i++)
            {
                tab7.FieldNames.Add("Check " + (i + 1).ToString());
                tab7.FieldTypes.Add("Text");
                tab7.FieldChoices.Add("");
            }
            template.TabPages.Add(tab7);

            #endregion
        }



        /// <summary>
        /// Reads the static template, so it reflects whichever template was built last. Only tabs
        /// with datatype "description" contribute, in tab order and then field order. It returns an
        /// empty list when there are none.
        /// </summary>
        public static List<string> DescriptionFieldList()
        {
            TabDefinition tab;
            int k, j;
            System.Collections.Generic.List<string> selectionlist = new System.Collections.Generic.List<string>();
            for (k = 0; k < template.TabPages.Count; k++)
            {
                tab = template.TabPages[k];
                if (tab.datatype == "description")
                {
                    for (j = 0; j < tab.FieldNames.Count; j++)
                    {
                        // For example, the Delphi template's "Description" tab with a "Current
                        // Stock" field yields "Description - Current Stock", the exact string the
                        // grid columns use as an update target.
                        selectionlist.Add(tab.name + " - " + tab.FieldNames[j]);
                    }
                }
            }
            return selectionlist;
        }

        #endregion

        #region get controls

        /// <summary>
        /// Lookup pattern shared by every `Get*` method: search under `parent`, or the whole form
        /// when `parent` is null; return the first control with that name, cast to the expected
        /// type; otherwise return a new control carrying that name.
        /// </summary>
        public Panel GetPanel(String name, Control parent = null)
        {
            Control huh;
            if (parent != null) huh = parent;
            else huh = this;
            if (name != "")
            {
                // Passing true searches all nested children, not only direct ones. If the first
                // match is a different control type, the cast throws `InvalidCastException`.
                Control[] c = huh.Controls.Find(name, true);
                // An empty name skips the search entirely, so every call with "" returns a fresh
                // control.
                if (c.Any()) return (Panel)c.First();
            }
            // A new control is not added to any parent. The caller must attach it, which is why
            // callers check `Controls.Contains` before adding.
            return new Panel() { Name = name };
        }

        public TableLayoutPanel GetTableLayoutPanel(String name, Control parent = null)
        {
            Control huh;
            if (parent != null) huh = parent;
            else huh = this;
            if (name != "")
            {
                Control[] c = huh.Controls.Find(name, true);
                if (c.Any()) return (TableLayoutPanel)c.First();
            }
            return new TableLayoutPanel() { Name = name };
        }

        public PictureBox GetPictureBox(String name, Control parent = null)
        {
            Control huh;
            if (parent != null) huh = parent;
            else huh = this;
            if (name != "")
            {
                Control[] c = huh.Controls.Find(name, true);
                if (c.Any()) return (PictureBox)c.First();
            }
            return new PictureBox() { Name = name };
        }

        /// <summary>
        /// Same lookup-or-create pattern for Windows Media Player controls, which `StopVideo` finds
        /// by the name "videoplayer" plus a tab index.
        /// </summary>
        public AxWindowsMediaPlayer GetVideoPlayer(String name, Control parent = null)
        {
            Control huh;
            if (parent != null) huh = parent;
            else huh = this;
            if (name != "")
            {
                Control[] c = huh.Controls.Find(name, true);
                if (c.Any()) return (AxWindowsMediaPlayer)c.First();
            }
            return new AxWindowsMediaPlayer() { Name = name };
        }

        /// <summary>
        /// Tests whether `ext` occurs anywhere in the extension list, ignoring case. ".mp3" and
        /// "*.MP3" both match, and so does any fragment such as "mp", or an empty string, since
        /// `Contains("")` is true. A null `ext` throws.
        /// </summary>
        public static bool IsMedia(String ext)
        {
            if (("*.MPG;*.AVI;*.WMA;*.MOV;*.WAV;*.MP2;*.MP3;*.MP4".ToLower()).Contains(ext.ToLower())) return true;
            return false;
        }

        /// <summary>
        /// Only ".pdf"-like fragments match, because the list holds just "*.pdf;".
        /// </summary>
        public static bool IsDoc(String ext)
        {
            if (("*.PDF;").ToLower().Contains(ext.ToLower())) return true;
            return false;
        }

        /// <summary>
        /// Uses the same substring test, so ".jpg" matches but ".jpeg" does not, because "jpeg"
        /// does not appear in the list string.
        /// </summary>
        public static bool IsImage(String ext)
        {
            if (("*.BMP;*.JPG;*.GIF;*.PNG;*.JFIF".ToLower()).Contains(ext.ToLower())) return true;
            return false;
        }
        /// <summary>
        /// Stops the video player belonging to tab index c, if it is playing. A paused or stopped
        /// player is left alone.
        /// </summary>
        public void StopVideo(int c)
        {

            int i = c;
            // With -1, the loop keeps overwriting i, so it ends on the last tab whose datatype is
            // "image". If no tab has that datatype, i stays -1 and the name looked up is
            // "videoplayer-1".
            if (c == -1)
            {
                for (int j = 0; j < template.TabPages.Count; j++)
                {
                    if ("image".Equals(template.TabPages[j].datatype))
                    {
                        i = j;
                    }
                }
            }
            // Any failure, such as a missing control or a cast of a non-player control, is caught
            // and ignored, so calling this when no player exists is harmless.
            try
            {
                // The player is searched for under `RecordBook`, not the whole form, by the name
                // "videoplayer" plus the tab index, e.g. "videoplayer5".
                AxWindowsMediaPlayer player = (AxWindowsMediaPlayer)GetControlByName(this.RecordBook, "videoplayer" + i.ToString());
                if (player != null && player.playState == WMPPlayState.wmppsPlaying)
                {
                    player.Ctlcontrols.stop();
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Same lookup-or-create pattern for the DevExpress PDF viewer.
        /// </summary>
        public DevExpress.XtraPdfViewer.PdfViewer GetPDFViewer(String name, Control parent = null)
        {
            Control huh;
            if (parent != null) huh = parent;
            else huh = this;
            if (name != "")
            {
                Control[] c = huh.Controls.Find(name, true);
                if (c.Any()) return (DevExpress.XtraPdfViewer.PdfViewer)c.First();
            }
            return new DevExpress.XtraPdfViewer.PdfViewer() { Name = name };
        }

        public ComboBox GetComboBox(String name, Control parent = null)
        {

            Control huh;
            if (parent != null) huh = parent;
            else huh = this;
            if (name != "")
            {
                Control[] c = huh.Controls.Find(name, true);
                if (c.Any()) return (ComboBox)c.First();
            }
            return new ComboBox() { Name = name };
        }

        /// <summary>
        /// `RenderCheckListTab` uses this to find its list box inside the checklist panel, passing
        /// the panel as parent.
        /// </summary>
        public MyListBox GetMyListBox(String name, Control parent = null)
        {

            Control huh;
            if (parent != null) huh = parent;
            else huh = this;
            if (name != "")
            {
                Control[] c = huh.Controls.Find(name, true);
                if (c.Any()) return (MyListBox)c.First();
            }
            return new MyListBox() { Name = name };
        }

        public TextBox GetTextbox(String name, Control parent = null)
        {
            Control huh;
            if (parent != null) huh = parent;
            else huh = this;
            if (name != "")
            {
                Control[] c = huh.Controls.Find(name, true);
                if (c.Any()) return (TextBox)c.First();
            }
            return new TextBox() { Name = name };
        }

        /// <summary>
        /// Returns the `LJ.Controls.Grid` type, which is distinct from `SourceGrid.Grid` returned
        /// by `GetSourceGrid` below. A grid of the other type under the same name makes the cast
        /// throw.
        /// </summary>
        public LJ.Controls.Grid GetGrid(String name, Control parent = null)
        {
            Control huh;
            if (parent != null) huh = parent;
            else huh = this;
            if (name != "")
            {
                Control[] c = huh.Controls.Find(name, true);
                if (c.Any()) return (LJ.Controls.Grid)c.First();
            }
            return new LJ.Controls.Grid() { Name = name };
        }


        public SourceGrid.Grid GetSourceGrid(String name, Control parent = null)
        {
            Control huh;
            if (parent != null) huh = parent;
            else huh = this;
            if (name != "")
            {
                Control[] c = huh.Controls.Find(name, true);
                if (c.Any()) return (SourceGrid.Grid)c.First();
            }
            return new SourceGrid.Grid() { Name = name };
        }
        public Button GetButton(String name, Control parent = null)
        {
            Control huh;
            if (parent != null) huh = parent;
            else huh = this;
            if (name != "")
            {
                Control[] c = huh.Controls.Find(name, true);
                if (c.Any()) return (Button)c.First();
            }
            return new Button() { Name = name };
        }

        public CheckBox GetCheckbox(String name, Control parent = null)
        {
            Control huh;
            if (parent != null) huh = parent;
            else huh = this;
            if (name != "")
            {
                Control[] c = huh.Controls.Find(name, true);
                if (c.Any()) return (CheckBox)c.First();
            }
            return new CheckBox() { Name = name };
        }

        public Label GetLabel(String name, Control parent = null)
        {
            Control huh;
            if (parent != null) huh = parent;
            else huh = this;
            if (name != "")
            {
                Control[] c = huh.Controls.Find(name, true);
                if (c.Any()) return (Label)c.First();
            }
            return new Label() { Name = name };
        }

        public DateTimePicker GetDateTimePicker(String name, Control parent = null)
        {
            Control huh;
            if (parent != null) huh = parent;
            else huh = this;
            if (name != "")
            {
                Control[] c = huh.Controls.Find(name, true);
                if (c.Any()) return (DateTimePicker)c.First();
            }
            return new DateTimePicker() { Name = name };
        }

        public RichTextBoxExtended.RichTextBoxExtended GetRichTextBoxExtended(String name, Control parent = null)
        {
            Control huh;
            if (parent != null) huh = parent;
            else huh = this;
            if (name != "")
            {
                Control[] c = huh.Controls.Find(name, true);
                if (c.Any()) return (RichTextBoxExtended.RichTextBoxExtended)c.First();
            }
            return new RichTextBoxExtended.RichTextBoxExtended() { Name = name };
        }
        /// <summary>
        /// Builds or refreshes the checklist UI for one tab. It can be called again on the same
        /// tab: found controls are resized and re-flagged instead of being recreated.
        /// </summary>
        public void RenderCheckListTab(TabPage t, TabDefinition d, int TabIndex)
        {

            // The tab page takes the definition's name, which also prefixes the panel and bevel
            // names, e.g. "Features:MainCheck".
            t.Name = d.name;
            // No parent is passed, so the panel is searched across the whole form. Two tabs with
            // the same name would therefore share one panel.
            Panel p = GetPanel(t.Name + ":" + "MainCheck");
            // Leaves a 20-pixel margin on each side of the tab, and the list box below does the
            // same inside the panel. On a 600-pixel-wide tab the panel is 560 wide and the box
            // 520.
            p.Width = t.Width - 40;
            p.Left = 20;
            p.Height = t.Height - 40;
            p.Top = 20;
            p.BorderStyle = MainForm.bs;
            // The panel is attached only on the first render, so resizing a found panel does not
            // add it twice.
            if (!t.Controls.Contains(p)) t.Controls.Add(p);
            // The box is searched only inside the panel, and its name holds the tab index, e.g.
            // "checklist4".
            MyListBox box = GetMyListBox("checklist" + TabIndex.ToString(),p);
                box.Width = p.Width - 40;
                box.Left = 20;
                box.Height = p.Height - 40;
                box.Top = 20;
               box.BorderStyle = System.Windows.Forms.BorderStyle.None;
            box.BackColor = p.BackColor;
                box.Name = "checklist" + TabIndex.ToString();
            box.CheckOnClick = true;
            // Removing the handler before adding it leaves exactly one subscription, so repeated
            // renders do not fire the double-click handler more than once.
            box.DoubleClick -= new EventHandler(this.cbox_DoubleClick);
            box.DoubleClick += new EventHandler(this.cbox_DoubleClick);
            // Items are loaded only when the box is first attached, so an existing box keeps its
            // current items and check states across re-renders.
            if (!p.Controls.Contains(box))
            {
                p.Controls.Add(box);
                for (int i = 0; i < d.FieldNames.Count; i++)
                {
                    box.Items.Add(d.FieldNames[i]);
                }
            }

            // Records the list box's name on the definition so other code can find this tab's
            // checklist by name.
            d.checkbox = box.Name;
            
            AddBevel(p,t.Name + ":" + "CheckPanelBevel");

            // Read-only mode disables the box so items cannot be checked. Each render sets the
            // state again from the checkbox.
            if (this.readonlyBox.Checked)
            {
                box.Enabled = false;
            }
            else
            {
                box.Enabled = true;
            }

        }

        #endregion
    }
}
