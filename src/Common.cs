/*
 * Static helpers that read and edit the shared record store `MainForm.myDatabase` by resolving
 * names against the template in `MainForm.template`, plus utilities for the data folder, logo
 * images, printing, HTML export and screenshots. Name lookups such as `FindTab`, `FindField` and
 * `FindFieldDefinition` turn tab and field names into positions in `TabPages` and `FieldNames`,
 * and those same positions then index a record's `tab` list and each row's `DisplayFieldData`.
 * Single-value accessors read and write row 0 of a tab's `FSData`, while the grid helpers append a
 * row or work on the last one. Template lookups must find a match before any record is touched, so
 * a name that is not found leaves the data unchanged.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;


namespace DB
{
    public static class Common
    {
        /// <summary>
        /// Sends a HEAD request, so no body is downloaded; only a final 200 counts as existing, and
        /// any failure, including the WebException that GetResponse throws for error statuses,
        /// comes back as false.
        /// </summary>
        public static bool RemoteFileExists(string url)
        {
            try
            {
                //Creating the HttpWebRequest
                HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
                //Setting the Request method HEAD, you can also use GET too.
                request.Method = "HEAD";
                //Getting the Web Response.
                HttpWebResponse response = request.GetResponse() as HttpWebResponse;
                //Returns TRUE if the Status code == 200
                HttpStatusCode status = response.StatusCode;
                // The response is closed before returning so its connection is released.
                response.Close();
                return (status == HttpStatusCode.OK);
            }
            catch
            {
                //Any exception will returns false.
                return false;
            }
        }
        

        /// <summary>
        /// Opens a web page or mailto: address as the shell does; where that fails (Mono on Linux),
        /// hands it to xdg-open.
        /// </summary>
        public static void OpenUrl(string url)
        {
            // On Windows the shell resolves the URL or mailto: to its handler; where no shell
            // association exists, a Win32Exception sends control to xdg-open.
            try
            {
                System.Diagnostics.Process.Start(url);
            }
            catch (System.ComponentModel.Win32Exception)
            {
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("xdg-open", url) { UseShellExecute = false });
            }
        }

        /// <summary>
        /// Returns the folder name wrapped in backslashes, e.g. "\\Shop\\" for "Shop"; an empty or
        /// null name falls back to the template's application name.
        /// </summary>
        public static string DataDirectory(string AppName = "")
        {
            if (!string.IsNullOrEmpty(AppName))
                return "\\" + AppName + "\\";

            return "\\" + MainForm.template.ApplicationName + "\\";
        }

        /// <summary>
        /// Builds the per-application folder under the user's Personal folder and creates it on
        /// first use, so callers can write into the returned path at once.
        /// </summary>
        public static string DataPath(string AppName = "")
        {
            string strPath = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal) + Common.DataDirectory(AppName);
            if (!System.IO.Directory.Exists(strPath))
            {
                System.IO.Directory.CreateDirectory(strPath);
            }

            return strPath;
        }

        /// <summary>
        /// Tabs form the outer loop and names the inner one, so the result is the first tab in
        /// template order that matches any given name: for names {"B","A"} and tabs [A,B] the index
        /// is 0. Matching is exact and case-sensitive, and Index stays -1 when nothing matches.
        /// </summary>
        public static bool FindTab(string[] TabName, out int Index)
        {
            Index = -1;

            for (int g = 0; g < MainForm.template.TabPages.Count(); g++)
            {
                TabDefinition tdef = MainForm.template.TabPages[g];

                for (int v = 0; v < TabName.Count(); v++)
                {
                    if (tdef.name == TabName[v])
                    {
                        Index = g;
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Same search as FindTab but compares each tab's datatype, again case-sensitively and
        /// returning the first tab in template order.
        /// </summary>
        public static bool FindTabByType(string[] TabType, out int Index)
        {
            Index = -1;

            for (int g = 0; g < MainForm.template.TabPages.Count(); g++)
            {
                TabDefinition tdef = MainForm.template.TabPages[g];

                for (int v = 0; v < TabType.Count(); v++)
                {
                    if (tdef.datatype == TabType[v])
                    {
                        Index = g;
                        return true;
                    }
                }
            }

            return false;
        }

        public static bool FindTab(string TabName, out int Index)
        {
            return (Common.FindTab(new string[] {TabName}, out Index));
        }

        public static bool FindTabByType(string TabType, out int Index)
        {
            return (Common.FindTabByType(new string[] { TabType }, out Index));
        }

        /// <summary>
        /// Both names are compared case-insensitively. `tab` is set as soon as a tab name matches,
        /// even if the field is then not found, so a false result can still leave `tab` at the last
        /// matching tab; callers must rely on the return value only.
        /// </summary>
        public static bool FindField(string TabName, string FieldName, out int tab, out int field)
        {
            tab = -1;
            field = -1;
            for (int g = 0; g < MainForm.template.TabPages.Count(); g++)
            {
                TabDefinition tdef = MainForm.template.TabPages[g];
                if (TabName.ToLower().Equals(tdef.name.ToLower()))
                {
                    tab = g;
                    for (int f = 0; f < tdef.FieldNames.Count; f++)
                    {
                        if (FieldName.ToLower().Equals(tdef.FieldNames[f].ToString().ToLower()))
                        {
                            field = f;
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Searches only tabs whose datatype is "description" and compares against each field type
        /// lowercased, so `ftype` must be passed in lower case (e.g. "barcode") to ever match.
        /// </summary>
        public static bool FindFieldDefinition(string ftype, out int tab, out int field)
        {
            tab = -1;
            field = -1;
            for (int g = 0; g < MainForm.template.TabPages.Count(); g++)
            {
                TabDefinition tdef = MainForm.template.TabPages[g];
                if ("description".Equals(tdef.datatype))
                {
                    tab = g;
                    for (int f = 0; f < tdef.FieldTypes.Count; f++)
                    {
                        if (ftype.Equals(tdef.FieldTypes[f].ToString().ToLower()))
                        {
                            field = f;
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// `id` is a position in myDatabase, not a barcode; the value comes from row 0 of the tab,
        /// and an unknown tab or field yields "".
        /// </summary>
        public static string GetField(int id, string tabName, string fieldName)
        {
            RecordData rec = MainForm.myDatabase[id];
            int tab;
            int field;
            if (!FindField(tabName, fieldName, out tab, out field))
                return "";

            return rec.tab[tab].FSData[0].DisplayFieldData[field];
        }

        /// <summary>
        /// Here `id` is a barcode value: it is resolved to a record through FindByBarcode, and an
        /// unknown barcode or field name returns without changing anything.
        /// </summary>
        public static void SetField(string id, string tabName, string fieldName, string value)
        {
            int rec = Common.FindByBarcode(id);
            if (rec == -1)
                return;

            RecordData recd= MainForm.myDatabase[rec];
            int tab;
            int field;
            if (!FindField(tabName, fieldName, out tab, out field))
                return;

            recd.tab[tab].FSData[0].DisplayFieldData[field] = value;
        }
        /// <summary>
        /// Writes straight into the given record's row 0, which suits a record not yet placed in
        /// myDatabase.
        /// </summary>
        public static void SetField(RecordData rec, string tabName, string fieldName, string value)
        {
            int tab;
            int field;
            if (!FindField(tabName, fieldName, out tab, out field))
                return;
            rec.tab[tab].FSData[0].DisplayFieldData[field] = value;
        }

        /// <summary>
        /// Finds the barcode column through the description tab, then scans records in order and
        /// returns the first whose row-0 value equals `code` exactly (case-sensitive); -1 when
        /// there is no barcode field or no match.
        /// </summary>
        public static int FindByBarcode(string code)
        {
            int tab;
            int field;
            if (!Common.FindFieldDefinition("barcode", out tab, out field))
                return -1;

            for (int rec = 0; rec < MainForm.myDatabase.Count; rec++)
            {
                RecordData record = MainForm.myDatabase[rec];
                if (code.Equals(record.tab[tab].FSData[0].DisplayFieldData[field]))
                    return rec;
            }

            return -1;
        }
        /// <summary>
        /// Appends a new row whose length always equals the tab's field count: missing values are
        /// padded with "", values beyond the field count are dropped, and every hidden value starts
        /// as "".
        /// </summary>
        public static void AddGridLine(string tab, int r, List<string> values)
        {
            int tabn = -1;
            if (!Common.FindTab(tab, out tabn))
                return;

            TabDefinition tdef = MainForm.template.TabPages[tabn];
            TabData td = MainForm.myDatabase[r].tab[tabn];
            FieldRows fsd = new FieldRows();
            fsd.DisplayFieldData = new List<string>();
            fsd.HiddenFieldData = new List<string>();
            for (int p = 0; p < tdef.FieldNames.Count; p++)
            {
                if (values.Count > p)
                    fsd.DisplayFieldData.Add(values[p]);
                else
                    fsd.DisplayFieldData.Add("");
                fsd.HiddenFieldData.Add("");
            }
            td.FSData.Add(fsd);
        }

        /// <summary>
        /// Only non-empty entries overwrite the last row, so values {"", "5"} change column 1 and
        /// keep column 0. Returns that row's index, or -1 when the tab is unknown or has no rows
        /// yet.
        /// </summary>
        public static int UpdateLastGridLine(string tab, int r, List<string> values)
        {
            int tabn = -1;
            if (!Common.FindTab(tab, out tabn))
                return -1;

            TabDefinition tdef = MainForm.template.TabPages[tabn];
            TabData td = MainForm.myDatabase[r].tab[tabn];
            if (td.FSData.Count == 0)
                return -1;
            FieldRows fsd = td.FSData[td.FSData.Count - 1];
            for (int p = 0; p < tdef.FieldNames.Count; p++)
            {
                if (values.Count > p && !string.IsNullOrEmpty(values[p]))
                    fsd.DisplayFieldData[p] = values[p];
            }

            return (td.FSData.Count - 1);
        }

        /// <summary>
        /// Reads from the last row only; the field name must match exactly, and null is returned
        /// for an unknown tab, an empty grid or an unknown field.
        /// </summary>
        public static string GetLastGridValue(string tab, int r, string field)
        {
            int tabn = -1;
            if (!Common.FindTab(tab, out tabn))
                return null;

            TabDefinition tdef = MainForm.template.TabPages[tabn];
            TabData td = MainForm.myDatabase[r].tab[tabn];
            if (td.FSData.Count == 0)
                return null;
            FieldRows fsd = td.FSData[td.FSData.Count - 1];
            for (int p = 0; p < tdef.FieldNames.Count; p++)
            {
                if (field.Equals(tdef.FieldNames[p]))
                    return fsd.DisplayFieldData[p];
            }

            return null;
        }

        /// <summary>
        /// Same merge rule as the index-based overload, applied to a record passed in directly and
        /// without reporting which row was changed.
        /// </summary>
        public static void UpdateLastGridLine(string tab, RecordData rec, List<string> values)
        {
            int tabn = -1;
            if (!Common.FindTab(tab, out tabn))
                return;

            TabDefinition tdef = MainForm.template.TabPages[tabn];
            TabData td = rec.tab[tabn];
            if (td.FSData.Count == 0)
                return;
            FieldRows fsd = td.FSData[td.FSData.Count - 1];
            for (int p = 0; p < tdef.FieldNames.Count; p++)
            {
                if (values.Count > p && !string.IsNullOrEmpty(values[p]))
                    fsd.DisplayFieldData[p] = values[p];
            }
        }

        /// <summary>
        /// An unparsable `quantity` leaves `inc` at 0, and a stored value that is not an integer is
        /// left as it is; e.g. stored "3" with quantity "-1" becomes "2".
        /// </summary>
        public static void ModifyQuantity(int rec, string quantity, int quantitytab, int quantityfield)
        {
            int inc = 0;
            int.TryParse(quantity, out inc);

            RecordData record = MainForm.myDatabase[rec];
            int newquantity = 0;
            if (int.TryParse(record.tab[quantitytab].FSData[0].DisplayFieldData[quantityfield], out newquantity))
            {
                newquantity += inc;
                record.tab[quantitytab].FSData[0].DisplayFieldData[quantityfield] = newquantity.ToString();
            }
        }

        /// <summary>
        /// Every extension is tried in turn and a later hit overwrites an earlier one, so when
        /// several logo files exist the last one in the order png, jpg, jpeg, bmp, gif wins, and
        /// the preview is loaded again for each hit.
        /// </summary>
        public static void GetLogoPath(ref string LogoPath, PictureBox previewImage = null)
        {
            FindLogoPath(".png", ref LogoPath, previewImage);
            FindLogoPath(".jpg", ref LogoPath, previewImage);
            FindLogoPath(".jpeg", ref LogoPath, previewImage);
            FindLogoPath(".bmp", ref LogoPath, previewImage);
            FindLogoPath(".gif", ref LogoPath, previewImage);
        }

        /// <summary>
        /// Looks for "invoicelogo" plus the extension in the data folder; LogoPath is left
        /// untouched when the file is absent.
        /// </summary>
        public static void FindLogoPath(string ext, ref string LogoPath, PictureBox previewImage = null)
        {
            string strPath = System.IO.Path.Combine(Common.DataPath(), "",
                           "invoicelogo" + ext);
            if (System.IO.File.Exists(strPath))
            {
                LogoPath = strPath;
                if (previewImage != null)
                {
                    DisplayImage(strPath, previewImage);
                }
            }
        }
        /// <summary>
        /// Prints the document's pages as its print preview draws them. Mono's printer graphics place
        /// text as if the page unit were points, so text drawn straight to the printer lands misplaced
        /// or, in a small rectangle, not at all; the pages are printed as images instead.
        /// </summary>
        public static void Print(PrintDocument doc)
        {
            // The first pass runs the document through a preview controller, which renders every
            // page to an image instead of sending it to a printer.
            PreviewPrintController preview = new PreviewPrintController();
            doc.PrintController = preview;
            doc.Print();
            PreviewPageInfo[] pages = preview.GetPreviewPageInfo();
            // A second document replays those images in order; `i` is shared with the handler and
            // advanced on each page, and HasMorePages stays true until the last image has been
            // drawn.
            PrintDocument pd = new PrintDocument();
            int i = 0;
            pd.PrintPage += (s, e) =>
            {
                e.Graphics.DrawImage(pages[i].Image, 0, 0, pages[i].PhysicalSize.Width, pages[i].PhysicalSize.Height);
                e.HasMorePages = ++i < pages.Length;
            };
            pd.Print();
        }

        public static string DataTabletoHTML(DataTable dt)
        {
            // A table with columns but no rows also yields "", so no header-only page is produced.
            if (dt.Rows.Count == 0)
            {
                return "";
            }

            StringBuilder strHTMLBuilder = new StringBuilder();
            strHTMLBuilder.Append("<html>");
            strHTMLBuilder.Append("<head>");
            strHTMLBuilder.Append("<title>");
            strHTMLBuilder.Append("Page-");
            // A new GUID makes each generated page's title different.
            strHTMLBuilder.Append(Guid.NewGuid());
            strHTMLBuilder.Append("</title>");
            strHTMLBuilder.Append("</head>");
            strHTMLBuilder.Append("<body>");
            strHTMLBuilder.Append("<table border='1px' cellpadding='5' cellspacing='0' ");
            strHTMLBuilder.Append("style='border: solid 1px Silver; font-size: x-small;'>");

            // The first table row holds the column names in bold; each data row then follows in
            // the same column order.
            strHTMLBuilder.Append("<tr align='left' valign='top'>");
            foreach (DataColumn myColumn in dt.Columns)
            {
                strHTMLBuilder.Append("<td align='left' valign='top'><b>");
                strHTMLBuilder.Append(myColumn.ColumnName);
                strHTMLBuilder.Append("</b></td>");
            }

            strHTMLBuilder.Append("</tr>");

            foreach (DataRow myRow in dt.Rows)
            {
                strHTMLBuilder.Append("<tr align='left' valign='top'>");
                foreach (DataColumn myColumn in dt.Columns)
                {
                    strHTMLBuilder.Append("<td align='left' valign='top'>");
                    // Each cell is written through the value's string form.
                    strHTMLBuilder.Append(myRow[myColumn.ColumnName]);
                    strHTMLBuilder.Append("</td>");
                }
                strHTMLBuilder.Append("</tr>");
            }

            //Close tags.
            strHTMLBuilder.Append("</table>");
            strHTMLBuilder.Append("</body>");
            strHTMLBuilder.Append("</html>");

            return strHTMLBuilder.ToString();
        }
        /// <summary>
        /// Rescales the image already loaded in the box to fit it, centres the result and disposes
        /// the old image only after the box holds the new one; any failure is shown to the user in
        /// a message box.
        /// </summary>
        public static void SetImage(PictureBox previewImage)
        {
            try
            {
                Image bm = previewImage.Image;

                Size newSize = GenerateImageDimensions(bm.Width, bm.Height, previewImage.Width, previewImage.Height);
                Bitmap resized = new Bitmap(bm, newSize.Width, newSize.Height);

                Graphics graph = Graphics.FromImage(resized);
                graph.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                graph.Dispose();
                previewImage.Image = null;
                previewImage.SizeMode = PictureBoxSizeMode.CenterImage;
                previewImage.Image = resized;
                bm.Dispose();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Loads the file into the box and then fits it through SetImage.
        /// </summary>
        public static void DisplayImage(string path, PictureBox previewImage)
        {
            // The image loader takes the path as given, so DataPath's backslashes are turned into
            // the system's separator (Mono on Linux).
            previewImage.Load(path.Replace('\\', Path.DirectorySeparatorChar));
            Common.SetImage(previewImage);
        }

        /// <summary>
        /// The scale factor depends on the box's shape: a box taller than wide scales to its width,
        /// otherwise to its height. For an 800x600 image in a 200x100 box the ratio is 100/600,
        /// giving 133x100 after truncation to int.
        /// </summary>
        public static Size GenerateImageDimensions(int currW, int currH, int destW, int destH)
        {
            double ratio = 0.0;
            string imgOrient = currH > currW ? "portrait" : "landscape";
            switch (imgOrient.ToLower())
            {
                case "portrait":
                    ratio = destH > destW ? (double)destW / (double)currW : (double)destH / (double)currH;
                    break;
                case "landscape":
                    ratio = destH > destW ? (double)destW / (double)currW : (double)destH / (double)currH;
                    break;
            }
            return new Size((int)(currW * ratio), (int)(currH * ratio));
        }
        
        /// <summary>
        /// Captures the form from the screen, draws the capture into `all` at (x, y) and saves it
        /// on its own as ScreenPath/name.png.
        /// </summary>
        public static void SaveMainScreenshot(Form m, 
                                              string name, 
                                              Bitmap all, 
                                              int x, int y,
                                              string ScreenPath)
        {
            Bitmap bmpScreenCapture;
            // Mono paints the shown controls only from the message loop.
            Application.DoEvents();

            // Worked example: a 816x639 form with an 800x600 client area gives titleborder 39 and
            // actualborder 8, so the bitmap is 802 wide and 639+12-19 = 632 high, copied from
            // Location.X+7.
            int titleborder = m.Height - m.ClientSize.Height; //Window Title Bar Height
            int actualborder = ((m.Width - m.ClientSize.Width) / 2); //Border on each side of the window
            /*Scaling on some systems causes the border to expand out into the title bar area, compensate for that here*/
            bmpScreenCapture = new Bitmap(
                m.ClientSize.Width + 2,
                m.Height + 12 - titleborder / 2
            );

            // CopyFromScreen reads whatever is visible on screen at that spot, so the form must be
            // shown and not covered when this runs.
            Graphics _newCaptureGraphics = Graphics.FromImage(bmpScreenCapture);
            _newCaptureGraphics.CopyFromScreen(
                m.Location.X - 1 + actualborder,
                m.Location.Y - 0,
                0, 0,
                bmpScreenCapture.Size
            );

            Graphics graph = Graphics.FromImage(all);
            graph.DrawImage(bmpScreenCapture, x, y);

            bmpScreenCapture.Save(Path.Combine(ScreenPath, name + ".png"),
                System.Drawing.Imaging.ImageFormat.Png);
        }
    }


}
