/*
 * Edits the invoice settings of one record and computes its totals. On Load the form copies
 * record.Invoice into its controls, sums the charge columns of matching template tabs into the
 * Charges page, and then works out the taxes, the total and the balance due. Many TextChanged and
 * Click handlers call FillInvoiceTotal, so the summary boxes follow every edit. When the form
 * closes, every control is written back into record, which is stored in MainForm.myDatabase. The
 * Save buttons copy values into the shared MainForm.defaultInvoice instead, and the static
 * LogoPath is shared with the preview form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using static DB.InvoiceForm;
using static DB.MainForm;
using static DB.SpecialFunctions;

namespace DB
{
    /// <summary>
    /// Description of InvoiceForm.
    /// </summary>
    public class InvoiceForm : Form
    {
        /// <summary>
        /// Must be assigned before the form is shown, because Load reads it at once; closing writes
        /// it back into MainForm.myDatabase.
        /// </summary>
        public RecordData record;

        private IContainer components = null;
        private Panel controlPanel;
        private Button OkBtn;
        private Button PrintInvoiceBtn;
        private OpenFileDialog openFileDialog;
        private TabControl tabControl1;
        private TabPage RecipientPage;
        private TabPage ChargePage;
        private Panel SummaryPanel;
        private Label label14;
        private Label label13;
        private Label label12;
        private Label label9;
        private Label label6;
        private Panel TaxesPanel;
        private Panel panel2;
        private CheckBox Tax2ApplyOtherCharges;
        private CheckBox Tax2ApplyMaterials;
        private CheckBox Tax2ApplyLabor;
        private Label label16;
        private Label label17;
        private Panel panel1;
        private CheckBox Tax1ApplyOtherCharges;
        private CheckBox Tax1ApplyMaterials;
        private CheckBox Tax1ApplyLabor;
        private Label label15;
        private Label label2;
        private Label label4;
        private Panel ChargesPanel;
        private Label ChargesLabel;
        private TabPage SetupPage;
        private Panel FooterPanel;
        private Label label8;
        private Panel HeaderPanel;
        private Label label7;
        private Panel LogoPanel;
        private Button ClearLogoBtn;
        private Button SelectLogoBtn;
        private Panel LogoPicturePanel;
        private PictureBox previewImage;
        private Label label5;
        private Panel ToPanel;
        private Panel FromPanel;
        private Button SaveTaxesBtn;
        private Label ToLabel;
        private ComboBox currencyBox;
        private Label CurrencyLabel;
        private Panel OtherPanel;
        private Panel InvoiceNotesPanel;
        private Label label18;
        private Label label21;
        private Label label19;
        private Button SaveFromBtn;
        private Label label23;
        private Label label22;
        public TextBox companyNameBox;
        public TextBox fromBox;
        private Label label20;
        public TextBox invoiceNumber;
        public DateTimePicker dateTimePicker1;
        public TextBox billToBox;
        public TextBox shipToBox;
        public RichTextBoxExtended.RichTextBoxExtended FooterText;
        public RichTextBoxExtended.RichTextBoxExtended HeaderText;
        public RichTextBoxExtended.RichTextBoxExtended InvoiceNotes;
        public Label LaborLabel;
        public Label MaterialsLabel;
        public Label OtherLabel;
        public TextBox OtherTotal;
        public TextBox LaborTotal;
        public TextBox MaterialTotal;
        public TextBox BalanceDue;
        public TextBox PaymentsReceived;
        public TextBox Total;
        public TextBox TaxTwo;
        public TextBox TaxOne;
        public TextBox PreTaxTotal;
        public TextBox Tax2Rate;
        public TextBox Tax2Name;
        public TextBox Tax1Rate;
        public TextBox Tax1Name;
        public Label labeltax2;
        public Label labeltax1;
        private Label label1;
        private CheckBox SameAsBillBtn;

        public InvoiceForm()
        {
            // Builds the controls and wires their handlers; no record data is read until Load.
            InitializeComponent();
        }

        /// <summary>
        /// The order matters: the invoice number and payments come from the record's fields first,
        /// LoadInvoiceData then fills the stored settings, and FillForm may overwrite
        /// PaymentsReceived with a "Payments Received" tab total. SetTaxNames runs last and
        /// recomputes the totals from the final values.
        /// </summary>
        void InvoiceForm_Load(object sender, EventArgs e)
        {
            AddBevel(controlPanel, "");
            AddBevel(HeaderPanel, "");
            AddBevel(FooterPanel, "");
            AddBevel(ChargesPanel, "");
            AddBevel(LogoPanel, "");
            AddBevel(SummaryPanel, "");
            AddBevel(TaxesPanel, "");
            AddBevel(InvoiceNotesPanel, "");
            AddBevel(FromPanel, "");
            AddBevel(ToPanel, "");
            AddBevel(OtherPanel, "");
            AddBevel(LogoPicturePanel, "");
            invoiceNumber.Text = FindFieldValue("Invoice Number", record);
            PaymentsReceived.Text = FindFieldValue("Payment Received", record);
            LoadInvoiceData();
            FillForm();
            SetTaxNames();
        }

        /// <summary>
        /// Static, so it survives this form and is read by whatever opens after it; an empty string
        /// means no logo.
        /// </summary>
        public static string LogoPath;

        /// <summary>
        /// Looks for "invoicelogo" plus the given extension in the data folder, and sets LogoPath
        /// and the preview only when that file exists.
        /// </summary>
        private void FindLogoPath(string ext)
        {
            string path = Path.Combine(Common.DataPath(""), "", "invoicelogo" + ext);
            if (File.Exists(path))
            {
                LogoPath = path;
                Common.DisplayImage(path, previewImage);
            }
        }

        /// <summary>
        /// Checks run in this order and each hit overwrites the previous one, so the last match
        /// wins: with both invoicelogo.png and invoicelogo.gif present, the .gif becomes LogoPath.
        /// </summary>
        private void GetLogoPath()
        {
            LogoPath = "";
            FindLogoPath(".png");
            FindLogoPath(".jpg");
            FindLogoPath(".jpeg");
            FindLogoPath(".bmp");
            FindLogoPath(".gif");
        }
    
        //
        // Load the invoice data of the record into the form
        //
        private void LoadInvoiceData()
        {
            GetLogoPath();

            HeaderText.RichText = record.Invoice.HeaderText;
            FooterText.RichText = record.Invoice.FooterText;
            InvoiceNotes.RichText = record.Invoice.InvoiceText;
            // Setting tax names and rates fires their TextChanged handlers, which call SetTaxNames
            // and so recompute the totals while loading.
            Tax1Name.Text = record.Invoice.Tax1Name;
            Tax2Name.Text = record.Invoice.Tax2Name;
            Tax1Rate.Text = record.Invoice.Tax1Rate;
            Tax2Rate.Text = record.Invoice.Tax2Rate;
            Tax1ApplyLabor.Checked = record.Invoice.Tax1Labor;
            Tax1ApplyMaterials.Checked = record.Invoice.Tax1Materials;
            Tax1ApplyOtherCharges.Checked = record.Invoice.Tax1Other;
            Tax2ApplyLabor.Checked = record.Invoice.Tax2Labor;
            Tax2ApplyMaterials.Checked = record.Invoice.Tax2Materials;
            Tax2ApplyOtherCharges.Checked = record.Invoice.Tax2Other;
            companyNameBox.Text = record.Invoice.FromCompanyName;
            fromBox.Text = record.Invoice.FromAddress;
            // Cleared before billToBox is set, so toBox_TextChanged cannot copy the bill-to
            // address over the ship-to address before the stored ship-to value is loaded.
            SameAsBillBtn.Checked = false;
            billToBox.Text = record.Invoice.BillToAddress;
            shipToBox.Text = record.Invoice.ShipToAddress;
            // Setting Checked in code does not raise Click, so SameAsBillBtn_Click does not run
            // here and the stored ship-to text stays.
            SameAsBillBtn.Checked = record.Invoice.SameAsBill;
            // A record never invoiced holds DateTime.MinValue, which the picker refuses; it keeps today.
            if (record.Invoice.InvoiceDate > DateTimePicker.MinimumDateTime)
                dateTimePicker1.Value = record.Invoice.InvoiceDate;
        }
    
        //
        // Close the window
        //
        void OkBtn_Click(object sender, EventArgs e)
        {
            // Closing raises FormClosing, which saves every field into the record.
            this.Close();
        }

        //
        // Calculate the tax amounts
        //
        public string CalculateTaxOne()
        {
            // The rate is a percentage, and text that does not parse counts as 0, which gives a
            // tax of 0.00. Example: rate "8.5" with labor 100 and materials 50 checked gives 150 ×
            // 0.085 = 12.75, returned as "12.75".
            double rate;
            double.TryParse(Tax1Rate.Text, out rate);
            rate = rate / 100;
            double total = 0;
            if (Tax1ApplyLabor.Checked)
            {
                double priceLabor;
                double.TryParse(LaborTotal.Text, out priceLabor);
                // Assigns rather than adds, which is correct because labor is the first amount
                // taken.
                total = priceLabor * rate;
            }
            if (Tax1ApplyMaterials.Checked)
            {
               double priceMaterials;
               double.TryParse(MaterialTotal.Text, out priceMaterials);
               total = total + (priceMaterials * rate);
            }
            if (Tax1ApplyOtherCharges.Checked)
            {
                double priceOther; double.TryParse(OtherTotal.Text, out priceOther); total = total + (priceOther * rate);
            }
            return total.ToString("0.00");
        }
        
        /// <summary>
        /// Works the same way as CalculateTaxOne but reads the Tax2 controls; keep both in step
        /// when the rules change.
        /// </summary>
        public string CalculateTaxTwo()
        {
            double rate;
            double.TryParse(Tax2Rate.Text, out rate);
            rate = rate / 100;
            double total = 0;
            if (Tax2ApplyLabor.Checked)
            {
                double priceLabor;
                double.TryParse(LaborTotal.Text, out priceLabor);
                total = priceLabor * rate;
            }
            if (Tax2ApplyMaterials.Checked)
            {
                double priceMaterials;
                double.TryParse(MaterialTotal.Text, out priceMaterials);
                total = total + (priceMaterials * rate);
            }
            if (Tax2ApplyOtherCharges.Checked)
            {
                double priceOther;
                double.TryParse(OtherTotal.Text, out priceOther);
                total = total + (priceOther * rate);
            }
            return total.ToString("0.00");
        }

        /// <summary>
        /// The taxes are filled first because Total adds up the TaxOne and TaxTwo text. Example:
        /// materials 100, labor 50, other 0 gives a pre-tax total of 150.00; with tax 12.75 and
        /// 0.00 the total is 162.75, and payments of 60 leave 102.75 due. A tax whose name is blank
        /// is hidden by SetTaxNames but is still computed and added.
        /// </summary>
        public string FillInvoiceTotal()
        {
            TaxOne.Text = CalculateTaxOne();
            TaxTwo.Text = CalculateTaxTwo();

            var subTotalList = new List<string>();
            subTotalList.Add(MaterialTotal.Text);
            subTotalList.Add(LaborTotal.Text);
            subTotalList.Add(OtherTotal.Text);
            var temp = StringMath.AddList(subTotalList);
            // The sum is rounded to two decimals here, and Total then adds this rounded text.
            PreTaxTotal.Text = Convert.ToDouble(temp).ToString("0.00");

            var list = new List<string>();
            list.Add(PreTaxTotal.Text);
            list.Add(TaxOne.Text);
            list.Add(TaxTwo.Text);
            temp = StringMath.AddList(list);
            Total.Text = Convert.ToDouble(temp).ToString("0.00");
            
            // The payments are subtracted from the rounded Total text, not from the raw sums.
            temp = StringMath.SubtractMoneyStrings(Total.Text, PaymentsReceived.Text);
            BalanceDue.Text = Convert.ToDouble(temp).ToString("0.00");
            return BalanceDue.Text;
        }

        /// <summary>
        /// Scans the tab's field names and sums the first column named "Charge" or "Amount" over
        /// all rows of data.FSData; a tab with neither gives "0.00". ToList runs the lambda at
        /// once, so it reads index before the loop moves on.
        /// </summary>
        string GetTotalCharge(TabDefinition tab, TabData data)
        {
            var index = 0;
            while (index < tab.FieldNames.Count())
            {
                if ("Charge".Equals(tab.FieldNames[index]))
                {
                    return Convert.ToDouble(StringMath.AddList(data.FSData.Select(x => x.DisplayFieldData[index]).ToList())).ToString("0.00");
                }
                if ("Amount".Equals(tab.FieldNames[index]))
                {
                    return Convert.ToDouble(StringMath.AddList(data.FSData.Select(x => x.DisplayFieldData[index]).ToList())).ToString("0.00");
                }
                index++;
            }
            return "0.00";
        }

        //
        // Fill the ui information
        //
        void FillForm()
        {
            // record.tab[i] is taken to line up with template.TabPages[i] by position. Tabs are
            // matched by name, and the first two branches also rename the labels and checkboxes
            // after the template's materials and time tab names.
            for(var i = 0;i<MainForm.template.TabPages.Count;i++)
            {
                var tab = MainForm.template.TabPages[i];
                if (invoiceMaterials.Equals(tab.name))
                {
                    MaterialTotal.Text = GetTotalCharge(tab, record.tab[i]);  
                    MaterialsLabel.Text = invoiceMaterials;
                    Tax1ApplyMaterials.Text = "Apply to " + invoiceMaterials;
                    Tax2ApplyMaterials.Text = "Apply to " + invoiceMaterials;
                } else if (invoiceTime.Equals(tab.name))
                {
                    LaborLabel.Text = invoiceTime;
                    Tax1ApplyLabor.Text = "Apply to " + invoiceTime;
                    Tax2ApplyLabor.Text = "Apply to " + invoiceTime;
                    LaborTotal.Text = GetTotalCharge(tab, record.tab[i]) ;
                }
                else if ("Other Charge".Equals(tab.name))
                {
                    OtherTotal.Text = GetTotalCharge(tab, record.tab[i]);
                } else if ("Payments Received".Equals(tab.name))
                {
                    // Replaces the "Payment Received" field value that Load put in this box.
                    PaymentsReceived.Text = GetTotalCharge(tab, record.tab[i]);
                } 
                else if ("Mailing Address".Equals(tab.name))
                {
                    // Only fills an empty bill-to, so an address saved with the invoice wins over
                    // the mailing address tab; it takes the first field of the first row with its
                    // RTF removed.
                    if (billToBox.Text == "")
                    {
                        billToBox.Text = SearchForm.StripRTF(record.tab[i].FSData[0].DisplayFieldData[0]);
                    }
                }
            }
            // Runs once more after all tabs are read, so the summary reflects every total.
            FillInvoiceTotal();
        }

        //
        // Update the invoice totals
        //
        void Recalculate(object sender, EventArgs e)
        {
            // Shared handler for the charge and payment boxes, so editing any of them recomputes
            // the summary.
            FillInvoiceTotal();
        }

        //
        // select an invoice logo from a file
        //
        void SelectLogoBtn_Click(object sender, EventArgs e)
        {
            // The result of ShowDialog is not checked; a non-empty FileName is taken as a
            // selection.
            openFileDialog.Filter = "Images (*.BMP;*.JPG;*.GIF;*.PNG)|*.BMP;*.JPG;*.GIF;*.PNG|PDF (*.PDF)|*.PDF|All files (*.*)|*.*";
            openFileDialog.ShowDialog();
            if (this.openFileDialog.FileName != "")
            {
                // A file that is no image, such as a PDF, which the dialog also offers, is refused.
                try { Common.DisplayImage(this.openFileDialog.FileName, this.previewImage); }
                catch (Exception ex) { MessageBox.Show(ex.Message); return; }
                // Keeps the chosen file's extension, so "logo.png" becomes "invoicelogo.png" in
                // the data folder.
                String path = Path.Combine(Common.DataPath(""), "", "invoicelogo" + Path.GetExtension(this.openFileDialog.FileName));
                // File.Copy does not overwrite by default, so an existing logo with the same
                // extension is deleted first, and so are logos with the other extensions, since
                // the next load could pick one of them over the new one.
                foreach (string ext in new string[] { ".png", ".jpg", ".jpeg", ".bmp", ".gif" })
                    File.Delete(Path.Combine(Common.DataPath(""), "", "invoicelogo" + ext));
                // Covers extensions outside the list above, which the loop does not delete.
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
                File.Copy(this.openFileDialog.FileName, path);
                // Set only after the copy succeeds, so a failed copy leaves LogoPath unchanged.
                LogoPath = path;
            }
        }

        //
        // clear the logo
        //
        void ClearLogoBtn_Click(object sender, EventArgs e)
        {
            // With no logo, LogoPath is empty and File.Exists returns false, so nothing is
            // deleted.
            if (File.Exists(LogoPath))
            {
                File.Delete(LogoPath);
            }
            LogoPath = "";
            previewImage.Image = null;
        }

        //
        // Save the field data
        //
        private void InvoiceForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every close, not only on Ok, so each edit is kept however the window is
            // closed.
            record.Invoice.HeaderText = HeaderText.RichText;
            record.Invoice.FooterText = FooterText.RichText;
            record.Invoice.InvoiceText = InvoiceNotes.RichText;
            record.Invoice.Tax1Rate = Tax1Rate.Text;
            record.Invoice.Tax2Rate = Tax2Rate.Text;
            record.Invoice.Tax1Name = Tax1Name.Text;
            record.Invoice.Tax2Name = Tax2Name.Text;
            record.Invoice.Tax1Labor = Tax1ApplyLabor.Checked;
            record.Invoice.Tax1Materials = Tax1ApplyMaterials.Checked;
            record.Invoice.Tax1Other = Tax1ApplyOtherCharges.Checked;
            record.Invoice.Tax2Labor = Tax2ApplyLabor.Checked;
            record.Invoice.Tax2Materials = Tax2ApplyMaterials.Checked;
            record.Invoice.Tax2Other = Tax2ApplyOtherCharges.Checked;
            record.Invoice.FromAddress = fromBox.Text;            
            record.Invoice.FromCompanyName = companyNameBox.Text;                    
            record.Invoice.BillToAddress = billToBox.Text;
            record.Invoice.ShipToAddress = shipToBox.Text;
            record.Invoice.InvoiceNumber = invoiceNumber.Text;            
            record.Invoice.InvoiceDate = dateTimePicker1.Value;
            record.Invoice.LogoFile = LogoPath;
            record.Invoice.SameAsBill = SameAsBillBtn.Checked;
            // DataNumber counts from 1; a DataNumber of 3 stores the record at index 2.
            MainForm.myDatabase[MainForm.DataNumber-1] = record;
        }
        //
        // Save the invoice footer as the default
        //
        void SaveFooterBtn_Click(object sender, EventArgs e)
        {
            // Changes only the shared default and leaves this record's footer unchanged.
            MainForm.defaultInvoice.Footer = FooterText.RichText;
        }
        
        //
        // Save the invoice header as the default
        //
        void SaveHeaderBtn_Click(object sender, EventArgs e)
        {
            // Changes only the shared default and leaves this record's header unchanged.
            MainForm.defaultInvoice.Header = HeaderText.RichText;
        }

        void SaveTaxesBtn_Click(object sender, EventArgs e)
        {
            // Copies both taxes' names, rates and apply flags into the shared default.
            MainForm.defaultInvoice.Tax1Rate = Tax1Rate.Text;
            MainForm.defaultInvoice.Tax1Name = Tax1Name.Text;
            MainForm.defaultInvoice.Tax1Labor = Tax1ApplyLabor.Checked;
            MainForm.defaultInvoice.Tax1Materials = Tax1ApplyMaterials.Checked;
            MainForm.defaultInvoice.Tax1Other = Tax1ApplyOtherCharges.Checked;
            
            MainForm.defaultInvoice.Tax2Rate = Tax2Rate.Text;
            MainForm.defaultInvoice.Tax2Name = Tax2Name.Text;
            MainForm.defaultInvoice.Tax2Labor = Tax2ApplyLabor.Checked;
            MainForm.defaultInvoice.Tax2Materials = Tax2ApplyMaterials.Checked;
            MainForm.defaultInvoice.Tax2Other = Tax2ApplyOtherCharges.Checked;
        }

        void PrintInvoiceBtn_Click(object sender, EventArgs e)
        {
            // The static invoiceForm is set before the modal ShowDialog, so the preview can read
            // this form's public controls.
            var createdForm = new InvoicePreviewForm();
            createdForm.StartPosition = FormStartPosition.CenterParent;
            InvoicePreviewForm.invoiceForm = this;
            createdForm.ShowDialog();
        }

        private void ChargesPanel_Paint(object sender, PaintEventArgs e)
        {

        }

        private void SaveFromBtn_Click(object sender, EventArgs e)
        {
            // Saves only the address; the company name is not copied into the default.
            MainForm.defaultInvoice.FromAddress = fromBox.Text;            
        }

        private void toBox_TextChanged(object sender, EventArgs e)
        {
            // Keeps the ship-to box mirroring the bill-to box while the box is checked.
            if (SameAsBillBtn.Checked)
            {
                shipToBox.Text = billToBox.Text;
            }
        }

        /// <summary>
        /// A blank tax name hides that tax's label and amount box; otherwise the label joins the
        /// name and rate, so "GST" and "5" give "GST 5%". The rate boxes are wired to the same
        /// handlers, so a rate edit also refreshes the label and the totals.
        /// </summary>
        private void SetTaxNames()
        {
            if ("".Equals(Tax1Name.Text))
            {
                labeltax1.Visible = false;
                TaxOne.Visible = false;
                labeltax1.Text = "";
            }
            else
            {
                labeltax1.Visible = true;
                TaxOne.Visible = true;
                labeltax1.Text = Tax1Name.Text + " " + Tax1Rate.Text + "%";
            }
            if ("".Equals(Tax2Name.Text))
            {
                labeltax2.Visible = false;
                TaxTwo.Visible = false;
                labeltax2.Text = "";
            }
            else
            {
                labeltax2.Visible = true;
                TaxTwo.Visible = true;
                labeltax2.Text = Tax2Name.Text + " " + Tax2Rate.Text + "%";
            }
            FillInvoiceTotal();
        }

        private void Tax1Name_TextChanged(object sender, EventArgs e)
        {
            SetTaxNames();
        }

        private void Tax2Name_TextChanged(object sender, EventArgs e)
        {
            SetTaxNames();
        }

        private void Tax_CheckedChanged(object sender, EventArgs e)
        {
            FillInvoiceTotal();
        }

        private void SameAsBillBtn_Click(object sender, EventArgs e)
        {
            // Copies once at the moment it is checked; unchecking leaves the ship-to text as it
            // is.
            if (SameAsBillBtn.Checked)
            {
                shipToBox.Text = billToBox.Text;
            }
        }

        private void Tax1ApplyMaterials_CheckedChanged(object sender, EventArgs e)
        {

        }

        protected override void Dispose(bool disposing)
        {
            // components is null unless the designer added any, so only the base disposal then
            // runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the three pages and wires the handlers the totals depend on. The charge and
        /// payment boxes use TextChanged to call Recalculate, the tax name and rate boxes call
        /// SetTaxNames, and the tax checkboxes recompute on Click; Tax1ApplyLabor also does so on
        /// CheckedChanged.
        /// </summary>
        private void InitializeComponent()
        {
            this.controlPanel = new Panel();
            this.PrintInvoiceBtn = new Button();
            this.OkBtn = new Button();
            this.openFileDialog = new OpenFileDialog();
            this.tabControl1 = new TabControl();
            this.RecipientPage = new TabPage();
            this.OtherPanel = new Panel();
            this.label1 = new Label();
            this.invoiceNumber = new TextBox();
            this.label21 = new Label();
            this.dateTimePicker1 = new DateTimePicker();
            this.label19 = new Label();
            this.InvoiceNotesPanel = new Panel();
            this.InvoiceNotes = new RichTextBoxExtended.RichTextBoxExtended();
            this.label18 = new Label();
            this.ToPanel = new Panel();
            this.SameAsBillBtn = new CheckBox();
            this.label20 = new Label();
            this.shipToBox = new TextBox();
            this.billToBox = new TextBox();
            this.ToLabel = new Label();
            this.FromPanel = new Panel();
            this.label23 = new Label();
            this.companyNameBox = new TextBox();
            this.label22 = new Label();
            this.SaveFromBtn = new Button();
            this.fromBox = new TextBox();
            this.ChargePage = new TabPage();
            this.SummaryPanel = new Panel();
            this.BalanceDue = new TextBox();
            this.PaymentsReceived = new TextBox();
            this.Total = new TextBox();
            this.TaxTwo = new TextBox();
            this.TaxOne = new TextBox();
            this.PreTaxTotal = new TextBox();
            this.label14 = new Label();
            this.label13 = new Label();
            this.label12 = new Label();
            this.labeltax2 = new Label();
            this.labeltax1 = new Label();
            this.label9 = new Label();
            this.label6 = new Label();
            this.TaxesPanel = new Panel();
            this.SaveTaxesBtn = new Button();
            this.panel2 = new Panel();
            this.Tax2Rate = new TextBox();
            this.Tax2Name = new TextBox();
            this.Tax2ApplyOtherCharges = new CheckBox();
            this.Tax2ApplyMaterials = new CheckBox();
            this.Tax2ApplyLabor = new CheckBox();
            this.label16 = new Label();
            this.label17 = new Label();
            this.panel1 = new Panel();
            this.Tax1Rate = new TextBox();
            this.Tax1Name = new TextBox();
            this.Tax1ApplyOtherCharges = new CheckBox();
            this.Tax1ApplyMaterials = new CheckBox();
            this.Tax1ApplyLabor = new CheckBox();
            this.label15 = new Label();
            this.label2 = new Label();
            this.label4 = new Label();
            this.ChargesPanel = new Panel();
            this.currencyBox = new ComboBox();
            this.CurrencyLabel = new Label();
            this.OtherTotal = new TextBox();
            this.LaborTotal = new TextBox();
            this.MaterialTotal = new TextBox();
            this.OtherLabel = new Label();
            this.LaborLabel = new Label();
            this.MaterialsLabel = new Label();
            this.ChargesLabel = new Label();
            this.SetupPage = new TabPage();
            this.FooterPanel = new Panel();
            this.FooterText = new RichTextBoxExtended.RichTextBoxExtended();
            this.label8 = new Label();
            this.HeaderPanel = new Panel();
            this.HeaderText = new RichTextBoxExtended.RichTextBoxExtended();
            this.label7 = new Label();
            this.LogoPanel = new Panel();
            this.ClearLogoBtn = new Button();
            this.SelectLogoBtn = new Button();
            this.LogoPicturePanel = new Panel();
            this.previewImage = new PictureBox();
            this.label5 = new Label();
            this.controlPanel.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.RecipientPage.SuspendLayout();
            this.OtherPanel.SuspendLayout();
            this.InvoiceNotesPanel.SuspendLayout();
            this.ToPanel.SuspendLayout();
            this.FromPanel.SuspendLayout();
            this.ChargePage.SuspendLayout();
            this.SummaryPanel.SuspendLayout();
            this.TaxesPanel.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.ChargesPanel.SuspendLayout();
            this.SetupPage.SuspendLayout();
            this.FooterPanel.SuspendLayout();
            this.HeaderPanel.SuspendLayout();
            this.LogoPanel.SuspendLayout();
            this.LogoPicturePanel.SuspendLayout();
            ((ISupportInitialize)(this.previewImage)).BeginInit();
            this.SuspendLayout();
            // 
            // controlPanel
            // 
            this.controlPanel.Controls.Add(this.PrintInvoiceBtn);
            this.controlPanel.Controls.Add(this.OkBtn);
            this.controlPanel.Location = new Point(12, 655);
            this.controlPanel.Name = "controlPanel";
            this.controlPanel.Size = new Size(984, 49);
            this.controlPanel.TabIndex = 1;
            // 
            // PrintInvoiceBtn
            // 
            this.PrintInvoiceBtn.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.PrintInvoiceBtn.Image = Properties.Resources.print;
            this.PrintInvoiceBtn.ImageAlign = ContentAlignment.MiddleRight;
            this.PrintInvoiceBtn.Location = new Point(769, 12);
            this.PrintInvoiceBtn.Name = "PrintInvoiceBtn";
            this.PrintInvoiceBtn.Size = new Size(98, 25);
            this.PrintInvoiceBtn.TabIndex = 73;
            this.PrintInvoiceBtn.Text = "Print";
            this.PrintInvoiceBtn.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.PrintInvoiceBtn.UseVisualStyleBackColor = true;
            this.PrintInvoiceBtn.Click += new EventHandler(this.PrintInvoiceBtn_Click);
            // 
            // OkBtn
            // 
            this.OkBtn.Image = Properties.Resources.check;
            this.OkBtn.ImageAlign = ContentAlignment.MiddleRight;
            this.OkBtn.Location = new Point(873, 12);
            this.OkBtn.Name = "OkBtn";
            this.OkBtn.Size = new Size(98, 25);
            this.OkBtn.TabIndex = 17;
            this.OkBtn.Text = "Ok";
            this.OkBtn.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.OkBtn.UseVisualStyleBackColor = true;
            this.OkBtn.Click += new EventHandler(this.OkBtn_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.RecipientPage);
            this.tabControl1.Controls.Add(this.ChargePage);
            this.tabControl1.Controls.Add(this.SetupPage);
            this.tabControl1.Location = new Point(12, 12);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new Size(984, 626);
            this.tabControl1.TabIndex = 2;
            // 
            // RecipientPage
            // 
            this.RecipientPage.BackColor = SystemColors.Control;
            this.RecipientPage.Controls.Add(this.OtherPanel);
            this.RecipientPage.Controls.Add(this.InvoiceNotesPanel);
            this.RecipientPage.Controls.Add(this.ToPanel);
            this.RecipientPage.Controls.Add(this.FromPanel);
            this.RecipientPage.Location = new Point(4, 22);
            this.RecipientPage.Name = "RecipientPage";
            this.RecipientPage.Padding = new Padding(3);
            this.RecipientPage.Size = new Size(976, 600);
            this.RecipientPage.TabIndex = 2;
            this.RecipientPage.Text = "Details";
            // 
            // OtherPanel
            // 
            this.OtherPanel.Controls.Add(this.label1);
            this.OtherPanel.Controls.Add(this.invoiceNumber);
            this.OtherPanel.Controls.Add(this.label21);
            this.OtherPanel.Controls.Add(this.dateTimePicker1);
            this.OtherPanel.Controls.Add(this.label19);
            this.OtherPanel.Location = new Point(655, 17);
            this.OtherPanel.Name = "OtherPanel";
            this.OtherPanel.Size = new Size(312, 264);
            this.OtherPanel.TabIndex = 9;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(15, 103);
            this.label1.Name = "label1";
            this.label1.Size = new Size(108, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = "(Set on customer tab)";
            // 
            // invoiceNumber
            // 
            this.invoiceNumber.Location = new Point(15, 122);
            this.invoiceNumber.Name = "invoiceNumber";
            this.invoiceNumber.ReadOnly = true;
            this.invoiceNumber.Size = new Size(281, 20);
            this.invoiceNumber.TabIndex = 6;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label21.Location = new Point(12, 86);
            this.label21.Name = "label21";
            this.label21.Size = new Size(96, 13);
            this.label21.TabIndex = 5;
            this.label21.Text = "Invoice Number";
            // 
            // dateTimePicker1
            // 
            this.dateTimePicker1.Location = new Point(15, 43);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.Size = new Size(281, 20);
            this.dateTimePicker1.TabIndex = 4;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label19.Location = new Point(12, 16);
            this.label19.Name = "label19";
            this.label19.Size = new Size(80, 13);
            this.label19.TabIndex = 3;
            this.label19.Text = "Invoice Date";
            // 
            // InvoiceNotesPanel
            // 
            this.InvoiceNotesPanel.Controls.Add(this.InvoiceNotes);
            this.InvoiceNotesPanel.Controls.Add(this.label18);
            this.InvoiceNotesPanel.Location = new Point(15, 287);
            this.InvoiceNotesPanel.Name = "InvoiceNotesPanel";
            this.InvoiceNotesPanel.Size = new Size(961, 307);
            this.InvoiceNotesPanel.TabIndex = 8;
            // 
            // InvoiceNotes
            // 
            this.InvoiceNotes.AcceptsTab = false;
            this.InvoiceNotes.AutoWordSelection = false;
            ((UserControl)this.InvoiceNotes).BorderStyle = BorderStyle.FixedSingle;
            this.InvoiceNotes.BulletIndent = 0;
            this.InvoiceNotes.DefaultFontName = "Arial";
            this.InvoiceNotes.DefaultFontSize = 12F;
            this.InvoiceNotes.DetectUrls = true;
            this.InvoiceNotes.HideSelection = false;
            this.InvoiceNotes.Lines = new string[0];
            ((Control)this.InvoiceNotes).Location = new Point(15, 52);
            this.InvoiceNotes.Location_AlignToolbar = new Point(159, 0);
            this.InvoiceNotes.Location_BoldToolbar = new Point(3, 0);
            this.InvoiceNotes.Location_FontToolbar = new Point(240, 0);
            ((Control)this.InvoiceNotes).Name = "InvoiceNotes";
            this.InvoiceNotes.ReadOnly = false;
            this.InvoiceNotes.RichText = "{\\rtf1\\ansi\\ansicpg1252\\deff0\\deflang1033{\\fonttbl{\\f0\\fnil\\fcharset0 Microsoft Sans Serif;}}\r\n\\viewkind4\\uc1\\pard\\f0\\fs17\\par\r\n}\r\n";
            this.InvoiceNotes.ScrollBars = RichTextBoxScrollBars.Both;
            this.InvoiceNotes.ShortcutsEnabled = true;
            this.InvoiceNotes.ShowFormattingToolbar = true;
            ((Control)this.InvoiceNotes).Size = new Size(937, 237);
            ((Control)this.InvoiceNotes).TabIndex = 5;
            this.InvoiceNotes.WordWrap = true;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label18.Location = new Point(12, 22);
            this.label18.Name = "label18";
            this.label18.Size = new Size(86, 13);
            this.label18.TabIndex = 2;
            this.label18.Text = "Invoice Notes";
            // 
            // ToPanel
            // 
            this.ToPanel.Controls.Add(this.SameAsBillBtn);
            this.ToPanel.Controls.Add(this.label20);
            this.ToPanel.Controls.Add(this.shipToBox);
            this.ToPanel.Controls.Add(this.billToBox);
            this.ToPanel.Controls.Add(this.ToLabel);
            this.ToPanel.Location = new Point(333, 17);
            this.ToPanel.Name = "ToPanel";
            this.ToPanel.Size = new Size(312, 264);
            this.ToPanel.TabIndex = 1;
            // 
            // SameAsBillBtn
            // 
            this.SameAsBillBtn.AutoSize = true;
            this.SameAsBillBtn.Location = new Point(197, 139);
            this.SameAsBillBtn.Name = "SameAsBillBtn";
            this.SameAsBillBtn.Size = new Size(94, 17);
            this.SameAsBillBtn.TabIndex = 6;
            this.SameAsBillBtn.Text = "Same as bill to";
            this.SameAsBillBtn.UseVisualStyleBackColor = true;
            this.SameAsBillBtn.Click += new EventHandler(this.SameAsBillBtn_Click);
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label20.Location = new Point(14, 143);
            this.label20.Name = "label20";
            this.label20.Size = new Size(51, 13);
            this.label20.TabIndex = 5;
            this.label20.Text = "Ship To";
            // 
            // shipToBox
            // 
            this.shipToBox.Location = new Point(17, 159);
            this.shipToBox.Multiline = true;
            this.shipToBox.Name = "shipToBox";
            this.shipToBox.Size = new Size(274, 87);
            this.shipToBox.TabIndex = 4;
            // 
            // billToBox
            // 
            this.billToBox.Location = new Point(17, 32);
            this.billToBox.Multiline = true;
            this.billToBox.Name = "billToBox";
            this.billToBox.Size = new Size(274, 87);
            this.billToBox.TabIndex = 3;
            this.billToBox.TextChanged += new EventHandler(this.toBox_TextChanged);
            // 
            // ToLabel
            // 
            this.ToLabel.AutoSize = true;
            this.ToLabel.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.ToLabel.Location = new Point(14, 16);
            this.ToLabel.Name = "ToLabel";
            this.ToLabel.Size = new Size(43, 13);
            this.ToLabel.TabIndex = 2;
            this.ToLabel.Text = "Bill To";
            // 
            // FromPanel
            // 
            this.FromPanel.Controls.Add(this.label23);
            this.FromPanel.Controls.Add(this.companyNameBox);
            this.FromPanel.Controls.Add(this.label22);
            this.FromPanel.Controls.Add(this.SaveFromBtn);
            this.FromPanel.Controls.Add(this.fromBox);
            this.FromPanel.Location = new Point(15, 17);
            this.FromPanel.Name = "FromPanel";
            this.FromPanel.Size = new Size(312, 264);
            this.FromPanel.TabIndex = 0;
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label23.Location = new Point(12, 16);
            this.label23.Name = "label23";
            this.label23.Size = new Size(94, 13);
            this.label23.TabIndex = 82;
            this.label23.Text = "Company Name";
            // 
            // companyNameBox
            // 
            this.companyNameBox.Location = new Point(15, 32);
            this.companyNameBox.Name = "companyNameBox";
            this.companyNameBox.Size = new Size(274, 20);
            this.companyNameBox.TabIndex = 81;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label22.Location = new Point(12, 67);
            this.label22.Name = "label22";
            this.label22.Size = new Size(52, 13);
            this.label22.TabIndex = 80;
            this.label22.Text = "Address";
            // 
            // SaveFromBtn
            // 
            this.SaveFromBtn.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.SaveFromBtn.Image = Properties.Resources.filesave;
            this.SaveFromBtn.ImageAlign = ContentAlignment.MiddleRight;
            this.SaveFromBtn.Location = new Point(191, 231);
            this.SaveFromBtn.Name = "SaveFromBtn";
            this.SaveFromBtn.Size = new Size(98, 25);
            this.SaveFromBtn.TabIndex = 79;
            this.SaveFromBtn.Text = "Save Address";
            this.SaveFromBtn.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.SaveFromBtn.UseVisualStyleBackColor = true;
            this.SaveFromBtn.Click += new EventHandler(this.SaveFromBtn_Click);
            // 
            // fromBox
            // 
            this.fromBox.Location = new Point(15, 83);
            this.fromBox.Multiline = true;
            this.fromBox.Name = "fromBox";
            this.fromBox.Size = new Size(274, 142);
            this.fromBox.TabIndex = 2;
            // 
            // ChargePage
            // 
            this.ChargePage.BackColor = SystemColors.Control;
            this.ChargePage.Controls.Add(this.SummaryPanel);
            this.ChargePage.Controls.Add(this.TaxesPanel);
            this.ChargePage.Controls.Add(this.ChargesPanel);
            this.ChargePage.Location = new Point(4, 22);
            this.ChargePage.Name = "ChargePage";
            this.ChargePage.Padding = new Padding(3);
            this.ChargePage.Size = new Size(976, 600);
            this.ChargePage.TabIndex = 1;
            this.ChargePage.Text = "Charges";
            // 
            // SummaryPanel
            // 
            this.SummaryPanel.Controls.Add(this.BalanceDue);
            this.SummaryPanel.Controls.Add(this.PaymentsReceived);
            this.SummaryPanel.Controls.Add(this.Total);
            this.SummaryPanel.Controls.Add(this.TaxTwo);
            this.SummaryPanel.Controls.Add(this.TaxOne);
            this.SummaryPanel.Controls.Add(this.PreTaxTotal);
            this.SummaryPanel.Controls.Add(this.label14);
            this.SummaryPanel.Controls.Add(this.label13);
            this.SummaryPanel.Controls.Add(this.label12);
            this.SummaryPanel.Controls.Add(this.labeltax2);
            this.SummaryPanel.Controls.Add(this.labeltax1);
            this.SummaryPanel.Controls.Add(this.label9);
            this.SummaryPanel.Controls.Add(this.label6);
            this.SummaryPanel.Location = new Point(652, 9);
            this.SummaryPanel.Name = "SummaryPanel";
            this.SummaryPanel.Size = new Size(315, 297);
            this.SummaryPanel.TabIndex = 4;
            // 
            // BalanceDue
            // 
            this.BalanceDue.Location = new Point(185, 186);
            this.BalanceDue.Name = "BalanceDue";
            this.BalanceDue.Size = new Size(100, 20);
            this.BalanceDue.TabIndex = 13;
            // 
            // PaymentsReceived
            // 
            this.PaymentsReceived.Location = new Point(185, 160);
            this.PaymentsReceived.Name = "PaymentsReceived";
            this.PaymentsReceived.Size = new Size(100, 20);
            this.PaymentsReceived.TabIndex = 12;
            this.PaymentsReceived.TextChanged += new EventHandler(this.Recalculate);
            // 
            // Total
            // 
            this.Total.Location = new Point(185, 134);
            this.Total.Name = "Total";
            this.Total.Size = new Size(100, 20);
            this.Total.TabIndex = 11;
            // 
            // TaxTwo
            // 
            this.TaxTwo.Location = new Point(185, 108);
            this.TaxTwo.Name = "TaxTwo";
            this.TaxTwo.Size = new Size(100, 20);
            this.TaxTwo.TabIndex = 10;
            // 
            // TaxOne
            // 
            this.TaxOne.Location = new Point(185, 80);
            this.TaxOne.Name = "TaxOne";
            this.TaxOne.Size = new Size(100, 20);
            this.TaxOne.TabIndex = 9;
            // 
            // PreTaxTotal
            // 
            this.PreTaxTotal.Location = new Point(185, 54);
            this.PreTaxTotal.Name = "PreTaxTotal";
            this.PreTaxTotal.Size = new Size(100, 20);
            this.PreTaxTotal.TabIndex = 8;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new Point(16, 184);
            this.label14.Name = "label14";
            this.label14.Size = new Size(69, 13);
            this.label14.TabIndex = 7;
            this.label14.Text = "Balance Due";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new Point(16, 158);
            this.label13.Name = "label13";
            this.label13.Size = new Size(102, 13);
            this.label13.TabIndex = 6;
            this.label13.Text = "Payments Received";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new Point(14, 132);
            this.label12.Name = "label12";
            this.label12.Size = new Size(31, 13);
            this.label12.TabIndex = 5;
            this.label12.Text = "Total";
            // 
            // labeltax2
            // 
            this.labeltax2.AutoSize = true;
            this.labeltax2.Location = new Point(14, 106);
            this.labeltax2.Name = "labeltax2";
            this.labeltax2.Size = new Size(49, 13);
            this.labeltax2.TabIndex = 4;
            this.labeltax2.Text = "Tax Two";
            // 
            // labeltax1
            // 
            this.labeltax1.AutoSize = true;
            this.labeltax1.Location = new Point(14, 80);
            this.labeltax1.Name = "labeltax1";
            this.labeltax1.Size = new Size(48, 13);
            this.labeltax1.TabIndex = 3;
            this.labeltax1.Text = "Tax One";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new Point(14, 54);
            this.label9.Name = "label9";
            this.label9.Size = new Size(68, 13);
            this.label9.TabIndex = 2;
            this.label9.Text = "PreTax Total";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new Point(14, 12);
            this.label6.Name = "label6";
            this.label6.Size = new Size(57, 13);
            this.label6.TabIndex = 1;
            this.label6.Text = "Summary";
            // 
            // TaxesPanel
            // 
            this.TaxesPanel.Controls.Add(this.SaveTaxesBtn);
            this.TaxesPanel.Controls.Add(this.panel2);
            this.TaxesPanel.Controls.Add(this.panel1);
            this.TaxesPanel.Controls.Add(this.label4);
            this.TaxesPanel.Location = new Point(327, 9);
            this.TaxesPanel.Name = "TaxesPanel";
            this.TaxesPanel.Size = new Size(315, 297);
            this.TaxesPanel.TabIndex = 2;
            // 
            // SaveTaxesBtn
            // 
            this.SaveTaxesBtn.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.SaveTaxesBtn.Image = Properties.Resources.filesave;
            this.SaveTaxesBtn.ImageAlign = ContentAlignment.MiddleRight;
            this.SaveTaxesBtn.Location = new Point(208, 257);
            this.SaveTaxesBtn.Name = "SaveTaxesBtn";
            this.SaveTaxesBtn.Size = new Size(98, 25);
            this.SaveTaxesBtn.TabIndex = 78;
            this.SaveTaxesBtn.Text = "Save Taxes";
            this.SaveTaxesBtn.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.SaveTaxesBtn.UseVisualStyleBackColor = true;
            this.SaveTaxesBtn.Click += new EventHandler(this.SaveTaxesBtn_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.Tax2Rate);
            this.panel2.Controls.Add(this.Tax2Name);
            this.panel2.Controls.Add(this.Tax2ApplyOtherCharges);
            this.panel2.Controls.Add(this.Tax2ApplyMaterials);
            this.panel2.Controls.Add(this.Tax2ApplyLabor);
            this.panel2.Controls.Add(this.label16);
            this.panel2.Controls.Add(this.label17);
            this.panel2.Location = new Point(10, 153);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(302, 98);
            this.panel2.TabIndex = 3;
            // 
            // Tax2Rate
            // 
            this.Tax2Rate.Location = new Point(7, 66);
            this.Tax2Rate.Name = "Tax2Rate";
            this.Tax2Rate.Size = new Size(123, 20);
            this.Tax2Rate.TabIndex = 8;
            this.Tax2Rate.TextChanged += new EventHandler(this.Tax2Name_TextChanged);
            // 
            // Tax2Name
            // 
            this.Tax2Name.Location = new Point(8, 23);
            this.Tax2Name.Name = "Tax2Name";
            this.Tax2Name.Size = new Size(123, 20);
            this.Tax2Name.TabIndex = 7;
            this.Tax2Name.TextChanged += new EventHandler(this.Tax2Name_TextChanged);
            // 
            // Tax2ApplyOtherCharges
            // 
            this.Tax2ApplyOtherCharges.AutoSize = true;
            this.Tax2ApplyOtherCharges.Location = new Point(161, 69);
            this.Tax2ApplyOtherCharges.Name = "Tax2ApplyOtherCharges";
            this.Tax2ApplyOtherCharges.Size = new Size(135, 17);
            this.Tax2ApplyOtherCharges.TabIndex = 6;
            this.Tax2ApplyOtherCharges.Text = "Apply to Other Charges";
            this.Tax2ApplyOtherCharges.UseVisualStyleBackColor = true;
            this.Tax2ApplyOtherCharges.Click += new EventHandler(this.Tax_CheckedChanged);
            // 
            // Tax2ApplyMaterials
            // 
            this.Tax2ApplyMaterials.AutoSize = true;
            this.Tax2ApplyMaterials.Location = new Point(161, 46);
            this.Tax2ApplyMaterials.Name = "Tax2ApplyMaterials";
            this.Tax2ApplyMaterials.Size = new Size(109, 17);
            this.Tax2ApplyMaterials.TabIndex = 5;
            this.Tax2ApplyMaterials.Text = "Apply to Materials";
            this.Tax2ApplyMaterials.UseVisualStyleBackColor = true;
            this.Tax2ApplyMaterials.Click += new EventHandler(this.Tax_CheckedChanged);
            // 
            // Tax2ApplyLabor
            // 
            this.Tax2ApplyLabor.AutoSize = true;
            this.Tax2ApplyLabor.Location = new Point(161, 23);
            this.Tax2ApplyLabor.Name = "Tax2ApplyLabor";
            this.Tax2ApplyLabor.Size = new Size(94, 17);
            this.Tax2ApplyLabor.TabIndex = 4;
            this.Tax2ApplyLabor.Text = "Apply to Labor";
            this.Tax2ApplyLabor.UseVisualStyleBackColor = true;
            this.Tax2ApplyLabor.Click += new EventHandler(this.Tax_CheckedChanged);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new Point(6, 50);
            this.label16.Name = "label16";
            this.label16.Size = new Size(30, 13);
            this.label16.TabIndex = 3;
            this.label16.Text = "Rate";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new Point(5, 7);
            this.label17.Name = "label17";
            this.label17.Size = new Size(35, 13);
            this.label17.TabIndex = 2;
            this.label17.Text = "Name";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.Tax1Rate);
            this.panel1.Controls.Add(this.Tax1Name);
            this.panel1.Controls.Add(this.Tax1ApplyOtherCharges);
            this.panel1.Controls.Add(this.Tax1ApplyMaterials);
            this.panel1.Controls.Add(this.Tax1ApplyLabor);
            this.panel1.Controls.Add(this.label15);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Location = new Point(10, 49);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(302, 98);
            this.panel1.TabIndex = 2;
            // 
            // Tax1Rate
            // 
            this.Tax1Rate.Location = new Point(8, 66);
            this.Tax1Rate.Name = "Tax1Rate";
            this.Tax1Rate.Size = new Size(123, 20);
            this.Tax1Rate.TabIndex = 8;
            this.Tax1Rate.TextChanged += new EventHandler(this.Tax1Name_TextChanged);
            // 
            // Tax1Name
            // 
            this.Tax1Name.Location = new Point(8, 21);
            this.Tax1Name.Name = "Tax1Name";
            this.Tax1Name.Size = new Size(123, 20);
            this.Tax1Name.TabIndex = 7;
            this.Tax1Name.TextChanged += new EventHandler(this.Tax1Name_TextChanged);
            // 
            // Tax1ApplyOtherCharges
            // 
            this.Tax1ApplyOtherCharges.AutoSize = true;
            this.Tax1ApplyOtherCharges.Location = new Point(161, 69);
            this.Tax1ApplyOtherCharges.Name = "Tax1ApplyOtherCharges";
            this.Tax1ApplyOtherCharges.Size = new Size(135, 17);
            this.Tax1ApplyOtherCharges.TabIndex = 6;
            this.Tax1ApplyOtherCharges.Text = "Apply to Other Charges";
            this.Tax1ApplyOtherCharges.UseVisualStyleBackColor = true;
            this.Tax1ApplyOtherCharges.Click += new EventHandler(this.Tax_CheckedChanged);
            // 
            // Tax1ApplyMaterials
            // 
            this.Tax1ApplyMaterials.AutoSize = true;
            this.Tax1ApplyMaterials.Location = new Point(161, 46);
            this.Tax1ApplyMaterials.Name = "Tax1ApplyMaterials";
            this.Tax1ApplyMaterials.Size = new Size(109, 17);
            this.Tax1ApplyMaterials.TabIndex = 5;
            this.Tax1ApplyMaterials.Text = "Apply to Materials";
            this.Tax1ApplyMaterials.UseVisualStyleBackColor = true;
            this.Tax1ApplyMaterials.CheckedChanged += new EventHandler(this.Tax1ApplyMaterials_CheckedChanged);
            this.Tax1ApplyMaterials.Click += new EventHandler(this.Tax_CheckedChanged);
            // 
            // Tax1ApplyLabor
            // 
            this.Tax1ApplyLabor.AutoSize = true;
            this.Tax1ApplyLabor.Location = new Point(161, 23);
            this.Tax1ApplyLabor.Name = "Tax1ApplyLabor";
            this.Tax1ApplyLabor.Size = new Size(94, 17);
            this.Tax1ApplyLabor.TabIndex = 4;
            this.Tax1ApplyLabor.Text = "Apply to Labor";
            this.Tax1ApplyLabor.UseVisualStyleBackColor = true;
            this.Tax1ApplyLabor.CheckedChanged += new EventHandler(this.Tax_CheckedChanged);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new Point(6, 50);
            this.label15.Name = "label15";
            this.label15.Size = new Size(30, 13);
            this.label15.TabIndex = 3;
            this.label15.Text = "Rate";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(5, 5);
            this.label2.Name = "label2";
            this.label2.Size = new Size(35, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Name";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new Point(14, 12);
            this.label4.Name = "label4";
            this.label4.Size = new Size(41, 13);
            this.label4.TabIndex = 1;
            this.label4.Text = "Taxes";
            // 
            // ChargesPanel
            // 
            this.ChargesPanel.Controls.Add(this.currencyBox);
            this.ChargesPanel.Controls.Add(this.CurrencyLabel);
            this.ChargesPanel.Controls.Add(this.OtherTotal);
            this.ChargesPanel.Controls.Add(this.LaborTotal);
            this.ChargesPanel.Controls.Add(this.MaterialTotal);
            this.ChargesPanel.Controls.Add(this.OtherLabel);
            this.ChargesPanel.Controls.Add(this.LaborLabel);
            this.ChargesPanel.Controls.Add(this.MaterialsLabel);
            this.ChargesPanel.Controls.Add(this.ChargesLabel);
            this.ChargesPanel.Location = new Point(6, 9);
            this.ChargesPanel.Name = "ChargesPanel";
            this.ChargesPanel.Size = new Size(315, 297);
            this.ChargesPanel.TabIndex = 1;
            this.ChargesPanel.Paint += new PaintEventHandler(this.ChargesPanel_Paint);
            // 
            // currencyBox
            // 
            this.currencyBox.FormattingEnabled = true;
            this.currencyBox.Items.AddRange(new object[] {
            "$",
            "£",
            "€"});
            this.currencyBox.Location = new Point(185, 132);
            this.currencyBox.Name = "currencyBox";
            this.currencyBox.Size = new Size(100, 21);
            this.currencyBox.TabIndex = 8;
            // 
            // CurrencyLabel
            // 
            this.CurrencyLabel.AutoSize = true;
            this.CurrencyLabel.Location = new Point(22, 132);
            this.CurrencyLabel.Name = "CurrencyLabel";
            this.CurrencyLabel.Size = new Size(49, 13);
            this.CurrencyLabel.TabIndex = 7;
            this.CurrencyLabel.Text = "Currency";
            // 
            // OtherTotal
            // 
            this.OtherTotal.Location = new Point(185, 106);
            this.OtherTotal.Name = "OtherTotal";
            this.OtherTotal.Size = new Size(100, 20);
            this.OtherTotal.TabIndex = 6;
            this.OtherTotal.TextChanged += new EventHandler(this.Recalculate);
            // 
            // LaborTotal
            // 
            this.LaborTotal.Location = new Point(185, 80);
            this.LaborTotal.Name = "LaborTotal";
            this.LaborTotal.Size = new Size(100, 20);
            this.LaborTotal.TabIndex = 5;
            this.LaborTotal.TextChanged += new EventHandler(this.Recalculate);
            // 
            // MaterialTotal
            // 
            this.MaterialTotal.Location = new Point(185, 54);
            this.MaterialTotal.Name = "MaterialTotal";
            this.MaterialTotal.Size = new Size(100, 20);
            this.MaterialTotal.TabIndex = 4;
            this.MaterialTotal.TextChanged += new EventHandler(this.Recalculate);
            // 
            // OtherLabel
            // 
            this.OtherLabel.AutoSize = true;
            this.OtherLabel.Location = new Point(22, 106);
            this.OtherLabel.Name = "OtherLabel";
            this.OtherLabel.Size = new Size(70, 13);
            this.OtherLabel.TabIndex = 3;
            this.OtherLabel.Text = "Other Charge";
            // 
            // LaborLabel
            // 
            this.LaborLabel.AutoSize = true;
            this.LaborLabel.Location = new Point(21, 80);
            this.LaborLabel.Name = "LaborLabel";
            this.LaborLabel.Size = new Size(34, 13);
            this.LaborLabel.TabIndex = 2;
            this.LaborLabel.Text = "Labor";
            // 
            // MaterialsLabel
            // 
            this.MaterialsLabel.AutoSize = true;
            this.MaterialsLabel.Location = new Point(22, 54);
            this.MaterialsLabel.Name = "MaterialsLabel";
            this.MaterialsLabel.Size = new Size(49, 13);
            this.MaterialsLabel.TabIndex = 1;
            this.MaterialsLabel.Text = "Materials";
            // 
            // ChargesLabel
            // 
            this.ChargesLabel.AutoSize = true;
            this.ChargesLabel.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.ChargesLabel.Location = new Point(15, 15);
            this.ChargesLabel.Name = "ChargesLabel";
            this.ChargesLabel.Size = new Size(53, 13);
            this.ChargesLabel.TabIndex = 0;
            this.ChargesLabel.Text = "Charges";
            // 
            // SetupPage
            // 
            this.SetupPage.BackColor = SystemColors.Control;
            this.SetupPage.Controls.Add(this.FooterPanel);
            this.SetupPage.Controls.Add(this.HeaderPanel);
            this.SetupPage.Controls.Add(this.LogoPanel);
            this.SetupPage.Location = new Point(4, 22);
            this.SetupPage.Name = "SetupPage";
            this.SetupPage.Padding = new Padding(3);
            this.SetupPage.Size = new Size(976, 600);
            this.SetupPage.TabIndex = 0;
            this.SetupPage.Text = "Setup";
            // 
            // FooterPanel
            // 
            this.FooterPanel.Controls.Add(this.FooterText);
            this.FooterPanel.Controls.Add(this.label8);
            this.FooterPanel.Location = new Point(6, 443);
            this.FooterPanel.Name = "FooterPanel";
            this.FooterPanel.Size = new Size(961, 149);
            this.FooterPanel.TabIndex = 9;
            // 
            // FooterText
            // 
            this.FooterText.AcceptsTab = false;
            this.FooterText.AutoWordSelection = false;
            ((UserControl)this.FooterText).BorderStyle = BorderStyle.FixedSingle;
            this.FooterText.BulletIndent = 0;
            this.FooterText.DefaultFontName = "Arial";
            this.FooterText.DefaultFontSize = 12F;
            this.FooterText.DetectUrls = true;
            this.FooterText.HideSelection = false;
            this.FooterText.Lines = new string[0];
            ((Control)this.FooterText).Location = new Point(65, 9);
            this.FooterText.Location_AlignToolbar = new Point(159, 0);
            this.FooterText.Location_BoldToolbar = new Point(3, 0);
            this.FooterText.Location_FontToolbar = new Point(240, 0);
            ((Control)this.FooterText).Name = "FooterText";
            this.FooterText.ReadOnly = false;
            this.FooterText.RichText = "{\\rtf1\\ansi\\ansicpg1252\\deff0\\deflang1033{\\fonttbl{\\f0\\fnil\\fcharset0 Microsoft Sans Serif;}}\r\n\\viewkind4\\uc1\\pard\\f0\\fs17\\par\r\n}\r\n";
            this.FooterText.ScrollBars = RichTextBoxScrollBars.Both;
            this.FooterText.ShortcutsEnabled = true;
            this.FooterText.ShowFormattingToolbar = true;
            ((Control)this.FooterText).Size = new Size(878, 128);
            ((Control)this.FooterText).TabIndex = 4;
            this.FooterText.WordWrap = true;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label8.Location = new Point(4, 70);
            this.label8.Name = "label8";
            this.label8.Size = new Size(43, 13);
            this.label8.TabIndex = 2;
            this.label8.Text = "Footer";
            // 
            // HeaderPanel
            // 
            this.HeaderPanel.Controls.Add(this.HeaderText);
            this.HeaderPanel.Controls.Add(this.label7);
            this.HeaderPanel.Location = new Point(6, 290);
            this.HeaderPanel.Name = "HeaderPanel";
            this.HeaderPanel.Size = new Size(961, 147);
            this.HeaderPanel.TabIndex = 8;
            // 
            // HeaderText
            // 
            this.HeaderText.AcceptsTab = false;
            this.HeaderText.AutoWordSelection = false;
            ((UserControl)this.HeaderText).BorderStyle = BorderStyle.FixedSingle;
            this.HeaderText.BulletIndent = 0;
            this.HeaderText.DefaultFontName = "Arial";
            this.HeaderText.DefaultFontSize = 12F;
            this.HeaderText.DetectUrls = true;
            this.HeaderText.HideSelection = false;
            this.HeaderText.Lines = new string[0];
            ((Control)this.HeaderText).Location = new Point(65, 8);
            this.HeaderText.Location_AlignToolbar = new Point(159, 0);
            this.HeaderText.Location_BoldToolbar = new Point(3, 0);
            this.HeaderText.Location_FontToolbar = new Point(240, 0);
            ((Control)this.HeaderText).Name = "HeaderText";
            this.HeaderText.ReadOnly = false;
            this.HeaderText.RichText = "{\\rtf1\\ansi\\ansicpg1252\\deff0\\deflang1033{\\fonttbl{\\f0\\fnil\\fcharset0 Microsoft Sans Serif;}}\r\n\\viewkind4\\uc1\\pard\\f0\\fs17\\par\r\n}\r\n";
            this.HeaderText.ScrollBars = RichTextBoxScrollBars.Both;
            this.HeaderText.ShortcutsEnabled = true;
            this.HeaderText.ShowFormattingToolbar = true;
            ((Control)this.HeaderText).Size = new Size(878, 128);
            ((Control)this.HeaderText).TabIndex = 5;
            this.HeaderText.WordWrap = true;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new Point(4, 70);
            this.label7.Name = "label7";
            this.label7.Size = new Size(48, 13);
            this.label7.TabIndex = 2;
            this.label7.Text = "Header";
            // 
            // LogoPanel
            // 
            this.LogoPanel.Controls.Add(this.ClearLogoBtn);
            this.LogoPanel.Controls.Add(this.SelectLogoBtn);
            this.LogoPanel.Controls.Add(this.LogoPicturePanel);
            this.LogoPanel.Controls.Add(this.label5);
            this.LogoPanel.Location = new Point(6, 16);
            this.LogoPanel.Name = "LogoPanel";
            this.LogoPanel.Size = new Size(961, 268);
            this.LogoPanel.TabIndex = 4;
            // 
            // ClearLogoBtn
            // 
            this.ClearLogoBtn.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.ClearLogoBtn.Image = Properties.Resources.clearbtn21;
            this.ClearLogoBtn.ImageAlign = ContentAlignment.MiddleRight;
            this.ClearLogoBtn.Location = new Point(727, 231);
            this.ClearLogoBtn.Name = "ClearLogoBtn";
            this.ClearLogoBtn.Size = new Size(98, 25);
            this.ClearLogoBtn.TabIndex = 75;
            this.ClearLogoBtn.Text = "Clear Logo";
            this.ClearLogoBtn.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.ClearLogoBtn.UseVisualStyleBackColor = true;
            this.ClearLogoBtn.Click += new EventHandler(this.ClearLogoBtn_Click);
            // 
            // SelectLogoBtn
            // 
            this.SelectLogoBtn.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.SelectLogoBtn.Image = Properties.Resources.image;
            this.SelectLogoBtn.ImageAlign = ContentAlignment.MiddleRight;
            this.SelectLogoBtn.Location = new Point(831, 231);
            this.SelectLogoBtn.Name = "SelectLogoBtn";
            this.SelectLogoBtn.Size = new Size(98, 25);
            this.SelectLogoBtn.TabIndex = 74;
            this.SelectLogoBtn.Text = "Select Logo";
            this.SelectLogoBtn.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.SelectLogoBtn.UseVisualStyleBackColor = true;
            this.SelectLogoBtn.Click += new EventHandler(this.SelectLogoBtn_Click);
            // 
            // LogoPicturePanel
            // 
            this.LogoPicturePanel.Controls.Add(this.previewImage);
            this.LogoPicturePanel.Location = new Point(65, 9);
            this.LogoPicturePanel.Name = "LogoPicturePanel";
            this.LogoPicturePanel.Size = new Size(868, 207);
            this.LogoPicturePanel.TabIndex = 3;
            // 
            // previewImage
            // 
            this.previewImage.Location = new Point(3, 3);
            this.previewImage.Name = "previewImage";
            this.previewImage.Size = new Size(861, 201);
            this.previewImage.TabIndex = 0;
            this.previewImage.TabStop = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new Point(3, 9);
            this.label5.Name = "label5";
            this.label5.Size = new Size(35, 13);
            this.label5.TabIndex = 2;
            this.label5.Text = "Logo";
            // 
            // InvoiceForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1008, 730);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.controlPanel);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Name = "InvoiceForm";
            this.Text = "Invoice";
            this.FormClosing += new FormClosingEventHandler(this.InvoiceForm_FormClosing);
            this.Load += new EventHandler(this.InvoiceForm_Load);
            this.controlPanel.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.RecipientPage.ResumeLayout(false);
            this.OtherPanel.ResumeLayout(false);
            this.OtherPanel.PerformLayout();
            this.InvoiceNotesPanel.ResumeLayout(false);
            this.InvoiceNotesPanel.PerformLayout();
            this.ToPanel.ResumeLayout(false);
            this.ToPanel.PerformLayout();
            this.FromPanel.ResumeLayout(false);
            this.FromPanel.PerformLayout();
            this.ChargePage.ResumeLayout(false);
            this.SummaryPanel.ResumeLayout(false);
            this.SummaryPanel.PerformLayout();
            this.TaxesPanel.ResumeLayout(false);
            this.TaxesPanel.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ChargesPanel.ResumeLayout(false);
            this.ChargesPanel.PerformLayout();
            this.SetupPage.ResumeLayout(false);
            this.FooterPanel.ResumeLayout(false);
            this.FooterPanel.PerformLayout();
            this.HeaderPanel.ResumeLayout(false);
            this.HeaderPanel.PerformLayout();
            this.LogoPanel.ResumeLayout(false);
            this.LogoPanel.PerformLayout();
            this.LogoPicturePanel.ResumeLayout(false);
            ((ISupportInitialize)(this.previewImage)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
