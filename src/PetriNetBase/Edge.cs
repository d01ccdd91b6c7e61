using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Xml;
using PetriTool;

namespace PetriNetBase
{
    /// <summary>
    /// An arc from a place to a transition or back, with a weight and bend points.
    /// </summary>
    [Serializable]
    public class Edge : Element
    {
        /// <summary>
        /// How near a click must be to a section or bend point to hit it.
        /// </summary>
        private const int PointTolerance = 4;

        private Node source;
        private Node target;
        private int weight = 1;
        private List<Point> points;

        public Edge(PetriNet containingNet, Node source, Node target, List<Point> points)
            : base(containingNet)
        {
            this.source = source;
            this.target = target;
            this.points = new List<Point>(points ?? new List<Point>());
            GetNewID();
        }

        /// <summary>
        /// Reads a PNML arc. Source and target stay null when their identifiers are unknown.
        /// </summary>
        public Edge(PetriNet containingNet, XmlNode pnmlNode, Dictionary<string, Node> idDictionary)
            : base(containingNet)
        {
            Id = pnmlNode.Attributes["id"].Value;
            source = FindNode(containingNet, idDictionary, pnmlNode.Attributes["source"].Value);
            target = FindNode(containingNet, idDictionary, pnmlNode.Attributes["target"].Value);
            points = new List<Point>();
            if (pnmlNode["inscription"] != null)
                weight = int.Parse(XmlHelper.GetTextOrValue(pnmlNode["inscription"]).Trim(), CultureInfo.InvariantCulture);
            if (pnmlNode["graphics"] != null)
            {
                foreach (XmlNode child in pnmlNode["graphics"].ChildNodes)
                    if (child.LocalName == "position")
                        points.Add(XmlHelper.GetPointFromNode(child));
            }
        }

        /// <summary>
        /// Looks the node up among those read so far, then among the nodes of the net, where
        /// the reference places of a subnet are.
        /// </summary>
        private static Node FindNode(PetriNet net, Dictionary<string, Node> idDictionary, string id)
        {
            Node node;
            if (idDictionary.TryGetValue(id, out node))
                return node;
            return net.Elements.OfType<Node>().FirstOrDefault(n => n.Id == id);
        }

        protected override string IdPrefix { get { return "e"; } }

        protected override string KindName { get { return "Edge"; } }

        [Browsable(false)]
        public Node Source
        {
            get { return source; }
            set { source = value; EdgesChanged(); }
        }

        [Browsable(false)]
        public Node Target
        {
            get { return target; }
            set { target = value; EdgesChanged(); }
        }

        [Description("Number of tokens that one firing moves along the edge.")]
        public int Weight
        {
            get { return weight; }
            set
            {
                if (value < 1)
                    throw new ArgumentOutOfRangeException("value", "The weight must be at least 1.");
                weight = value;
            }
        }

        /// <summary>
        /// Bend points between the source and the target.
        /// </summary>
        [Browsable(false)]
        public List<Point> Points
        {
            get { return points; }
        }

        private static void EdgesChanged()
        {
            PetriNet.EdgesChanged();
        }

        public override string GetDescription()
        {
            return KindName + " " + Id + ": " + (source == null ? "?" : source.Id) + " -> "
                + (target == null ? "?" : target.Id) + ", weight " + weight.ToString(CultureInfo.InvariantCulture);
        }

        #region Geometry

        /// <summary>
        /// The drawn polyline: from the source's outline through the bend points to the
        /// target's outline.
        /// </summary>
        public List<Point> GetPath()
        {
            List<Point> path = new List<Point>();
            Point first = points.Count > 0 ? points[0] : target.Coordinate;
            Point last = points.Count > 0 ? points[points.Count - 1] : source.Coordinate;
            path.Add(source.GetIntersection(first));
            path.AddRange(points);
            path.Add(target.GetIntersection(last));
            return path;
        }

        private double DistanceFromPath(Point coord)
        {
            List<Point> path = GetPath();
            double min = double.MaxValue;
            for (int i = 0; i + 1 < path.Count; i++)
                min = Math.Min(min, GeometryHelper.DistanceFromSegment(coord, path[i], path[i + 1]));
            return min;
        }

        /// <summary>
        /// True if the point hits a bend point; its index is given back, else -1.
        /// </summary>
        public bool IsEdgePoint(Point coord, out int edgePointIndex)
        {
            for (int i = 0; i < points.Count; i++)
            {
                if (Math.Abs(points[i].X - coord.X) <= PointTolerance && Math.Abs(points[i].Y - coord.Y) <= PointTolerance)
                {
                    edgePointIndex = i;
                    return true;
                }
            }
            edgePointIndex = -1;
            return false;
        }

        /// <summary>
        /// Index of the section nearest the point; section i ends at bend point i, so a bend
        /// point inserted at this index splits it.
        /// </summary>
        public int GetSegmentIndex(Point coord)
        {
            List<Point> path = GetPath();
            int best = 0;
            double min = double.MaxValue;
            for (int i = 0; i + 1 < path.Count; i++)
            {
                double d = GeometryHelper.DistanceFromSegment(coord, path[i], path[i + 1]);
                if (d < min)
                {
                    min = d;
                    best = i;
                }
            }
            return best;
        }

        public void InsertEdgePoint(int index, Point coord)
        {
            points.Insert(index, coord);
        }

        /// <summary>
        /// Moves a bend point by the vector.
        /// </summary>
        public void MoveEdgePoint(int index, Point diff)
        {
            Point p = points[index];
            p.Offset(diff);
            points[index] = p;
        }

        public void DeleteEdgePoint(int index)
        {
            if (index >= 0 && index < points.Count)
                points.RemoveAt(index);
        }

        /// <summary>
        /// True if a bend point moved to the point would land on its own edge's end nodes or
        /// on one of its other bend points.
        /// </summary>
        public bool InOwnArea(int edgePointIndex, Point coord)
        {
            if (source.InSelectionArea(coord) || target.InSelectionArea(coord))
                return true;
            for (int i = 0; i < points.Count; i++)
            {
                if (i != edgePointIndex && GeometryHelper.Distance(points[i], coord) <= PointTolerance)
                    return true;
            }
            return false;
        }

        public override bool InSelectionArea(Point coord)
        {
            int index;
            return IsEdgePoint(coord, out index) || DistanceFromPath(coord) <= PointTolerance;
        }

        /// <summary>
        /// True if a node centred at the point would lie on the edge.
        /// </summary>
        public override bool InDrawingArea(Point coord)
        {
            return DistanceFromPath(coord) <= Node.Radius;
        }

        /// <summary>
        /// As InDrawingArea, but the node being moved may always touch its own edges.
        /// </summary>
        public bool InDrawingArea(Point coord, Node node)
        {
            if (node == source || node == target)
                return false;
            return InDrawingArea(coord);
        }

        public override bool InRectangle(Rectangle rect)
        {
            return GetPath().All(rect.Contains);
        }

        public override void Move(Point diff)
        {
            for (int i = 0; i < points.Count; i++)
                MoveEdgePoint(i, diff);
        }

        #endregion

        /// <summary>
        /// Copies the weight and the bend points.
        /// </summary>
        public void CopyAttributesFromOtherEdge(Edge other)
        {
            weight = other.weight;
            points = new List<Point>(other.points);
        }

        protected override void CopyOwnState()
        {
            points = new List<Point>(points);
        }

        public override void Kill()
        {
            base.Kill();
            EdgesChanged();
            foreach (ReferencePlace reference in new[] { source, target }.OfType<ReferencePlace>())
                reference.RefreshVisualEdgeDirection();
        }

        #region Drawing

        protected Pen CreatePen()
        {
            return new Pen(LineColor, LineWidth);
        }

        /// <summary>
        /// A filled arrowhead with its tip at the point, pointing from the other point.
        /// </summary>
        protected void DrawArrowHead(GraphicsAdapter g, Point from, Point tip)
        {
            double dx = tip.X - from.X;
            double dy = tip.Y - from.Y;
            double length = Math.Sqrt(dx * dx + dy * dy);
            if (length == 0)
                return;
            double size = VisualizeSettings.EdgeArrowSize;
            double ux = dx / length, uy = dy / length;
            double bx = tip.X - ux * size * 2, by = tip.Y - uy * size * 2;
            Point[] head =
            {
                tip,
                new Point((int)Math.Round(bx - uy * size), (int)Math.Round(by + ux * size)),
                new Point((int)Math.Round(bx + uy * size), (int)Math.Round(by - ux * size))
            };
            using (Brush brush = new SolidBrush(LineColor))
                g.FillPolygon(brush, head);
        }

        /// <summary>
        /// Text drawn beside the middle of the edge; the weight when it is above 1.
        /// </summary>
        protected virtual string Inscription
        {
            get { return weight > 1 ? weight.ToString(CultureInfo.InvariantCulture) : null; }
        }

        protected void DrawPath(GraphicsAdapter g, List<Point> path, bool dashed)
        {
            using (Pen pen = CreatePen())
            {
                if (dashed)
                    pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                for (int i = 0; i + 1 < path.Count; i++)
                    g.DrawLine(pen, path[i], path[i + 1]);
            }
        }

        public override void Draw(GraphicsAdapter g, AppMode mode)
        {
            List<Point> path = GetPath();
            DrawPath(g, path, false);
            int last = path.Count - 1;
            DrawArrowHead(g, path[last - 1], path[last]);
            if (VisualizeSettings.DrawEdgeSectionsArrowCap)
            {
                for (int i = 1; i < last; i++)
                    DrawArrowHead(g, path[i - 1], path[i]);
            }
            string text = Inscription;
            if (!string.IsNullOrEmpty(text))
            {
                int middle = (path.Count - 1) / 2;
                Point a = path[middle], b = path[middle + 1];
                using (Brush brush = new SolidBrush(Color.Black))
                    g.DrawString(text, VisualizeSettings.Font, brush, new PointF((a.X + b.X) / 2f + 4, (a.Y + b.Y) / 2f + 2));
            }
        }

        #endregion

        /// <summary>
        /// Writes the arc's identifier, ends and bend points; the caller writes the rest.
        /// </summary>
        protected void WriteArcStart(XmlWriter writer)
        {
            writer.WriteStartElement("arc");
            writer.WriteAttributeString("id", Id);
            writer.WriteAttributeString("source", source.Id);
            writer.WriteAttributeString("target", target.Id);
            if (points.Count > 0)
            {
                writer.WriteStartElement("graphics");
                foreach (Point p in points)
                    XmlHelper.WritePoint(writer, "position", p);
                writer.WriteEndElement();
            }
        }

        public override void WritePNML(XmlWriter writer)
        {
            WriteArcStart(writer);
            XmlHelper.WriteLabel(writer, "inscription", weight.ToString(CultureInfo.InvariantCulture));
            writer.WriteEndElement();
        }
    }
}
