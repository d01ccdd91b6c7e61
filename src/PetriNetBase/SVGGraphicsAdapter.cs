/*
 * Records drawing calls as SVG elements in an in-memory XML document and writes that document to
 * the file once, on Dispose. Each drawing method builds its element through Add, which appends it
 * to the svg root, and Stroke adds the pen attributes. Extend grows a shared width and height so
 * the canvas holds everything drawn so far. Text is measured with the Graphics of a 1×1 bitmap, so
 * no screen surface is needed. Dispose must come after all drawing, because calls made after it
 * are never written.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Text;
using System.Xml;

namespace PetriNetBase
{
    /// <summary>
    /// Collects the drawing calls as SVG elements and writes them to the file on Dispose.
    /// </summary>
    public class SVGGraphicsAdapter : GraphicsAdapter, IDisposable
    {
        private const string SvgNamespace = "http://www.w3.org/2000/svg";

        private readonly string fileName;
        private readonly XmlDocument document = new XmlDocument();
        private readonly XmlElement root;
        private readonly Graphics measureGraphics;
        private readonly Bitmap measureBitmap = new Bitmap(1, 1);
        private int width = 1;
        private int height = 1;
        private bool disposed;

        public SVGGraphicsAdapter(string fileName)
        {
            this.fileName = fileName;
            root = document.CreateElement("svg", SvgNamespace);
            root.SetAttribute("version", "1.1");
            document.AppendChild(root);
            measureGraphics = Graphics.FromImage(measureBitmap);
        }

        /// <summary>
        /// The "0.##" format keeps at most two decimals in the invariant culture, so 12.345 becomes
        /// "12.35" and 3.0 becomes "3", and the decimal separator is never a comma.
        /// </summary>
        private static string Number(double value)
        {
            return value.ToString("0.##", CultureInfo.InvariantCulture);
        }

        private static string ColorOf(Color color)
        {
            // A fully transparent colour becomes "none"; any other alpha is dropped, so a
            // half-transparent red is written as "#ff0000".
            return color.A == 0 ? "none" : string.Format("#{0:x2}{1:x2}{2:x2}", color.R, color.G, color.B);
        }

        private static Color ColorOf(Brush brush)
        {
            // Only a solid brush keeps its colour; a brush of any other kind is drawn black.
            SolidBrush solid = brush as SolidBrush;
            return solid != null ? solid.Color : Color.Black;
        }

        private void Extend(double x, double y)
        {
            // Adds a two-pixel margin past the rounded-up coordinate, so x 10.2 makes the width at
            // least 13; both sizes start at 1 and only ever grow.
            width = Math.Max(width, (int)Math.Ceiling(x) + 2);
            height = Math.Max(height, (int)Math.Ceiling(y) + 2);
        }

        private XmlElement Add(string name, params string[] attributes)
        {
            XmlElement element = document.CreateElement(name, SvgNamespace);
            // Attributes come as name/value pairs; if a name has no value after it, the i + 1 <
            // Length guard skips that name.
            for (int i = 0; i + 1 < attributes.Length; i += 2)
                element.SetAttribute(attributes[i], attributes[i + 1]);
            root.AppendChild(element);
            return element;
        }

        private void Stroke(XmlElement element, Pen pen)
        {
            element.SetAttribute("stroke", ColorOf(pen.Color));
            element.SetAttribute("stroke-width", Number(pen.Width));
            // Every dash style other than solid gets the same fixed 4,3 pattern.
            if (pen.DashStyle != DashStyle.Solid)
                element.SetAttribute("stroke-dasharray", "4,3");
        }

        public override void DrawLine(Pen pen, Point p1, Point p2)
        {
            Stroke(Add("line", "x1", Number(p1.X), "y1", Number(p1.Y), "x2", Number(p2.X), "y2", Number(p2.Y)), pen);
            // Only the larger end coordinates count, so a negative coordinate never shrinks the
            // canvas.
            Extend(Math.Max(p1.X, p2.X), Math.Max(p1.Y, p2.Y));
        }

        public override void DrawRectangle(Pen pen, int x, int y, int width, int height)
        {
            XmlElement e = Add("rect", "x", Number(x), "y", Number(y), "width", Number(width), "height", Number(height), "fill", "none");
            Stroke(e, pen);
            Extend(x + width, y + height);
        }

        public override void FillRectangle(Brush brush, int x, int y, int width, int height)
        {
            Add("rect", "x", Number(x), "y", Number(y), "width", Number(width), "height", Number(height), "fill", ColorOf(ColorOf(brush)));
            Extend(x + width, y + height);
        }

        public override void DrawEllipse(Pen pen, int x, int y, int width, int height)
        {
            // SVG gives an ellipse by its centre and radii, so the bounding box is converted: a
            // box at 10,20 sized 30×40 gives cx 25, cy 40, rx 15 and ry 20.
            XmlElement e = Add("ellipse", "cx", Number(x + width / 2.0), "cy", Number(y + height / 2.0),
                "rx", Number(width / 2.0), "ry", Number(height / 2.0), "fill", "none");
            Stroke(e, pen);
            Extend(x + width, y + height);
        }

        public override void FillEllipse(Brush brush, int x, int y, int width, int height)
        {
            Add("ellipse", "cx", Number(x + width / 2.0), "cy", Number(y + height / 2.0),
                "rx", Number(width / 2.0), "ry", Number(height / 2.0), "fill", ColorOf(ColorOf(brush)));
            Extend(x + width, y + height);
        }

        public override void FillPolygon(Brush brush, Point[] points)
        {
            StringBuilder list = new StringBuilder();
            foreach (Point p in points)
            {
                // SVG expects "x,y x,y" pairs; the trailing space is trimmed when the element is
                // added.
                list.Append(Number(p.X)).Append(',').Append(Number(p.Y)).Append(' ');
                Extend(p.X, p.Y);
            }
            Add("polygon", "points", list.ToString().Trim(), "fill", ColorOf(ColorOf(brush)));
        }

        public override void DrawString(string text, Font font, Brush brush, PointF point)
        {
            // The measured size only extends the canvas; the font size is written in pixels at 96
            // per inch, so 12 pt becomes 16.
            SizeF size = MeasureString(text, font);
            // SVG places text by its baseline; the ascent of the font is about four fifths of
            // its height.
            XmlElement e = Add("text", "x", Number(point.X), "y", Number(point.Y + font.Size * 1.1),
                "font-family", font.FontFamily.Name + ", sans-serif", "font-size", Number(font.SizeInPoints * 96 / 72),
                "fill", ColorOf(ColorOf(brush)));
            e.InnerText = text;
            Extend(point.X + size.Width, point.Y + size.Height);
        }

        public override SizeF MeasureString(string text, Font font)
        {
            return measureGraphics.MeasureString(text, font);
        }

        public void Dispose()
        {
            // A second Dispose neither rewrites the file nor disposes the measuring objects twice.
            if (disposed)
                return;
            disposed = true;
            // The canvas size comes from the extent built up by every shape drawn before Dispose.
            root.SetAttribute("width", Number(width));
            root.SetAttribute("height", Number(height));
            // The encoding is UTF-8 with no byte order mark.
            XmlWriterSettings settings = new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false) };
            using (XmlWriter writer = XmlWriter.Create(fileName, settings))
            {
                document.Save(writer);
            }
            measureGraphics.Dispose();
            measureBitmap.Dispose();
        }
    }
}
