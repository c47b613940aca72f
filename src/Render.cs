/*
 * Draws one record, made of a title, labelled field values and a set of images, onto a fixed-size
 * canvas and returns it as PNG bytes. Callers set the public options, the fonts through the
 * Set*Font methods and the content through SetFieldNames, SetFieldValues and SetImagePaths, then
 * call RenderRecord. RenderRecord picks one of four layouts. RenderHorizontal and RenderVertical
 * split the canvas by ImageSpace percent, place the title and a grid of label and value columns,
 * then hand the opposite band to RenderHorizontalImages or RenderVerticalImages, which size each
 * image with CalculateAspectDimensions. The frame is drawn last, over everything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing.Imaging;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace DB
{
    class Render
    {
        ///////////
        // public
        ///////////
        public string RecordTitle { get; set; }
        /// <summary>
        /// Indexed by image position, so when IncludeImageTitles is on it needs an entry for every
        /// index of the image path list.
        /// </summary>
        public List<string> ImageTitles { get; set; }
        public bool IncludeRecordTitle { get; set; }
        public bool IncludeImageTitles { get; set; }
        public bool IncludeFieldLabels { get; set; }
        public bool IncludeFrame { get; set; }
        public bool IncludeImageDivider { get; set; }
        /// <summary>
        /// RecordMargin is in canvas units; ImageSpace is the percentage of canvas width or height
        /// given to images.
        /// </summary>
        public double RecordMargin { get; set; }
        public double ImageSpace { get; set; }
        public Color BorderColor { get; set; }
        public Color ReportFontColor { get; set; }
        public Color ImageTitleFontColor { get; set; }
        /// <summary>
        /// Number of label and value columns; it gets no default here and must be at least 1 before
        /// rendering, because the layouts divide by it with integer division.
        /// </summary>
        public int TextColumns { get; set; }

        ///////////
        // private
        ///////////
        private NGraphics.Font _textFont = new NGraphics.Font();
        private NGraphics.Font _titleFont = new NGraphics.Font();
        private NGraphics.Font _imageTitleFont = new NGraphics.Font();
        private List<string> _fieldNames = new List<string>();
        private List<string> _fieldValues = new List<string>();
        private List<string> _imagePaths = new List<string>();
        /// <summary>
        /// Created once in the constructor and drawn on by every render call; nothing in this class
        /// clears it between records.
        /// </summary>
        private NGraphics.IImageCanvas _canvas;
        /// <summary>
        /// Line heights set by the Set*Font methods; AddTitle returns _textHeight as the space the
        /// title takes.
        /// </summary>
        private double _textHeight;
        private double _titleHeight;
        private double _imageTitleHeight;

        ///////////
        // constructor
        ///////////
        public Render(int x, int y)
        {
            // initialize canvas
            NGraphics.Size size = new NGraphics.Size(x, y);
            _canvas = NGraphics.Platforms.Current.CreateImageCanvas(size, opaque: true);

            // set control defaults
            IncludeRecordTitle = true;
            // ImageSpace, TextColumns and the colours keep their type defaults unless the caller
            // sets them.
            IncludeImageTitles = false;
            IncludeFieldLabels = true;
            IncludeFrame = true;
            IncludeImageDivider = true;
            RecordMargin = 10;
        }

        /// <summary>
        /// Longest entry from the last SetFieldNames call; the layouts multiply its length by the
        /// text font size to place the value column.
        /// </summary>
        string _longestName;

        /// <summary>
        /// Triples the size and turns the height into height * 3 + 10, so size 10 and height 12
        /// give a font size of 30 and a line height of 46. The layouts use the font size, not the
        /// height, as the row spacing.
        /// </summary>
        public void SetTextFont(string family, double size, double height)
        {
            _textFont.Family = family;
            _textFont.Size = size * 3;
            _textHeight = height * 3 + 10;
        }

        /// <summary>
        /// Unlike SetTextFont, the size is used as given; only the height is scaled.
        /// </summary>
        public void SetTitleFont(string family, double size, double height)
        {
            _titleFont.Family = family;
            _titleFont.Size = size;
            _titleHeight = height * 3 + 10;
        }

        public void SetImageTitleFont(string family, double size, double height)
        {
            _imageTitleFont.Family = family;
            _imageTitleFont.Size = size;
            _imageTitleHeight = height * 3 + 10;
        }

        /// <summary>
        /// Copies the names into the class's own list, so later changes to the caller's list do not
        /// affect rendering. The list must hold at least one name, since First throws on an empty
        /// sequence; among names tied for greatest length the first one wins.
        /// </summary>
        public void SetFieldNames(List<string> fieldNames)
        {
            _fieldNames.Clear();
            foreach (string f in fieldNames)
            {
                _fieldNames.Add(f);
            }

            _longestName = _fieldNames.OrderByDescending(s => s.Length).First();
        }

        /// <summary>
        /// Values pair with names by index and are split into columns by the thresholds computed
        /// from the name count.
        /// </summary>
        public void SetFieldValues(List<string> fieldValues)
        {
            _fieldValues.Clear();
            foreach (string f in fieldValues)
            {
                _fieldValues.Add(f);
            }
        }

        public void SetImagePaths(List<string> imagePaths)
        {
            _imagePaths.Clear();
            foreach (string f in imagePaths)
            {
                _imagePaths.Add(f);
            }
        }

        ///////////
        // basic draw functions
        ///////////
        public void DrawRectangle(double x, double y, double width, double height, NGraphics.Color color)
        {
            NGraphics.Pen pen = new NGraphics.Pen(color, 1);
            NGraphics.CanvasEx.DrawRectangle(_canvas, x, y, width, height, pen, null);
        }

        public void DrawLine(double x, double y, double ex, double ey, NGraphics.Color color)
        {
            NGraphics.CanvasEx.DrawLine(_canvas, x, y, ex, ey, color, 1);
        }

        /// <summary>
        /// With no font given, the text font is used, as field labels and values pass none.
        /// </summary>
        public void DrawText(string text, double x, double y, NGraphics.Color color, NGraphics.Font drawFont = null)
        {
            if (drawFont == null) drawFont = _textFont;
            NGraphics.Pen pen = new NGraphics.Pen(color, 1);
            NGraphics.SolidBrush brush = new NGraphics.SolidBrush(color);
            // The one-unit rectangle only anchors left-aligned text at (x, y).
            NGraphics.Rect rect = new NGraphics.Rect(new NGraphics.Point(x, y), new NGraphics.Size(1));
            _canvas.DrawText(text, rect, drawFont, NGraphics.TextAlignment.Left, pen, brush);
        }

        public void AddImage()
        {
        }

        /// <summary>
        /// Scales each 0 to 255 channel, alpha included, to the 0 to 1 range: 255 becomes 1.0 and
        /// 51 becomes 0.2.
        /// </summary>
        public NGraphics.Color ToNColor(System.Drawing.Color org)
        {
            return new NGraphics.Color(Convert.ToDouble(org.R) / 255, Convert.ToDouble(org.G) / 255, Convert.ToDouble(org.B) / 255, Convert.ToDouble(org.A) / 255);
        }


        ////////////
        // Factored Drawing Functions
        ///////////
        public double AddTitle(double leftIndex, double topIndex)
        {
            if (IncludeRecordTitle == false) return 0;
            DrawText(RecordTitle, leftIndex, topIndex + _textFont.Size, ToNColor(ReportFontColor), _titleFont);
            return _textHeight;
        }

        /// <summary>
        /// Same pattern for one image, with index selecting the entry from ImageTitles.
        /// </summary>
        public double AddImageTitle(int index, double leftIndex, double topIndex)
        {
            if (IncludeImageTitles == false) return 0;
            DrawText(ImageTitles[index], leftIndex, topIndex + _imageTitleFont.Size, ToNColor(ImageTitleFontColor), _imageTitleFont);
            return _imageTitleHeight;
        }

        ////////////
        // final drawing functions
        ///////////
        public MemoryStream RenderRecord(int layout)
        {
			if (layout == 1)
				RenderHorizontal(false);
			else if (layout == 2)
				RenderHorizontal(true);
			else if (layout == 3)
				RenderVertical(true);
			else
				RenderVertical(false);
            

            if (IncludeFrame == true)
                DrawRectangle(0, 0, _canvas.Size.Width - 1, _canvas.Size.Height - 1, ToNColor(BorderColor));

            // Encodes the canvas as PNG into a new stream that the caller owns.
            MemoryStream m = new MemoryStream();
            _canvas.GetImage().SaveAsPng(m);

            return m;
        }

        public void RenderVertical(bool startleft)
        {
            double xc = RecordMargin;
            double yc = 40;
            // The text share of the width is width * (100 - ImageSpace) / 100, so a 1000-wide
            // canvas with ImageSpace 30 gives 700. With startleft false the text starts at 1000 -
            // 700 + 10 = 310, leaving the left 300 for images.
            double availableWidth = _canvas.Size.Width / (100.0 / (100.0 - ImageSpace));
            double xOrigin = RecordMargin;
            if (startleft == false)
                xOrigin = _canvas.Size.Width - availableWidth + RecordMargin;
            xc = xOrigin;
            double top = 40 + AddTitle(xc, 40);
            yc = top;

            // fields
            int count = 0;
            // Splits the names across TextColumns columns, with the remainder going one each to
            // the leftmost columns: 7 names in 3 columns give thresholds 3, 2, 2.
            int[] thresholds = new int[TextColumns];
            for (var i = 0; i < TextColumns; i++)
            {
                thresholds[i] = _fieldNames.Count / TextColumns;
            }
            int thres = _fieldNames.Count % TextColumns;
            for (var i = 0; i < thres; i++)
            {
                thresholds[i]++;
            }
            // lastbreak is the 1-based number of the current column; when count reaches that
            // column's threshold, drawing moves to the next column and back to the top.
            int lastbreak = 1;
            if (IncludeFieldLabels == true)
            {
                for (var i = 0; i < _fieldNames.Count; i++)
                {
                    DrawText(_fieldNames[i], xc, yc + count * _textFont.Size, ToNColor(ReportFontColor));
                    count++;
                    // move to next column
                    if (count == thresholds[lastbreak - 1])
                    {
                        // Label columns start at equal fractions of the text width: with width 700
                        // and 2 columns, the second starts at xOrigin + 350.
                        xc = (xOrigin) + (availableWidth / TextColumns * lastbreak);
                        yc = top;
                        count = 0;
                        lastbreak++;
                    }
                }
                // Places the value column right of the longest label, counting each character as
                // the font size divided by 1.3: an 8-character name at size 30 gives about 205
                // units past xOrigin. With labels off, xc stays at xOrigin and values start at the
                // text edge.
                xc = (xOrigin) + ((_longestName.Length * (_textFont.Size / 1.3)) + 20);
            }


            yc = top;
            count = 0;
            lastbreak = 1;
            for (var i = 0; i < _fieldValues.Count; i++)
            {
                // The colon goes 10 units left of each value, in the gap after the labels.
                if (IncludeFieldLabels == true)
                    DrawText(":", xc - 10, yc + count * _textFont.Size, ToNColor(ReportFontColor));              
                DrawText(_fieldValues[i], xc, yc + count * _textFont.Size, ToNColor(ReportFontColor));
                count++;
                // move to next column
                if (count == thresholds[lastbreak - 1])
                {
                    // Value columns after the first add the label-width estimate and the name
                    // length to their column start.
                    xc = (availableWidth / TextColumns * lastbreak) + _longestName.Length + (_longestName.Length * (_textFont.Size / 1.3)) + 20;
                    xc = xc + xOrigin;
                    yc = top;
                    count = 0;
                    lastbreak++;
                }
            }

            // clear off overlap from text onto image area
            NGraphics.CanvasEx.FillRectangle(_canvas, (xOrigin + availableWidth) - (RecordMargin * 2), 1, RecordMargin * 2, _canvas.Size.Height - 2, ToNColor(Color.White));

            // images
            RenderVerticalImages(!startleft);

        }

        /// <summary>
        /// Loads the file through System.Drawing only to read its width-to-height ratio, then fits
        /// the image into hAvailable by vAvailable. A landscape image (ratio above 1) first takes
        /// the full width, and any other image the full height; the result is then shrunk along
        /// whichever side still overflows. Ratio 2 in a 600 by 200 box gives copyh 600 and copyv
        /// 300, which exceeds 200, so copyh becomes 200 / 300 * 600 = 400 and copyv 200.
        /// </summary>
        public void CalculateAspectDimensions(string imagePath, double hAvailable, double vAvailable, out double copyh, out double copyv)
        {
            System.Drawing.Image image = System.Drawing.Image.FromFile(imagePath);

            copyh = hAvailable;
            copyv = vAvailable;

            double ratio = Convert.ToDouble(image.Width)/Convert.ToDouble(image.Height);
            image.Dispose();
            if (ratio > 1)
            {
                copyv = (1 / ratio) * copyh;
            }
            else
            {
                copyh = ratio * copyv;
            }
            if (copyv > vAvailable)
            {
                copyh = (vAvailable / copyv) * copyh;
                copyv = vAvailable;
            }
            if (copyh > hAvailable)
            {
                copyv = (hAvailable / copyh) * copyv;
                copyh = hAvailable;
            }
        }

        /// <summary>
        /// Stacks images in a band of ImageSpace percent of the width, giving each an equal slice
        /// of the height with 10 units between slices.
        /// </summary>
        public void RenderVerticalImages(bool startleft)
        {
            int margin = 10;
            if (_imagePaths.Count == 0) return;
            double originx = RecordMargin;
            double availableWidth = _canvas.Size.Width / (100.0 / (ImageSpace));
            double copyh = 0.0;
            double copyv = 0.0;
            double hAvailable = availableWidth - RecordMargin*3 ;
            // With width 1000, height 800, ImageSpace 30, RecordMargin 10 and 3 images, the band
            // is 300, hAvailable is 270 and vAvailable is 790 / 3 - 10, about 253.3. With
            // startleft false the band starts at x 700.
            double vAvailable = ((_canvas.Size.Height - RecordMargin) / _imagePaths.Count) - margin;

            if (startleft == false)
                originx = _canvas.Size.Width - (availableWidth);

            // white out the record framer
            NGraphics.CanvasEx.FillRectangle(_canvas, originx, 1, hAvailable, vAvailable, ToNColor(Color.White));

            for (var i = 0; i < _imagePaths.Count; i++)
            {
                // Missing files, and files with a PDF extension in any letter case, are skipped
                // but keep their slot, so later images stay in their own positions.
                if (File.Exists(_imagePaths[i]) == false) continue;
                if (Path.GetExtension(_imagePaths[i]).ToLower() == ".pdf") continue;
                NGraphics.IImage image = NGraphics.Platforms.Current.LoadImage(_imagePaths[i]);

                CalculateAspectDimensions(_imagePaths[i], hAvailable, vAvailable, out copyh, out copyv);

                double xVerticalOffset = originx + RecordMargin;
                // Narrower images are centred horizontally in their slot, while each starts at the
                // top of its slot.
                if (copyh < hAvailable)
                    xVerticalOffset += (hAvailable - copyh) / 2;
                _canvas.DrawImage(image, new NGraphics.Rect(new NGraphics.Point(xVerticalOffset, i * (vAvailable + (margin)) + RecordMargin), new NGraphics.Size(copyh, copyv)));
                if (IncludeImageTitles == true)
                    AddImageTitle(i, xVerticalOffset, i * (vAvailable + (margin)) + RecordMargin);
            }

            // The divider marks the band's inner edge: its left edge when it is on the right, or x
            // = availableWidth when it is on the left.
            if (IncludeImageDivider == true)
            {
                if (startleft == false)
                    DrawLine(originx, 0, originx, _canvas.Size.Height, this.ToNColor(BorderColor));
                else
                    DrawLine(availableWidth, 0, availableWidth, _canvas.Size.Height, this.ToNColor(BorderColor));
            }
        }

        public void RenderHorizontal(bool starttop)
        {
            double xc = RecordMargin;
            // The image band is ImageSpace percent of the height. With starttop false the band is
            // on top and the text begins 40 below it; otherwise the text starts at 40 and the band
            // is at the bottom.
            double availableHeight = _canvas.Size.Height * (ImageSpace / 100.0);
            double originy = 40;
            if (starttop == false)
                originy = availableHeight + 40;
            originy += AddTitle(xc, originy);

            // fields
            int count = 0;
            int[] thresholds = new int[TextColumns];
            for (var i = 0; i < TextColumns; i++)
            {
                thresholds[i] = _fieldNames.Count / TextColumns;
            }
            int thres = _fieldNames.Count % TextColumns;
            for (var i = 0; i < thres; i++)
            {
                thresholds[i]++;
            }
            int lastbreak = 1;
            if (IncludeFieldLabels == true)
            {
                for (var i = 0; i < _fieldNames.Count; i++)
                {
                    DrawText(_fieldNames[i], xc, originy + count * _textFont.Size, ToNColor(ReportFontColor));
                    count++;
                    // move to next column
                    if (count == thresholds[lastbreak - 1])
                    {
                        // Label columns start at equal fractions of the whole canvas width, with
                        // no margin added.
                        xc = (_canvas.Size.Width / TextColumns) * lastbreak;
                        count = 0;
                        lastbreak++;
                    }
                }
                // The value x is measured from 0 rather than RecordMargin, with the same
                // label-width estimate as the vertical layout.
                xc = (_longestName.Length * (_textFont.Size / 1.3)) + 20;
            }
            count = 0;
            lastbreak = 1;
            for (var i = 0; i < _fieldValues.Count; i++)
            {
                if (IncludeFieldLabels == true)
                    DrawText(":", xc - 10, originy + count * _textFont.Size, ToNColor(ReportFontColor));       
                DrawText(_fieldValues[i], xc, originy + count * _textFont.Size, ToNColor(ReportFontColor));
                count++;
                // move to next column
                if (count == thresholds[lastbreak - 1])
                {
                    xc = (_canvas.Size.Width / TextColumns) * lastbreak + _longestName.Length + (_longestName.Length * (_textFont.Size / 1.3)) + 20;
                    count = 0;
                    lastbreak++;
                }
            }

            // images
            RenderHorizontalImages(!starttop);
        }

        public void RenderHorizontalImages(bool starttop)
        {
            int margin = 10;
            if (_imagePaths.Count == 0) return;

            double y = 10;
            // Each image gets an equal share of the width less 10 between shares, and a height of
            // the band less two margins and the top offset. With width 1000, height 800,
            // ImageSpace 30, RecordMargin 10 and 3 images: copyh = 990 / 3 - 10 = 320, band 240,
            // copyv 210.
            double copyh = (_canvas.Size.Width - RecordMargin) / (_imagePaths.Count) - margin;
            double availableHeight = _canvas.Size.Height * (ImageSpace / 100.0);
            double copyv = availableHeight - RecordMargin*2 - y;

            if (starttop == false)
            {
                // For a bottom band, images start one margin below its top edge: 800 - 240 + 10 =
                // 570 in the example.
                y = (_canvas.Size.Height ) - (availableHeight ) + RecordMargin;

                // white out the record framer
                NGraphics.CanvasEx.FillRectangle(_canvas, 1, _canvas.Size.Height - availableHeight - (10), copyh * _imagePaths.Count - 2, copyv, ToNColor(Color.White));
            }
            else
            {
                // white out the record framer
                NGraphics.CanvasEx.FillRectangle(_canvas, 1, 1, copyh * _imagePaths.Count - 2, copyv - 2, ToNColor(Color.White));
            }

            for (var i = 0; i < _imagePaths.Count; i++)
            {
                // A missing file ends the method here, so no later image and no divider is drawn;
                // PDF files are skipped and keep their slot.
                if (File.Exists(_imagePaths[i]) == false) return;
                if (Path.GetExtension(_imagePaths[i]).ToLower() == ".pdf") continue;
                NGraphics.IImage image = NGraphics.Platforms.Current.LoadImage(_imagePaths[i]);

                double h = 0.0;
                double v = 0.0;
                CalculateAspectDimensions(_imagePaths[i], copyh, copyv, out h, out v);

                double yVerticalOffset = y;
                // Images shorter than the slot are centred vertically, and each slot starts copyh
                // + 10 after the previous one.
                if (v < copyv)
                    yVerticalOffset += (copyv - v) / 2;
                _canvas.DrawImage(image, new NGraphics.Rect(new NGraphics.Point(i * (copyh + margin) + RecordMargin, yVerticalOffset), new NGraphics.Size(h, v)));
                if (IncludeImageTitles == true)
                    AddImageTitle(i, i * (copyh + margin) + RecordMargin, yVerticalOffset);
            }

            // The divider sits at the band's inner edge: y = availableHeight for a top band, or
            // height - availableHeight for a bottom one.
            if (IncludeImageDivider == true)
            {
                if (starttop == true)
                    DrawLine(0, availableHeight, _canvas.Size.Width, availableHeight, ToNColor(BorderColor));
                else
                    DrawLine(0, _canvas.Size.Height - availableHeight, _canvas.Size.Width, _canvas.Size.Height - availableHeight, ToNColor(BorderColor));
            }
        }
    }
}
