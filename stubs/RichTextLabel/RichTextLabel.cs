// Stand-in for RichTextLabelDemoCS.RichTextLabel: a read-only, borderless rich text box showing the RTF stored as an embedded manifest resource.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace RichTextLabelDemoCS
{
    public class RichTextLabel : RichTextBox
    {
        private string rtfResourceName;

        public RichTextLabel()
        {
            ReadOnly = true;
            BorderStyle = BorderStyle.None;
            TabStop = false;
            ScrollBars = RichTextBoxScrollBars.None;
        }

        // Looked up in the entry assembly first, then in the other loaded assemblies.
        public string RtfResourceName
        {
            get { return rtfResourceName; }
            set
            {
                rtfResourceName = value;
                Assembly entry = Assembly.GetEntryAssembly();
                var all = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic && a != entry);
                foreach (Assembly a in entry == null ? all : new[] { entry }.Concat(all))
                {
                    Stream s = a.GetManifestResourceStream(value);
                    if (s == null) continue;
                    using (var r = new StreamReader(s)) Rtf = r.ReadToEnd();
                    return;
                }
            }
        }
    }
}
