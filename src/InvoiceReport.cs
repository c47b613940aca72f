/*
 * Lays out an invoice as a DevExpress report by reading values from an InvoiceForm and adding
 * labels, rich text, tables and lines to one detail band. Every control gets an absolute vertical
 * position from the shared static cursor. Start returns the current position and then moves it
 * down by the given amount, so the order of calls in the constructor fixes the printed order of
 * sections. The three item tables take their rows from the record tabs whose template name matches
 * a label on the form. GetFieldValue maps each column to whichever of several field names that tab
 * uses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting;

namespace DB
{
    public class InvoiceReport : DevExpress.XtraReports.UI.XtraReport
    {
        /// <summary>
        /// With an 850-wide page and 50 on each side, the printable width is 750, which the item
        /// tables fill exactly.
        /// </summary>
        private int PageWidth = 850;
        private int PageHeight = 1100;
        private int TopMargin = 50;
        private int BottomMargin = 50;
        private int LeftMargin = 50;
        private int RightMargin = 50;

        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.PageHeaderBand PageHeader;
        private DevExpress.XtraReports.UI.PageFooterBand PageFooter;
        private InvoiceForm Setup;
        /// <summary>
        /// Being static, it is shared by every InvoiceReport. Each constructor resets it through
        /// SetupPage, so one report's layout must finish before another is built.
        /// </summary>
        public static int cursor;
        /// <summary>
        /// 850 - 50 - 50 - 25 = 725. Lines, rich text and the logo use this width, and half of it
        /// (362 by integer division) is the left edge of the second column.
        /// </summary>
        public int AvailablePageWidth()
        {
            return PageWidth - LeftMargin - RightMargin - 25;
        }
        public InvoiceReport(InvoiceForm setup)
        {
            // This must come first because it resets the cursor to 0; otherwise the layout would
            // continue from where a previous report stopped.
            SetupPage();
            Setup = setup;
            Detail = new DetailBand();
            PageHeader = new PageHeaderBand();
            // The header and footer bands have zero height, so all content lives in the detail
            // band.
            PageHeader.Height = 0;

            PageFooter = new PageFooterBand();
            PageFooter.Height = 0;

            Margins.Top = TopMargin;
            Margins.Bottom = BottomMargin;
            Margins.Left = LeftMargin;
            Margins.Right = RightMargin;

            Font titleFont = new Font("Calibri", 40, FontStyle.Bold);
            Font subTitleFont = new Font("Calibri", 24, FontStyle.Bold);
            Font boldFont = new Font("Calibri", 14, FontStyle.Bold);
            Font normalFont = new Font("Calibri", 12);

            Bands.AddRange(new Band[] { Detail, PageHeader, PageFooter });

            if (InvoiceForm.LogoPath != "")
            {
                Detail.Controls.Add(AddPictureBox(InvoiceForm.LogoPath));
                // Reserves the logo's 60 units before the title is placed.
                Start(60);
            }
            // The title and the invoice number share one top. Start(0) reads the cursor without
            // moving it, then Start(60) returns the same value and moves 60 down for the next
            // block.
            Detail.Controls.Add(AddLabel("INVOICE", Start(0), TextAlignment.MiddleLeft, titleFont, Color.Red));
            // The left edge is 725 / 2 + 70 = 432, and with the fixed 300 width the label ends at
            // 732. AddZero pads the number to six characters, so "42" prints as "000042".
            Detail.Controls.Add(AddLabel(AddZero(Setup.invoiceNumber.Text), Start(60), TextAlignment.MiddleRight, titleFont, Color.Black, AvailablePageWidth() / 2 + 70));
            if (!"".Equals(Setup.companyNameBox.Text))
            {
                Detail.Controls.Add(AddLabel(Setup.companyNameBox.Text, Start(20), TextAlignment.MiddleLeft, boldFont, Color.Black));
            }
            // Each sender line is placed 20 below the previous one.
            for (int i = 0; i < (Setup.fromBox.Lines.Count()); i++)
            {
                Detail.Controls.Add(AddLabel(Setup.fromBox.Lines[i], Start(20), TextAlignment.MiddleLeft, normalFont, Color.Black));
            }

            Start(30);
            Detail.Controls.Add(AddLabel("Bill To:", Start(0), TextAlignment.MiddleLeft, boldFont, Color.Black));
            // Bill To at left 0 and Ship To at left 362 share a top; only this second call moves
            // the cursor, by 30.
            Detail.Controls.Add(AddLabel("Ship To:", Start(30), TextAlignment.MiddleLeft, boldFont, Color.Black, AvailablePageWidth() / 2));
            // The loop runs to the longer of the two address blocks. On each pass both lines share
            // a top and then the cursor moves 20, so the shorter side simply leaves blank rows.
            int maxLines = Math.Max(Setup.billToBox.Lines.Count(), Setup.shipToBox.Lines.Count());
            for (int i = 0; i < maxLines; i++)
            {
                if (i < Setup.billToBox.Lines.Count())
                {
                    Detail.Controls.Add(AddLabel(Setup.billToBox.Lines[i], Start(0), TextAlignment.MiddleLeft, normalFont, Color.Black));
                }
                if (i < Setup.shipToBox.Lines.Count())
                {
                    Detail.Controls.Add(AddLabel(Setup.shipToBox.Lines[i], Start(0), TextAlignment.MiddleLeft, normalFont, Color.Black, AvailablePageWidth() / 2));
                }
                Start(20);
            }
            if (!"".Equals(Setup.HeaderText.RichText))
            {
                XRRichText richtext = AddRichText(Setup.HeaderText.RichText);
                Detail.Controls.Add(richtext);
                // The cursor moves 15 for each paragraph mark beyond the first, counted in the
                // control's Rtf; for example 4 marks give 45.
                Start((CountStringOccurrences(richtext.Rtf, "\\par") - 1) * 15);
            }

            // The rule is drawn at the current cursor, which then moves 15.
            Detail.Controls.Add(AddLine(Color.Black));

            // The table is built before the test, and its top is 30 below the cursor. This matches
            // the heading's Start(30), so the table sits directly beneath its heading. The header
            // and sub-total rows always exist, so more than 2 rows means at least one data row.
            XRTable materials = MaterialsTable();
            if (materials.Rows.Count > 2)
            {
                Detail.Controls.Add(AddLabel(SpecialFunctions.invoiceMaterials, Start(30), TextAlignment.MiddleLeft, boldFont, Color.Black));
                Detail.Controls.Add(materials);
                // Each row is counted as 15 tall; for example 3 data rows make 5 rows, which moves
                // the cursor 75, followed by a 20 gap.
                Start(materials.Rows.Count * 15);
                Start(20);
            }
            XRTable labor = LaborTable();
            if (labor.Rows.Count > 2)
            {
                Detail.Controls.Add(AddLabel(SpecialFunctions.invoiceTime, Start(30), TextAlignment.MiddleLeft, boldFont, Color.Black));
                Detail.Controls.Add(labor);
                Start(labor.Rows.Count * 15);
                Start(20);
            }
            // Unlike the two tables above, no extra 20 gap follows this one.
            XRTable other = OtherTable();
            if (other.Rows.Count > 2)
            {
                // Left at 300 so the heading sits above the right-hand column. That column starts
                // at 450 and is 300 wide, ending at 750 like the 750-wide tables.
                Detail.Controls.Add(AddLabel("Other", Start(30), TextAlignment.MiddleLeft, boldFont, Color.Black, 300));
                Detail.Controls.Add(other);
                Start(other.Rows.Count * 15);
            }
            // The totals table is placed at the cursor and advances the cursor itself.
            Detail.Controls.Add(TotalTable());
            Detail.Controls.Add(AddLine(Color.Black));

            Start(5);
            if (!"".Equals(Setup.InvoiceNotes.RichText))
            {
                XRRichText richtext = AddRichText(Setup.InvoiceNotes.RichText);
                Detail.Controls.Add(richtext);
                Start((CountStringOccurrences(richtext.Rtf, "\\par") - 1) * 15);
            }
            if (!"".Equals(Setup.FooterText.RichText))
            {
                XRRichText richtext = AddRichText(Setup.FooterText.RichText);
                Detail.Controls.Add(richtext);
                Start((CountStringOccurrences(richtext.Rtf, "\\par") - 1) * 15);
            }
        }
        public void SetupPage()
        {
            Landscape = false;
            PageWidth = 850;
            PageHeight = 1100;

            cursor = 0;
        }
        /// <summary>
        /// The label is a fixed 300-wide box whatever the text length, because AutoWidth is off.
        /// Only the top and left vary between callers.
        /// </summary>
        public XRLabel AddLabel(string text, int topPos, TextAlignment ta, Font font, Color color, int leftPos = 0) {
            XRLabel l = new XRLabel();
            l.Text = text;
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
            // Each cell gets its own Font instance.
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
        /// Walks the tab's field names in their own order and returns the data at the first index
        /// whose name appears in the candidate list, or "" if none does. For example, with fields
        /// ["Description","Qty","Price"] and candidates {"Unit Price","Price"}, index 2 is
        /// returned. fielddata is read at the same index as the matching name, so the two lists are
        /// treated as parallel.
        /// </summary>
        private string GetFieldValue(TabDefinition tab, List<string> fielddata, List<string> fieldnames)
        {
            for (int i = 0; i < tab.FieldNames.Count; i++)
                if(fieldnames.Contains(tab.FieldNames[i]))
                    return fielddata[i];
            return "";
        }
        public XRTable MaterialsTable()
        {
            XRTable xrTable1 = new XRTable();
            // The column widths 350 + 100 + 150 + 150 add up to this 750 width.
            xrTable1.WidthF = PageWidth - LeftMargin - RightMargin;
            xrTable1.TopF = Start(0) + 30;

            XRTableRow headerRow = new XRTableRow();

            headerRow.Cells.Add(HeaderCell("Item", 350));
            headerRow.Cells.Add(HeaderCell("Quantity", 100));
            headerRow.Cells.Add(HeaderCell("Unit Price", 150));
            headerRow.Cells.Add(HeaderCell("Total", 150));
            xrTable1.Rows.Add(headerRow);

            // Index i is used both for the template's tab pages and for the record's tabs, so the
            // two are treated as parallel. Every tab whose name matches the label adds its rows.
            for(int i = 0; i < MainForm.template.TabPages.Count; i++)
            {
                TabDefinition tab = MainForm.template.TabPages[i];
                if (Setup.MaterialsLabel.Text.Equals(tab.name))
                {
                    for (int r = 0; r < Setup.record.tab[i].FSData.Count(); r++)
                    {
                        List<string> rowdata = Setup.record.tab[i].FSData[r].DisplayFieldData;
                        XRTableRow row = new XRTableRow();
                        row.Cells.Add(DataCell(GetFieldValue(tab, rowdata, new List<string>() { "Item", "Description" }), 350));
                        row.Cells.Add(DataCell(GetFieldValue(tab, rowdata, new List<string>() { "Quantity" }), 100));
                        row.Cells.Add(DataCell(GetFieldValue(tab, rowdata, new List<string>() { "Unit Price", "Price" }), 150));
                        row.Cells.Add(DataCell(GetFieldValue(tab, rowdata, new List<string>() { "Total", "Charge" }), 150));
                        xrTable1.Rows.Add(row);
                    }
                }
            }
            // The first two cells are blank so that the sub-total label and value sit under the
            // Unit Price and Total columns.
            XRTableRow totalsRow = new XRTableRow();
            totalsRow.Cells.Add(DataCell("", 350));
            totalsRow.Cells.Add(DataCell("", 100));
            totalsRow.Cells.Add(HeaderCell("Sub-Total", 150));
            totalsRow.Cells.Add(HeaderCell(Setup.MaterialTotal.Text, 150));
            xrTable1.Rows.Add(totalsRow);

            return xrTable1;
        }
        public XRTable LaborTable()
        {
            XRTable xrTable1 = new XRTable();
            xrTable1.WidthF = PageWidth - LeftMargin - RightMargin;
            xrTable1.TopF = Start(0) + 30;

            XRTableRow headerRow = new XRTableRow();

            headerRow.Cells.Add(HeaderCell("Item", 350));
            headerRow.Cells.Add(HeaderCell("Time", 100));
            headerRow.Cells.Add(HeaderCell("Rate", 150));
            headerRow.Cells.Add(HeaderCell("Total", 150));
            xrTable1.Rows.Add(headerRow);

            for (int i = 0; i < MainForm.template.TabPages.Count; i++)
            {
                TabDefinition tab = MainForm.template.TabPages[i];
                if (Setup.LaborLabel.Text.Equals(tab.name))
                {
                    for (int r = 0; r < Setup.record.tab[i].FSData.Count(); r++)
                    {
                        List<string> rowdata = Setup.record.tab[i].FSData[r].DisplayFieldData;
                        XRTableRow row = new XRTableRow();
                        row.Cells.Add(DataCell(GetFieldValue(tab, rowdata, new List<string>() { "Item", "Description" }), 350));
                        row.Cells.Add(DataCell(GetFieldValue(tab, rowdata, new List<string>() { "Time", "Hours" }), 100));
                        row.Cells.Add(DataCell(GetFieldValue(tab, rowdata, new List<string>() { "Rate" }), 150));
                        row.Cells.Add(DataCell(GetFieldValue(tab, rowdata, new List<string>() { "Total", "Charge" }), 150));
                        xrTable1.Rows.Add(row);
                    }
                }
            }
            XRTableRow totalsRow = new XRTableRow();
            totalsRow.Cells.Add(DataCell("", 350));
            totalsRow.Cells.Add(DataCell("", 100));
            totalsRow.Cells.Add(HeaderCell("Sub-Total", 150));
            totalsRow.Cells.Add(HeaderCell(Setup.LaborTotal.Text, 150));
            xrTable1.Rows.Add(totalsRow);

            return xrTable1;
        }
        /// <summary>
        /// Left at 450 with width 300, the table ends at 750, in line with the right edge of the
        /// full-width tables.
        /// </summary>
        public XRTable OtherTable()
        {
            XRTable xrTable1 = new XRTable();
            xrTable1.WidthF = 300;
            xrTable1.Left = 450;
            xrTable1.TopF = Start(0) + 30;

            XRTableRow headerRow = new XRTableRow();

            headerRow.Cells.Add(HeaderCell("Item", 150));
            headerRow.Cells.Add(HeaderCell("Total", 150));
            xrTable1.Rows.Add(headerRow);

            for (int i = 0; i < MainForm.template.TabPages.Count; i++)
            {
                TabDefinition tab = MainForm.template.TabPages[i];
                if (Setup.OtherLabel.Text.Equals(tab.name))
                {
                    for (int r = 0; r < Setup.record.tab[i].FSData.Count(); r++)
                    {
                        List<string> rowdata = Setup.record.tab[i].FSData[r].DisplayFieldData;
                        XRTableRow row = new XRTableRow();
                        row.Cells.Add(DataCell(GetFieldValue(tab, rowdata, new List<string>() { "Item", "Description" }), 150));
                        row.Cells.Add(DataCell(GetFieldValue(tab, rowdata, new List<string>() { "Total", "Charge", "Amount" }), 150));
                        xrTable1.Rows.Add(row);
                    }
                }
            }
            // This totals row has only the two columns of this table, with no blank spacer cells.
            XRTableRow totalsRow = new XRTableRow();

            totalsRow.Cells.Add(HeaderCell("Sub-Total", 150));
            totalsRow.Cells.Add(HeaderCell(Setup.OtherTotal.Text, 150));
            xrTable1.Rows.Add(totalsRow);

            return xrTable1;
        }

        public XRTable TotalTable()
        {
            XRTable xrTable1 = new XRTable();
            xrTable1.WidthF = 300;
            xrTable1.Left = 450;
            // There is no 30 offset here because no heading precedes this table.
            xrTable1.TopF = Start(0);

            // r is how far the cursor moves after the table. It starts at 50 and grows 15 for each
            // optional row; for example, one tax line plus a payment gives 50 + 15 + 15 = 80.
            int r = 50;

            XRTableRow totalsRow1 = new XRTableRow();
            totalsRow1.Cells.Add(HeaderCell("PRE-TAX TOTAL", 150));
            totalsRow1.Cells.Add(HeaderCell(Setup.PreTaxTotal.Text, 150));
            xrTable1.Rows.Add(totalsRow1);

            if (!"".Equals(Setup.labeltax1.Text))
            {
                XRTableRow totalsRow = new XRTableRow();
                totalsRow.Cells.Add(HeaderCell(Setup.labeltax1.Text, 150));
                totalsRow.Cells.Add(HeaderCell(Setup.TaxOne.Text, 150));
                xrTable1.Rows.Add(totalsRow);
                r += 15;
            }
            if (!"".Equals(Setup.labeltax2.Text))
            {
                XRTableRow totalsRow = new XRTableRow();
                totalsRow.Cells.Add(HeaderCell(Setup.labeltax2.Text, 150));
                totalsRow.Cells.Add(HeaderCell(Setup.TaxTwo.Text, 150));
                xrTable1.Rows.Add(totalsRow);
                r += 15;
            }

            XRTableRow totalsRow2 = new XRTableRow();
            totalsRow2.Cells.Add(HeaderCell("TOTAL", 150));
            totalsRow2.Cells.Add(HeaderCell(Setup.Total.Text, 150));
            xrTable1.Rows.Add(totalsRow2);
            // The row is hidden when nothing was received ("", "0" or "0.00").
            double paid;
            // When the text does not parse, TryParse leaves paid at 0, so such text also hides the
            // row. Parsing follows the current culture.
            double.TryParse(Setup.PaymentsReceived.Text, out paid);
            if (paid != 0)
            {
                XRTableRow totalsRow = new XRTableRow();
                totalsRow.Cells.Add(HeaderCell("PAYMENT RECEIVED", 150));
                totalsRow.Cells.Add(HeaderCell(Setup.PaymentsReceived.Text, 150));
                xrTable1.Rows.Add(totalsRow);
                r += 15;
            }

            XRTableRow totalsRow3 = new XRTableRow();
            totalsRow3.Cells.Add(HeaderCell("BALANCE DUE", 150));
            totalsRow3.Cells.Add(HeaderCell(Setup.BalanceDue.Text, 150));
            xrTable1.Rows.Add(totalsRow3);


            // The cursor is advanced once, after all optional rows are known.
            Start(r); 

            return xrTable1;
        }
        /// <summary>
        /// The line spans the 725 available width. It is drawn at the current cursor, which then
        /// moves 15.
        /// </summary>
        public XRLine AddLine(Color color)
        {
            XRLine line = new XRLine();
            line.ForeColor = color;
            line.WidthF = AvailablePageWidth();
            line.TopF = Start(15);
            return line;
        }
        /// <summary>
        /// The control is placed at the cursor without moving it; callers then advance by the
        /// paragraph count of its Rtf.
        /// </summary>
        public XRRichText AddRichText(string rtf)
        {
            XRRichText richtext = new XRRichText();
            richtext.Rtf = rtf;
            richtext.WidthF = AvailablePageWidth();
            richtext.LeftF = 0;
            richtext.TopF = Start(0);
            return richtext;
        }
        /// <summary>
        /// The picture is placed at the cursor and is 60 tall. The constructor advances the cursor
        /// 60 right after adding it.
        /// </summary>
        public XRPictureBox AddPictureBox(string path) {
            XRPictureBox pb = new XRPictureBox();
            pb.ImageUrl = path;
            pb.WidthF = AvailablePageWidth();
            pb.HeightF = 60;
            pb.LeftF = 0;
            pb.TopF = Start(0);
            return pb;
        }
        /// <summary>
        /// Returns the position before the move. For example, with the cursor at 100, Start(20)
        /// returns 100 and leaves the cursor at 120, while Start(0) only reads it.
        /// </summary>
        public int Start(int increment)
        {
            int temp = cursor;
            cursor += increment;
            return temp;
        }
        /// <summary>
        /// For example, "\par x\pard\par" counts 2, because the match inside "\pard" is followed by
        /// a letter.
        /// </summary>
        public static int CountStringOccurrences(string text, string pattern)
        {
            // Loop through all instances of 'pattern' in 'text'.
            int count = 0;
            int i = 0;
            // Counts occurrences that do not overlap: the search resumes after the end of each
            // match. One followed by a letter is part of a longer control word, such as "\\pard".
            while ((i = text.IndexOf(pattern, i)) != -1)
            {
                i += pattern.Length;
                if (i == text.Length || !char.IsLetter(text[i]))
                    count++;
            }
            return count;
        }
        /// <summary>
        /// Prepends zeros until the string is six characters long, so "7" becomes "000007". Strings
        /// of six or more characters are returned unchanged, because the loop bound is then zero or
        /// negative.
        /// </summary>
        public string AddZero(string s)
        {
            string t = s;
            for (int i = 0; i < (6 - s.Length); i++)
                t = "0" + t;
            return t;
        }
    }
}
