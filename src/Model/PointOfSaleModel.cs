/*
 * Keeps point-of-sale invoices and their line items as plain string fields and stores a whole list
 * of them in one binary file, invoices.set, under the folder Common.DataPath("") gives. SaveToDisk
 * writes the list and LoadFromDisk reads it back field by field in the same order, so the two must
 * change together. The file has no field names or version marker, and a reader out of step
 * misreads every later value. BinaryWriter gives each string a length prefix and writes counts as
 * 32-bit integers.
 */
using DB;
using System;
using System.Collections.Generic;
using System.IO;

namespace DB.Model
{
    public class PointOfSaleModel
    {
        public class POSInvoice
        {
            public string date;
            public string transactionType;
            public string originalInvoiceNumvber;
            public string invoiceNumber;
            public string soldTo;
            public string preTaxTotal;
            public string discountAmount;
            public string discountType;
            public string afterDiscount;
            public string taxOne;
            public string taxTwo;
            public string invoiceTotal;
            public string paymentMethod;
            public string creditCardNumber;
            public string amountRecieved;
            public string change;
            public string note;
            public List<POSItem> items;
            /// <summary>
            /// Creating items here lets a new invoice be saved with zero lines and lets
            /// LoadFromDisk add to it directly.
            /// </summary>
            public POSInvoice()
            {
                items = new List<POSItem>();
            }
        }
        public class POSItem
        {
            public string barcode;
            public string title;
            public string quantity;
            public string price;
            public string total;
            public string discount;
        }
        /// <summary>
        /// Layout: an Int32 invoice count, then for each invoice 17 strings, an Int32 item count
        /// and 6 strings per item. An invoice with 2 items is 17 strings, one integer and 12
        /// strings. Every string field must be non-null, since BinaryWriter.Write(string) throws on
        /// null.
        /// </summary>
        public static void SaveToDisk(List<POSInvoice> sales)
        {
            FileStream fs = new FileStream(Common.DataPath("") + "\\invoices.set", FileMode.OpenOrCreate);
            BinaryWriter bw = new BinaryWriter(fs);
            bw.Write(sales.Count);
            for (int i = 0; i < sales.Count; i++)
            {
                POSInvoice invoice = sales[i];
                bw.Write(invoice.date);
                bw.Write(invoice.transactionType);
                bw.Write(invoice.originalInvoiceNumvber);
                bw.Write(invoice.invoiceNumber);
                bw.Write(invoice.soldTo);
                bw.Write(invoice.preTaxTotal);
                bw.Write(invoice.discountAmount);
                bw.Write(invoice.discountType);
                bw.Write(invoice.afterDiscount);
                bw.Write(invoice.taxOne);
                bw.Write(invoice.taxTwo);
                bw.Write(invoice.invoiceTotal);
                bw.Write(invoice.paymentMethod);
                bw.Write(invoice.creditCardNumber);
                bw.Write(invoice.amountRecieved);
                bw.Write(invoice.change);
                bw.Write(invoice.note);
                bw.Write(invoice.items.Count);
                for (int n = 0; n < invoice.items.Count; n++)
                {
                    POSItem item = invoice.items[n];
                    bw.Write(item.barcode);
                    bw.Write(item.title);
                    bw.Write(item.quantity);
                    bw.Write(item.price);
                    bw.Write(item.total);
                    bw.Write(item.discount);
                }
            }
            // Closing the writer flushes buffered bytes and closes the stream under it, so the
            // following Close has no further effect.
            bw.Close();
            fs.Close();

        }
        /// <summary>
        /// Appends to sales rather than replacing its contents; a missing file leaves the list
        /// untouched, and a file cut short adds the invoices read before the break.
        /// </summary>
        public static void LoadFromDisk(List<POSInvoice> sales)
        {
            string filepath = Common.DataPath("") + "\\invoices.set";
            if (!File.Exists(filepath))
                return;
            FileStream fs = null;
            try
            {
                fs = new FileStream(filepath, FileMode.Open);
                BinaryReader br = new BinaryReader(fs);
                // The counts read here drive the loops, so each must match what SaveToDisk wrote
                // before its group.
                int count = br.ReadInt32();
                for (int i = 0; i < count; i++)
                {
                    POSInvoice invoice = new POSInvoice();
                    invoice.date = br.ReadString();
                    invoice.transactionType = br.ReadString();
                    invoice.originalInvoiceNumvber = br.ReadString();
                    invoice.invoiceNumber = br.ReadString();
                    invoice.soldTo = br.ReadString();
                    invoice.preTaxTotal = br.ReadString();
                    invoice.discountAmount = br.ReadString();
                    invoice.discountType = br.ReadString();
                    invoice.afterDiscount = br.ReadString();
                    invoice.taxOne = br.ReadString();
                    invoice.taxTwo = br.ReadString();
                    invoice.invoiceTotal = br.ReadString();
                    invoice.paymentMethod = br.ReadString();
                    invoice.creditCardNumber = br.ReadString();
                    invoice.amountRecieved = br.ReadString();
                    invoice.change = br.ReadString();
                    invoice.note = br.ReadString();
                    int count2 = br.ReadInt32();
                    for (int n = 0; n < count2; n++)
                    {
                        POSItem item = new POSItem();
                        item.barcode = br.ReadString();
                        item.title = br.ReadString();
                        item.quantity = br.ReadString();
                        item.price = br.ReadString();
                        item.total = br.ReadString();
                        item.discount = br.ReadString();
                        invoice.items.Add(item);
                    }
                    sales.Add(invoice);
                }
                br.Close();
                fs.Close();
            } catch(Exception)
            {
                // fs is null here when opening failed. Any exception, such as EndOfStreamException
                // from a short file, ends up here and is not rethrown.
                fs?.Close();
            }

        }
    }
}
