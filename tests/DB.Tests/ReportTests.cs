/*
 * Checks the report windows built from the five records that SearchTests.Five makes: the quick
 * report grid, the numbers and dates reports, and the printed record. Report opens a report from
 * its menu, reads every list row as subitem texts and double-clicks a chosen row, which moves the
 * main form to that record. Shown flattens a DataGridView into a header line and row lines joined
 * by |, the form the quick report checks compare. The print test builds RecordPrintReport through
 * RecordPrintForm, checks its band layout and page, and then, for the records template, the window
 * capture kept in MainForm.memoryImage.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraReports.UI;
using Xunit;

namespace DB.Tests
{
    public class ReportTests
    {
        [Fact]
        public void QuickReportTablesTheCheckedFieldsOfEveryRecord()
        {
            TestApp.Run(() =>
            {
                MainForm mf = SearchTests.Five();
                string[] all = null, fewer = null;
                bool printed = false;
                TestApp.Answering(f =>
                {
                    // Forms other than the quick report are closed unanswered.
                    if (!(f is QuickReportForm q))
                    {
                        f.Close();
                        return;
                    }
                    // all is read before any change; FieldList items from index 2 on are unticked,
                    // so the report keeps only its first two columns, Name and Item.
                    all = Shown(q.tableGrid);
                    for (int i = 2; i < q.FieldList.Items.Count; i++)
                        q.FieldList.SetItemChecked(i, false);
                    TestApp.Press(q, "Create Report");
                    fewer = Shown(q.tableGrid);
                    // Print is queued with BeginInvoke so it runs after this handler returns, and
                    // the form is closed after it; printed keeps what TestApp.Printed reports for
                    // the press.
                    q.BeginInvoke((Action)(() => { printed = TestApp.Printed(() => TestApp.Press(q, "Print")); f.Close(); }));
                }, () => TestApp.Get<ToolStripMenuItem>(mf, "quickReportToolStripMenuItem").PerformClick());
                Assert.Contains("Sale Price", all[0].Split('|'));
                // The Mallet row starts with title, Item and the last part of its category path,
                // Hand Tools, as Make stores it for display.
                Assert.Contains(all, r => r.StartsWith("Mallet|Rubber hammer|Hand Tools|"));
                Assert.Contains(all, r => r.StartsWith("Guitar|") && r.Contains("|150.00|"));
                Assert.Equal(new[] { "Name|Item", "Claw Hammer|Hammer", "Drill|Power drill", "Atlas|Road atlas", "Mallet|Rubber hammer", "Guitar|Strings" }, fewer);
                Assert.True(printed);
            });
        }

        /// <summary>The grid's header row and rows, cells joined by "|".</summary>
        static string[] Shown(DataGridView g)
        {
            // FormattedValue makes cells read as the grid shows them; the header line comes first,
            // so index 0 holds the column names.
            return new[] { string.Join("|", g.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText)) }
                .Concat(g.Rows.Cast<DataGridViewRow>().Select(r => string.Join("|", r.Cells.Cast<DataGridViewCell>().Select(c => c.FormattedValue)))).ToArray();
        }

        /// <summary>
        /// Reads the list inside the dialog handler before the chosen row is double-clicked, so
        /// rows holds the report as first shown.
        /// </summary>
        static string[][] Report(MainForm mf, string menu, int pick)
        {
            string[][] rows = null;
            TestApp.Answering(f =>
            {
                NumbersReport n = (NumbersReport)f;
                rows = n.ReportList.Items.Cast<ListViewItem>().Select(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray()).ToArray();
                n.ReportList.Items[pick].Selected = true;
                TestApp.Click(n, "ReportList_DoubleClick");
            }, () => TestApp.Get<ToolStripMenuItem>(mf, menu).PerformClick());
            return rows;
        }

        [Fact]
        public void NumbersReportTotalsHighsAndLowsAndJumps()
        {
            TestApp.Run(() =>
            {
                MainForm mf = SearchTests.Five();
                string[][] rows = Report(mf, "numbersReportToolStripMenuItem", 1);
                // The total is the sum of the five sale prices: 12.50 + 89.00 + 20.00 + 7.25 +
                // 150.00 = 278.75; the High and Low rows name the record holding each value.
                Assert.Equal("Sale Price|Total|278.75|", string.Join("|", rows[0]));
                Assert.Equal("|High|150.00|Guitar", string.Join("|", rows[1]));
                Assert.Equal("|Low|7.25|Mallet", string.Join("|", rows[2]));
                // Picking row 1, High, jumps to Guitar; picking row 2, Low, jumps to Mallet, the
                // fourth record, so DataNumber counts from 1.
                Assert.Equal("Guitar", mf.nameBox.Text);
                Report(mf, "numbersReportToolStripMenuItem", 2);
                Assert.Equal("Mallet", mf.nameBox.Text);
                Assert.Equal(4, MainForm.DataNumber);
            });
        }

        [Fact]
        public void DatesReportGivesEarliestLatestAndMonthsAndJumps()
        {
            TestApp.Run(() =>
            {
                MainForm mf = SearchTests.Five();
                string[][] rows = Report(mf, "datesReportToolStripMenuItem", 1);
                // The first row counts five dates; month rows follow in time order with a count
                // each, two records sharing one month.
                Assert.Equal(new[] { "Purchased|Dates|5|", "|Earliest|01-Jan-2024|Guitar", "|Latest|10-Mar-2026|Atlas", "|January 2024|1|",
                    "|March 2025|1|", "|January 2026|2|", "|March 2026|1|" }, rows.Select(r => string.Join("|", r)));
                // Row 1, Earliest, jumps to Guitar.
                Assert.Equal("Guitar", mf.nameBox.Text);
            });
        }

        [Fact]
        public void PrintRecordLaysOutTheShopRecordOrPrintsTheWindow()
        {
            TestApp.Run(() =>
            {
                // Make leaves the second record, Tea, on screen, and Price is typed into it next.
                MainForm mf = SearchTests.Make("shop.ttt", "Apples|Apples", "Tea|Green tea");
                TabDefinition t = MainForm.template.TabPages[0];
                ((Control)t.Fields[t.FieldNames.IndexOf("Price")]).Text = "3.40";
                // The preview is closed; the report is checked through its pages.
                TestApp.Answering(f => { if (f.Text == "Print Preview") f.Close(); },
                    () => { try { TestApp.Click(mf, "PrintRecordBtn_Click"); } catch (System.Reflection.TargetInvocationException e) when (e.InnerException is InvalidPrinterException) { } });
                // rd is static and holds the record data set by the click, here the Tea record.
                Assert.Equal("Tea", RecordPrintForm.rd.Title);
                RecordPrintReport rep = new RecordPrintForm().BuildReport();
                string[] texts = rep.Bands[0].Controls.Select(c => c.Text).ToArray();
                // The first seven band texts are the Item heading, its label and value, Barcode
                // with an empty value, then Price with the 3.40 typed above.
                Assert.Equal(new[] { "Item", "Item", "Green tea", "Barcode", "", "Price", "3.40" }, texts.Take(7));
                Bitmap page = rep.RenderPages().Single();
                // The report renders as a single page 850 pixels wide.
                Assert.Equal(850, page.Width);
                // A picture goes below the longer Item section of the pair before it, and the cursor below the picture.
                string tea = Common.DataPath() + "tea.png";
                // A 4 by 4 PNG written into the data folder serves as the picture; the grid line
                // puts Tea in column 1 and the file path in column 4 of the Images tab.
                var png = new System.IO.MemoryStream();
                new Bitmap(4, 4).Save(png, System.Drawing.Imaging.ImageFormat.Png);
                System.IO.File.WriteAllBytes(tea, png.ToArray());
                Common.AddGridLine("Images", 1, new System.Collections.Generic.List<string> { "", "Tea", "", "", tea });
                rep = new RecordPrintForm().BuildReport();
                Assert.NotEmpty(rep.RenderPages());
                XRPictureBox pic = rep.Bands[0].Controls.OfType<XRPictureBox>().Single();
                // Every other control ends at or above the picture's top, and the report's cursor
                // ends at or below its bottom.
                Assert.All(rep.Bands[0].Controls.Where(c => c != pic), c => Assert.True(c.TopF + c.HeightF <= pic.TopF));
                Assert.True(RecordPrintReport.cursor >= pic.TopF + pic.HeightF);

                // The records template asks before printing the window; answering No leaves
                // memoryImage unset.
                mf = SearchTests.Make("records.ttt", "Hammer|Hammer");
                MainForm.memoryImage = null;
                TestApp.Answering(f => TestApp.Press(f, "No"), () => TestApp.Click(mf, "PrintRecordBtn_Click"));
                Assert.Null(MainForm.memoryImage);
                Rectangle box = Rectangle.Empty;
                // The dialog's bounds are kept before Yes is pressed; the capture then has exactly
                // the window's size.
                TestApp.Answering(f => { box = f.Bounds; TestApp.Press(f, "Yes"); }, () => { try { TestApp.Click(mf, "PrintRecordBtn_Click"); } catch (System.Reflection.TargetInvocationException e) when (e.InnerException is InvalidPrinterException) { } });
                Bitmap shot = MainForm.memoryImage;
                Assert.Equal(mf.Size, shot.Size);
                // Where the confirmation box lay, the window is printed as it shows once repainted.
                typeof(MainForm).GetMethod("CaptureScreen", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(mf, null);
                // The dialog box is moved into window coordinates and clipped to the capture, and
                // must still overlap it so the pixel check covers something.
                box.Offset(-mf.Left, -mf.Top);
                box.Intersect(new Rectangle(Point.Empty, shot.Size));
                Assert.False(box.IsEmpty);
                // A fresh CaptureScreen replaces memoryImage, and every pixel under the dialog
                // must match the earlier shot.
                Assert.All(Enumerable.Range(box.Left, box.Width), x => Assert.All(Enumerable.Range(box.Top, box.Height), y => Assert.Equal(MainForm.memoryImage.GetPixel(x, y), shot.GetPixel(x, y))));
            });
        }
    }
}
