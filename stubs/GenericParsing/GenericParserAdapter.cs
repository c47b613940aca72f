// Stand-in for GenericParsing.GenericParserAdapter: reads a comma-separated file into a DataTable; every row is data (no header row) and the columns are named Column1..ColumnN.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;

namespace GenericParsing
{
    public class GenericParserAdapter : IDisposable
    {
        private TextReader reader;

        public GenericParserAdapter(string fileName)
        {
            reader = new StreamReader(fileName);
        }

        public DataTable GetDataTable()
        {
            var table = new DataTable();
            List<string> row;
            while ((row = ReadRow()) != null)
            {
                while (table.Columns.Count < row.Count) table.Columns.Add("Column" + (table.Columns.Count + 1));
                table.Rows.Add(row.ToArray());
            }
            return table;
        }

        // One record: fields split at commas; a quoted field may hold commas, line breaks and doubled quotes.
        // Blank lines are skipped; null at the end of the file.
        private List<string> ReadRow()
        {
            var fields = new List<string>();
            var field = new StringBuilder();
            bool quoted = false, any = false;
            int c;
            while ((c = reader.Read()) != -1)
            {
                char ch = (char)c;
                if (quoted)
                {
                    if (ch != '"') field.Append(ch);
                    else if (reader.Peek() == '"') field.Append((char)reader.Read());
                    else quoted = false;
                }
                else if (ch == '"') quoted = any = true;
                else if (ch == ',')
                {
                    fields.Add(field.ToString());
                    field.Clear();
                    any = true;
                }
                else if (ch == '\r' || ch == '\n')
                {
                    if (ch == '\r' && reader.Peek() == '\n') reader.Read();
                    if (any || field.Length > 0) break;
                }
                else field.Append(ch);
            }
            if (c == -1 && !any && field.Length == 0) return null;
            fields.Add(field.ToString());
            return fields;
        }

        public void Dispose()
        {
            if (reader != null) reader.Dispose();
            reader = null;
        }
    }
}
