/*
 * xUnit tests that drive the application's forms end to end. Each test runs inside TestApp.Run,
 * starts MainForm from a template file and builds records or grid lines. It then opens a dialog
 * through a menu item or the Special button and works that dialog from inside. OnDialog does the
 * driving: it answers every form shown while the opening action runs, runs the job on the wanted
 * dialog from that dialog's own message loop, dismisses the rest and rethrows any failure
 * afterwards. Reports are read through Lines, which flattens them into strings and checks that
 * their tables fit the page. Assertions run after the dialog closes, on values captured into
 * locals, on MainForm.myDatabase and on files in the data folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DB.Model;
using DB.PointOfSale;
using DevExpress.XtraReports.UI;
using Xunit;

namespace DB.Tests
{
    public class BusinessTests
    {
        /// <summary>
        /// Finds the control by the name's position in FieldNames on the template's first tab page;
        /// the result is cast to TextBox, so only text fields can be named.
        /// </summary>
        static TextBox Field(string name)
        {
            TabDefinition t = MainForm.template.TabPages[0];
            return (TextBox)t.Fields[t.FieldNames.IndexOf(name)];
        }

        /// <summary>
        /// The first call after a fresh start reuses the blank record named "Untitled 1" instead of
        /// making another. fieldValues alternate a field name and its text, as "Price", "10.00"; an
        /// odd count runs past the array on the last pair.
        /// </summary>
        static void NewItem(MainForm mf, string title, params string[] fieldValues)
        {
            if (mf.nameBox.Text != "Untitled 1")
                TestApp.Click(mf, "tbCreateRecord_Click");
            mf.nameBox.Text = title;
            for (int i = 0; i < fieldValues.Length; i += 2)
                Field(fieldValues[i]).Text = fieldValues[i + 1];
        }

        /// <summary>
        /// Runs job on the dialog T that open shows, from the dialog's own message loop, so that
        /// the dialogs the job opens in turn (file dialog, print preview) are closed as they show.
        /// </summary>
        static void OnDialog<T>(Action open, Action<T> job) where T : Form
        {
            // Set inside the dialog's loop and rethrown once open returns, so a failed assertion
            // in the job fails the test and does not escape through the message loop.
            Exception error = null;
            TestApp.Answering(f =>
            {
                // BeginInvoke queues the job until the dialog's loop is running; Close runs in the
                // same callback, even after a failure, so open can return. Any other form takes
                // its cancel path through the cancel button, or is closed when it has none.
                if (f is T t)
                    t.BeginInvoke((Action)(() => { try { job(t); } catch (Exception e) { error = e; } t.Close(); }));
                else if (f.CancelButton != null)
                    f.CancelButton.PerformClick();
                else
                    f.Close();
            }, open);
            // ExceptionDispatchInfo rethrows the job's exception with its original stack trace.
            if (error != null)
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
        }

        /// <summary>Runs the job of the "Special" tool-strip label on its dialog.</summary>
        static void Special<T>(MainForm mf, Action<T> job) where T : Form
        {
            // T picks which form shown by the button gets the job; with Form itself, the first
            // form shown takes it.
            OnDialog(() => mf.SpecialFunctionBtn.PerformClick(), job);
        }

        static void Page(Form f, string tabs, int page)
        {
            TestApp.Get<TabControl>(f, tabs).SelectedIndex = page;
        }

        /// <summary>The printed lines of a report, a table row as its cells joined by "|"; pages render and tables end inside the right margin.</summary>
        static List<string> Lines(XtraReport r)
        {
            // Rendering must give at least one page. Each table must then end inside the printable
            // width: with LeftF 0 and a widest row of 300 + 200, the 500 must not exceed PageWidth
            // less both margins.
            Assert.NotEmpty(r.RenderPages());
            Assert.All(r.Bands.SelectMany(b => b.Controls).OfType<XRTable>(), t => Assert.InRange(t.LeftF + t.Rows.Max(x => x.Cells.Sum(c => c.WidthF)), 0, r.PageWidth - r.Margins.Left - r.Margins.Right));
            // Only controls placed directly on a band are read, band by band. A table gives one
            // line per row and any other control gives its Text, so a totals row reads as
            // "TOTAL|54.50".
            return r.Bands.SelectMany(b => b.Controls).SelectMany(c => c is XRTable t ? t.Rows.Select(x => string.Join("|", x.Cells.Select(k => k.Text))) : new[] { c.Text }).ToList();
        }

        static void Invoice(MainForm mf, Action<InvoiceForm> job)
        {
            OnDialog(() => TestApp.Get<ToolStripMenuItem>(mf, "InvoiceOption").PerformClick(), job);
        }

        [Fact]
        public void InvoicePrintsTheGridLinesTaxAndTotalsAndRecalculatesAPayment()
        {
            TestApp.Run(() =>
            {
                MainForm mf = TestApp.Start("shop.ttt");
                // 10 nails at 0.50 make 5.00 and 2 of fitting at 20.00 make 40.00; with the 5.00
                // delivery charge that is 50.00 before tax.
                Common.AddGridLine("Materials", 0, new List<string> { "Nails", "10", "0.50", "5.00" });
                Common.AddGridLine("Labor", 0, new List<string> { "Fitting", "2", "20.00", "40.00" });
                Common.AddGridLine("Other Charge", 0, new List<string> { "Delivery", "5.00" });
                List<string> before = null, after = null;
                bool okShown = false;
                Invoice(mf, f =>
                {
                    Button ok = TestApp.Get<Button>(f, "OkBtn");
                    // True only if the OK button lies wholly inside the dialog's client area, so
                    // it is not cut off by the form's size.
                    okShown = f.ClientRectangle.Contains(f.RectangleToClient(ok.RectangleToScreen(ok.ClientRectangle)));
                    // Tax 1 covers materials and labor but not the other charge: 10% of 5.00 +
                    // 40.00 is 4.50, so the total is 54.50.
                    TestApp.Get<CheckBox>(f, "Tax1ApplyMaterials").Checked = TestApp.Get<CheckBox>(f, "Tax1ApplyLabor").Checked = true;
                    f.Tax1Name.Text = "VAT";
                    f.Tax1Rate.Text = "10";
                    // The preview is pointed at this dialog before either report is built; the
                    // second report is built after the payment is typed.
                    InvoicePreviewForm.invoiceForm = f;
                    before = Lines(new InvoicePreviewForm().BuildReport());
                    f.PaymentsReceived.Text = "20";
                    after = Lines(new InvoicePreviewForm().BuildReport());
                });
                Assert.True(okShown);
                Assert.Contains("Nails|10|0.50|5.00", before);
                Assert.Contains("Fitting|2|20.00|40.00", before);
                Assert.Contains("Delivery|5.00", before);
                Assert.Contains("PRE-TAX TOTAL|50.00", before);
                Assert.Contains("VAT 10%|4.50", before);
                Assert.Contains("TOTAL|54.50", before);
                // With no payment there is no PAYMENT RECEIVED line and the balance equals the
                // total; after 20 is paid, 54.50 − 20 leaves 34.50.
                Assert.DoesNotContain(before, l => l.StartsWith("PAYMENT RECEIVED"));
                Assert.Contains("BALANCE DUE|54.50", before);
                Assert.Contains("PAYMENT RECEIVED|20", after);
                Assert.Contains("BALANCE DUE|34.50", after);
            });
        }

        [Fact]
        public void InvoiceKeepsItsDateAndTheChosenOrClearedLogo()
        {
            TestApp.Run(() =>
            {
                MainForm mf = TestApp.Start("shop.ttt");
                // logo is the file picked; copy is where the dialog is expected to keep it in the
                // data folder.
                string logo = Path.Combine(TestApp.Home, "logo.png"), copy = Path.Combine(Common.DataPath(), "invoicelogo.png"), chosen = null;
                new System.Drawing.Bitmap(4, 4).Save(logo);
                Invoice(mf, f =>
                {
                    f.dateTimePicker1.Value = new DateTime(2026, 3, 4);
                    TestApp.Get<OpenFileDialog>(f, "openFileDialog").FileName = logo;
                    Page(f, "tabControl1", 2);
                    // An older logo whose extension ranks later goes, or the next load would take it.
                    File.Copy(logo, Path.Combine(Common.DataPath(), "invoicelogo.gif"));
                    TestApp.Press(f, "Select Logo");
                    // chosen stays null unless the png copy appeared and the older gif was removed
                    // in the same step.
                    chosen = File.Exists(copy) && !File.Exists(Path.Combine(Common.DataPath(), "invoicelogo.gif")) ? InvoiceForm.LogoPath : null;
                    // Clearing must delete the copy and blank LogoFile in the record, which the
                    // asserts check after the dialog has closed.
                    TestApp.Press(f, "Clear Logo");
                });
                Assert.Equal(copy, chosen);
                Assert.False(File.Exists(copy));
                Assert.Equal("", MainForm.myDatabase[0].Invoice.LogoFile);
                // The date picked survives the dialog closing and shows again when the dialog is
                // reopened.
                Assert.Equal(new DateTime(2026, 3, 4), MainForm.myDatabase[0].Invoice.InvoiceDate.Date);
                DateTime shown = DateTime.MinValue;
                Invoice(mf, f => shown = f.dateTimePicker1.Value.Date);
                Assert.Equal(new DateTime(2026, 3, 4), shown);

                // A gif logo (an indexed image), once chosen, is shown fitted to the preview.
                string gif = Path.Combine(TestApp.Home, "logo.gif");
                new System.Drawing.Bitmap(4, 4).Save(gif, System.Drawing.Imaging.ImageFormat.Gif);
                int gifShown = 0;
                Invoice(mf, f =>
                {
                    Page(f, "tabControl1", 2);
                    TestApp.Get<OpenFileDialog>(f, "openFileDialog").FileName = gif;
                    TestApp.Press(f, "Select Logo");
                });
                Invoice(mf, f =>
                {
                    // The image is 4 pixels wide, so a preview image wider than 4 shows a resized
                    // picture rather than the file as loaded.
                    gifShown = TestApp.Get<PictureBox>(f, "previewImage").Image.Width;
                    Page(f, "tabControl1", 2);
                    // A PDF, which the dialog also offers, is refused and the gif stays the logo.
                    File.WriteAllText(logo = Path.Combine(TestApp.Home, "logo.pdf"), "%PDF-1.4");
                    TestApp.Get<OpenFileDialog>(f, "openFileDialog").FileName = logo;
                    TestApp.Press(f, "Select Logo");
                    // Read before Clear Logo, so this is the logo left after the refused PDF.
                    chosen = InvoiceForm.LogoPath;
                    TestApp.Press(f, "Clear Logo");
                });
                Assert.True(gifShown > 4);
                Assert.Equal(Path.Combine(Common.DataPath(), "invoicelogo.gif"), chosen);

                // Saved under one regional date setting, opened under another.
                string file = MainForm.filename = Path.Combine(TestApp.Home, "shop.trt");
                var thread = System.Threading.Thread.CurrentThread;
                var culture = thread.CurrentCulture;
                // de-DE writes the day before the month and en-US the month before the day, so if
                // the saved date went through culture-formatted text, 4 March could come back as 3
                // April.
                thread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
                // Any message box shown by the save or the load is answered with OK.
                TestApp.Answering(f => TestApp.Press(f, "OK"), () => TestApp.Click(mf, "SaveDatabaseBtn_Click"));
                thread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
                TestApp.Answering(f => TestApp.Press(f, "OK"), () => TestApp.Get<DataFile>(mf, "dataFile").LoadDatabase(file));
                // The thread's own culture is put back before the final check.
                thread.CurrentCulture = culture;
                Assert.Equal(new DateTime(2026, 3, 4), MainForm.myDatabase[0].Invoice.InvoiceDate.Date);
            });
        }

        [Fact]
        public void PointOfSaleSaleAndRefundPrintTheirLinesChangeStockAndSurviveARestart()
        {
            TestApp.Run(() =>
            {
                MainForm mf = TestApp.Start("shop.ttt");
                // Hammer reuses the blank first record and Saw gets a new one; going back leaves
                // Hammer on show, and its Quantity is read at the end.
                NewItem(mf, "Hammer", "Barcode", "111", "Price", "10.00", "Quantity", "5");
                NewItem(mf, "Saw", "Barcode", "222", "Price", "20.00", "Quantity", "3");
                TestApp.Click(mf, "tbPreviousRecord_Click");
                List<string> sale = null, refund = null;
                XtraReport refundReport = null;
                Special<PointOfSaleForm>(mf, f =>
                {
                    Page(f, "tabs", 2);
                    f.UseTax1.Checked = true;
                    f.Tax1Name.Text = "GST";
                    f.Tax1Rate.Text = "5";
                    // Tax 1 is GST at 5%, saved before the sale page is used.
                    TestApp.Press(f, "Save Taxes");
                    Page(f, "tabs", 0);
                    // The first Add button found is used for the sale page and the second for the
                    // refund page, in the order TestApp.All returns them.
                    Button[] add = TestApp.All(f).OfType<Button>().Where(b => b.Text == "Add").ToArray();
                    // Scanning 111 twice and 222 once gives a Hammer line of 2 and a Saw line of
                    // 1.
                    foreach (string code in new[] { "111", "111", "222" })
                    {
                        f.SaleBarcode.Text = code;
                        add[0].PerformClick();
                    }
                    // A 10% discount on 40.00 is 4.00; 5% GST on the remaining 36.00 is 1.80, so
                    // the total is 37.80, below the 50 received.
                    f.DiscountAmount.Text = "10";
                    f.AmountReceived.Text = "50";
                    // The report type is looked up by name and built with the form as its
                    // constructor argument while the sale is still on screen.
                    sale = Lines((XtraReport)Activator.CreateInstance(typeof(PointOfSaleForm).Assembly.GetType("DB.PointOfSale.PointOfSaleInvoiceXtraReport"), f));
                    TestApp.Press(f, "Complete Sale");
                    Page(f, "tabs", 1);
                    f.RefundBarcode.Text = "222";
                    add[1].PerformClick();
                    // The Saw refund refers to invoice 1 and takes 2 dollars off: 20.00 − 2.00 is
                    // 18.00, and 5% GST brings it to 18.90.
                    f.OriginalInvoice.Text = "1";
                    f.RefundAdjustmentType.Text = "$";
                    f.RefundAdjustment.Text = "2";
                    refund = Lines(refundReport = (XtraReport)Activator.CreateInstance(typeof(PointOfSaleForm).Assembly.GetType("DB.PointOfSale.PointOfSaleRefundXtraReport"), f));
                    TestApp.Press(f, "Complete Refund");
                });
                Assert.Contains("Hammer|2|$10.00|$20.00", sale);
                Assert.Contains("Saw|1|$20.00|$20.00", sale);
                Assert.Contains("Discount (10%)|$4.00", sale);
                Assert.Contains("GST|$1.80", sale);
                Assert.Contains("TOTAL|$37.80", sale);
                Assert.Contains("Saw|1|$20.00|$20.00", refund);
                Assert.Contains("Discount|$2.00", refund);
                Assert.Contains("REFUND|$18.90", refund);
                XRTable[] tables = refundReport.Bands[0].Controls.OfType<XRTable>().ToArray();
                // Rows are taken as 15 units tall, so the first table of the refund's first band
                // must end at or above the top of the second.
                Assert.True(tables[0].TopF + tables[0].Rows.Count * 15 <= tables[1].TopF);
                // Hammer's 5 less the 2 sold leaves 3.
                Assert.Equal("3", Field("Quantity").Text);

                // The app restarts on the saved data with any form shown closed, and the saved
                // invoices are then read back from disk.
                TestApp.Answering(f => f.Close(), () => TestApp.Start("shop.ttt", freshData: false));
                var sales = new List<PointOfSaleModel.POSInvoice>();
                PointOfSaleModel.LoadFromDisk(sales);
                // Each invoice reads as type, number, total and its count of item lines, not
                // units: the sale's three scans make two lines.
                Assert.Equal(new[] { "Sale 1 37.80 2", "Refund 2 18.90 1" }, sales.Select(s => s.transactionType + " " + s.invoiceNumber + " " + s.invoiceTotal + " " + s.items.Count));
                Assert.Equal("1", sales[1].originalInvoiceNumvber);
                // A file cut short keeps the list's entries and the invoices read before the break.
                string file = Common.DataPath("") + "\\invoices.set";
                // OpenWrite keeps the file's bytes, and SetLength then drops the last 3, so the
                // final invoice is cut short.
                using (FileStream fs = File.OpenWrite(file))
                    fs.SetLength(fs.Length - 3);
                // Sale and Refund are already in the list; the sale read again before the break
                // makes three, and the cut refund is not added.
                PointOfSaleModel.LoadFromDisk(sales);
                Assert.Equal(new[] { "Sale", "Refund", "Sale" }, sales.Select(s => s.transactionType));
            });
        }

        [Fact]
        public void CheckoutAddsALoanAndLowersCopiesWithinTheTrialLines()
        {
            TestApp.Run(() =>
            {
                MainForm mf = TestApp.Start("library.ttt");
                // Two copies of Dune under barcode B1.
                NewItem(mf, "Dune", "Barcode", "B1", "Quantity", "2");
                string status = null;
                Special<CheckoutForm>(mf, f =>
                {
                    f.BarcodeBox.Text = "B1";
                    f.WhoBox.Text = "Ann";
                    TestApp.Press(f, "Check Out");
                    status = f.StatusLabel.Text;
                });
                Assert.Equal("Dune checked out.", status);
                Assert.Equal("1", Field("Quantity").Text);
                // The loan is a grid line in the third tab of the first record. Field 1 holds the
                // borrower, and field 3 stays empty until check-in, as FSData[4] shows later.
                List<string> loan = MainForm.myDatabase[0].tab[2].FSData[0].DisplayFieldData;
                Assert.Equal("Ann", loan[1]);
                Assert.Equal("", loan[3]);
                // A second checkout while Ann's loan is open is refused, though one copy is left.
                Assert.Equal("Dune is already checked out.", new CheckoutForm().CheckOut("B1", "Bob", "01-Jan-2026"));

                // Ann's loan plus four more make 5 loan lines. Each CheckIn closes the open loan,
                // so the next CheckOut is not refused as already out.
                CheckoutForm c = new CheckoutForm();
                for (int i = 0; i < 4; i++)
                {
                    Assert.Equal("Dune checked in.", c.CheckIn("B1", "02-Jan-2026"));
                    Assert.Equal("Dune checked out.", c.CheckOut("B1", "Bob", "03-Jan-2026"));
                }
                // The fifth loan is checked in on 4 January, so the sixth checkout hits the 5-line
                // limit, and that line keeps its check-in date.
                c.CheckIn("B1", "04-Jan-2026");
                Assert.Equal("The trial edition is limited to a maximum of 5 lines.", c.CheckOut("B1", "Bob", "05-Jan-2026"));
                Assert.Equal("04-Jan-2026", MainForm.myDatabase[0].tab[2].FSData[4].DisplayFieldData[3]);
            });
        }

        [Fact]
        public void AttendanceCountsTheStudentsTickedPresentAndKeepsEdits()
        {
            TestApp.Run(() =>
            {
                MainForm mf = TestApp.Start("classes.ttt");
                // Ann starts with an empty count and Bob with 2, both in the third column.
                Common.AddGridLine("Class List", 0, new List<string> { "Ann", "555", "" });
                Common.AddGridLine("Class List", 0, new List<string> { "Bob", "556", "2" });
                // Shows the current record again after the grid lines were added.
                mf.DisplayRecord(MainForm.DataNumber);
                Field("Teacher").Text = "Mo";
                Special<AttendanceForm>(mf, f =>
                {
                    Assert.Equal(new[] { "Ann", "Bob" }, f.StudentList.Items.Cast<string>());
                    // Unticking Bob leaves Ann alone ticked, so her empty count becomes 1 and
                    // Bob's stays 2.
                    f.StudentList.SetItemChecked(1, false);
                    TestApp.Press(f, "Ok");
                });
                Assert.Equal(new[] { "1", "2" }, MainForm.myDatabase[0].tab[1].FSData.Select(r => r.DisplayFieldData[2]));
                // The form's static grid still shows Ann's new count after the dialog has closed.
                Assert.Equal("1", AttendanceForm.SourceGrid.GetCell(0, 2));
                // The Teacher text typed before the dialog opened is still on screen afterwards.
                Assert.Equal("Mo", Field("Teacher").Text);
            });
        }

        [Fact]
        public void RelationshipsListTheLinksBothWaysAndGoToThePickedRecord()
        {
            TestApp.Run(() =>
            {
                MainForm mf = TestApp.Start();
                NewItem(mf, "Drill");
                NewItem(mf, "Bit");
                RecordData drill = MainForm.myDatabase[0];
                // Bit, now on show, links to Drill by holding Drill's title and ID in brackets.
                Field("Related Item").Text = drill.Title + " (" + drill.ID + ")";
                // Going back shows Drill, which becomes the root of the tree.
                TestApp.Click(mf, "tbPreviousRecord_Click");
                List<string> tree = null;
                Special<ShowRelationships>(mf, f =>
                {
                    TreeNode root = f.RelationTree.Nodes[0];
                    // Records the root's text, the child count of its first node and the first
                    // name under its second node.
                    tree = new List<string> { root.Text, root.Nodes[0].Text + ":" + root.Nodes[0].Nodes.Count, root.Nodes[1].Text + ":" + root.Nodes[1].Nodes[0].Text };
                    f.RelationTree.SelectedNode = root.Nodes[1].Nodes[0];
                    TestApp.Press(f, "Go To");
                });
                // Drill links to nothing and is linked from Bit.
                Assert.Equal(new[] { "Drill", "Links to:0", "Linked from:Bit" }, tree);
                // Go To moves to Bit, the second record made, expected as record number 2.
                Assert.Equal(2, MainForm.DataNumber);
                Assert.Equal("Bit", mf.nameBox.Text);
            });
        }

        [Fact]
        public void MemberCheckSaysItNeedsTheFullVersion()
        {
            TestApp.Run(() =>
            {
                MainForm mf = TestApp.Start("members.ttt");
                Assert.Equal("Member Check", mf.SpecialFunctionBtn.Text);
                string text = null;
                // Special<Form> takes whatever form the button shows first; the message text is
                // read from it through TestApp.Get.
                Special<Form>(mf, f => text = TestApp.Get<string>(f, "msgbox_text"));
                Assert.Contains("only available in the full version", text);
            });
        }
    }
}
