/*
 * Global structs describing a template. Each TabDefinition lists a tab's fields as names, types,
 * choices, controls and update settings, and TemplateDefintion gathers the tabs with application
 * and help text. The report's GetFieldValue depends on field data being ordered like FieldNames.
 */
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

public struct TabDefinition
{
    public string name;
    public string datatype;
    public List<string> FieldNames;
    public List<string> FieldTypes;
    public List<string> FieldChoices;
    public List<object> Fields;
    public List<string> FieldUpdate;
    public List<string> FieldUpdateFunction;
    public string notebox, pbox, pdfviewer, checkbox;
    public DataTable DefaultData;
    public int datatag;
}

public struct TemplateDefintion
{
    public List<TabDefinition> TabPages;
    public string ApplicationName;
    public string PurchaseURL;
    public string MicrosoftURL;
    public string PurchasePrice;
    public string HelpContents;
    public string HelpIntroduction;
    public string HelpBody;
    public string TemplatePath;
    public List<int> IntFiller;
    public List<string> StringFiller;
}
