/*
 * Groups the fields an invoice is filled from: header, footer and invoice text, two taxes with
 * string rates and per-category flags, sender, bill-to and ship-to addresses, number, date, logo
 * file and a SameAsBill flag. InvoiceData is a struct, so assigning it copies every field.
 */
using System;

namespace DB.Model
{
    public static class InvoiceDataModel
    {
        public struct InvoiceData
        {
            public string HeaderText;
            public string FooterText;
            public string InvoiceText;
            public string Tax1Name;
            public string Tax2Name;
            public string Tax1Rate;
            public string Tax2Rate;
            public bool Tax1Labor, Tax2Labor, Tax1Materials, Tax2Materials, Tax1Other, Tax2Other;
            public string FromCompanyName;
            public string FromAddress;
            public string BillToAddress;
            public string ShipToAddress;
            public string InvoiceNumber;
            public DateTime InvoiceDate;
            public string LogoFile;
            public bool SameAsBill;
        }
    }
}
