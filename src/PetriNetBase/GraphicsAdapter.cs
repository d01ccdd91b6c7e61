using System.Drawing;

namespace PetriNetBase
{
    /// <summary>
    /// The drawing calls that the net and the designer grid use, so that the same drawing code
    /// can paint the screen or write an SVG file.
    /// </summary>
    public abstract class GraphicsAdapter
    {
        public abstract void DrawLine(Pen pen, Point p1, Point p2);

        public abstract void DrawRectangle(Pen pen, int x, int y, int width, int height);

        public abstract void FillRectangle(Brush brush, int x, int y, int width, int height);

        public abstract void DrawEllipse(Pen pen, int x, int y, int width, int height);

        public abstract void FillEllipse(Brush brush, int x, int y, int width, int height);

        public abstract void FillPolygon(Brush brush, Point[] points);

        /// <summary>
        /// Draws the text with its top left corner at the point.
        /// </summary>
        public abstract void DrawString(string text, Font font, Brush brush, PointF point);

        public abstract SizeF MeasureString(string text, Font font);
    }

    /// <summary>
    /// Paints on a System.Drawing surface: the canvas, the overview or a bitmap.
    /// </summary>
    public class ScreenGraphicsAdapter : GraphicsAdapter
    {
        private readonly Graphics graphics;

        public ScreenGraphicsAdapter(Graphics g)
        {
            graphics = g;
        }

        public override void DrawLine(Pen pen, Point p1, Point p2)
        {
            graphics.DrawLine(pen, p1, p2);
        }

        public override void DrawRectangle(Pen pen, int x, int y, int width, int height)
        {
            graphics.DrawRectangle(pen, x, y, width, height);
        }

        public override void FillRectangle(Brush brush, int x, int y, int width, int height)
        {
            graphics.FillRectangle(brush, x, y, width, height);
        }

        public override void DrawEllipse(Pen pen, int x, int y, int width, int height)
        {
            graphics.DrawEllipse(pen, x, y, width, height);
        }

        public override void FillEllipse(Brush brush, int x, int y, int width, int height)
        {
            graphics.FillEllipse(brush, x, y, width, height);
        }

        public override void FillPolygon(Brush brush, Point[] points)
        {
            graphics.FillPolygon(brush, points);
        }

        public override void DrawString(string text, Font font, Brush brush, PointF point)
        {
            graphics.DrawString(text, font, brush, point);
        }

        public override SizeF MeasureString(string text, Font font)
        {
            return graphics.MeasureString(text, font);
        }
    }
}
