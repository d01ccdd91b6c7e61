using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Xml;

namespace PetriNetBase
{
    /// <summary>
    /// A place or a transition of any kind: it has a position, a name and edges.
    /// </summary>
    [Serializable]
    public abstract class Node : Element
    {
        /// <summary>
        /// Radius of the round nodes; every node fits within 15 pixels of its centre.
        /// </summary>
        public const int Radius = 12;

        /// <summary>
        /// Margin around a node's shape that another node's centre must keep off.
        /// </summary>
        public const int DrawingMargin = 15;

        private string name;
        private Point coordinate;
        private bool nameVisible = true;
        private Directions textAlign = Directions.South;

        protected Node(PetriNet containingNet)
            : base(containingNet)
        {
        }

        /// <summary>
        /// Reads the identifier, name, position and label placement of a PNML node.
        /// </summary>
        protected Node(PetriNet containingNet, XmlNode pnmlNode)
            : base(containingNet)
        {
            Id = pnmlNode.Attributes["id"].Value;
            name = pnmlNode["name"] != null ? XmlHelper.GetTextOrValue(pnmlNode["name"]) : Id;
            XmlNode graphics = pnmlNode["graphics"];
            if (graphics != null && graphics["position"] != null)
                coordinate = XmlHelper.GetPointFromNode(graphics["position"]);
            ReadLabelPlacement(XmlHelper.GetToolspecificNode(pnmlNode.ChildNodes));
        }

        [Description("Name of the node.")]
        public virtual string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Centre of the node.
        /// </summary>
        [Description("Centre of the node on the canvas.")]
        public Point Coordinate
        {
            get { return coordinate; }
            set { coordinate = value; }
        }

        [Description("Whether the name is drawn beside the node.")]
        public bool NameVisible
        {
            get { return nameVisible; }
            set { nameVisible = value; }
        }

        [Description("Side of the node where the name is drawn.")]
        public Directions TextAlign
        {
            get { return textAlign; }
            set { textAlign = value; }
        }

        /// <summary>
        /// The node of the parent net that this node stands for; null for an ordinary node.
        /// </summary>
        [Browsable(false)]
        public virtual Node ReferenceParent
        {
            get { return null; }
        }

        /// <summary>
        /// The rectangle around the node's shape.
        /// </summary>
        [Browsable(false)]
        public abstract Rectangle Bounds { get; }

        /// <summary>
        /// True for the nodes drawn as a circle.
        /// </summary>
        protected virtual bool IsRound
        {
            get { return false; }
        }

        protected static Rectangle BoundsAround(Point centre, int halfWidth, int halfHeight)
        {
            return new Rectangle(centre.X - halfWidth, centre.Y - halfHeight, 2 * halfWidth, 2 * halfHeight);
        }

        public override string GetDescription()
        {
            return KindName + " " + Id + " (" + Name + ")";
        }

        #region Geometry

        /// <summary>
        /// The point where the line from the centre towards the given point leaves the outline.
        /// </summary>
        public Point GetIntersection(Point towards)
        {
            double dx = towards.X - coordinate.X;
            double dy = towards.Y - coordinate.Y;
            if (dx == 0 && dy == 0)
                return coordinate;

            double scale;
            if (IsRound)
            {
                scale = Radius / Math.Sqrt(dx * dx + dy * dy);
            }
            else
            {
                Rectangle b = Bounds;
                double sx = dx == 0 ? double.MaxValue : (b.Width / 2.0) / Math.Abs(dx);
                double sy = dy == 0 ? double.MaxValue : (b.Height / 2.0) / Math.Abs(dy);
                scale = Math.Min(sx, sy);
            }
            return new Point((int)Math.Round(coordinate.X + dx * scale), (int)Math.Round(coordinate.Y + dy * scale));
        }

        public override bool InSelectionArea(Point coord)
        {
            if (IsRound)
                return GeometryHelper.Distance(coord, coordinate) <= Radius + 1;
            Rectangle b = Bounds;
            b.Inflate(2, 2);
            return b.Contains(coord);
        }

        public override bool InDrawingArea(Point coord)
        {
            Rectangle b = Bounds;
            b.Inflate(DrawingMargin, DrawingMargin);
            return b.Contains(coord);
        }

        public override bool InRectangle(Rectangle rect)
        {
            return rect.Contains(Bounds);
        }

        public override void Move(Point diff)
        {
            coordinate.Offset(diff);
        }

        #endregion

        #region Edges and references

        /// <summary>
        /// The edges of the node's net that end (input) or start (output) at the node.
        /// </summary>
        protected List<Edge> ScanEdges(bool input)
        {
            List<Edge> result = new List<Edge>();
            if (ContainingNet == null)
                return result;
            foreach (Element element in ContainingNet.Elements)
            {
                Edge edge = element as Edge;
                if (edge != null && (input ? edge.Target : edge.Source) == this)
                    result.Add(edge);
            }
            return result;
        }

        public bool HasParentReference()
        {
            return ReferenceParent != null;
        }

        /// <summary>
        /// The reference places of the hierarchy that stand for this node.
        /// </summary>
        internal List<ReferencePlace> ChildReferences()
        {
            if (ContainingNet == null)
                return new List<ReferencePlace>();
            return ContainingNet.GetRootNet().AllElements().OfType<ReferencePlace>()
                .Where(r => r.ReferenceParent == this).ToList();
        }

        public bool HasChildReferences()
        {
            return ChildReferences().Count > 0;
        }

        /// <summary>
        /// Removes the reference places that stand for this node, with their visual edges.
        /// </summary>
        public void DeleteChildReferences()
        {
            foreach (ReferencePlace reference in ChildReferences())
                reference.Kill();
        }

        /// <summary>
        /// Removes the node with its edges and the references that stand for it.
        /// </summary>
        public override void Kill()
        {
            DeleteChildReferences();
            foreach (Edge edge in ScanEdges(true).Concat(ScanEdges(false)).ToList())
                edge.Kill();
            base.Kill();
        }

        /// <summary>
        /// Starts the token game: the current marking becomes the initial one.
        /// </summary>
        protected internal virtual void ResetMarking()
        {
        }

        #endregion

        #region Drawing

        protected void DrawCircle(GraphicsAdapter g, Color fill, bool dashed)
        {
            Rectangle b = Bounds;
            using (Brush brush = new SolidBrush(fill))
                g.FillEllipse(brush, b.X, b.Y, b.Width, b.Height);
            using (Pen pen = new Pen(LineColor, LineWidth))
            {
                if (dashed)
                    pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                g.DrawEllipse(pen, b.X, b.Y, b.Width, b.Height);
            }
        }

        protected void DrawBox(GraphicsAdapter g, Color fill, Color border)
        {
            Rectangle b = Bounds;
            using (Brush brush = new SolidBrush(fill))
                g.FillRectangle(brush, b.X, b.Y, b.Width, b.Height);
            using (Pen pen = new Pen(Selected || Highlighted ? LineColor : border, LineWidth))
                g.DrawRectangle(pen, b.X, b.Y, b.Width, b.Height);
        }

        /// <summary>
        /// Draws up to four tokens as dots in the circle and more as a number.
        /// </summary>
        protected void DrawTokens(GraphicsAdapter g, int count)
        {
            if (count == 0)
                return;
            using (Brush brush = new SolidBrush(Color.Black))
            {
                if (count < 0 || count > 4)
                {
                    string text = count.ToString(CultureInfo.InvariantCulture);
                    SizeF size = g.MeasureString(text, VisualizeSettings.Font);
                    g.DrawString(text, VisualizeSettings.Font, brush,
                        new PointF(coordinate.X - size.Width / 2, coordinate.Y - size.Height / 2));
                    return;
                }
                Point[][] layouts =
                {
                    new[] { new Point(0, 0) },
                    new[] { new Point(-4, 0), new Point(4, 0) },
                    new[] { new Point(0, -4), new Point(-4, 3), new Point(4, 3) },
                    new[] { new Point(-4, -4), new Point(4, -4), new Point(-4, 4), new Point(4, 4) }
                };
                foreach (Point offset in layouts[count - 1])
                    g.FillEllipse(brush, coordinate.X + offset.X - 3, coordinate.Y + offset.Y - 3, 6, 6);
            }
        }

        /// <summary>
        /// Draws a text outside the node's shape on the given side.
        /// </summary>
        protected void DrawLabel(GraphicsAdapter g, string text, Directions side)
        {
            if (string.IsNullOrEmpty(text))
                return;
            SizeF size = g.MeasureString(text, VisualizeSettings.Font);
            Rectangle b = Bounds;
            PointF at;
            switch (side)
            {
                case Directions.North:
                    at = new PointF(coordinate.X - size.Width / 2, b.Top - size.Height - 1);
                    break;
                case Directions.East:
                    at = new PointF(b.Right + 3, coordinate.Y - size.Height / 2);
                    break;
                case Directions.West:
                    at = new PointF(b.Left - size.Width - 3, coordinate.Y - size.Height / 2);
                    break;
                default:
                    at = new PointF(coordinate.X - size.Width / 2, b.Bottom + 1);
                    break;
            }
            using (Brush brush = new SolidBrush(Color.Black))
                g.DrawString(text, VisualizeSettings.Font, brush, at);
        }

        protected void DrawName(GraphicsAdapter g)
        {
            if (VisualizeSettings.ShowNames && nameVisible)
                DrawLabel(g, Name, textAlign);
        }

        #endregion

        #region PNML

        protected void ReadLabelPlacement(XmlNode toolspecific)
        {
            string align = XmlHelper.GetToolspecificValue(toolspecific, "textalign");
            if (align != null)
                textAlign = (Directions)Enum.Parse(typeof(Directions), align);
            if (toolspecific != null && toolspecific["textvisible"] != null && toolspecific["textvisible"].Attributes["visible"] != null)
                nameVisible = toolspecific["textvisible"].Attributes["visible"].Value != "false";
        }

        /// <summary>
        /// Writes the name and position of the node.
        /// </summary>
        protected void WriteNameAndPosition(XmlWriter writer)
        {
            XmlHelper.WriteLabel(writer, "name", Name);
            writer.WriteStartElement("graphics");
            XmlHelper.WritePoint(writer, "position", coordinate);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes where the name is drawn, inside a toolspecific element.
        /// </summary>
        protected void WriteLabelPlacement(XmlWriter writer)
        {
            writer.WriteElementString("textalign", textAlign.ToString());
            writer.WriteStartElement("textvisible");
            writer.WriteAttributeString("visible", nameVisible ? "true" : "false");
            writer.WriteEndElement();
        }

        #endregion
    }
}
