/*
 * Holds invoice defaults: header and footer text, a sender address, and two named taxes whose
 * rates are kept as strings, each with flags for labor, materials and other.
 */
namespace DB.Model
{
    public struct DefaultInvoice
    {
        public string Header;
        public string Footer;
        public string Tax1Name;
        public string Tax2Name;
        public string Tax1Rate;
        public string Tax2Rate;
        public bool Tax1Labor;
        public bool Tax2Labor;
        public bool Tax1Materials;
        public bool Tax2Materials;
        public bool Tax1Other;
        public bool Tax2Other;
        public string FromAddress;
    }
}
