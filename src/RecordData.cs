using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DB.Model;

namespace DB
{
    /// <summary>
    /// One database record. It is a struct, so a changed copy must be written back into
    /// MainForm.myDatabase. ID comes first and is unique, so records are told apart by it.
    /// </summary>
    public struct RecordData
    {
        public string ID;
        public string Title;
        public bool ReadOnly;
        public int SearchStatus;
        public List<TabData> tab;
        public InvoiceDataModel.InvoiceData Invoice;
        public List<SpecialData> special;

        public override string ToString()
        {
            return Title;
        }

        public override bool Equals(object obj)
        {
            return obj is RecordData && ((RecordData)obj).ID == ID;
        }

        public override int GetHashCode()
        {
            return ID == null ? 0 : ID.GetHashCode();
        }
    }

    /// <summary>
    /// A field of a tab as offered in menus and list columns; a tag of -1 means the record title.
    /// </summary>
    public struct ListDisplayField
    {
        public string tab;
        public string field;
        public bool display;
        public int tag;
    }

    public class SortList
    {
        public int pos;
        public string value;
    }

    public class GridData
    {
        public List<List<string>> sheetData = new List<List<string>>();
    }

    public struct POINT
    {
        public int X;
        public int Y;

        public static implicit operator Point(POINT p)
        {
            return new Point(p.X, p.Y);
        }
    }

    /// <summary>
    /// The checklist tab's box.
    /// </summary>
    public class MyListBox : CheckedListBox
    {
    }
}
