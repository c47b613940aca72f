/*
 * Builds a printable DevExpress report that lays out a record's tab sections from the global
 * template in pairs of side-by-side columns. A static cursor holds the next vertical position.
 * Start returns it and advances it, and every label and picture takes its top that way. Each
 * description section prints a heading followed by rows of name and value labels, and image
 * sections add a 300-unit picture.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO.IsolatedStorage;
using System.Windows.Forms;
using DevExpress.XtraReports.UI;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraPrinting;
using DevExpress.XtraGrid;
using DevExpress.XtraEditors.Controls;
using SourceGrid;
using SourceGrid.Cells.Views;
using SourceGrid.Cells.Editors;
using SourceGrid.Cells;
using System.Drawing.Text;

namespace DB
{
    public class RecordPrintReport : DevExpress.XtraReports.UI.XtraReport
    {
        /// <summary>
        /// Next free vertical position for layout. Start reads and advances it, and the constructor
        /// moves it when switching between columns.
        /// </summary>
        static public int cursor;
        int PageWidth = 850;
        int PageHeight = 1100;
        int TopMargin = 50;
        int BottomMargin = 10;
        int LeftMargin = 10;
        int RightMargin = 50;
        private DetailBand Detail;
        private PageHeaderBand PageHeader;
        private PageFooterBand PageFooter;
        InvoiceForm Setup;

        /// <summary>
        /// Width left for content: with the defaults, 850 - 10 - 50 - 25 = 765.
        /// </summary>
        public int AvailablePageWidth()
        {
            return PageWidth - LeftMargin - RightMargin - 25;
        }

        public RecordPrintReport(RecordPrintForm form)
        {
            // SetupPage must run before any layout. It sets the static cursor back to 0, and it
            // is shared by every instance of this report.
            SetupPage();

            Detail = new DetailBand();
            PageHeader = new PageHeaderBand();
            // Header and footer bands are added with zero height, so all content sits in the
            // detail band.
            PageHeader.HeightF = 0;
            PageFooter = new PageFooterBand();
            PageFooter.HeightF = 0;

            this.Margins.Top = TopMargin;
            this.Margins.Bottom = BottomMargin;
            this.Margins.Left = LeftMargin;
            this.Margins.Right = RightMargin;


            Font HeaderFont = new Font("Calibri", 12f, FontStyle.Bold);
            Font NormalFont = new Font("Calibri", 10f, FontStyle.Regular);
            Font FieldFont = new Font("Calibri", 10, FontStyle.Bold);

            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] { this.Detail, this.PageHeader, this.PageFooter });


            int Column = 0;
            // colHeight holds the top at which the current pair of columns starts, so both columns
            // of a pair begin level with each other; pairEnd holds the lowest end reached so far.
            int colHeight = cursor, pairEnd = cursor;
            for (int i = 0; i < MainForm.template.TabPages.Count; i++)
            {
                // After two sections, a new pair starts below the longer one. For example, if the
                // left section ends at 400 and the right one at 250, the next pair starts at 400.
                if (Column > 1)
                {
                    Column = 0;
                    colHeight = cursor = Math.Max(cursor, pairEnd);

                }
                else
                { 
                    // Before the first and second section of a pair, the end of the previous
                    // section is folded into pairEnd and the cursor returns to the pair's top, so
                    // the right column starts level with the left.
                    pairEnd = Math.Max(pairEnd, cursor);
                    cursor = colHeight;
                }
                TabDefinition current = MainForm.template.TabPages[i];
                // Column 1 starts 385 units from the left margin.
                int colWidth = 385;
                if (current.datatype.Equals("description"))
                {
                    Detail.Controls.Add(AddLabel(MainForm.template.TabPages[i].name, Start(0), TextAlignment.MiddleLeft, HeaderFont, Color.Black, 205, Column * colWidth));
                    // A 60-unit step after the heading leaves room before the first field row.
                    Start(60);
                    for (int k=0;k< current.FieldNames.Count;k++)
                    {
                        // Fields named "User Defined" are skipped and take no row.
                        if (!current.FieldNames[k].Equals("User Defined"))
                        {
                            // Names with no lowercase letters print in the bold field font.
                            if (StringIsUpper(current.FieldNames[k]))
                            {
                                Detail.Controls.Add(AddLabel(current.FieldNames[k], Start(0), TextAlignment.MiddleLeft, FieldFont, Color.Black, 135, Column*colWidth));
                            } else
                            {
                                Detail.Controls.Add(AddLabel(current.FieldNames[k], Start(0), TextAlignment.MiddleLeft, NormalFont, Color.Black, 135, Column * colWidth));
                            }
                            // The value for field k comes from position k of the first data row,
                            // so field names and data must line up by index.
                            Detail.Controls.Add(AddLabel(RecordPrintForm.rd.tab[i].FSData[0].DisplayFieldData[k], Start(0), TextAlignment.MiddleLeft, NormalFont, Color.Black, 270, Column*colWidth + 135));
                            // Rows are 20 units apart, and a further 30 follows the last row.
                            Start(20);
                        } 
                    }
                    Start(30);
                }
                // An image section prints a picture only when the tab has a data row whose entry
                // at index 4 holds a non-empty path.
                if ((current.datatype.Equals("image")) && (RecordPrintForm.rd.tab[i].FSData.Count>0) && (!string.IsNullOrEmpty(RecordPrintForm.rd.tab[i].FSData[0].DisplayFieldData[4])))
                {
                    Detail.Controls.Add(AddPictureBox(RecordPrintForm.rd.tab[i].FSData[0].DisplayFieldData[4]));
                }
                // Column advances for every tab, even one that prints nothing, so such a tab still
                // takes a column slot.
                Column++;
            }
        }

        public XRPictureBox AddPictureBox(string path)
        {
            XRPictureBox pPicture = new XRPictureBox
            {ImageUrl = path};
            pPicture.WidthF = 300f;
            pPicture.HeightF = 300f;
            // 385 matches colWidth, so the picture sits in the right-hand column, 60 units below
            // the current cursor; the cursor moves past it and a 30-unit gap, as after a section.
            pPicture.LeftF = 385f;
            pPicture.TopF = Start(390)+60;
            // Squeeze shrinks a larger image to fit 300 by 300 without enlarging a smaller one.
            pPicture.Sizing = ImageSizeMode.Squeeze;
            return pPicture;
        }

        /// <summary>
        /// Returns false on the first lowercase character. Digits, spaces and punctuation pass, so
        /// "ID 2" and an empty string both count as upper.
        /// </summary>
        public bool StringIsUpper(string value)
        {
            for (int i = 0; i < value.Length; i++)
            {
                if (char.IsLower(value[i]))
                    return false;
            }
            return true;
        }
        /// <summary>
        /// Returns the current cursor as the top for the next item, then moves the cursor down by
        /// increment. Start(0) reads the cursor without moving it.
        /// </summary>
        public int Start(int increment)
        {
            int top = cursor;
            cursor += increment;
            return (top);
        }
        /// <summary>
        /// Fixes portrait orientation and a page size of 850 by 1100, and puts the cursor back at
        /// the top.
        /// </summary>
        public void SetupPage()
        {
            this.Landscape = false;

            PageWidth = 850;
            PageHeight = 1100;

            cursor = 0;
        }
        /// <summary>
        /// Builds a label of fixed height 29 at the given position. CanGrow is off, so the height
        /// stays 29 whatever the length of the text.
        /// </summary>
        public XRLabel AddLabel(string text, int topPos, DevExpress.XtraPrinting.TextAlignment ta, Font font, Color color, int width, int leftPos = 0)
        {
            XRLabel label = new XRLabel();
            label.Text = text;
            label.Width = width;
            label.HeightF = 29;
            label.LeftF = leftPos;
            label.Top = topPos;
            label.TextAlignment = ta;
            label.Font = font;
            label.CanGrow = false;
            label.ForeColor = color;
            return label;
        }

        /// <summary>
        /// Walks the tab's field names in order and returns the data at the index of the first name
        /// found in fieldnames, or an empty string if none is found. For example, with tab names
        /// [A, B] and fieldnames containing only B, it returns fielddata[1].
        /// </summary>
        private string GetFieldValue(TabDefinition tab, List<string> fielddata, List<string> fieldnames)
        {
            for (int i = 0; i < tab.FieldNames.Count; i++)
            {
                if (fieldnames.Contains(tab.FieldNames[i]))
                    return (fielddata[i]);
            }
            return ("");
        }

    }
}
