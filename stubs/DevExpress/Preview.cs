// Part of the DevExpress stand-ins: the print preview their ShowPrintPreview/ShowPreviewDialog open.
// Mono's preview cannot start without an installed printer and its Print button prints nothing, so the
// pages are drawn on bitmaps (letter size, 1/100 inch units) and shown in a plain window whose Print
// button prints these bitmaps (Mono's printer graphics misplace text drawn straight to them).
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
            using (Form f = new Form { Text = "Print Preview", Width = 900, Height = 700 })
            {
                FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true };
                List<Bitmap> pages = Pages(doc);
                foreach (Bitmap page in pages)
                    panel.Controls.Add(new PictureBox { Image = page, Size = page.Size, BorderStyle = BorderStyle.FixedSingle });
                Button print = new Button { Text = "Print", Dock = DockStyle.Top, Enabled = PrinterSettings.InstalledPrinters.Count > 0 };
                print.Click += (s, e) =>
                {
                    PrintDocument pd = new PrintDocument();
                    int i = 0;
                    pd.PrintPage += (o, pe) => { pe.Graphics.DrawImage(pages[i], 0, 0, 850, 1100); pe.HasMorePages = ++i < pages.Count; };
                    pd.Print();
                };
                f.Controls.Add(panel);
                f.Controls.Add(print);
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
