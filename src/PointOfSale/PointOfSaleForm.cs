/*
 * Runs a till over the record database. A barcode entered on either tab goes through AddScanned to
 * AddItem, which looks up the record, adds a ListView line or raises an existing one, and calls
 * Recalculate. Every change to lines, discounts or the received amount ends in Recalculate, which
 * rebuilds both tabs' totals from the lists and the Taxes model. Complete Sale or Complete Refund
 * copies those totals into a POSInvoice, and Save appends it to the stored list and changes stock
 * quantities. The report preview is then shown before the tab is cleared. Tax settings load with
 * the form and are written by Save Taxes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using DB.Model;

namespace DB.PointOfSale
{
    /// <summary>
    /// Point of sale with a sale tab, a refund tab and a tax setup tab. Scanned barcodes add lines
    /// (subitems 0 barcode, 1 title, 2 unit price, 3 quantity, 4 discount %, 5 line total); the
    /// price is the record's first money field. Completing a sale or refund stores it in
    /// invoices.set through PointOfSaleModel, changes the records' quantity field and previews
    /// the printed invoice or refund, which read this form's controls.
    /// </summary>
    public class PointOfSaleForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        private TabControl tabs;
        public Label StatusLabel;

        /// <summary>
        /// Set by LoadSettings each time a form loads; being static, they are shared by every
        /// instance.
        /// </summary>
        public static string LogoPath = "";
        public static string InvoiceFrom = "";
        public static string InvoiceHeader = "";
        public static string InvoiceFooter = "";

        /// <summary>
        /// Recalculate reads tax settings only from this model. Edits on the Taxes tab reach it
        /// only through SaveTaxSettings, so unsaved edits do not change totals.
        /// </summary>
        public TaxModel Taxes = new TaxModel();

        // Sale
        public TextBox SaleBarcode, SaleQuantity, SaleDiscount;
        public ListView InvoiceList;
        public TextBox SoldTo, InvoiceNote;
        public TextBox PreTaxTotal, DiscountAmount, AfterDiscount, InvoiceTaxOne, InvoiceTaxTwo, InvoiceTotal, AmountReceived, Change;
        public ComboBox DiscountType, PaymentMethod;
        public Label TaxOneLabel, TaxTwoLabel;

        // Refund
        public TextBox RefundBarcode, RefundQuantity, RefundDiscount;
        public ListView RefundList;
        public TextBox RefundTo, RefundNote, OriginalInvoice;
        public TextBox RefundPreTaxTotal, RefundAdjustment, RefundAfterAdjustment, RefundTaxOne, RefundTaxTwo, RefundTotal;
        public ComboBox RefundAdjustmentType;
        private Label RefundTaxOneLabel, RefundTaxTwoLabel;

        // Taxes
        public CheckBox UseTax1, UseTax2;
        public TextBox Tax1Name, Tax1Rate, Tax2Name, Tax2Rate;

        public PointOfSaleForm()
        {
            InitializeComponent();
        }

        private void PointOfSaleForm_Load(object sender, EventArgs e)
        {
            this.Icon = System.Drawing.Icon.ExtractAssociatedIcon(Application.ExecutablePath);
            LoadSettings();
        }

        /// <summary>
        /// Logo, from-address, header and footer come from the invoice defaults; taxes from
        /// taxes.set, or the invoice default taxes when it does not exist yet.
        /// </summary>
        public void LoadSettings()
        {
            // GetLogoPath writes the logo location into LogoPath through the ref argument.
            Common.GetLogoPath(ref LogoPath);
            InvoiceFrom = MainForm.defaultInvoice.FromAddress ?? "";
            InvoiceHeader = MainForm.defaultInvoice.Header ?? "";
            InvoiceFooter = MainForm.defaultInvoice.Footer ?? "";
            // Once taxes.set exists it wins over the invoice defaults.
            if (File.Exists(TaxFile()))
            {
                using (BinaryReader reader = new BinaryReader(File.OpenRead(TaxFile())))
                    Taxes.LoadTaxes(reader);
            }
            else
            {
                Taxes.Tax1Name = MainForm.defaultInvoice.Tax1Name ?? "";
                Taxes.Tax1Rate = MainForm.defaultInvoice.Tax1Rate ?? "";
                Taxes.Tax2Name = MainForm.defaultInvoice.Tax2Name ?? "";
                Taxes.Tax2Rate = MainForm.defaultInvoice.Tax2Rate ?? "";
                // A tax is switched on only when it has a name; for example, a default Tax1Name
                // with an empty Tax2Name enables only tax one.
                Taxes.UseTax1 = Taxes.Tax1Name != "";
                Taxes.UseTax2 = Taxes.Tax2Name != "";
            }
            // Copies the model into the Taxes tab controls so they show what Recalculate will use.
            UseTax1.Checked = Taxes.UseTax1;
            Tax1Name.Text = Taxes.Tax1Name;
            Tax1Rate.Text = Taxes.Tax1Rate;
            UseTax2.Checked = Taxes.UseTax2;
            Tax2Name.Text = Taxes.Tax2Name;
            Tax2Rate.Text = Taxes.Tax2Rate;
            Recalculate();
        }

        public static string TaxFile()
        {
            return Common.DataPath() + "taxes.set";
        }

        public void SaveTaxSettings()
        {
            Taxes.UseTax1 = UseTax1.Checked;
            Taxes.Tax1Name = Tax1Name.Text;
            Taxes.Tax1Rate = Tax1Rate.Text;
            Taxes.UseTax2 = UseTax2.Checked;
            Taxes.Tax2Name = Tax2Name.Text;
            Taxes.Tax2Rate = Tax2Rate.Text;
            // The model is updated before the file is written, and File.Create overwrites any
            // earlier file, so the saved settings and the shown totals agree.
            using (BinaryWriter writer = new BinaryWriter(File.Create(TaxFile())))
                Taxes.SaveTaxes(writer);
            Recalculate();
        }

        public static string LineTotal(string price, string quantity, string discount)
        {
            // For example, price "2.50", quantity "3" and discount "10" multiply to 7.50, and
            // taking 10 percent off gives 6.75. An empty discount skips the percentage step.
            string total = StringMath.MultiplyMoneyStrings(price, quantity);
            return discount == "" ? total : StringMath.PercentMoneyDiscount(total, discount);
        }

        public static string Subtotal(ListView list)
        {
            string total = "0.00";
            foreach (ListViewItem item in list.Items)
                total = StringMath.AddMoneyStrings(total, item.SubItems[5].Text);
            return total;
        }

        /// <summary>
        /// "%" takes a percentage off, any other type a money amount; no discount leaves it.
        /// </summary>
        public static string ApplyDiscount(string amount, string discount, string type)
        {
            // An empty discount box leaves the amount as it is.
            if (discount == "")
                return amount;
            if (type == "%")
                return StringMath.PercentMoneyDiscount(amount, discount);
            // Any type other than "%", such as "$", takes the discount off as a money amount.
            return StringMath.AddMoneyStrings(StringMath.SubtractMoneyStrings(amount, discount), "0");
        }

        public static string TaxAmount(bool use, string amount, string rate)
        {
            // The rate is treated as a percentage of the amount; a tax that is off gives "0.00",
            // so adding it to the total changes nothing.
            return use ? StringMath.MultiplyMoneyPercent(amount, rate) : "0.00";
        }

        /// <summary>
        /// Change is never negative: a short payment leaves a balance due instead.
        /// </summary>
        public static string ChangeDue(string received, string total)
        {
            decimal r, t;
            // Unparseable text or a payment below the total gives "0.00". For example, received 20
            // and total 17.25 give "2.75".
            if (!decimal.TryParse(received, out r) || !decimal.TryParse(total, out t) || r < t)
                return "0.00";
            return (r - t).ToString("0.00", CultureInfo.InvariantCulture);
        }

        public void Recalculate()
        {
            TaxOneLabel.Text = Taxes.UseTax1 ? Taxes.Tax1Name : "";
            TaxTwoLabel.Text = Taxes.UseTax2 ? Taxes.Tax2Name : "";
            RefundTaxOneLabel.Text = TaxOneLabel.Text;
            RefundTaxTwoLabel.Text = TaxTwoLabel.Text;
            // Tax boxes for a tax that is off are hidden on both tabs, and the labels above them
            // are blanked.
            InvoiceTaxOne.Visible = RefundTaxOne.Visible = Taxes.UseTax1;
            InvoiceTaxTwo.Visible = RefundTaxTwo.Visible = Taxes.UseTax2;

            // The sale chain runs subtotal, then discount, then taxes on the discounted amount,
            // then total. For example, a subtotal of 100.00 with 10 "%" and a 5 percent tax gives
            // 90.00, 4.50 and 94.50.
            PreTaxTotal.Text = Subtotal(InvoiceList);
            AfterDiscount.Text = ApplyDiscount(PreTaxTotal.Text, DiscountAmount.Text, DiscountType.Text);
            InvoiceTaxOne.Text = TaxAmount(Taxes.UseTax1, AfterDiscount.Text, Taxes.Tax1Rate);
            InvoiceTaxTwo.Text = TaxAmount(Taxes.UseTax2, AfterDiscount.Text, Taxes.Tax2Rate);
            InvoiceTotal.Text = StringMath.AddMoneyStrings(StringMath.AddMoneyStrings(AfterDiscount.Text, InvoiceTaxOne.Text), InvoiceTaxTwo.Text);
            // Change stays empty until an amount received is typed.
            Change.Text = AmountReceived.Text == "" ? "" : ChangeDue(AmountReceived.Text, InvoiceTotal.Text);

            // The refund tab repeats the same chain with its own adjustment and the same tax
            // settings.
            RefundPreTaxTotal.Text = Subtotal(RefundList);
            RefundAfterAdjustment.Text = ApplyDiscount(RefundPreTaxTotal.Text, RefundAdjustment.Text, RefundAdjustmentType.Text);
            RefundTaxOne.Text = TaxAmount(Taxes.UseTax1, RefundAfterAdjustment.Text, Taxes.Tax1Rate);
            RefundTaxTwo.Text = TaxAmount(Taxes.UseTax2, RefundAfterAdjustment.Text, Taxes.Tax2Rate);
            RefundTotal.Text = StringMath.AddMoneyStrings(StringMath.AddMoneyStrings(RefundAfterAdjustment.Text, RefundTaxOne.Text), RefundTaxTwo.Text);
        }

        static int FindRecord(string barcode)
        {
            int t, f;
            // The out values are unused; the call only checks that the template has a barcode
            // field at all, and returns -1 when it does not.
            if (!Common.FindFieldDefinition("barcode", out t, out f))
                return -1;
            return Common.FindByBarcode(barcode);
        }

        public static void SetLine(ListViewItem item, string quantity, string discount)
        {
            item.SubItems[3].Text = quantity;
            item.SubItems[4].Text = discount;
            // The total is recomputed from the price in subitem 2, so the quantity and discount
            // are always written together with a fresh total.
            item.SubItems[5].Text = LineTotal(item.SubItems[2].Text, quantity, discount);
        }

        /// <summary>
        /// Adds one of the item with this barcode to the list (a second scan raises the quantity
        /// of its line). Returns the record position, or -1 when no record has the barcode.
        /// </summary>
        public int AddItem(ListView list, string barcode)
        {
            int rec = FindRecord(barcode);
            if (rec == -1)
                return -1;
            foreach (ListViewItem line in list.Items)
            {
                // Lines are matched by the exact barcode text in subitem 0. A repeat scan adds one
                // to the quantity, for example "3" becomes "4", and keeps the line's discount.
                if (line.Text == barcode)
                {
                    SetLine(line, StringMath.AddNumberStrings(line.SubItems[3].Text, "1"), line.SubItems[4].Text);
                    Recalculate();
                    return rec;
                }
            }
            RecordData r = MainForm.myDatabase[rec];
            string price = "0.00";
            int t, f;
            // The price comes from the first money field on the record's first row, with "$"
            // removed. Without a money field the price stays "0.00".
            if (Common.FindFieldDefinition("money", out t, out f))
                price = r.tab[t].FSData[0].DisplayFieldData[f].Replace("$", "").Trim();
            // The placeholder values are replaced at once by SetLine, which sets quantity 1, no
            // discount and the line total.
            ListViewItem item = new ListViewItem(new string[] { barcode, r.Title, price, "1", "", "" });
            SetLine(item, "1", "");
            list.Items.Add(item);
            Recalculate();
            return rec;
        }

        /// <summary>
        /// Stores the transaction with its list's items and changes each record's quantity by
        /// sign + the line quantity.
        /// </summary>
        PointOfSaleModel.POSInvoice Save(PointOfSaleModel.POSInvoice invoice, ListView list, string sign)
        {
            // The whole stored list is loaded, appended to and written back. The invoice number is
            // the stored count plus one, so with 41 stored it is "42"; sales and refunds share the
            // numbering because they share the list.
            List<PointOfSaleModel.POSInvoice> sales = new List<PointOfSaleModel.POSInvoice>();
            PointOfSaleModel.LoadFromDisk(sales);
            invoice.date = DateTime.Now.ToString(MainForm.DateFormat);
            invoice.invoiceNumber = (sales.Count + 1).ToString();
            invoice.creditCardNumber = "";
            int t, f;
            // The quantity field is looked up once. Without a quantity field the transaction is
            // still stored, but stock levels are not changed.
            bool hasQuantity = Common.FindFieldDefinition("quantity", out t, out f);
            foreach (ListViewItem line in list.Items)
            {
                PointOfSaleModel.POSItem item = new PointOfSaleModel.POSItem();
                item.barcode = line.Text;
                item.title = line.SubItems[1].Text;
                item.price = line.SubItems[2].Text;
                item.quantity = line.SubItems[3].Text;
                item.discount = line.SubItems[4].Text;
                item.total = line.SubItems[5].Text;
                invoice.items.Add(item);
                int rec = FindRecord(item.barcode);
                if (rec != -1 && hasQuantity)
                    Common.ModifyQuantity(rec, sign + item.quantity, t, f);
            }
            sales.Add(invoice);
            PointOfSaleModel.SaveToDisk(sales);
            StatusLabel.Text = invoice.transactionType + " " + invoice.invoiceNumber + " saved.";
            return invoice;
        }

        /// <summary>
        /// Saves the sale and lowers the quantities; null when there are no items.
        /// </summary>
        public PointOfSaleModel.POSInvoice CompleteSale()
        {
            // An empty list saves nothing, and the null tells the button handler to skip the
            // preview and the clearing.
            if (InvoiceList.Items.Count == 0)
                return null;
            PointOfSaleModel.POSInvoice invoice = new PointOfSaleModel.POSInvoice();
            invoice.transactionType = "Sale";
            // A sale has no original invoice, so this field is empty.
            invoice.originalInvoiceNumvber = "";
            invoice.soldTo = SoldTo.Text;
            invoice.preTaxTotal = PreTaxTotal.Text;
            invoice.discountAmount = DiscountAmount.Text;
            invoice.discountType = DiscountType.Text;
            invoice.afterDiscount = AfterDiscount.Text;
            invoice.taxOne = InvoiceTaxOne.Text;
            invoice.taxTwo = InvoiceTaxTwo.Text;
            invoice.invoiceTotal = InvoiceTotal.Text;
            invoice.paymentMethod = PaymentMethod.Text;
            invoice.amountRecieved = AmountReceived.Text;
            invoice.change = Change.Text;
            invoice.note = InvoiceNote.Text;
            return Save(invoice, InvoiceList, "-");
        }

        /// <summary>
        /// Saves the refund and raises the quantities again; null when there are no items.
        /// </summary>
        public PointOfSaleModel.POSInvoice CompleteRefund()
        {
            if (RefundList.Items.Count == 0)
                return null;
            PointOfSaleModel.POSInvoice invoice = new PointOfSaleModel.POSInvoice();
            invoice.transactionType = "Refund";
            invoice.originalInvoiceNumvber = OriginalInvoice.Text;
            invoice.soldTo = RefundTo.Text;
            invoice.preTaxTotal = RefundPreTaxTotal.Text;
            invoice.discountAmount = RefundAdjustment.Text;
            invoice.discountType = RefundAdjustmentType.Text;
            invoice.afterDiscount = RefundAfterAdjustment.Text;
            invoice.taxOne = RefundTaxOne.Text;
            invoice.taxTwo = RefundTaxTwo.Text;
            invoice.invoiceTotal = RefundTotal.Text;
            // Refunds carry no payment details, so these fields are stored empty.
            invoice.paymentMethod = "";
            invoice.amountRecieved = "";
            invoice.change = "";
            invoice.note = RefundNote.Text;
            return Save(invoice, RefundList, "");
        }

        public void ShowInvoice()
        {
            new PointOfSaleInvoiceXtraReport(this).ShowPreviewDialog();
        }

        public void ShowRefund()
        {
            new PointOfSaleRefundXtraReport(this).ShowPreviewDialog();
        }

        public void ClearSale()
        {
            InvoiceList.Items.Clear();
            SoldTo.Text = "";
            DiscountAmount.Text = "";
            AmountReceived.Text = "";
            // Puts back the placeholder text that InitializeComponent set.
            InvoiceNote.Text = "Invoice Note";
            Recalculate();
        }

        public void ClearRefund()
        {
            RefundList.Items.Clear();
            RefundTo.Text = "";
            OriginalInvoice.Text = "";
            RefundAdjustment.Text = "";
            RefundNote.Text = "Refund Note";
            Recalculate();
        }

        void AddScanned(ListView list, TextBox box)
        {
            // A found item clears the status line, which also removes the last "saved" message.
            StatusLabel.Text = AddItem(list, box.Text) == -1 ? "Not Found" : "";
            box.Clear();
            // Clearing and refocusing the box lets the next barcode be scanned straight away.
            box.Focus();
        }

        private void Barcode_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only Enter acts here. Marking it handled stops the single-line box from taking the
            // key.
            if (e.KeyChar != '\r')
                return;
            e.Handled = true;
            // One handler serves both barcode boxes, and the sender picks the list.
            if (sender == SaleBarcode)
                AddScanned(InvoiceList, SaleBarcode);
            else
                AddScanned(RefundList, RefundBarcode);
        }

        private void AddSaleBtn_Click(object sender, EventArgs e)
        {
            AddScanned(InvoiceList, SaleBarcode);
        }

        private void AddRefundBtn_Click(object sender, EventArgs e)
        {
            AddScanned(RefundList, RefundBarcode);
        }

        private void List_SelectedIndexChanged(object sender, EventArgs e)
        {
            ListView list = (ListView)sender;
            if (list.SelectedItems.Count == 0)
                return;
            // Copies the selected line's quantity and discount into that tab's edit boxes so
            // Update Line starts from the current values.
            ListViewItem line = list.SelectedItems[0];
            (list == InvoiceList ? SaleQuantity : RefundQuantity).Text = line.SubItems[3].Text;
            (list == InvoiceList ? SaleDiscount : RefundDiscount).Text = line.SubItems[4].Text;
        }

        void UpdateLine(ListView list, TextBox quantity, TextBox discount)
        {
            if (list.SelectedItems.Count == 0)
                return;
            // The box text is used as typed; an empty discount means no discount on the line.
            SetLine(list.SelectedItems[0], quantity.Text, discount.Text);
            Recalculate();
        }

        void RemoveLine(ListView list)
        {
            if (list.SelectedItems.Count == 0)
                return;
            list.Items.Remove(list.SelectedItems[0]);
            Recalculate();
        }

        private void UpdateSaleBtn_Click(object sender, EventArgs e)
        {
            UpdateLine(InvoiceList, SaleQuantity, SaleDiscount);
        }

        private void UpdateRefundBtn_Click(object sender, EventArgs e)
        {
            UpdateLine(RefundList, RefundQuantity, RefundDiscount);
        }

        private void RemoveSaleBtn_Click(object sender, EventArgs e)
        {
            RemoveLine(InvoiceList);
        }

        private void RemoveRefundBtn_Click(object sender, EventArgs e)
        {
            RemoveLine(RefundList);
        }

        private void Totals_Changed(object sender, EventArgs e)
        {
            // Wired to the discount, discount type and received boxes of both tabs, so every
            // keystroke there rebuilds all totals.
            Recalculate();
        }

        private void CompleteSaleBtn_Click(object sender, EventArgs e)
        {
            if (CompleteSale() == null)
                return;
            // The preview reads this form's controls, so it has to run before ClearSale empties
            // them.
            ShowInvoice();
            ClearSale();
        }

        private void CompleteRefundBtn_Click(object sender, EventArgs e)
        {
            if (CompleteRefund() == null)
                return;
            // As with a sale, the preview has to come before the refund tab is cleared.
            ShowRefund();
            ClearRefund();
        }

        private void ClearSaleBtn_Click(object sender, EventArgs e)
        {
            ClearSale();
        }

        private void ClearRefundBtn_Click(object sender, EventArgs e)
        {
            ClearRefund();
        }

        private void SaveTaxesBtn_Click(object sender, EventArgs e)
        {
            SaveTaxSettings();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        static Label AddLabel(Control parent, string text, int x, int y)
        {
            Label l = new Label();
            l.Text = text;
            // The 3-pixel offset lines the label text up with a box placed at the same y.
            l.Location = new Point(x, y + 3);
            l.Size = new Size(95, 17);
            parent.Controls.Add(l);
            return l;
        }

        /// <summary>
        /// A text box with its caption 100 to the left; a height over 20 makes it multiline.
        /// </summary>
        static TextBox AddBox(Control parent, string caption, int x, int y, int w, int h = 20)
        {
            // A null caption adds no label; the note boxes use this.
            if (caption != null)
                AddLabel(parent, caption, x, y);
            TextBox b = new TextBox();
            b.Multiline = h > 20;
            b.Location = new Point(x + 100, y);
            b.Size = new Size(w, h);
            parent.Controls.Add(b);
            return b;
        }

        static TextBox AddTotal(Control parent, string caption, int row)
        {
            // Totals sit in one column, 28 pixels per row; for example, row 3 gives y 94, which
            // lines up with the tax labels placed at y 94.
            TextBox b = AddBox(parent, caption, 545, 10 + row * 28, 120);
            b.ReadOnly = true;
            return b;
        }

        static Button AddButton(Control parent, string text, int x, int y, EventHandler click)
        {
            Button b = new Button();
            b.Text = text;
            b.Location = new Point(x, y);
            b.Size = new Size(100, 25);
            b.Click += click;
            parent.Controls.Add(b);
            return b;
        }

        static ComboBox AddChoice(Control parent, int x, int y, int w, params string[] items)
        {
            ComboBox c = new ComboBox();
            c.Items.AddRange(items);
            // The first item starts selected, so the discount type begins as "%" and the payment
            // method as "Cash".
            c.SelectedIndex = 0;
            c.Location = new Point(x, y);
            c.Width = w;
            parent.Controls.Add(c);
            return c;
        }

        static ListView AddList(Control parent)
        {
            ListView l = new ListView();
            l.View = View.Details;
            l.FullRowSelect = true;
            // The selected line stays highlighted while focus moves to the quantity and discount
            // boxes.
            l.HideSelection = false;
            l.MultiSelect = false;
            l.Location = new Point(10, 40);
            l.Size = new Size(520, 250);
            l.Columns.Add("Barcode", 90);
            l.Columns.Add("Item", 170);
            l.Columns.Add("Price", 65);
            l.Columns.Add("Quantity", 60);
            l.Columns.Add("Discount %", 60);
            l.Columns.Add("Total", 70);
            parent.Controls.Add(l);
            return l;
        }

        private void InitializeComponent()
        {
            this.tabs = new TabControl();
            TabPage sale = new TabPage("Sale");
            TabPage refund = new TabPage("Refund");
            TabPage taxes = new TabPage("Taxes");
            this.StatusLabel = new Label();
            this.SuspendLayout();

            // Sale
            this.SaleBarcode = AddBox(sale, "Barcode", 10, 10, 200);
            AddButton(sale, "Add", 320, 8, this.AddSaleBtn_Click);
            this.InvoiceList = AddList(sale);
            this.SaleQuantity = AddBox(sale, "Quantity", 10, 300, 60);
            this.SaleDiscount = AddBox(sale, "Discount %", 180, 300, 60);
            AddButton(sale, "Update Line", 350, 298, this.UpdateSaleBtn_Click);
            AddButton(sale, "Remove", 455, 298, this.RemoveSaleBtn_Click).Width = 75;
            this.SoldTo = AddBox(sale, "Sold To", 10, 335, 200, 80);
            this.InvoiceNote = AddBox(sale, null, 220, 335, 210, 80);
            this.InvoiceNote.Text = "Invoice Note";
            this.PreTaxTotal = AddTotal(sale, "Subtotal", 0);
            this.DiscountAmount = AddBox(sale, "Discount", 545, 38, 70);
            this.DiscountType = AddChoice(sale, 720, 38, 45, "%", "$");
            this.AfterDiscount = AddTotal(sale, "After Discount", 2);
            this.TaxOneLabel = AddLabel(sale, "", 545, 94);
            this.InvoiceTaxOne = AddTotal(sale, null, 3);
            this.TaxTwoLabel = AddLabel(sale, "", 545, 122);
            this.InvoiceTaxTwo = AddTotal(sale, null, 4);
            this.InvoiceTotal = AddTotal(sale, "Total", 5);
            AddLabel(sale, "Payment", 545, 178);
            this.PaymentMethod = AddChoice(sale, 645, 178, 120, "Cash", "Credit Card", "Check", "Other");
            this.AmountReceived = AddBox(sale, "Received", 545, 206, 120);
            this.Change = AddTotal(sale, "Change", 8);
            AddButton(sale, "Complete Sale", 645, 290, this.CompleteSaleBtn_Click);
            AddButton(sale, "Clear", 645, 320, this.ClearSaleBtn_Click);

            // Refund
            this.RefundBarcode = AddBox(refund, "Barcode", 10, 10, 200);
            AddButton(refund, "Add", 320, 8, this.AddRefundBtn_Click);
            this.RefundList = AddList(refund);
            this.RefundQuantity = AddBox(refund, "Quantity", 10, 300, 60);
            this.RefundDiscount = AddBox(refund, "Discount %", 180, 300, 60);
            AddButton(refund, "Update Line", 350, 298, this.UpdateRefundBtn_Click);
            AddButton(refund, "Remove", 455, 298, this.RemoveRefundBtn_Click).Width = 75;
            this.RefundTo = AddBox(refund, "Refund To", 10, 335, 200, 80);
            this.RefundNote = AddBox(refund, null, 220, 335, 210, 80);
            this.RefundNote.Text = "Refund Note";
            this.RefundPreTaxTotal = AddTotal(refund, "Subtotal", 0);
            this.RefundAdjustment = AddBox(refund, "Discount", 545, 38, 70);
            this.RefundAdjustmentType = AddChoice(refund, 720, 38, 45, "%", "$");
            this.RefundAfterAdjustment = AddTotal(refund, "After Discount", 2);
            this.RefundTaxOneLabel = AddLabel(refund, "", 545, 94);
            this.RefundTaxOne = AddTotal(refund, null, 3);
            this.RefundTaxTwoLabel = AddLabel(refund, "", 545, 122);
            this.RefundTaxTwo = AddTotal(refund, null, 4);
            this.RefundTotal = AddTotal(refund, "Total", 5);
            this.OriginalInvoice = AddBox(refund, "Original Invoice", 545, 178, 120);
            AddButton(refund, "Complete Refund", 645, 290, this.CompleteRefundBtn_Click);
            AddButton(refund, "Clear", 645, 320, this.ClearRefundBtn_Click);

            // Taxes
            this.UseTax1 = new CheckBox();
            this.UseTax1.Text = "Use Tax 1";
            this.UseTax1.Location = new Point(10, 10);
            taxes.Controls.Add(this.UseTax1);
            this.Tax1Name = AddBox(taxes, "Name", 10, 40, 150);
            this.Tax1Rate = AddBox(taxes, "Rate %", 10, 70, 60);
            this.UseTax2 = new CheckBox();
            this.UseTax2.Text = "Use Tax 2";
            this.UseTax2.Location = new Point(10, 110);
            taxes.Controls.Add(this.UseTax2);
            this.Tax2Name = AddBox(taxes, "Name", 10, 140, 150);
            this.Tax2Rate = AddBox(taxes, "Rate %", 10, 170, 60);
            AddButton(taxes, "Save Taxes", 110, 205, this.SaveTaxesBtn_Click);

            this.SaleBarcode.KeyPress += new KeyPressEventHandler(this.Barcode_KeyPress);
            this.RefundBarcode.KeyPress += new KeyPressEventHandler(this.Barcode_KeyPress);
            this.InvoiceList.SelectedIndexChanged += new EventHandler(this.List_SelectedIndexChanged);
            this.RefundList.SelectedIndexChanged += new EventHandler(this.List_SelectedIndexChanged);
            this.DiscountAmount.TextChanged += new EventHandler(this.Totals_Changed);
            this.DiscountType.TextChanged += new EventHandler(this.Totals_Changed);
            this.AmountReceived.TextChanged += new EventHandler(this.Totals_Changed);
            this.RefundAdjustment.TextChanged += new EventHandler(this.Totals_Changed);
            this.RefundAdjustmentType.TextChanged += new EventHandler(this.Totals_Changed);
            // 
            // tabs
            // 
            this.tabs.Controls.Add(sale);
            this.tabs.Controls.Add(refund);
            this.tabs.Controls.Add(taxes);
            this.tabs.Dock = DockStyle.Fill;
            this.tabs.Name = "tabs";
            // 
            // StatusLabel
            // 
            this.StatusLabel.Dock = DockStyle.Bottom;
            this.StatusLabel.Name = "StatusLabel";
            this.StatusLabel.Size = new Size(800, 20);
            // 
            // PointOfSaleForm
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(800, 480);
            this.Controls.Add(this.tabs);
            this.Controls.Add(this.StatusLabel);
            this.Name = "PointOfSaleForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Point of Sale";
            this.Load += new EventHandler(this.PointOfSaleForm_Load);
            this.ResumeLayout(false);
        }
    }
}
