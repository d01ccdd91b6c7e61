/*
 * Draws a snapping grid on the designer surface and snaps points to it, using style, cell size and
 * visibility read from application settings. The constructor and Refresh load the same three
 * values, so after settings change, Refresh must run before drawing or snapping reflects them.
 * Draw picks the line or dot renderer. GetNearestGridPoint uses GetGridRectanglePoints to find the
 * enclosing cell corners.
 */
using System.Collections.Generic;
using System.Drawing;
using PetriNetBase;

namespace PetriTool
{
    public class DesignerGrid
    {
        private DesignerGridStyle gridStyle;
        private Size gridSize;
        private bool showGrid;

        public DesignerGrid()
        {
            gridStyle = (DesignerGridStyle)Properties.Settings.Default.GridStyle;
            gridSize = new Size(Properties.Settings.Default.GridWidth, Properties.Settings.Default.GridHeight);
            showGrid = Properties.Settings.Default.ShowGrid;
        }

        public int GridWidth { get { return gridSize.Width; } }
        public int GridHeight { get { return gridSize.Height; } }

        /// <summary>
        /// Re-reads the settings the constructor loaded; without it, a changed grid style or size
        /// stays stale.
        /// </summary>
        public void Refresh()
        {
            gridStyle = (DesignerGridStyle)Properties.Settings.Default.GridStyle;
            gridSize = new Size(Properties.Settings.Default.GridWidth, Properties.Settings.Default.GridHeight);
            showGrid = Properties.Settings.Default.ShowGrid;
        }

        void DrawGridLines(GraphicsAdapter g, int Width, int Height)
        {
            var brush = new SolidBrush(Color.LightBlue);
            var pen = new Pen(brush, 1);

            // The strict bound means a line falling exactly on Width or Height is not drawn. The
            // dot renderer below uses inclusive bounds.
            for (int i = 0; i < Width; i += gridSize.Width)
            {
                g.DrawLine(pen, new Point(i, 0), new Point(i, Height));
            }
            for (int i = 0; i < Height; i += gridSize.Height)
            {
                g.DrawLine(pen, new Point(0, i), new Point(Width, i));
            }

            pen.Dispose();
            brush.Dispose();
        }

        void DrawGridDots(GraphicsAdapter g, int Width, int Height)
        {
            var brush = new SolidBrush(Color.LightBlue);
            var pen = new Pen(brush, 1);

            // Inclusive bounds put dots on the far edges too. With a width of 100 and a cell width
            // of 20, dots fall at x = 0, 20, …, 100.
            for (int i = 0; i <= Width; i += gridSize.Width)
            {
                for (int j = 0; j <= Height; j += gridSize.Height)
                {
                    g.DrawRectangle(pen, i, j, 1, 1);
                }
            }

            pen.Dispose();
            brush.Dispose();
        }

        public void Draw(GraphicsAdapter g, int width, int height)
        {
            // When the grid is hidden, nothing is drawn for either style.
            if (!showGrid) return;

            switch (gridStyle)
            {
                case DesignerGridStyle.Lines:
                    DrawGridLines(g, width, height);
                    break;

                case DesignerGridStyle.Dots:
                    DrawGridDots(g, width, height);
                    break;

                // Any style other than Lines or Dots draws nothing.
                default:
                    break;
            }
        }

        /// <summary>
        /// Returns the grid lines bounding p on each axis. A coordinate already on a grid line
        /// collapses both bounds to itself. For example, with a 10×10 grid and p = (23, 40), x1 =
        /// 20, x2 = 30, and y1 = y2 = 40. Grid sizes must be non-zero, or the modulo throws
        /// DivideByZeroException.
        /// </summary>
        void GetGridRectanglePoints(Point p, out int x1, out int x2, out int y1, out int y2)
        {
            if (p.X % gridSize.Width == 0)
            {
                x1 = x2 = p.X;
            }
            else
            {
                x1 = (p.X / gridSize.Width) * gridSize.Width;
                x2 = ((p.X / gridSize.Width) + 1) * gridSize.Width;
            }

            if (p.Y % gridSize.Height == 0)
            {
                y1 = y2 = p.Y;
            }
            else
            {
                y1 = (p.Y / gridSize.Height) * gridSize.Height;
                y2 = ((p.Y / gridSize.Height) + 1) * gridSize.Height;
            }
        }

        /// <summary>
        /// With AlignToGrid off, the point is returned unchanged. Otherwise the nearest of the four
        /// cell corners is chosen. For (23, 40) on a 10×10 grid, the candidates are (20,40) and
        /// (30,40), each listed twice, and (20,40) wins at distance 3.
        /// </summary>
        public Point GetNearestGridPoint(Point p)
        {
            if (!Properties.Settings.Default.AlignToGrid)
                return p;

            // calculating grid rectangle
            double min = double.MaxValue;
            Point minP = new Point();
            int x1, x2, y1, y2;
            GetGridRectanglePoints(p, out x1, out x2, out y1, out y2);
            var points = new List<Point>();
            points.Add(new Point(x1, y1));
            points.Add(new Point(x2, y1));
            points.Add(new Point(x1, y2));
            points.Add(new Point(x2, y2));

            // finding nearest
            for (int i = 0; i < points.Count; i++)
            {
                double d = GeometryHelper.Distance(points[i], p);
                // The strict comparison keeps the earliest corner on a distance tie.
                if (d < min)
                {
                    min = d;
                    minP = points[i];
                }
            }

            return minP;
        }
    }
}
