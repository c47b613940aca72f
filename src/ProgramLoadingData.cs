/*
 * Global value types that carry loaded data: display and hidden field values per row, image
 * metadata with its PictureBox, a GUID-column-value triple, and a tab's rows with a memory stream
 * and an integer tag.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Bevel;

public struct FieldRows
{
    public List<string> DisplayFieldData;
    public List<string> HiddenFieldData;
}
public struct ImageData
{
    public string ImageTitle;
    public string ImageCategory;
    public string ImagePath;
    public PictureBox PictureBox;
}

public struct SpecialData
{
    public string GUID;
    public string Column;
    public string Value;
}

public struct TabData
{
    public List<FieldRows> FSData;
    public MemoryStream FSStream;
    public int tag;
}
