using System.IO;

namespace DB.Model
{
    /// <summary>
    /// Both tax slots are written as a flag, a name and a rate; LoadTaxes must read them in the
    /// same order.
    /// </summary>
    public class TaxModel
    {
        public bool UseTax1;
        public string Tax1Rate;
        public string Tax2Rate;
        public bool UseTax2;
        public string Tax1Name;
        public string Tax2Name;
        public TaxModel()
        {
            UseTax1 = false;
            UseTax2 = false;
        }
        /// <summary>
        /// Names and rates must not be null, since BinaryWriter.Write(string) throws on null.
        /// </summary>
        public void SaveTaxes(BinaryWriter writer)
        {
            writer.Write(this.UseTax1);
            writer.Write(this.Tax1Name);
            writer.Write(this.Tax1Rate);
            writer.Write(this.UseTax2);
            writer.Write(this.Tax2Name);
            writer.Write(this.Tax2Rate);
        }
        public void LoadTaxes(BinaryReader reader)
        {
            this.UseTax1 = reader.ReadBoolean();
            this.Tax1Name = reader.ReadString();
            this.Tax1Rate = reader.ReadString();
            this.UseTax2 = reader.ReadBoolean();
            this.Tax2Name = reader.ReadString();
            this.Tax2Rate = reader.ReadString();
        }


    }
}
