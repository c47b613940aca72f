/*
 * Builds a printable refund document for a point-of-sale form by placing a logo, labels, rich
 * text, lines and two tables into a single detail band. Every element gets its vertical position
 * from the static cursor through Start, which returns the current position and then moves it down.
 * Because of this, the order of calls in the constructor is the top-to-bottom order of the page.
 * Helpers that only read the cursor leave the advance to their caller, while TotalTable and
 * AddLine advance it themselves. The data comes from the refund controls of the PointOfSaleForm
 * passed in and from static invoice text on that form's class.
 */
#region Using directives

using System;
using System.Drawing;
using System.ComponentModel;
using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting;
using System.Collections.Generic;
using System.Linq;

#endregion

namespace DB.PointOfSale
    {
    class PointOfSaleRefundXtraReport : DevExpress.XtraReports.UI.XtraReport
        {

                        /// <summary>
                        /// This is the only band that receives content, because the constructor
                        /// gives the header and footer zero height.
                        /// </summary>
                        private DevExpress.XtraReports.UI.DetailBand Detail;

                        private DevExpress.XtraReports.UI.PageHeaderBand PageHeader;

                        private DevExpress.XtraReports.UI.PageFooterBand PageFooter;

        /// <summary>
        /// The constructor and table builders read this form's refund list, totals, tax labels,
        /// addressee lines and note.
        /// </summary>
        private PointOfSaleForm Setup;

        /// <summary>
        /// Page size and margins, in report units; the 750-wide tables and AvailablePageWidth both
        /// follow from these values.
        /// </summary>
        private int PageWidth = 850;

        private int PageHeight = 1100;

        private int TopMargin = 50;

        private int BottomMargin = 50;

        private int LeftMargin = 50;

        private int RightMargin = 50;

        /// <summary>
        /// Holds the vertical layout position and is shared by every instance because it is static.
        /// Only Start moves it, and SetupPage sets it back to 0.
        /// </summary>
        public static int cursor;

        /// <summary>
        /// These bands are created only inside InitializeComponent.
        /// </summary>
        private DevExpress.XtraReports.UI.TopMarginBand topMarginBand1;

        private DevExpress.XtraReports.UI.DetailBand detailBand1;

        private DevExpress.XtraReports.UI.BottomMarginBand bottomMarginBand1;

        /// <summary>
        /// Width used for lines, rich text and the logo: 850 - 50 - 50 - 25 = 725, which is 25
        /// narrower than the tables.
        /// </summary>
        public int AvailablePageWidth()
            {
            return PageWidth - LeftMargin - RightMargin - 25;
            }
        /// <summary>
        /// Sets a portrait page and restores the page size.
        /// </summary>
        public void SetupPage()
            {
            this.Landscape = false;
            PageWidth = 850;
            PageHeight = 1100;
            cursor = 0;
            }

        /// <summary>
        /// Creates a fixed 300-wide label at the given offsets without moving the cursor. This lets
        /// several labels share one row, as FROM and TO do at left 0 and 400.
        /// </summary>
        public XRLabel AddLabel(string text, int topPos, TextAlignment ta, System.Drawing.Font font, System.Drawing.Color color, int leftPos = 0)
            {
            XRLabel label = new XRLabel();
            label.Text = text;
            label.AutoWidth = false;
            label.Width = 300;
            label.LeftF = leftPos;
            label.Top = topPos;
            label.TextAlignment = ta;
            label.Font = font;
            label.ForeColor = color;
            return label;
            }

        /// <summary>
        /// Bold 12-point cell on a WhiteSmoke background, used for the table header and for every
        /// row of the totals table.
        /// </summary>
        public XRTableCell HeaderCell(string caption, int width = 150)
            {
            XRTableCell cell1 = new XRTableCell();
            cell1.Text = caption;
            cell1.WidthF = width;
            cell1.BackColor = System.Drawing.Color.WhiteSmoke;
            cell1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            cell1.Font = new System.Drawing.Font("Calibri", 12, System.Drawing.FontStyle.Bold);
            return cell1;
            }

        /// <summary>
        /// Like HeaderCell, but with regular weight and no background, for the item rows.
        /// </summary>
        public XRTableCell DataCell(string caption, int width = 150)
            {
            XRTableCell cell1 = new XRTableCell();
            cell1.Text = caption;
            cell1.WidthF = width;
            cell1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            cell1.Font = new System.Drawing.Font("Calibri", 12);
            return cell1;
            }

        /// <summary>
        /// Returns fielddata at the first index whose entry in tab.FieldNames appears in
        /// fieldnames, or an empty string when none does. fielddata is indexed in step with
        /// tab.FieldNames.
        /// </summary>
        private string GetFieldValue(TabDefinition tab, List<string> fielddata, List<string> fieldnames)
            {
            for (int i = 0; i < tab.FieldNames.Count; i++)
                if (fieldnames.Contains(tab.FieldNames[i]))
                    return fielddata[i];
            return "";
            }


        /// <summary>
        /// Placed 30 below the cursor without moving it. The caller advances the cursor past those
        /// 30 and 15 per row afterwards.
        /// </summary>
        public XRTable InvoiceTable()
            {
            XRTable table = new XRTable
                {
                WidthF = PageWidth - LeftMargin - RightMargin,
                TopF = (Start(0) + 30)
                };

            XRTableRow headerRow = new XRTableRow();

            // Column widths add up to 350 + 100 + 150 * 2 = 750, matching the table's WidthF.
            headerRow.Cells.Add(HeaderCell("Item", 350));
            headerRow.Cells.Add(HeaderCell("Quantity", 100));
            headerRow.Cells.Add(HeaderCell("Unit Price", 150));
            headerRow.Cells.Add(HeaderCell("Total", 150));
            table.Rows.Add(headerRow);

            // Adds one row per refund list entry, in list order. An empty list leaves only the
            // header row.
            for (int j = 0; j < Setup.RefundList.Items.Count; j++)
                {
                System.Windows.Forms.ListViewItem row = Setup.RefundList.Items[j];
                XRTableRow tableRow = new XRTableRow();

                // Each row takes subitems 1, 3, 2 and 5 to fill the Item, Quantity, Unit Price and
                // Total columns, and passes both money columns through StringMath.ToMoney.
                tableRow.Cells.Add(DataCell(row.SubItems[1].Text, 350));
                tableRow.Cells.Add(DataCell(row.SubItems[3].Text, 100));
                tableRow.Cells.Add(DataCell(StringMath.ToMoney(row.SubItems[2].Text), 150));
                tableRow.Cells.Add(DataCell(StringMath.ToMoney(row.SubItems[5].Text), 150));
                table.Rows.Add(tableRow);

                }

            return table;
            }


        public XRTable TotalTable()
            {
            // Left 450 plus width 300 ends at 750, the same right edge as the item table.
            XRTable table = new XRTable
                {
                WidthF = 300,
                Left = 450,
                TopF = Start(0)
                };

            // This is the space the cursor moves past after the table: 50 for the fixed subtotal
            // and refund rows, plus 15 for each optional row. With a discount and both taxes it
            // reaches 50 + 4 * 15 = 110.
            int extra = 50;

            XRTableRow salesubtotalRow = new XRTableRow();
            salesubtotalRow.Cells.Add(HeaderCell("SUBTOTAL", 150));
            salesubtotalRow.Cells.Add(HeaderCell(StringMath.ToMoney(Setup.RefundPreTaxTotal.Text), 150));
            table.Rows.Add(salesubtotalRow);


            // Discount rows appear only when an adjustment was entered. With type "%" and
            // adjustment 10 the label reads "Discount (10%)"; otherwise it stays "Discount".
            if (!"".Equals(Setup.RefundAdjustment.Text))
                {
                XRTableRow adjustmentRow = new XRTableRow();
                string disc_text = "Discount";
                if ("%".Equals(Setup.RefundAdjustmentType.Text))
                    disc_text = disc_text + " (" + Setup.RefundAdjustment.Text + "%)";
                adjustmentRow.Cells.Add(HeaderCell(disc_text, 150));
                // The discount amount is not read from a control but computed from the pre-tax
                // total and the after-adjustment total.
                adjustmentRow.Cells.Add(HeaderCell(StringMath.ToMoney(StringMath.SubtractMoneyStrings(Setup.RefundPreTaxTotal.Text, Setup.RefundAfterAdjustment.Text)), 150));
                table.Rows.Add(adjustmentRow);
                extra += 15;

                XRTableRow adjsubtotalRow = new XRTableRow();
                adjsubtotalRow.Cells.Add(HeaderCell("After Discount", 150));
                adjsubtotalRow.Cells.Add(HeaderCell(StringMath.ToMoney(Setup.RefundAfterAdjustment.Text), 150));
                table.Rows.Add(adjsubtotalRow);
                extra += 15;
                }
            // A tax row appears only when its label is non-empty, and that label becomes the row
            // caption.
            if (!"".Equals(Setup.TaxOneLabel.Text))
                {
                XRTableRow taxOneRow = new XRTableRow();
                taxOneRow.Cells.Add(HeaderCell(Setup.TaxOneLabel.Text, 150));
                taxOneRow.Cells.Add(HeaderCell(StringMath.ToMoney(Setup.RefundTaxOne.Text), 150));
                table.Rows.Add(taxOneRow);
                extra += 15;
                }
            if (!"".Equals(Setup.TaxTwoLabel.Text))
                {
                XRTableRow taxTwoRow = new XRTableRow();
                taxTwoRow.Cells.Add(HeaderCell(Setup.TaxTwoLabel.Text, 150));
                taxTwoRow.Cells.Add(HeaderCell(StringMath.ToMoney(Setup.RefundTaxTwo.Text), 150));
                table.Rows.Add(taxTwoRow);
                extra += 15;
                }

            XRTableRow totalRow = new XRTableRow();

            totalRow.Cells.Add(HeaderCell("REFUND", 150));
            totalRow.Cells.Add(HeaderCell(StringMath.ToMoney(Setup.RefundTotal.Text), 150));
            table.Rows.Add(totalRow);

            // Unlike InvoiceTable, this method advances the cursor itself, after taking its top
            // with Start(0).
            Start(extra);
            return table;
            }

        /// <summary>
        /// Places the line at the cursor and moves the cursor down 15.
        /// </summary>
        public XRLine AddLine(System.Drawing.Color color)
            {
            XRLine XRLine1 = new XRLine();

            XRLine1.ForeColor = color;
            XRLine1.WidthF = AvailablePageWidth();
            XRLine1.TopF = Start(15);
            return XRLine1;
            }

        /// <summary>
        /// Places the rich text at the cursor without moving it. The constructor then advances by
        /// the counted paragraph marks.
        /// </summary>
        public XRRichText AddRichText(string rtf)
            {
            XRRichText rt = new XRRichText();
            rt.Rtf = rtf;
            rt.WidthF = AvailablePageWidth();
            rt.LeftF = 0;
            rt.TopF = Start(0);
            return rt;
            }

        /// <summary>
        /// Loads the logo from the given path and places it 60 high at the cursor. The constructor
        /// then advances by 60.
        /// </summary>
        public XRPictureBox AddPictureBox(string path)
            {
            XRPictureBox pb = new XRPictureBox();
            pb.ImageUrl = path;
            pb.WidthF = AvailablePageWidth();
            pb.HeightF = 60;
            pb.LeftF = 0;
            pb.TopF = Start(0);
            return pb;
            }

        /// <summary>
        /// Returns the cursor value before adding increment, so Start(0) only reads the position.
        /// For example, with cursor at 50, Start(30) returns 50 and leaves cursor at 80.
        /// </summary>
        public int Start(int increment)
            {
            int old = cursor;
            cursor += increment;
            return old;
            }

        /// <summary>
        /// Counts non-overlapping matches, because the search resumes after each match, and skips one
        /// followed by a letter, which is part of a longer control word such as "\\pard". A null text
        /// gives 0.
        /// </summary>
        public static int CountStringOccurrences(string text, string pattern)
            {
            // Loop through all instances of 'pattern' in 'text'.
            if (text == null) return 0;
            int count = 0;
            int i = 0;
            while ((i = text.IndexOf(pattern, i)) != -1)
                {
                i += pattern.Length;
                // The check i == text.Length covers a match at the end of the string, where there
                // is no following character to test.
                if (i == text.Length || !char.IsLetter(text[i]))
                    count++;
                }
            return count;
            }

        /// <summary>
        /// Left-pads with zeros to six characters, so "42" becomes "000042". Strings of six or more
        /// characters come back unchanged, and the loop bound uses s, which never grows.
        /// </summary>
        public string AddZero(string s)
            {
            string new_s = s;
            for (int i = 0; i < 6 - s.Length; i++)
                new_s = "0" + new_s;
            return new_s;
            }

        public PointOfSaleRefundXtraReport(PointOfSaleForm setup)
            {
            // SetupPage must run before any Start call because it resets the shared cursor to 0.
            // Otherwise a second report would begin laying out where the previous one stopped.
            SetupPage();
            this.Setup = setup;
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.PageHeader = new DevExpress.XtraReports.UI.PageHeaderBand();
            // Zero-height header and footer keep every element in the Detail band.
            PageHeader.Height = 0;
            this.PageFooter = new DevExpress.XtraReports.UI.PageFooterBand();
            PageFooter.Height = 0;

            this.Margins.Top = TopMargin;
            this.Margins.Bottom = BottomMargin;
            this.Margins.Left = LeftMargin;
            this.Margins.Right = RightMargin;

            System.Drawing.Font titlefont = new System.Drawing.Font("Calibri", 40, System.Drawing.FontStyle.Bold);
            System.Drawing.Font customfont = new System.Drawing.Font("Calibri", 14, System.Drawing.FontStyle.Bold);
            System.Drawing.Font normalfont = new System.Drawing.Font("Calibri", 12);

            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] { this.Detail, this.PageHeader, this.PageFooter });

            // The logo fills 0 to 60, so the REFUND title sits at 60. After Start(30), the FROM
            // and TO captions share row 90.
            Detail.Controls.Add(AddPictureBox(PointOfSaleForm.LogoPath));
            Start(60);
            Detail.Controls.Add(AddLabel("REFUND", Start(0), TextAlignment.MiddleLeft, titlefont, Color.Red));

            Start(30);
            Detail.Controls.Add(AddLabel("FROM:", Start(0), TextAlignment.MiddleLeft, customfont, Color.Black));
            Detail.Controls.Add(AddLabel("TO:", Start(0), TextAlignment.MiddleLeft, customfont, Color.Black, 400));
            Start(15);

            int fstart = Start(0);
            String[] fromarray = PointOfSaleForm.InvoiceFrom.Split(new[] { "\r\n", "\r", "\n" }, StringSplitOptions.None);
            for (int i = 0; i < fromarray.Count(); i++)
                Detail.Controls.Add(AddLabel(fromarray[i], fstart + (i * 15), TextAlignment.MiddleLeft, customfont, Color.Black));

            for (int i = 0; i < Setup.RefundTo.Lines.Count(); i++)
                Detail.Controls.Add(AddLabel(Setup.RefundTo.Lines[i], fstart + (i * 15), TextAlignment.MiddleLeft, normalfont, Color.Black, 400));


            // Moves past the longer column: three sender lines and two recipient lines advance the
            // cursor by 45.
            Start(Math.Max(fromarray.Count(), Setup.RefundTo.Lines.Count()) * 15);

            Start(20);
            if (!"".Equals(PointOfSaleForm.InvoiceHeader))
                {
                XRRichText rt = AddRichText(PointOfSaleForm.InvoiceHeader);
                Detail.Controls.Add(rt);
                // Each \par beyond the first adds 15, so a header with four marks advances 45.
                Start((CountStringOccurrences(rt.Rtf, "\\par") - 1) * 15);
                }

            Detail.Controls.Add(AddLine(System.Drawing.Color.Black));


            XRTable SaleTable = InvoiceTable();
            Detail.Controls.Add(SaleTable);
            // Covers the table's 30 gap plus 15 per row, header included. Three refund items give
            // 30 + 4 * 15 = 90.
            Start(30 + SaleTable.Rows.Count * 15);

            Start(20);
            Detail.Controls.Add(TotalTable());


            Detail.Controls.Add(AddLine(System.Drawing.Color.Black));

            Start(5);

            // The note is skipped when its text is exactly "Refund Note". Otherwise its plain text
            // is converted to RTF through a WinForms RichTextBox.
            if (!"Refund Note".Equals(Setup.RefundNote.Text))
                {
                XRRichText rt = AddRichText(new System.Windows.Forms.RichTextBox { Text = Setup.RefundNote.Text }.Rtf);
                Detail.Controls.Add(rt);
                Start((CountStringOccurrences(rt.Rtf, "\\par") - 1) * 15);
                }

            if (!"".Equals(PointOfSaleForm.InvoiceFooter))
                {
                XRRichText rt = AddRichText(PointOfSaleForm.InvoiceFooter);
                Detail.Controls.Add(rt);
                // The footer advances a fixed 45, whatever its length.
                Start(45);
                }
            }

        #region Designer generated code

        /// <summary>
        /// Adds top margin, detail and bottom margin bands that are separate from the Detail,
        /// PageHeader and PageFooter bands the constructor creates.
        /// </summary>
        private void InitializeComponent()
            {
            this.topMarginBand1 = new DevExpress.XtraReports.UI.TopMarginBand();
            this.detailBand1 = new DevExpress.XtraReports.UI.DetailBand();
            this.bottomMarginBand1 = new DevExpress.XtraReports.UI.BottomMarginBand();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // topMarginBand1
            // 
            this.topMarginBand1.Name = "topMarginBand1";
            // 
            // detailBand1
            // 
            this.detailBand1.Name = "detailBand1";
            // 
            // bottomMarginBand1
            // 
            this.bottomMarginBand1.Name = "bottomMarginBand1";
            // 
            // PointOfSaleRefundXtraReport
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.topMarginBand1,
            this.detailBand1,
            this.bottomMarginBand1});
            this.Version = "13.2";
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

            }

        #endregion
        }
    }
