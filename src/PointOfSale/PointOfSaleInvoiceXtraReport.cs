/*
 * Builds a printable point-of-sale invoice as a DevExpress report by placing labels, tables,
 * lines, rich text and a picture into the Detail band. It reads values from a PointOfSaleForm
 * instance and from that form's static header, footer, sender and logo settings. Vertical layout
 * rests on the static cursor: Start(n) returns the current position and then moves it down n
 * units. Helpers call Start(0) to read the position, and the constructor calls Start with each
 * block's estimated height after adding that block. The constructor therefore adds controls
 * strictly top to bottom, and SetupPage must run first to reset the cursor.
 */
using DB;
using DB.Model;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace DB.PointOfSale
{
    class PointOfSaleInvoiceXtraReport : DevExpress.XtraReports.UI.XtraReport
    {
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.PageHeaderBand PageHeader;
        private DevExpress.XtraReports.UI.PageFooterBand PageFooter;
        /// <summary>
        /// The form whose list view and text boxes supply items, totals, taxes, buyer lines and
        /// note.
        /// </summary>
        private DB.PointOfSale.PointOfSaleForm Setup;
        private DevExpress.XtraReports.UI.TopMarginBand topMarginBand1;
        private DevExpress.XtraReports.UI.DetailBand detailBand1;
        private DevExpress.XtraReports.UI.BottomMarginBand bottomMarginBand1;
        // This value will be overwritten with the SetUpPage Function.
        private int PageWidth = 850;
        private int PageHeight = 1100;

        /// <summary>
        /// All four margins are handed to the report in the constructor, and widths below subtract
        /// the left and right ones from PageWidth.
        /// </summary>
        private int TopMargin = 50;
        private int BottomMargin = 50;
        private int LeftMargin = 50;
        private int RightMargin = 50;

        /// <summary>
        /// With the defaults, 850 - 50 - 50 - 25 gives 725 units, used as the width of lines, rich
        /// text and the logo.
        /// </summary>
        public int AvailablePageWidth()
        {
            return PageWidth - LeftMargin - RightMargin - 25;
        }

        /// <summary>
        /// Resetting the cursor to 0 matters because it is static: without it a second invoice would
        /// start below where the previous one ended.
        /// </summary>
        public void SetupPage()
        {
            this.Landscape = false;
            this.PageWidth = 850;
            this.PageHeight = 1100;
            cursor = 0;
        }

        public XRLabel AddLabel(string text, int topPos, TextAlignment ta, System.Drawing.Font font, Color color, int leftPos = 0)
        {
            XRLabel l = new XRLabel();
            l.Text = text;
            // AutoWidth is off, so every label keeps the fixed 300-unit width; the TO column is
            // placed by passing leftPos 400.
            l.AutoWidth = false;
            l.Width = 300;
            l.LeftF = leftPos;
            l.Top = topPos;
            l.TextAlignment = ta;
            l.Font = font;
            l.ForeColor = color;
            return l;
        }

        public XRTableCell HeaderCell(string caption, int width = 150)
        {
            XRTableCell cell = new XRTableCell();
            cell.Text = caption;
            cell.WidthF = width;
            cell.BackColor = Color.WhiteSmoke;
            cell.TextAlignment = TextAlignment.MiddleLeft;
            cell.Font = new Font("Calibri", 12, FontStyle.Bold);
            return cell;
        }

        public XRTableCell DataCell(string caption, int width = 150)
        {
            XRTableCell cell = new XRTableCell();
            cell.Text = caption;
            cell.WidthF = width;
            cell.TextAlignment = TextAlignment.MiddleLeft;
            cell.Font = new Font("Calibri", 12);
            return cell;
        }

        /// <summary>
        /// Returns the fielddata entry at the first index i whose tab.FieldNames[i] appears in
        /// fieldnames, so fielddata must be ordered like tab.FieldNames. With FieldNames [A, B],
        /// fieldnames [B] and fielddata [1, 2] it returns 2; with no match it returns an empty
        /// string.
        /// </summary>
        private string GetFieldValue(TabDefinition tab, List<string> fielddata, List<string> fieldnames)
        {
            for (int i = 0; i < tab.FieldNames.Count; i++)
            {
                if (fieldnames.Contains(tab.FieldNames[i]))
                {
                    return fielddata[i];
                }
            }
            return "";
        }

        public XRTable InvoiceTable()
        {
            XRTable table = new XRTable();
            table.WidthF = this.PageWidth - LeftMargin - RightMargin;
            // The table is placed 30 units below the cursor without moving it; the constructor
            // advances the cursor afterwards by 15 per row.
            table.TopF = this.Start(0) + 30;
            XRTableRow row = new XRTableRow();
            row.Cells.Add(this.HeaderCell("Item", 350));
            row.Cells.Add(this.HeaderCell("Quantity", 100));
            row.Cells.Add(this.HeaderCell("Unit Price", 150));
            row.Cells.Add(this.HeaderCell("Total", 150));
            table.Rows.Add(row);
            for (int i = 0; i < Setup.InvoiceList.Items.Count; i++)
            {
                System.Windows.Forms.ListViewItem item = Setup.InvoiceList.Items[i];
                row = new XRTableRow();
                // Sub-item 1 is the item text, 3 the quantity, 2 the unit price and 5 the line
                // total, read by position from each list view row.
                row.Cells.Add(this.DataCell(item.SubItems[1].Text, 350));
                row.Cells.Add(this.DataCell(item.SubItems[3].Text, 100));
                row.Cells.Add(this.DataCell(StringMath.ToMoney(item.SubItems[2].Text)));
                row.Cells.Add(this.DataCell(StringMath.ToMoney(item.SubItems[5].Text)));
                table.Rows.Add(row);
            }
            // This empty last row is counted in Rows.Count, so the constructor leaves 15 units for
            // it: three items give five rows and a 75-unit advance.
            row = new XRTableRow();
            table.Rows.Add(row);
            return table;

        }
        public XRTable TotalTable()
        {
            XRTable table = new XRTable();
            table.WidthF = 300;
            // Left 450 plus width 300 ends at 750, the right edge of the 350 + 100 + 150 + 150
            // item table.
            table.Left = 450;
            table.TopF = this.Start(0);
            // count starts at 50 and gains 15 for each discount, tax, payment and balance row.
            // With a discount and both taxes that is 50 + 30 + 15 + 15 + 30 = 140, which
            // Start(count) adds to the cursor after the table, whose top was fixed on entry.
            int count = 50;
            XRTableRow row;
            row = new XRTableRow();
            row.Cells.Add(this.HeaderCell("SUBTOTAL", 150));
            row.Cells.Add(this.HeaderCell(StringMath.ToMoney(Setup.PreTaxTotal.Text), 150));
            table.Rows.Add(row);
            // Discount rows appear only when a discount amount was entered. The money shown comes
            // from StringMath.SubtractMoneyStrings on the pre-tax and after-discount totals, not
            // from DiscountAmount itself.
            if (!"".Equals(Setup.DiscountAmount.Text))
            {
                row = new XRTableRow();
                string discount = "Discount";
                // For a percent discount the entered figure shows in the label, e.g. "Discount
                // (10%)"; the value cell shows the money taken off.
                if ("%".Equals(Setup.DiscountType.Text))
                    discount += " (" + Setup.DiscountAmount.Text + "%)";
                row.Cells.Add(this.HeaderCell(discount, 150));
                row.Cells.Add(this.HeaderCell(StringMath.ToMoney(StringMath.SubtractMoneyStrings(Setup.PreTaxTotal.Text, Setup.AfterDiscount.Text)), 150));
                table.Rows.Add(row);
                count += 15;
                row = new XRTableRow();
                row.Cells.Add(this.HeaderCell("After Discount", 150));
                row.Cells.Add(this.HeaderCell(StringMath.ToMoney(Setup.AfterDiscount.Text), 150));
                table.Rows.Add(row);
                count += 15;
            }
            // Each tax row appears only when its label text is non-empty.
            if (!"".Equals(Setup.TaxOneLabel.Text))
            {
                row = new XRTableRow();
                row.Cells.Add(this.HeaderCell(Setup.TaxOneLabel.Text, 150));
                row.Cells.Add(this.HeaderCell(StringMath.ToMoney(Setup.InvoiceTaxOne.Text), 150));
                table.Rows.Add(row);
                count += 15;
            }
            if (!"".Equals(Setup.TaxTwoLabel.Text))
            {
                row = new XRTableRow();
                row.Cells.Add(this.HeaderCell(Setup.TaxTwoLabel.Text, 150));
                row.Cells.Add(this.HeaderCell(StringMath.ToMoney(Setup.InvoiceTaxTwo.Text), 150));
                table.Rows.Add(row);
                count += 15;
            }
            row = new XRTableRow();
            row.Cells.Add(this.HeaderCell("TOTAL", 150));
            row.Cells.Add(this.HeaderCell(StringMath.ToMoney(Setup.InvoiceTotal.Text), 150));
            table.Rows.Add(row);
            // Payment received is computed from AmountReceived and Change, and the balance row
            // passes InvoiceTotal and that same result to SubtractMoneyStrings, so both rows
            // depend on those three form fields.
            row = new XRTableRow();
            row.Cells.Add(this.HeaderCell("PAYMENT RECEIVED", 150));
            row.Cells.Add(this.HeaderCell(StringMath.ToMoney(StringMath.SubtractMoneyStrings(Setup.AmountReceived.Text, Setup.Change.Text)), 150));
            table.Rows.Add(row);
            count += 15;
            row = new XRTableRow();
            row.Cells.Add(this.HeaderCell("BALANCE DUE", 150));
            row.Cells.Add(this.HeaderCell(StringMath.ToMoney(StringMath.SubtractMoneyStrings(Setup.InvoiceTotal.Text, StringMath.SubtractMoneyStrings(Setup.AmountReceived.Text, Setup.Change.Text))), 150));
            table.Rows.Add(row);
            count += 15;
            Start(count);
            return table;
        }
        public XRLine AddLine(Color color)
        {
            XRLine line = new XRLine();
            line.ForeColor = color;
            line.WidthF = AvailablePageWidth();
            // The line sits at the cursor and reserves 15 units below it.
            line.TopF = this.Start(15);
            return line;
        }
        public XRRichText AddRichText(string rtf)
        {
            XRRichText rich = new XRRichText();
            rich.Rtf = rtf;
            rich.WidthF = AvailablePageWidth();
            rich.LeftF = 0;
            // Rich text and the picture box take the cursor without moving it; the caller advances
            // by an estimated height afterwards, 60 for the logo to match its HeightF.
            rich.TopF = this.Start(0);
            return rich;
        }
        public XRPictureBox AddPictureBox(string path)
        {
            XRPictureBox pb = new XRPictureBox();
            pb.ImageUrl = path;
            pb.WidthF = AvailablePageWidth();
            pb.HeightF = 60;
            pb.LeftF = 0;
            pb.TopF = this.Start(0);
            return pb;
        }

        /// <summary>
        /// Static, so shared by every report instance; only SetupPage resets it.
        /// </summary>
        static public int cursor = 0; 
        public int Start(int increment)
        {
            // Start(0) only reads the position; at 90, Start(15) returns 90 and leaves 105.
            int x = cursor;
            cursor += increment;
            return x;
        }
        /// <summary>
        /// Counts matches that do not overlap, skipping one followed by a letter, which is part of a
        /// longer control word, e.g. "\\pard x\\par" with "\\par" gives 1. An empty pattern would
        /// never advance i.
        /// </summary>
        public static int CountStringOccurrences(string text, string pattern)
        {
            // Loop through all instances of the string 'pattern' in 'text'.
            if (text == null) return 0;
            int count = 0;
            int i = 0;
            while ((i = text.IndexOf(pattern, i)) != -1)
            {
                i += pattern.Length;
                if (i == text.Length || !char.IsLetter(text[i]))
                    count++;
            }
            return count;
        }

        /// <summary>
        /// Left-pads s with zeros to six characters. The bound uses s.Length, which the loop does
        /// not change, so "42" becomes "000042" and strings of six or more come back unchanged. A
        /// null s throws.
        /// </summary>
        public string AddZero(string s)
        {
            string theresult = s;
            for (int j = 0; j < 6 - s.Length; j++)
            {
                theresult = "0" + theresult;
            }
            return theresult;
        }
        public PointOfSaleInvoiceXtraReport(DB.PointOfSale.PointOfSaleForm setup)
        {
            // Must come first so the static cursor starts at 0 before any placement.
            this.SetupPage();
            this.Setup = setup;
            this.Detail = new DetailBand();
            this.PageHeader = new PageHeaderBand();
            // The header and footer bands have zero height, so all content goes into Detail and
            // flows from the cursor.
            this.PageHeader.Height = 0;
            this.PageFooter = new PageFooterBand();
            this.PageFooter.Height = 0;
            this.Margins.Top = TopMargin;
            this.Margins.Bottom = BottomMargin;
            this.Margins.Left = LeftMargin;
            this.Margins.Right = RightMargin;

            var titleFont = new Font("Calibri", 40f, FontStyle.Bold);
            var fontData = new Font("Calibri", 14f, FontStyle.Bold);
            var font12 = new Font("Calibri", 12);
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] { this.Detail, this.PageHeader, this.PageFooter });

            // Add Images First
            this.Detail.Controls.Add(this.AddPictureBox(PointOfSaleForm.LogoPath));
            Start(60);

            // Add Invoice Text
            this.Detail.Controls.Add(this.AddLabel("INVOICE", this.Start(0), TextAlignment.MiddleLeft, titleFont, Color.Red));
            Start(30);
            this.Detail.Controls.Add(this.AddLabel("FROM:", this.Start(0), TextAlignment.MiddleLeft, fontData, Color.Black));
            this.Detail.Controls.Add(this.AddLabel("TO:", this.Start(0), TextAlignment.MiddleLeft, fontData, Color.Black, 400));
            this.Start(15);
            // start marks the first address row, 105 on this path, shared by both address columns
            // after FROM and TO sit together at 90.
            int start = this.Start(0);

            // The sender text is split on CRLF, CR or LF with empty lines kept, so each line
            // becomes one 15-unit label.
            var aAddresses = PointOfSaleForm.InvoiceFrom.Split(new string[] { "\r\n", "\r", "\n" }, StringSplitOptions.None);
            int AddressCount = aAddresses.Count();
            for (int i = 0; i < AddressCount; i++)
            {
                this.Detail.Controls.Add(this.AddLabel(aAddresses[i], start + (i * 15), TextAlignment.MiddleLeft, fontData, Color.Black));
            }
            for (int i = 0; i < Setup.SoldTo.Lines.Count(); i++)
            {
                this.Detail.Controls.Add(this.AddLabel(Setup.SoldTo.Lines[i], start + (i * 15), TextAlignment.MiddleLeft, font12, Color.Black, 400));
            }
            // Advances past the taller column: 4 sender lines and 2 buyer lines move the cursor
            // 60.
            this.Start(Math.Max(AddressCount, Setup.SoldTo.Lines.Count()) * 15);
            this.Start(20);
            if (!"".Equals(PointOfSaleForm.InvoiceHeader))
            {
                var header = AddRichText(PointOfSaleForm.InvoiceHeader);
                this.Detail.Controls.Add(header);
                // Height is estimated as one 15-unit line per paragraph mark after the first; an
                // RTF with three \par marks adds 30.
                this.Start((PointOfSaleInvoiceXtraReport.CountStringOccurrences(header.Rtf, "\\par") - 1) * 15);
            }

            this.Detail.Controls.Add(this.AddLine(Color.Black));
            var table = InvoiceTable();
            this.Detail.Controls.Add(table);
            // One 15-unit step per row, including the trailing empty row, then a 20-unit gap.
            this.Start(table.Rows.Count * 15);
            this.Start(20);

            this.Detail.Controls.Add(this.TotalTable());


            this.Detail.Controls.Add(this.AddLine(Color.Black));

            this.Start(5);
            // The note is skipped while it still holds the literal text "Invoice Note".
            if (!"Invoice Note".Equals(Setup.InvoiceNote.Text))
            {
                // A temporary RichTextBox turns the plain note into RTF so it can be shown as rich
                // text and its paragraph marks counted like the header's.
                var note = AddRichText(new System.Windows.Forms.RichTextBox { Text = Setup.InvoiceNote.Text }.Rtf);
                this.Detail.Controls.Add(note);
                this.Start((PointOfSaleInvoiceXtraReport.CountStringOccurrences(note.Rtf, "\\par") - 1) * 15);
            }

            if (!"".Equals(PointOfSaleForm.InvoiceFooter))
            {
                var foot = AddRichText(PointOfSaleForm.InvoiceFooter);
                this.Detail.Controls.Add(foot);

                // The footer gets a fixed 45-unit allowance rather than a paragraph count.
                this.Start(45);
            }

        }

        private void InitializeComponent()
        {
            this.topMarginBand1 = new DevExpress.XtraReports.UI.TopMarginBand();
            this.detailBand1 = new DevExpress.XtraReports.UI.DetailBand();
            this.bottomMarginBand1 = new DevExpress.XtraReports.UI.BottomMarginBand();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.topMarginBand1.Name = "topMarginBand1";
            this.detailBand1.Name = "detailBand1";
            this.bottomMarginBand1.Name = "bottomMarginBand1";
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] { this.topMarginBand1, this.detailBand1, this.bottomMarginBand1 });
            this.Version = "13.2";
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
    }
}
