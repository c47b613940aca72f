using System.Collections.Generic;
using System.IO;

namespace DB
{
    /// <summary>
    /// Key/value settings kept in settings.set in the data folder, as "[Section]" and "Key=Value"
    /// lines. Read returns "" for a missing key.
    /// </summary>
    public class IniFile
    {
        private readonly string path;

        public IniFile(string IniPath = null)
        {
            // With no path given, the file is the data folder's path followed directly by
            // "settings.set", so DataPath must return a path that ends in a separator.
            path = IniPath ?? Common.DataPath("") + "settings.set";
        }

        private static string Name(string Section)
        {
            // A null or empty section both map to "Settings", so Read("k") and Read("k", "") find
            // the same key.
            return string.IsNullOrEmpty(Section) ? "Settings" : Section;
        }

        private List<string> Lines()
        {
            return File.Exists(path) ? new List<string>(File.ReadAllLines(path)) : new List<string>();
        }

        // Index of the key's line within its section, or -1; section gets the header's line or -1.
        private int Find(List<string> lines, string Key, string Section, out int section)
        {
            section = lines.IndexOf("[" + Name(Section) + "]");
            if (section < 0) return -1;
            // The scan stops at the next "[" line, so a key of the same name in a later section is
            // never matched.
            for (int i = section + 1; i < lines.Count && !lines[i].StartsWith("["); i++)
                if (lines[i].StartsWith(Key + "=")) return i;
            return -1;
        }

        public string Read(string Key, string Section = null)
        {
            List<string> lines = Lines();
            int section;
            int i = Find(lines, Key, Section, out section);
            // The value is everything after the first "Key=", so "Url=a=b" read as "Url" gives
            // "a=b".
            return i < 0 ? "" : lines[i].Substring(Key.Length + 1);
        }

        public void Write(string Key, string Value, string Section = null)
        {
            List<string> lines = Lines();
            int section;
            int i = Find(lines, Key, Section, out section);
            if (i >= 0)
                lines[i] = Key + "=" + Value;
            else if (section >= 0)
                lines.Insert(section + 1, Key + "=" + Value);
            else
            {
                lines.Add("[" + Name(Section) + "]");
                lines.Add(Key + "=" + Value);
            }
            // The whole file is rewritten on every Write, and every Read loads it again.
            File.WriteAllLines(path, lines);
        }

        public int ReadInt(string Key, string Section, int Default)
        {
            int v;
            return int.TryParse(Read(Key, Section), out v) ? v : Default;
        }

        public bool ReadBool(string Key, string Section, bool Default)
        {
            bool v;
            // bool.TryParse accepts "True" or "false" in any case; "1" or "" gives Default.
            return bool.TryParse(Read(Key, Section), out v) ? v : Default;
        }
    }
}
