/*
 * Reads a binary template file into the DelphiTemplate held in the public dt field. LoadTemplate
 * picks a text encoding from the file's leading bytes with GetEncoding and opens a BinaryReader on
 * the file, stored in br. It then pulls every value in a fixed sequence through three helpers:
 * ReadDelphiInt for two-byte numbers, ReadDelphiString for text with a one-byte length prefix, and
 * ReadDelphiStream for counted blocks of three-character groups. The helpers share br and advance
 * it, so they only work while LoadTemplate's using block keeps the reader open, and the read order
 * must match the file layout exactly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

namespace DB
{
    public class ReadDelphi
    {
        /// <summary>
        /// Holds the values LoadTemplate reads; the constructor gives every list an empty instance
        /// so the loader can add to them directly.
        /// </summary>
        public class DelphiTemplate
        {
            public int Version { get; set; }
            public string ApplicationName { get; set; }
            public string MiscSettings { get; set; }
            public List<string> DescriptionFields { get; set; }
            public List<MemoryStream> DescriptionMenus { get; set; }
            public List<string> DetailFields { get; set; }
            public List<string> FeatureFields { get; set; }
            /// <summary>
            /// LoadTemplate fills this with four entries in order: the literal Description, the
            /// notes name, one further string from the file, and the grid name.
            /// </summary>
            public List<string> Tabs { get; set; }
            public string Notes1 { get; set; }
            public string Notes2 { get; set; }
            public string Notes3 { get; set; }
            public int GridColumns { get; set; }
            public List<string> GridHeadings { get; set; }
            public List<string> GridDefinitions { get; set; }
            public string GridName { get; set; }
            public string NotesName { get; set; }

            public DelphiTemplate()
            {
                this.DescriptionFields  = new List<string>();
                this.DescriptionMenus   = new List<MemoryStream>();
                this.DetailFields       = new List<string>();
                this.FeatureFields      = new List<string>();
                this.Tabs               = new List<string>();
                this.GridHeadings       = new List<string>();
                this.GridDefinitions    = new List<string>();
            }
        }

		private BinaryReader br;

		/// <summary>
		/// Created once with the reader; LoadTemplate adds to its lists without clearing them, so a
		/// second load on the same instance appends to the first load's entries.
		/// </summary>
		public DelphiTemplate dt = new DelphiTemplate();

		/// <summary>
		/// Compares the first four bytes with known byte order marks; a file shorter than four
		/// bytes leaves the unread array entries at zero. UTF-32 is matched only in big-endian
		/// form, and anything unmatched, including UTF-8 without a mark, falls back to ASCII.
		/// </summary>
		public static Encoding GetEncoding(string filename)
		{
			byte[] bom = new byte[4];
			using (FileStream file = new FileStream(filename, FileMode.Open, FileAccess.Read))
			{
				file.Read(bom, 0, 4);
			}

			// Analyze the BOM
			if (bom[0] == 0x2b && bom[1] == 0x2f && bom[2] == 0x76) return Encoding.UTF7;
			if (bom[0] == 0xef && bom[1] == 0xbb && bom[2] == 0xbf) return Encoding.UTF8;
			if (bom[0] == 0xff && bom[1] == 0xfe) return Encoding.Unicode; //UTF-16LE
			if (bom[0] == 0xfe && bom[1] == 0xff) return Encoding.BigEndianUnicode; //UTF-16BE
			if (bom[0] == 0 && bom[1] == 0 && bom[2] == 0xfe && bom[3] == 0xff) return new UTF32Encoding(true, true); //UTF-32BE
			else return Encoding.ASCII;
		}

		public void LoadTemplate(string s)
		{
			Encoding tempEncoding = GetEncoding(s);
			using (this.br = new BinaryReader(File.OpenRead(s), tempEncoding))
			{
				// Discards the first byte of the file before the version number.
				br.ReadByte();
				this.dt.Version = this.ReadDelphiInt();
				this.dt.ApplicationName = ReadDelphiString();
				this.dt.MiscSettings = ReadDelphiString();
				this.dt.Tabs.Add("Description");
				this.dt.NotesName = ReadDelphiString();
				this.dt.Tabs.Add(this.dt.NotesName);
				this.dt.Tabs.Add(ReadDelphiString());
				// Four strings are read and dropped only to move the reader on to the field lists.
				ReadDelphiString();
				ReadDelphiString();
				ReadDelphiString();
				ReadDelphiString();
				// The counts 10, 10 and 30 are fixed in code; the file holds no count for these
				// lists, unlike the grid lists below.
				for (var i = 0; i < 10; i++) {
					this.dt.DescriptionFields.Add(ReadDelphiString());
				}
				for (var i = 0; i < 10; i++) {
					this.dt.DetailFields.Add(ReadDelphiString());
				}
				for (var i = 0; i < 30; i++) {
					this.dt.FeatureFields.Add(ReadDelphiString());
				}
				this.dt.Notes1 = ReadDelphiString();
				this.dt.Notes2 = ReadDelphiString();
				this.dt.Notes3 = ReadDelphiString();
				for (var i = 0; i < 10; i++) {
					this.dt.DescriptionMenus.Add(ReadDelphiStream());
				}
				this.dt.GridName = ReadDelphiString();
				this.dt.Tabs.Add(this.dt.GridName);
				this.dt.GridColumns = ReadDelphiInt();
				// Headings and definitions are each preceded by a count read with ReadDelphiInt,
				// so each list holds at most 255 entries.
				int gridHeadings = this.ReadDelphiInt();
				for (var i = 0; i < gridHeadings; i++) {
					this.dt.GridHeadings.Add(ReadDelphiString());
				}
				int gridDefs = this.ReadDelphiInt();
				for (var i = 0; i < gridDefs; i++) {
					this.dt.GridDefinitions.Add(ReadDelphiString());
				}
			}
		}

		/// <summary>
		/// Consumes two bytes and returns only the first, as a value from 0 to 255; the second byte
		/// is skipped. Bytes 0x05 0x00 give 5, and so do 0x05 0x01.
		/// </summary>
		private int ReadDelphiInt()
		{
			short d = Convert.ToInt16(this.br.ReadByte());
			this.br.ReadByte();
			return d;
		}

		/// <summary>
		/// Reads a one-byte length, then that many bytes, decoded with Encoding.Default rather than
		/// the reader's encoding. After a non-empty string one more character is read through the
		/// reader's encoding and dropped, unless the stream is at its end; an empty string consumes
		/// only its length byte. With a single-byte encoding, a length of 3 consumes five bytes in
		/// all.
		/// </summary>
		private string ReadDelphiString()
		{
			int i = this.br.ReadByte();
			List<byte> bytes = new List<byte>();
			for (var c = 0; c < i; c++) {
				bytes.Add(br.ReadByte());
			}
			string output = Encoding.Default.GetString(bytes.ToArray());
			if (i > 0 && br.PeekChar() != -1) {
				br.ReadChar();
			}
			return output;
		}

		/// <summary>
		/// Reads a group count with ReadDelphiInt, then three characters per group through the
		/// reader's encoding, so a count of 4 consumes 12 characters. The text is buffered through
		/// a StreamWriter, read back, stripped of the characters with codes 1, 2, 5 and 6, and
		/// written into the same stream as UTF-8 without a byte order mark. The stream comes back
		/// at position 0 and belongs to the caller.
		/// </summary>
		private MemoryStream ReadDelphiStream()
		{
			int num = this.ReadDelphiInt();
			MemoryStream ms = new MemoryStream();
			StreamWriter sw = new StreamWriter(ms);
			for (int i = 0; i < num; i++) {
				char c;
				c = this.br.ReadChar();
				sw.Write(c);
				c = this.br.ReadChar();
				sw.Write(c);
				c = this.br.ReadChar();
				sw.Write(c);
			}
            sw.Flush();
            ms.Position = 0;
            StreamReader sr = new StreamReader(ms);
            string tempOutput = sr.ReadToEnd();
            string strippedString = "";
            foreach (char c in tempOutput)
            {
                if (c != 1 && c != 2 && c != 5 && c != 6)
                    strippedString += c;
            }
            // Truncates the unfiltered text so only the filtered UTF-8 bytes remain.
            ms.SetLength(0);
            byte[] utf8bytes = Encoding.UTF8.GetBytes(strippedString);
            ms.Write(utf8bytes, 0, utf8bytes.Length);
            ms.Position = 0;
			return ms;
		}
    }
}
