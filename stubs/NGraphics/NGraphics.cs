// Stand-in for NGraphics: an image canvas drawn with System.Drawing (a Bitmap and its Graphics), saved as PNG.
using System;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.IO;
using Gdi = System.Drawing;

namespace NGraphics
{
    public struct Color
    {
        public double Red, Green, Blue, Alpha;

        public Color(double red, double green, double blue, double alpha)
        {
            Red = red;
            Green = green;
            Blue = blue;
            Alpha = alpha;
        }

        internal Gdi.Color ToGdi()
        {
            Func<double, int> b = v => (int)Math.Round(Math.Max(0, Math.Min(1, v)) * 255);
            return Gdi.Color.FromArgb(b(Alpha), b(Red), b(Green), b(Blue));
        }
    }

    public struct Point
    {
        public double X, Y;

        public Point(double x, double y)
        {
            X = x;
            Y = y;
        }
    }

    public struct Size
    {
        public double Width, Height;

        public Size(double size) : this(size, size)
        {
        }

        public Size(double width, double height)
        {
            Width = width;
            Height = height;
        }
    }

    public struct Rect
    {
        public double X, Y, Width, Height;

        public Rect(Point position, Size size)
        {
            X = position.X;
            Y = position.Y;
            Width = size.Width;
            Height = size.Height;
        }

        internal Gdi.RectangleF ToGdi()
        {
            return new Gdi.RectangleF((float)X, (float)Y, (float)Width, (float)Height);
        }
    }

    /// <summary>
    /// The enum holds only Left here, while NGraphics also defines Center and Right.
    /// </summary>
    public enum TextAlignment
    {
        Left
    }

    public class Font
    {
        public string Family { get; set; } = "Arial";
        public double Size { get; set; } = 16;
    }

    public class Pen
    {
        public Color Color;
        public double Width;

        public Pen(Color color, double width = 1)
        {
            Color = color;
            Width = width;
        }
    }

    public abstract class Brush
    {
        internal abstract Gdi.Brush ToGdi();
    }

    public class SolidBrush : Brush
    {
        public Color Color;

        public SolidBrush(Color color)
        {
            Color = color;
        }

        internal override Gdi.Brush ToGdi()
        {
            return new Gdi.SolidBrush(Color.ToGdi());
        }
    }

    public interface IImage
    {
        void SaveAsPng(Stream stream);
    }

    public interface ICanvas
    {
        void DrawLine(Point start, Point end, Pen pen);
        void DrawRectangle(Rect frame, Pen pen = null, Brush brush = null);
        // frame.Y is the baseline of the text.
        void DrawText(string text, Rect frame, Font font, TextAlignment alignment = TextAlignment.Left, Pen pen = null, Brush brush = null);
        void DrawImage(IImage image, Rect frame, double alpha = 1);
    }

    public interface IImageCanvas : ICanvas
    {
        Size Size { get; }
        IImage GetImage();
    }

    public interface IPlatform
    {
        IImage LoadImage(string path);
        IImageCanvas CreateImageCanvas(Size size, double scale = 1, bool opaque = false);
    }

    public static class Platforms
    {
        public static IPlatform Current { get; } = new GdiPlatform();
    }

    public static class CanvasEx
    {
        public static void DrawLine(this ICanvas canvas, double x1, double y1, double x2, double y2, Color color, double width = 1)
        {
            canvas.DrawLine(new Point(x1, y1), new Point(x2, y2), new Pen(color, width));
        }

        public static void DrawRectangle(this ICanvas canvas, double x, double y, double width, double height, Pen pen = null, Brush brush = null)
        {
            canvas.DrawRectangle(new Rect(new Point(x, y), new Size(width, height)), pen, brush);
        }

        public static void FillRectangle(this ICanvas canvas, double x, double y, double width, double height, Color color)
        {
            canvas.DrawRectangle(new Rect(new Point(x, y), new Size(width, height)), null, new SolidBrush(color));
        }
    }

    internal class GdiImage : IImage
    {
        internal readonly Gdi.Bitmap Bitmap;

        internal GdiImage(Gdi.Bitmap bitmap)
        {
            Bitmap = bitmap;
        }

        public void SaveAsPng(Stream stream)
        {
            Bitmap.Save(stream, ImageFormat.Png);
        }
    }

    internal class GdiPlatform : IPlatform
    {
        // The file is copied into memory so it is not kept locked.
        public IImage LoadImage(string path)
        {
            using (var b = new Gdi.Bitmap(path)) return new GdiImage(new Gdi.Bitmap(b));
        }

        public IImageCanvas CreateImageCanvas(Size size, double scale = 1, bool opaque = false)
        {
            return new GdiCanvas(size, scale, opaque);
        }
    }

    // An opaque canvas starts white, any other transparent.
    internal class GdiCanvas : IImageCanvas
    {
        private readonly Gdi.Bitmap bitmap;
        private readonly Gdi.Graphics g;

        internal GdiCanvas(Size size, double scale, bool opaque)
        {
            Size = size;
            bitmap = new Gdi.Bitmap((int)Math.Ceiling(size.Width * scale), (int)Math.Ceiling(size.Height * scale),
                opaque ? PixelFormat.Format24bppRgb : PixelFormat.Format32bppArgb);
            g = Gdi.Graphics.FromImage(bitmap);
            g.Clear(opaque ? Gdi.Color.White : Gdi.Color.Transparent);
            g.ScaleTransform((float)scale, (float)scale);
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.TextRenderingHint = TextRenderingHint.AntiAlias;
        }

        public Size Size { get; }

        public IImage GetImage()
        {
            g.Flush();
            return new GdiImage(bitmap);
        }

        public void DrawLine(Point start, Point end, Pen pen)
        {
            using (var p = new Gdi.Pen(pen.Color.ToGdi(), (float)pen.Width))
                g.DrawLine(p, (float)start.X, (float)start.Y, (float)end.X, (float)end.Y);
        }

        public void DrawRectangle(Rect frame, Pen pen = null, Brush brush = null)
        {
            Gdi.RectangleF r = frame.ToGdi();
            if (brush != null)
                using (Gdi.Brush b = brush.ToGdi()) g.FillRectangle(b, r);
            if (pen != null)
                using (var p = new Gdi.Pen(pen.Color.ToGdi(), (float)pen.Width)) g.DrawRectangle(p, r.X, r.Y, r.Width, r.Height);
        }

        /// <summary>
        /// This stub ignores the alignment argument and always starts the text at frame.X, whereas
        /// NGraphics uses the alignment to place the text.
        /// </summary>
        public void DrawText(string text, Rect frame, Font font, TextAlignment alignment = TextAlignment.Left, Pen pen = null, Brush brush = null)
        {
            using (var f = new Gdi.Font(font.Family, (float)font.Size, Gdi.GraphicsUnit.Pixel))
            using (Gdi.Brush b = brush != null ? brush.ToGdi() : new Gdi.SolidBrush(pen != null ? pen.Color.ToGdi() : Gdi.Color.Black))
            {
                float ascent = f.Size * f.FontFamily.GetCellAscent(f.Style) / f.FontFamily.GetEmHeight(f.Style);
                g.DrawString(text ?? "", f, b, (float)frame.X, (float)frame.Y - ascent, Gdi.StringFormat.GenericTypographic);
            }
        }

        public void DrawImage(IImage image, Rect frame, double alpha = 1)
        {
            Gdi.Bitmap bmp = ((GdiImage)image).Bitmap;
            Gdi.RectangleF r = frame.ToGdi();
            using (var attrs = new ImageAttributes())
            {
                attrs.SetColorMatrix(new ColorMatrix { Matrix33 = (float)alpha });
                g.DrawImage(bmp, new[] { r.Location, new Gdi.PointF(r.Right, r.Top), new Gdi.PointF(r.Left, r.Bottom) },
                    new Gdi.RectangleF(0, 0, bmp.Width, bmp.Height), Gdi.GraphicsUnit.Pixel, attrs);
            }
        }
    }
}
