/*
 * Reads and writes the program's binary database file, the default invoice file and template files
 * through BinaryWriter and BinaryReader, with each list preceded by a count written as a 16-bit
 * short. Saving and loading walk the same sequence: two password strings, the date format, the
 * template's tab definitions, each record with its tabs and optional invoice and special entries,
 * then an optional data list tab. The load side must read fields in exactly the order the save
 * side writes them. Most state lives in static members of MainForm, while the stored form instance
 * is used for screen and control calls. LoadDatabase calls ScanPassword first, which may show a
 * password dialog, then reopens the file from the start.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using static DB.Model.InvoiceDataModel;
using System.Data.OleDb;
using System.Data;
using System.Web;
using System.Security.Cryptography.X509Certificates;
using System.Linq;

namespace DB
{
    /// <summary>
    /// The methods either open their own streams or take a writer or reader from the caller, and
    /// they read or change MainForm's static data rather than holding file state here.
    /// </summary>
    public class DataFile
    {
        /// <summary>
        /// The form instance used for calls such as SaveRecord, SetupScreen, DisplayRecord and
        /// CreateNewRecord, and for enabling the save button and menu items.
        /// </summary>
        public MainForm mainForm;

        public DataFile(MainForm main)
        {
            mainForm = main;
        }

        /// <summary>
        /// BinaryWriter.Write(string) throws on null, so a null is written as an empty string, and
        /// a later ReadString gives back "" rather than null.
        /// </summary>
        public void WriteNotNull(string text, BinaryWriter writer)
        {
            if (text != null)
            {
                writer.Write(text);
            }
            else
            {
                writer.Write("");
            }
        }

        /// <summary>
        /// Writes the invoice in a fixed order that LoadRecordInvoice must mirror: seven strings,
        /// then six booleans, then five strings, the date text, the logo file and SameAsBill. Tax
        /// rates are stored as strings, not numbers.
        /// </summary>
        public void SaveRecordInvoice(InvoiceData invoice, BinaryWriter writer)
        {
            WriteNotNull(invoice.HeaderText, writer);
            WriteNotNull(invoice.FooterText, writer);
            WriteNotNull(invoice.InvoiceText, writer);
            WriteNotNull(invoice.Tax1Name, writer);
            WriteNotNull(invoice.Tax2Name, writer);
            WriteNotNull(invoice.Tax1Rate, writer);
            WriteNotNull(invoice.Tax2Rate, writer);
            writer.Write(invoice.Tax1Labor);
            writer.Write(invoice.Tax2Labor);
            writer.Write(invoice.Tax1Materials);
            writer.Write(invoice.Tax2Materials);
            writer.Write(invoice.Tax1Other);
            writer.Write(invoice.Tax2Other);
            WriteNotNull(invoice.FromCompanyName, writer);
            WriteNotNull(invoice.FromAddress, writer);
            WriteNotNull(invoice.BillToAddress, writer);
            WriteNotNull(invoice.ShipToAddress, writer);
            WriteNotNull(invoice.InvoiceNumber, writer);
            // The round-trip form parses back the same under every regional setting.
            writer.Write(invoice.InvoiceDate.ToString("o"));
            WriteNotNull(invoice.LogoFile, writer);
            writer.Write(invoice.SameAsBill);
        }

        /// <summary>
        /// Writes a short count and then GUID, Column and Value per entry, the layout LoadSpecial
        /// reads; for example two entries give the count 2 followed by six strings.
        /// </summary>
        public void SaveSpecial(List<SpecialData> special,BinaryWriter writer)
        {
            writer.Write((short)special.Count);
            for (int i1 = 0; i1 < special.Count; i1++)
            {
                writer.Write(special[i1].GUID);
                writer.Write(special[i1].Column);
                writer.Write(special[i1].Value);
            }
        }

        /// <summary>
        /// Writes the whole open database to datafile. mainForm.SaveRecord is handed the current
        /// record number before myDatabase is walked, and the file path is recorded in the ini file
        /// only after the streams are closed.
        /// </summary>
        public void SaveDatabase(string datafile)
        {
            mainForm.SaveRecord(MainForm.DataNumber);

            FileStream outfile = new FileStream(datafile, FileMode.OpenOrCreate);
            BinaryWriter writer = new BinaryWriter(outfile);

            string fullpassword = MainForm.fullpassword;
            string readonlypassword = MainForm.readonlypassword;
            // An empty password stays empty in the file, which ScanPassword and LoadDatabase read
            // as no password; a non-empty one is stored as returned by Crypto.EncryptStringAES and
            // decrypted on load.
            if (fullpassword != "")
            {
                fullpassword = Crypto.EncryptStringAES(fullpassword, "password");
            }
            if (readonlypassword != "")
            {
                readonlypassword = Crypto.EncryptStringAES(readonlypassword, "password");
            }
            writer.Write(fullpassword);
            writer.Write(readonlypassword);
            writer.Write(MainForm.DateFormat);

            // Each tab definition is written as name, datatype, five counted string lists and then
            // the notebox, pbox and checkbox strings; LoadDatabase and LoadTTTemplate read the
            // same sequence.
            writer.Write((short)MainForm.template.TabPages.Count());

            for (int i = 0; i < MainForm.template.TabPages.Count(); i++)
            {
                TabDefinition t = MainForm.template.TabPages[i];
                writer.Write(t.name);
                writer.Write(t.datatype);
                writer.Write((short)t.FieldNames.Count());
                for (int j = 0; j < t.FieldNames.Count(); j++)
                {
                    writer.Write(t.FieldNames[j]);
                }
                writer.Write((short)t.FieldTypes.Count());
                for (int j = 0; j < t.FieldTypes.Count(); j++)
                {
                    writer.Write(t.FieldTypes[j]);
                }
                writer.Write((short)t.FieldChoices.Count());
                for (int j = 0; j < t.FieldChoices.Count(); j++)
                {
                    writer.Write(t.FieldChoices[j]);
                }
                writer.Write((short)t.FieldUpdate.Count());
                for (int j = 0; j < t.FieldUpdate.Count(); j++)
                {
                    writer.Write(t.FieldUpdate[j]);
                }
                writer.Write((short)t.FieldUpdateFunction.Count());
                for (int j = 0; j < t.FieldUpdateFunction.Count(); j++)
                {
                    writer.Write(t.FieldUpdateFunction[j]);
                }
                writer.Write(t.notebox);
                writer.Write(t.pbox);
                writer.Write(t.checkbox);
            }

            // Each record is written as ID, Title, ReadOnly, SearchStatus as a short, the tab
            // count, each tab through SaveTab, then the optional invoice and special data.
            writer.Write((short)MainForm.myDatabase.Count());
            for (int i = 0; i < MainForm.myDatabase.Count(); i++)
            {
                RecordData rd = MainForm.myDatabase[i];
                writer.Write(rd.ID);
                writer.Write(rd.Title);
                writer.Write(rd.ReadOnly);
                writer.Write((short)rd.SearchStatus);
                writer.Write((short)(rd.tab.Count()));

                for (int j = 0; j < rd.tab.Count; j++)
                {
                    TabData t = rd.tab[j];
                    SaveTab(writer, t);
                }
                // The file does not record whether invoice or special data is present.
                // LoadDatabase decides with the same two checks, so MainForm.InvoiceVersion and
                // SpecialFunctions.ShowSpecial must answer the same when the file is loaded as
                // when it was saved.
                if (MainForm.InvoiceVersion)
                {
                    SaveRecordInvoice(rd.Invoice, writer);
                }
                if (SpecialFunctions.ShowSpecial(mainForm))
                {
                    SaveSpecial(rd.special, writer);
                }
            }
            // The data list tab follows the last record only when a data list name is set, and
            // LoadDatabase reads it under the same condition.
            if (!string.IsNullOrEmpty(SpecialFunctions.DataListName))
            {
                SaveTab(writer, MainForm.Datalist);
            }
            writer.Close();
            outfile.Close();

            IniFile ini = new IniFile(null);
            ini.Write("LastFile", datafile, null);
        }

        /// <summary>
        /// Writes the tag, then each row as a cell count followed by display and hidden string
        /// pairs, then the raw bytes of FSStream. HiddenFieldData must have at least as many
        /// entries as DisplayFieldData, since both are indexed by the display count.
        /// </summary>
        public void SaveTab(BinaryWriter writer,TabData t)
        {
            writer.Write((short)t.tag);


            writer.Write((short)t.FSData.Count());
            for (int i = 0; i < t.FSData.Count(); i++)
            {
                FieldRows d = t.FSData[i];

                writer.Write((short)d.DisplayFieldData.Count());
                for (int j = 0; j < d.DisplayFieldData.Count(); j++)
                {
                    writer.Write(d.DisplayFieldData[j]);
                    writer.Write(d.HiddenFieldData[j]);
                }

            }

            // A stream too long for the short count is marked by -1 and its length follows as an int.
            if (t.FSStream.Length > short.MaxValue)
            {
                // For example a 40000-byte stream writes the short -1, the int 40000, then 40000
                // bytes; a stream of exactly 32767 bytes still uses the plain short form.
                writer.Write((short)-1);
                writer.Write((int)t.FSStream.Length);
            }
            else
                writer.Write((short)t.FSStream.Length);
            // Rewinding is needed because FSStream can sit at its end, as LoadTab leaves it;
            // ReadByte there returns -1, which the byte cast would store as 255.
            t.FSStream.Position = 0;

            for (int i = 0; i < t.FSStream.Length; i++)
            {     
                writer.Write((byte)t.FSStream.ReadByte());
            }
        }

        /// <summary>
        /// Reads only the two leading password strings from datafile. It returns true without a
        /// dialog when the full password is empty or when reading fails, and otherwise shows
        /// GetPassword with both passwords and the path, returning false only when the dialog
        /// leaves Mode empty.
        /// </summary>
        public bool ScanPassword(string datafile, out string password, out string readpassword)
        {
            FileStream infile = null;
            try
            {
                infile = new FileStream(datafile, FileMode.Open);
                BinaryReader reader = new BinaryReader(infile);

                password = reader.ReadString();
                readpassword = reader.ReadString();
                if (password != "")
                {
                    password = Crypto.DecryptStringAES(password, "password");
                }
                if (readpassword != "")
                {
                    readpassword = Crypto.DecryptStringAES(readpassword, "password");
                }


                reader.Close();
                infile.Close();
                // With no full password nothing is checked, so saving is enabled and the dialog
                // skipped even if a read-only password is set.
                if (password == "")
                {
                    mainForm.SaveDatabaseBtn.Enabled = mainForm.saveToolStripMenuItem.Enabled = mainForm.saveAsToolStripMenuItem.Enabled = true;
                    return true;
                }
            }
            catch (Exception)
            {
                // Any exception while opening, reading or decrypting ends here and returns true
                // with empty passwords, so the caller goes on to open the file itself.
                if (infile != null) infile.Close();
                password = "";
                readpassword = "";
                return true;
            }
            GetPassword gp = new GetPassword();
            gp.MatchFullPassword = password;
            gp.MatchReadPassword = readpassword;
            gp.FilePath = datafile;
            gp.ShowDialog();

            // An empty Mode after the dialog closes returns false, and LoadDatabase then returns
            // without touching the current data.
            if (gp.Mode != "")
            {
                // Saving is open again to a full-access open, also after a read-only one.
                mainForm.SaveDatabaseBtn.Enabled = mainForm.saveToolStripMenuItem.Enabled = mainForm.saveAsToolStripMenuItem.Enabled = gp.Mode != "read";
                return true;
            }
            else { return false; }

        }

        /// <summary>
        /// Reads fields in exactly SaveRecordInvoice's order; strings that were null when saved
        /// come back as "".
        /// </summary>
        public void LoadRecordInvoice(ref InvoiceData invoice,BinaryReader reader)
        {
            invoice.HeaderText = reader.ReadString();
            invoice.FooterText = reader.ReadString();
            invoice.InvoiceText = reader.ReadString();
            invoice.Tax1Name = reader.ReadString();
            invoice.Tax2Name = reader.ReadString();
            invoice.Tax1Rate = reader.ReadString();
            invoice.Tax2Rate = reader.ReadString();
            invoice.Tax1Labor = reader.ReadBoolean();
            invoice.Tax2Labor = reader.ReadBoolean();
            invoice.Tax1Materials = reader.ReadBoolean();
            invoice.Tax2Materials = reader.ReadBoolean();
            invoice.Tax1Other = reader.ReadBoolean();
            invoice.Tax2Other = reader.ReadBoolean();
            invoice.FromCompanyName = reader.ReadString();
            invoice.FromAddress = reader.ReadString();
            invoice.BillToAddress = reader.ReadString();
            invoice.ShipToAddress = reader.ReadString();
            invoice.InvoiceNumber = reader.ReadString();
            string s = reader.ReadString();
            // Text that DateTime.Parse cannot read throws, which sends LoadDatabase into its catch
            // block and a new empty database.
            invoice.InvoiceDate = DateTime.Parse(s);
            invoice.LogoFile = reader.ReadString();
            invoice.SameAsBill = reader.ReadBoolean();
        }

        /// <summary>
        /// Appends entries to r.special, which the caller must have set to a list first;
        /// LoadDatabase creates a new empty list before calling.
        /// </summary>
        public void LoadSpecial(RecordData r,BinaryReader reader)
        {
            //support for Special Record stuff
            short count = reader.ReadInt16();
            for (int i1 = 0; i1 < count; i1++)
            {
                SpecialData sd = new SpecialData();
                sd.GUID = reader.ReadString();
                sd.Column = reader.ReadString();
                sd.Value = reader.ReadString();
                r.special.Add(sd);
            }
        }
        /// <summary>
        /// Loads datafile into MainForm's static state, returning false if the password dialog is
        /// cancelled or the file cannot be read in the expected layout.
        /// </summary>
        public bool LoadDatabase(string datafile)
        {
            string password;
            string readpassword;
            if (!ScanPassword(datafile, out password, out readpassword)) return false;

            // Old records are cleared and the template area reset only after the password check
            // passes, so a cancelled dialog keeps the current database.
            ClearDatabase();
            mainForm.InitializeTemplateArea();
 
            FileStream infile = new FileStream(datafile, FileMode.Open);
            BinaryReader reader = new BinaryReader(infile);

            try
            {

                // The passwords are read again because this reader starts at the beginning of the
                // file; the decrypted values replace MainForm.fullpassword and readonlypassword.
                MainForm.fullpassword = reader.ReadString();
                MainForm.readonlypassword = reader.ReadString();

                if (MainForm.fullpassword != "")
                {
                    MainForm.fullpassword = Crypto.DecryptStringAES(MainForm.fullpassword, "password");
                }
                if (MainForm.readonlypassword != "")
                {
                    MainForm.readonlypassword = Crypto.DecryptStringAES(MainForm.readonlypassword, "password");
                }
                MainForm.DateFormat = reader.ReadString();

                // The saved tab count is read past and the loop runs over the template's current
                // tab pages, so the file must hold exactly that many tab definitions for the rest
                // of the reads to line up.
                reader.ReadInt16();
                for (int i = 0; i < MainForm.template.TabPages.Count(); i++)
                {
                    TabDefinition t = MainForm.template.TabPages[i];
                    // Each list is emptied or replaced before being filled from the file, so
                    // definitions already in the template do not mix with the loaded ones.
                    t.FieldNames.Clear();
                    t.FieldTypes.Clear();
                    t.FieldChoices.Clear();
                    t.Fields.Clear();
                    t.FieldUpdate = new List<string>();
                    t.FieldUpdateFunction = new List<string>();
                    t.name = reader.ReadString();
                    t.datatype = reader.ReadString();
                    int s = reader.ReadInt16();
                    for (int j = 0; j < s; j++)
                    {
                        t.FieldNames.Add(reader.ReadString());
                    }
                    s = reader.ReadInt16();
                    // A FieldTypes count above 100 is taken as zero and no type strings are read;
                    // a stored count of 150 leaves FieldTypes empty.
                    if (s > 100) s = 0;
                    for (int j = 0; j < s; j++)
                    {
                        t.FieldTypes.Add(reader.ReadString());
                    }
                    s = reader.ReadInt16();
                    for (int j = 0; j < s; j++)
                    {
                        t.FieldChoices.Add(reader.ReadString());
                    }
                    s = reader.ReadInt16();
                    for (int j = 0; j < s; j++)
                    {
                        t.FieldUpdate.Add(reader.ReadString());
                    }
                    s = reader.ReadInt16();
                    for (int j = 0; j < s; j++)
                    {
                        t.FieldUpdateFunction.Add(reader.ReadString());
                    }

                    t.notebox = reader.ReadString();
                    t.pbox = reader.ReadString();
                    t.checkbox = reader.ReadString();
                    // TabDefinition is a struct, so the copy is stored back.
                    MainForm.template.TabPages[i] = t;
                }
                // The record count is a short, followed by each record in SaveDatabase's order.
                int rc = reader.ReadInt16();
                for (int i = 0; i < rc; i++)
                {
                    RecordData rd = new RecordData();
                    rd.ID = reader.ReadString(); ;
                    rd.Title = reader.ReadString();
                    rd.ReadOnly = reader.ReadBoolean();
                    rd.SearchStatus = reader.ReadInt16();
                    rd.tab = new List<TabData>();
                    // The stored tab count is read past and one tab is loaded per template tab
                    // page, which lines up when each saved record had one tab per page.
                    int s = reader.ReadInt16();
                    for (int j = 0; j < MainForm.template.TabPages.Count; j++)
                    {
                       rd.tab.Add(LoadTab(reader));
                    }
                    if (MainForm.InvoiceVersion)
                    {
                        LoadRecordInvoice(ref rd.Invoice, reader); 
                    }

                    // special is always a new list, so a record has an empty list when special
                    // data is off.
                    rd.special = new List<SpecialData>();
                    if (SpecialFunctions.ShowSpecial(mainForm))
                    {
                        LoadSpecial(rd, reader);
                    }
                    
                    MainForm.myDatabase.Add(rd);
                }
                // Mirrors the data list condition in SaveDatabase; the Datalist tab is the last
                // item in the file.
                if (!string.IsNullOrEmpty(SpecialFunctions.DataListName))
                {
                    MainForm.Datalist = LoadTab(reader);
                }
                reader.Close();
                infile.Close();
                mainForm.SetupScreen(true);
                MainForm.DataNumber = 1;
                mainForm.DisplayRecord(MainForm.DataNumber);
            }

            catch (Exception)
            {
                // On any read error the partly loaded state is dropped: the filename is cleared,
                // records and template area reset, and a single new record is created and shown
                // before the message.
                MainForm.filename = "";
                ClearDatabase();
                mainForm.InitializeTemplateArea();
                // The screen is built anew for the template, as New Database does.
                mainForm.SetupScreen(true);
                MainForm.DataNumber = 0;
                mainForm.CreateNewRecord();
                mainForm.DisplayRecord(MainForm.DataNumber);
                MessageBox.Show("File does not appear to be valid.  New Database Created.");

                return false;
            }
            finally
            {
                // The finally block runs on both paths and closes the reader and stream again.
                if (infile != null)
                {
                    reader.Close();
                    infile.Close();
                }
            }
            return true;
        }

        /// <summary>
        /// Reads one tab in SaveTab's layout into new lists and a new MemoryStream, so the result
        /// shares no objects with earlier tabs. The stream is left positioned at its end after the
        /// copy.
        /// </summary>
        public TabData LoadTab(BinaryReader reader)
        {
            TabData t = new TabData();
            t.FSData = new List<FieldRows>();

            t.tag = reader.ReadInt16();
            int sc = reader.ReadInt16();
            for (int i = 0; i < sc; i++)
            {
                FieldRows d = new FieldRows();
                d.DisplayFieldData = new List<string>();
                d.HiddenFieldData = new List<string>();
                int cellCount = reader.ReadInt16();
                for (int j = 0; j < cellCount; j++)
                {
                    d.DisplayFieldData.Add(reader.ReadString());
                    d.HiddenFieldData.Add(reader.ReadString());
                }
                t.FSData.Add(d);

            }
            t.FSStream = new MemoryStream();
            sc = reader.ReadInt16();
            if (sc == -1) sc = reader.ReadInt32();
            // Bytes are copied one at a time, so the stream length ends up equal to the count
            // read.
            for (int i = 0; i < sc; i++)
            {
                byte[] buffer = new byte[1];
                buffer[0] = reader.ReadByte();
                t.FSStream.Write(buffer, 0, 1);
            }
            return t;
        }
        /// <summary>
        /// Empties each tab definition's lists, then the tab page list, help texts, template path
        /// and filler lists. Since List is a reference type, clearing through the struct copy t
        /// empties the same list objects the template holds.
        /// </summary>
        public void ClearTemplate()
        {
            for (int i = 0; i < MainForm.template.TabPages.Count; i++)
            {
                TabDefinition t = MainForm.template.TabPages[i];
                t.FieldNames.Clear();
                t.FieldTypes.Clear();
                t.FieldChoices.Clear();
                t.FieldUpdate.Clear();
                t.FieldUpdateFunction.Clear();
            }
            MainForm.template.TabPages.Clear();

            MainForm.template.HelpContents = "";
            MainForm.template.HelpIntroduction = "";
            MainForm.template.HelpBody = "";
            MainForm.template.TemplatePath = "";

            MainForm.template.IntFiller.Clear();
            MainForm.template.StringFiller.Clear();
        }

        /// <summary>
        /// Empties each record's cell lists and disposes each non-null FSStream before emptying
        /// myDatabase; LoadDatabase calls it before reading a file.
        /// </summary>
        public void ClearDatabase()
        {
            for (int i = 0; i < MainForm.myDatabase.Count; i++)
            {
                RecordData rd = MainForm.myDatabase[i];
                for (int j = 0; j < rd.tab.Count; j++)
                {
                    TabData t = rd.tab[j];

                    for (int k = 0; k < t.FSData.Count; k++)
                    {
                        FieldRows d = t.FSData[k];
                        d.DisplayFieldData.Clear();
                        d.HiddenFieldData.Clear();
                    }
                    if (t.FSStream != null) t.FSStream.Dispose();
                }

            }
            MainForm.myDatabase.Clear();
        }


        /// <summary>
        /// Writes the default invoice to invoice.def in the data path. The order groups each tax's
        /// name, rate and three flags, unlike SaveRecordInvoice, and LoadDefaultInvoice reads this
        /// same order; null strings are written as "" through ??.
        /// </summary>
        public void SaveDefaultInvoice()
        {
            FileStream outfile = new FileStream(Common.DataPath("") + "\\" + "invoice.def", FileMode.OpenOrCreate);
            BinaryWriter writer = new BinaryWriter(outfile);

            writer.Write(MainForm.defaultInvoice.Header ?? "");
            writer.Write(MainForm.defaultInvoice.Footer ?? "");
            writer.Write(MainForm.defaultInvoice.Tax1Name ?? "");
            writer.Write(MainForm.defaultInvoice.Tax1Rate ?? "");
            writer.Write(MainForm.defaultInvoice.Tax1Labor);
            writer.Write(MainForm.defaultInvoice.Tax1Materials);
            writer.Write(MainForm.defaultInvoice.Tax1Other);
            writer.Write(MainForm.defaultInvoice.Tax2Name ?? "");
            writer.Write(MainForm.defaultInvoice.Tax2Rate ?? "");
            writer.Write(MainForm.defaultInvoice.Tax2Labor);
            writer.Write(MainForm.defaultInvoice.Tax2Materials);
            writer.Write(MainForm.defaultInvoice.Tax2Other);
            writer.Write(MainForm.defaultInvoice.FromAddress ?? "");
 
            writer.Close();
            outfile.Close();
        }

        public void ClearDefaultInvoice()
        {
            MainForm.defaultInvoice.Header = "";
            MainForm.defaultInvoice.Footer = "";
            MainForm.defaultInvoice.Tax1Name = "";
            MainForm.defaultInvoice.Tax1Rate = "";
            MainForm.defaultInvoice.Tax1Labor = false;
            MainForm.defaultInvoice.Tax1Materials = false;
            MainForm.defaultInvoice.Tax1Other = false;
            MainForm.defaultInvoice.Tax2Name = "";
            MainForm.defaultInvoice.Tax2Rate = "";
            MainForm.defaultInvoice.Tax2Labor = false;
            MainForm.defaultInvoice.Tax2Materials = false;
            MainForm.defaultInvoice.Tax2Other = false;
            MainForm.defaultInvoice.FromAddress = "";
        }

        /// <summary>
        /// Reads invoice.def in SaveDefaultInvoice's order; a missing file or any read error leaves
        /// every default invoice field empty or false through ClearDefaultInvoice.
        /// </summary>
        public void LoadDefaultInvoice()
        {
            string datafile = Common.DataPath("") + "\\invoice.def";
            if (File.Exists(datafile))
            {
                try
                {
                    FileStream infile = new FileStream(datafile, FileMode.Open);
                    BinaryReader reader = new BinaryReader(infile);

                   
                    MainForm.defaultInvoice.Header = reader.ReadString();
                    MainForm.defaultInvoice.Footer = reader.ReadString();
                    MainForm.defaultInvoice.Tax1Name = reader.ReadString();
                    MainForm.defaultInvoice.Tax1Rate = reader.ReadString();
                    MainForm.defaultInvoice.Tax1Labor = reader.ReadBoolean();
                    MainForm.defaultInvoice.Tax1Materials = reader.ReadBoolean();
                    MainForm.defaultInvoice.Tax1Other = reader.ReadBoolean();
                    MainForm.defaultInvoice.Tax2Name = reader.ReadString();
                    MainForm.defaultInvoice.Tax2Rate = reader.ReadString();
                    MainForm.defaultInvoice.Tax2Labor = reader.ReadBoolean();
                    MainForm.defaultInvoice.Tax2Materials = reader.ReadBoolean();
                    MainForm.defaultInvoice.Tax2Other = reader.ReadBoolean();
                    MainForm.defaultInvoice.FromAddress = reader.ReadString();
                    reader.Close();
                    infile.Close();
                }
                catch (System.Exception)
                {
                    Console.Write("Default Invoice Read Error");
                    // A failure part way through may already have assigned some fields; clearing
                    // resets all of them so no mix of file and old values remains.
                    ClearDefaultInvoice();
                }
            }
            else
            {
                ClearDefaultInvoice();
            }
        }




        /// <summary>
        /// Reads a template file into a new TemplateDefintion and returns it, setting
        /// MainForm.regCode as a side effect. On any exception an empty TemplateDefintion is
        /// returned instead.
        /// </summary>
        public TemplateDefintion LoadTTTemplate(string datafile)
        {
            TemplateDefintion mp = new TemplateDefintion();
            // If a new TemplateDefintion already carries a tab page list, the global
            // MainForm.template is cleared; otherwise the new one is given empty lists to fill.
            if (mp.TabPages != null)
            {
                ClearTemplate();
            }
            else
            {
                mp = new TemplateDefintion();
                mp.TabPages = new List<TabDefinition>();
                mp.IntFiller = new List<int>();
                mp.StringFiller = new List<string>();

            }
            try
            {
                FileStream infile = new FileStream(datafile, FileMode.Open);
                BinaryReader reader = new BinaryReader(infile);

                int tc = reader.ReadInt16();
                for (int i = 0; i < tc; i++)
                {
                    TabDefinition t = new TabDefinition();
                    // Each tab's DefaultData table gets one column per field name, named by its
                    // index: three field names give columns "0", "1" and "2".
                    t.DefaultData = new DataTable();
                    t.FieldNames = new List<string>();
                    t.FieldTypes = new List<string>();
                    t.FieldChoices = new List<string>();
                    t.Fields = new List<object>();
                    t.FieldUpdate = new List<string>();
                    t.FieldUpdateFunction = new List<string>();
                    t.name = reader.ReadString();
                    t.datatype = reader.ReadString();
                    int sc = reader.ReadInt16();
                    for (int j = 0; j < sc; j++)
                    {
                        string cname = reader.ReadString();
                        t.FieldNames.Add(cname);
                        t.DefaultData.Columns.Add(j.ToString());
                    }

                    sc = reader.ReadInt16();
                    for (int j = 0; j < sc; j++)
                    {
                        t.FieldTypes.Add(reader.ReadString());
                    }

                    sc = reader.ReadInt16();
                    for (int j = 0; j < sc; j++)
                    {
                        t.FieldChoices.Add(reader.ReadString());
                    }

                    sc = reader.ReadInt16();
                    for (int j = 0; j < sc; j++)
                    {
                        t.FieldUpdate.Add(reader.ReadString());
                    }
                    sc = reader.ReadInt16();
                    for (int j = 0; j < sc; j++)
                    {
                        t.FieldUpdateFunction.Add(reader.ReadString());
                    }

                    t.notebox = reader.ReadString();
                    t.pbox = reader.ReadString();
                    t.checkbox = reader.ReadString();
                    mp.TabPages.Add(t);
                }

                // After the tabs come, in this order: a name string, a string stored in
                // MainForm.regCode, the purchase price, three help texts, 100 shorts, two more
                // strings and 98 filler strings; the counts and order must stay as written for the
                // reads to line up.
                mp.ApplicationName = reader.ReadString();
                MainForm.regCode = reader.ReadString();
                mp.PurchasePrice = reader.ReadString();


                mp.HelpContents = reader.ReadString();
                mp.HelpIntroduction = reader.ReadString();
                mp.HelpBody = reader.ReadString();
                // TemplatePath records where the template was read from; it is not a value from
                // the file.
                mp.TemplatePath = datafile;
                for (int i = 0; i < 100; i++)
                {
                    mp.IntFiller.Add(reader.ReadInt16());
                }
                mp.PurchaseURL = reader.ReadString();
                mp.MicrosoftURL = reader.ReadString();

                for (int i = 0; i < 98; i++)
                {
                    mp.StringFiller.Add(reader.ReadString());
                }


                reader.Close();
                infile.Close();
                return mp;
            }
            catch (System.Exception)
            {
                return new TemplateDefintion();
            }
        }

        /// <summary>
        /// Loads a template through ReadDelphi.LoadTemplate and returns that reader's dt field.
        /// </summary>
        private ReadDelphi.DelphiTemplate LoadDelphi(string s)
        {
            ReadDelphi r = new ReadDelphi();
            r.LoadTemplate(s);
            return r.dt;
        }

    }
}
