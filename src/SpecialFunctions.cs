/*
 * Turns features on by matching the lower-cased file name of MainForm.templateFile against fixed
 * lists of template names, so a template in any folder and in any letter case matches.
 * SetupSpecialFunctions applies this to the UI: it sets the data-list name and fields, makes sure
 * MainForm.Datalist has row storage, shows or hides menu items, and rewires the Special tool-strip
 * button. The other checks read the file name on every call, but the menus and the button change
 * only when SetupSpecialFunctions runs again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace DB
{
    /// <summary>
    /// Per-template features, keyed on the template file's name: invoice grids, the data list,
    /// single-file mode, per-record special data and the "Special" tool-strip function.
    /// </summary>
    public static class SpecialFunctions
    {
        /// <summary>
        /// Entries must be lower case, because Current lower-cases the name before matching and a
        /// mixed-case entry would never match.
        /// </summary>
        public static string[] InvoiceTemplates = { "shop.ttt" };
        public static string[] SingleFileTemplates = { "library.ttt" };
        public static string[] SpecialDataTemplates = { "classes.ttt" };
        public static string invoiceMaterials = "Materials";
        public static string invoiceTime = "Labor";
        public static string DataListName = "";
        public static List<string> DataListFields = new List<string>();

        private static string Current()
        {
            // A null templateFile becomes an empty name, which matches none of the listed
            // templates.
            return Path.GetFileName(MainForm.templateFile ?? "").ToLowerInvariant();
        }

        public static bool TemplateFile(string[] templates)
        {
            return templates.Contains(Current());
        }

        public static bool IsSingle()
        {
            return TemplateFile(SingleFileTemplates);
        }

        public static bool SingleFile(MainForm form)
        {
            return IsSingle();
        }

        public static bool ShowSpecial(MainForm form)
        {
            return TemplateFile(SpecialDataTemplates);
        }

        public static void SetupSpecialFunctions(MainForm form)
        {
            if (Current() == "library.ttt")
            {
                DataListName = "Member";
                DataListFields = new List<string> { "Name", "Member ID", "Phone" };
            }
            else
            {
                DataListName = "";
                DataListFields = new List<string>();
            }
            // Datalist is replaced only when it has no row list, so rows it already holds are
            // kept.
            if (MainForm.Datalist.FSData == null)
                MainForm.Datalist = new TabData { FSData = new List<FieldRows>(), FSStream = new MemoryStream() };
            form.DataListMenuItem.Visible = DataListName != "";
            form.InvoiceOption.Visible = TemplateFile(InvoiceTemplates);
            form.openToolStripMenuItem.Visible = form.OpenDatabaseBtn.Visible = !IsSingle();
            form.newDatabaseToolStripMenuItem.Visible = form.saveAsToolStripMenuItem.Visible = !IsSingle();

            ToolStripLabel btn = form.SpecialFunctionBtn;
            // Every possible handler is detached first, so calling this again after a template
            // change leaves at most one handler on the button. Detaching a handler that is not
            // attached does nothing.
            btn.Click -= form.ShowRelationship_Click;
            btn.Click -= form.PointOfSale_Click;
            btn.Click -= form.Checkout_Click;
            btn.Click -= form.AttendanceForm_Click;
            btn.Click -= form.MemberCheck_Click;
            btn.Visible = true;
            switch (Current())
            {
                case "shop.ttt": btn.Text = "Point of Sale"; btn.Click += form.PointOfSale_Click; break;
                case "library.ttt": btn.Text = "Checkout"; btn.Click += form.Checkout_Click; break;
                case "classes.ttt": btn.Text = "Attendance"; btn.Click += form.AttendanceForm_Click; break;
                case "members.ttt": btn.Text = "Member Check"; btn.Click += form.MemberCheck_Click; break;
                case "records.ttt": btn.Text = "Relationships"; btn.Click += form.ShowRelationship_Click; break;
                default: btn.Visible = false; break;
            }
        }
    }
}
