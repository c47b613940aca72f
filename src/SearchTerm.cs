/*
 * Describes one search condition: tab and field, its name and type, a search type, low and high
 * terms, display text and two flags.
 */
namespace DB
{
    public struct SearchTerm
    {
        public int SearchField;
        public int SearchTab;
        public string FieldName;
        public string FieldType;
        public int SearchType;
        public string STLow;    // Low Search Term;
        public string STHigh;   // High Search Term;
        public string DisplaySearchTerm;
        public bool cases, partialm;
    }
}
