// Part of the DevExpress stand-ins: the print preview their ShowPrintPreview/ShowPreviewDialog open.
// Mono's preview cannot start without an installed printer, so then the pages are drawn on bitmaps
// (letter size, 1/100 inch units) and shown in a plain window.
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Reflection;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public static class Preview
    {
        public static void Show(PrintDocument doc, IWin32Window owner = null)
        {
            if (PrinterSettings.InstalledPrinters.Count > 0)
            {
                using (PrintPreviewDialog dlg = new PrintPreviewDialog { Document = doc })
                    dlg.ShowDialog(owner);
                return;
            }
            using (Form f = new Form { Text = "Print Preview", Width = 900, Height = 700 })
            {
                FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true };
                foreach (Bitmap page in Pages(doc))
                    panel.Controls.Add(new PictureBox { Image = page, Size = page.Size, BorderStyle = BorderStyle.FixedSingle });
                f.Controls.Add(panel);
                f.ShowDialog(owner);
            }
        }

        public static List<Bitmap> Pages(PrintDocument doc)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
            List<Bitmap> pages = new List<Bitmap>();
            typeof(PrintDocument).GetMethod("OnBeginPrint", flags).Invoke(doc, new object[] { new PrintEventArgs() });
            bool more = true;
            while (more && pages.Count < 200)
            {
                Bitmap bmp = new Bitmap(850, 1100);
                bmp.SetResolution(100, 100);
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.White);
                    g.PageUnit = GraphicsUnit.Display;
                    PrintPageEventArgs e = new PrintPageEventArgs(g, new Rectangle(100, 100, 650, 900), new Rectangle(0, 0, 850, 1100), null);
                    typeof(PrintDocument).GetMethod("OnPrintPage", flags).Invoke(doc, new object[] { e });
                    more = e.HasMorePages;
                }
                pages.Add(bmp);
            }
            typeof(PrintDocument).GetMethod("OnEndPrint", flags).Invoke(doc, new object[] { new PrintEventArgs() });
            return pages;
        }
    }
}
