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
                string html = null, fewer = null;
                TestApp.Answering(f =>
                {
                    QuickReportForm q = (QuickReportForm)f;
                    html = q.htmlBox.Text;
                    for (int i = 2; i < q.FieldList.Items.Count; i++)
                        q.FieldList.SetItemChecked(i, false);
                    TestApp.Press(q, "Create Report");
                    fewer = q.htmlBox.Text;
                    f.Close();
                }, () => TestApp.Get<ToolStripMenuItem>(mf, "quickReportToolStripMenuItem").PerformClick());
                Assert.Contains("<b>Sale Price</b>", html);
                Assert.Contains("<td align='left' valign='top'>Rubber hammer</td><td align='left' valign='top'>Hand Tools</td>", html);
                Assert.Contains("<td align='left' valign='top'>150.00</td>", html);
                Assert.Equal(5, fewer.Split(new[] { "<tr" }, 0).Length - 2);
                Assert.DoesNotContain("150.00", fewer);
                Assert.Contains("<td align='left' valign='top'>Guitar</td><td align='left' valign='top'>Strings</td></tr>", fewer);
            });
        }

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
                Assert.Equal("Sale Price|Total|278.75|", string.Join("|", rows[0]));
                Assert.Equal("|High|150.00|Guitar", string.Join("|", rows[1]));
                Assert.Equal("|Low|7.25|Mallet", string.Join("|", rows[2]));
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
                Assert.Equal(new[] { "Purchased|Dates|5|", "|Earliest|01-Jan-2024|Guitar", "|Latest|10-Mar-2026|Atlas", "|January 2024|1|",
                    "|March 2025|1|", "|January 2026|2|", "|March 2026|1|" }, rows.Select(r => string.Join("|", r)));
                Assert.Equal("Guitar", mf.nameBox.Text);
            });
        }

        [Fact]
        public void PrintRecordLaysOutTheShopRecordOrPrintsTheWindow()
        {
            TestApp.Run(() =>
            {
                MainForm mf = SearchTests.Make("shop.ttt", "Apples|Apples", "Tea|Green tea");
                TabDefinition t = MainForm.template.TabPages[0];
                ((Control)t.Fields[t.FieldNames.IndexOf("Price")]).Text = "3.40";
                // The preview needs a printer: without one the report is checked through its pages.
                TestApp.Answering(f => { if (f is PrintPreviewDialog || f.Text == "Print Preview") f.Close(); },
                    () => { try { TestApp.Click(mf, "PrintRecordBtn_Click"); } catch (System.Reflection.TargetInvocationException e) when (e.InnerException is InvalidPrinterException) { } });
                Assert.Equal("Tea", RecordPrintForm.rd.Title);
                RecordPrintReport rep = new RecordPrintForm().BuildReport();
                string[] texts = rep.Bands[0].Controls.Select(c => c.Text).ToArray();
                Assert.Equal(new[] { "Item", "Item", "Green tea", "Barcode", "", "Price", "3.40" }, texts.Take(7));
                Bitmap page = rep.RenderPages().Single();
                Assert.Equal(850, page.Width);

                mf = SearchTests.Make("records.ttt", "Hammer|Hammer");
                MainForm.memoryImage = null;
                TestApp.Answering(f => TestApp.Press(f, "No"), () => TestApp.Click(mf, "PrintRecordBtn_Click"));
                Assert.Null(MainForm.memoryImage);
                TestApp.Answering(f => TestApp.Press(f, "Yes"), () => { try { TestApp.Click(mf, "PrintRecordBtn_Click"); } catch (System.Reflection.TargetInvocationException e) when (e.InnerException is InvalidPrinterException) { } });
                Assert.Equal(mf.Size, MainForm.memoryImage.Size);
            });
        }
    }
}
