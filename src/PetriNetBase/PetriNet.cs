using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text.RegularExpressions;
using PetriNetBase.CPN;
using PetriNetBase.Mtff;
using PetriNetBase.Reward;
using PetriNetBase.Sensitivity;
using PetriTool;

namespace PetriNetBase
{
    /// <summary>
    /// A net: its elements and its subnets. The root net of a hierarchy has no parent and holds
    /// what belongs to the whole hierarchy: the identifier counters, the logic time, the
    /// coloured-net declarations and the analysis configurations.
    /// </summary>
    [Serializable]
    public partial class PetriNet : ICloneable
    {
        private static int edgeVersion;

        private string id;
        private string name;
        private string fileName;
        private readonly Guid guid = Guid.NewGuid();
        private PetriNet parent;
        private readonly List<PetriNet> subnets = new List<PetriNet>();
        private readonly List<Element> elements = new List<Element>();
        private readonly Dictionary<string, int> nextIds = new Dictionary<string, int>();
        private double logicTime;

        public PetriNet()
            : this("n1", "Net1")
        {
        }

        public PetriNet(string id, string name)
        {
            this.id = id;
            this.name = name;
            ColouredNetData = new ColouredNetData();
        }

        #region Properties

        [ReadOnly(true)]
        public string Id
        {
            get { return id; }
            set { id = value; }
        }

        [Description("Name of the net, shown in the hierarchy tree.")]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// The file the net was last opened from.
        /// </summary>
        [Browsable(false)]
        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }

        /// <summary>
        /// Tells nets of different windows apart; clones keep it.
        /// </summary>
        [Browsable(false)]
        public Guid GuID
        {
            get { return guid; }
        }

        /// <summary>
        /// Logic time of the token game, shared by the whole hierarchy.
        /// </summary>
        [Browsable(false)]
        public double LogicTime
        {
            get { return GetRootNet().logicTime; }
            set { GetRootNet().logicTime = value; }
        }

        [Browsable(false)]
        public string GlobalCode { get; set; }

        /// <summary>
        /// The net that holds this net's coarse transition; null for the root net.
        /// </summary>
        [Browsable(false)]
        public PetriNet Parent
        {
            get { return parent; }
        }

        [Browsable(false)]
        public List<PetriNet> Subnets
        {
            get { return subnets; }
        }

        [Browsable(false)]
        public List<Element> Elements
        {
            get { return elements; }
        }

        /// <summary>
        /// Token types and variables of the coloured elements of the hierarchy (on the root).
        /// </summary>
        [Browsable(false)]
        public ColouredNetData ColouredNetData { get; set; }

        [Browsable(false)]
        public StateRewardConfigurationCollection StateRewardConfigurationCollection { get; set; }

        [Browsable(false)]
        public EventRewardConfigurationCollection EventRewardConfigurationCollection { get; set; }

        [Browsable(false)]
        public ComplexRewardConfigurationCollection ComplexRewardConfigurationCollection { get; set; }

        [Browsable(false)]
        public MtffFaultConfigurationCollection MtffFailureConfigurationCollection { get; set; }

        [Browsable(false)]
        public SensitivityNetParameterCollection SensitivityNetParameterCollection { get; set; }

        [Browsable(false)]
        public SensitivityConfigurationCollection SensitivityConfigurationCollection { get; set; }

        [Browsable(false)]
        public SensitivityConfiguration CurrentSensitivityConfiguration { get; set; }

        /// <summary>
        /// Changes whenever an edge is added, removed or reconnected anywhere, so transitions
        /// know when to rebuild their edge lists.
        /// </summary>
        internal static int EdgeVersion
        {
            get { return edgeVersion; }
        }

        internal static void EdgesChanged()
        {
            edgeVersion++;
        }

        #endregion

        #region Hierarchy

        public PetriNet GetRootNet()
        {
            PetriNet net = this;
            while (net.parent != null)
                net = net.parent;
            return net;
        }

        /// <summary>
        /// This net and every net below it.
        /// </summary>
        internal IEnumerable<PetriNet> AllNets()
        {
            yield return this;
            foreach (PetriNet subnet in subnets)
                foreach (PetriNet net in subnet.AllNets())
                    yield return net;
        }

        /// <summary>
        /// The elements of this net and of every net below it.
        /// </summary>
        internal IEnumerable<Element> AllElements()
        {
            return AllNets().SelectMany(n => n.elements);
        }

        public NetType GetNetType()
        {
            return new NetType(GetRootNet().AllElements().Any(e => e is ColouredPlace || e is ColouredTransition));
        }

        /// <summary>
        /// A new subnet with the next free net identifier, named after it (n2: Net2).
        /// </summary>
        public PetriNet AddSubnet()
        {
            string newId = GetRootNet().NewId("n");
            return AddSubnet(newId, "Net" + newId.Substring(1));
        }

        public PetriNet AddSubnet(string id, string name)
        {
            PetriNet subnet = new PetriNet(id, name);
            subnet.parent = this;
            subnet.ColouredNetData = null;
            subnets.Add(subnet);
            return subnet;
        }

        public CoarseTransition AddCoarseTransition(Point coord, PetriNet attachedNet)
        {
            return AddAt(new CoarseTransition(this, attachedNet), coord);
        }

        /// <summary>
        /// The coarse transition of this net that stands for the subnet, or null.
        /// </summary>
        public CoarseTransition FindCoarseTransition(PetriNet attachedNet)
        {
            return elements.OfType<CoarseTransition>().FirstOrDefault(c => c.AttachedNet == attachedNet);
        }

        /// <summary>
        /// The places (or transitions) of this net that no reference stands for.
        /// </summary>
        public List<Node> GetNonReferencedNodes(bool places)
        {
            if (places)
            {
                // One pass over the hierarchy, not one per place.
                HashSet<Node> referenced = new HashSet<Node>(GetRootNet().AllElements().OfType<ReferencePlace>().Select(r => r.ReferenceParent));
                return elements.OfType<Place>().Where(p => !referenced.Contains(p)).Cast<Node>().ToList();
            }
            return elements.OfType<TransitionNode>().Cast<Node>().ToList();
        }

        /// <summary>
        /// Looks a node up in this net and every net below it; null if there is none.
        /// </summary>
        public void GetNodeById(string id, out Node node)
        {
            node = AllElements().OfType<Node>().FirstOrDefault(n => n.Id == id);
        }

        /// <summary>
        /// Called on the net that holds the coarse transition: adds a reference place for the
        /// place to the subnet, and a visual edge with the given bend points to this net.
        /// </summary>
        public void CreateReferencePlaceInSubnet(Place parentPlace, CoarseTransition coarseTransition,
            VisualEdge.VisualEdgeDirection direction, List<Point> points)
        {
            ReferencePlace referencePlace;
            VisualEdge visualEdge;
            CreateReferencePlaceInSubnet(parentPlace, coarseTransition, direction, points, out referencePlace, out visualEdge);
        }

        public void CreateReferencePlaceInSubnet(Place parentPlace, CoarseTransition coarseTransition,
            VisualEdge.VisualEdgeDirection direction, List<Point> points,
            out ReferencePlace referencePlace, out VisualEdge visualEdge)
        {
            PetriNet subnet = coarseTransition.AttachedNet;
            referencePlace = new ReferencePlace(subnet, parentPlace);
            referencePlace.Coordinate = subnet.FreeCoordinateNear(parentPlace.Coordinate);
            subnet.elements.Add(referencePlace);

            visualEdge = new VisualEdge(this, parentPlace, coarseTransition, referencePlace, direction, points);
            elements.Add(visualEdge);
            referencePlace.VisualEdge = visualEdge;
            EdgesChanged();
        }

        /// <summary>
        /// The first point from the given one, in steps of 40 pixels to the right and then
        /// downwards, where a new node overlaps nothing.
        /// </summary>
        private Point FreeCoordinateNear(Point start)
        {
            Point origin = new Point(Math.Max(start.X, 30), Math.Max(start.Y, 30));
            for (int row = 0; ; row++)
            {
                for (int column = 0; column < 20; column++)
                {
                    Point candidate = new Point(origin.X + 40 * column, origin.Y + 40 * row);
                    if (!elements.Any(e => e.InDrawingArea(candidate)))
                        return candidate;
                }
            }
        }

        #endregion

        #region Identifiers

        /// <summary>
        /// The next identifier with the prefix that no element or net of the hierarchy has.
        /// Called on the root net.
        /// </summary>
        internal string NewId(string prefix)
        {
            HashSet<string> used = new HashSet<string>(AllElements().Select(e => e.Id).Concat(AllNets().Select(n => n.id)));
            int next;
            if (!nextIds.TryGetValue(prefix, out next))
                next = 1;
            while (used.Contains(prefix + next))
                next++;
            nextIds[prefix] = next + 1;
            return prefix + next;
        }

        /// <summary>
        /// Sets the identifier counters past the identifiers in use, after a net was loaded.
        /// </summary>
        public void RefreshNextId()
        {
            PetriNet root = GetRootNet();
            root.nextIds.Clear();
            Regex pattern = new Regex(@"^([A-Za-z]+)(\d+)$");
            foreach (string used in root.AllElements().Select(e => e.Id).Concat(root.AllNets().Select(n => n.id)))
            {
                Match match = used == null ? Match.Empty : pattern.Match(used);
                if (!match.Success)
                    continue;
                int number;
                if (!int.TryParse(match.Groups[2].Value, out number) || number == int.MaxValue)
                    continue;
                int next;
                string prefix = match.Groups[1].Value;
                if (!root.nextIds.TryGetValue(prefix, out next) || next <= number)
                    root.nextIds[prefix] = number + 1;
            }
        }

        #endregion

        #region Elements

        /// <summary>
        /// Adds a new node centred on the point.
        /// </summary>
        private T AddAt<T>(T node, Point coord) where T : Node
        {
            node.Coordinate = coord;
            elements.Add(node);
            return node;
        }

        public Place AddPlace(Point coord)
        {
            return AddAt(new Place(this), coord);
        }

        public void AddPlace(Place place)
        {
            SafeAdd(place);
        }

        public ColouredPlace AddColouredPlace(Point coord)
        {
            return AddAt(new ColouredPlace(this), coord);
        }

        public void AddColouredPlace(ColouredPlace place)
        {
            SafeAdd(place);
        }

        public Transition AddTransition(Point coord, TransitionOrientation orientation)
        {
            Transition transition = AddAt(new Transition(this), coord);
            transition.Orientation = orientation;
            return transition;
        }

        public void AddTransition(Transition transition)
        {
            SafeAdd(transition);
        }

        public ColouredTransition AddColouredTransition(Point coord, TransitionOrientation orientation)
        {
            ColouredTransition transition = AddAt(new ColouredTransition(this), coord);
            transition.Orientation = orientation;
            return transition;
        }

        public void AddColouredTransition(ColouredTransition transition)
        {
            SafeAdd(transition);
        }

        public void AddEdge(Edge edge)
        {
            SafeAdd(edge);
        }

        /// <summary>
        /// Adds an edge with a copy of the bend points.
        /// </summary>
        public void AddEdge(Node source, Node target, List<Point> points)
        {
            SafeAdd(new Edge(this, source, target, points));
        }

        public void AddColouredEdge(Node source, Node target, List<Point> points)
        {
            SafeAdd(new ColouredEdge(this, source, target, points));
        }

        /// <summary>
        /// Adds an element of any kind to this net, unless it is already there.
        /// </summary>
        public void SafeAdd(Element element)
        {
            if (elements.Contains(element))
                return;
            element.ContainingNet = this;
            elements.Add(element);
            if (element is Edge)
                EdgesChanged();
        }

        /// <summary>
        /// The element hit by a click at the point, nodes before edges, or null.
        /// </summary>
        public Element GetElement(Point coord)
        {
            return FindTopmost(e => e.InSelectionArea(coord));
        }

        /// <summary>
        /// The element whose drawing area holds the point, nodes before edges, or null.
        /// </summary>
        public Element GetElementArea(Point coord)
        {
            return FindTopmost(e => e.InDrawingArea(coord));
        }

        private Element FindTopmost(Func<Element, bool> hit)
        {
            for (int i = elements.Count - 1; i >= 0; i--)
                if (elements[i] is Node && hit(elements[i]))
                    return elements[i];
            for (int i = elements.Count - 1; i >= 0; i--)
                if (elements[i] is Edge && hit(elements[i]))
                    return elements[i];
            return null;
        }

        /// <summary>
        /// Draws the edges, then the nodes over them. Design mode shows the initial marking, the
        /// token game the current one and the transitions that can fire.
        /// </summary>
        public void Draw(GraphicsAdapter g, AppMode mode)
        {
            foreach (Element element in elements)
                if (element is Edge)
                    element.Draw(g, mode);
            foreach (Element element in elements)
                if (!(element is Edge))
                    element.Draw(g, mode);
        }

        #endregion

        /// <summary>
        /// A deep copy of the whole hierarchy, independent of the original; the copy of this net
        /// in it is returned.
        /// </summary>
        public object Clone()
        {
            List<int> path = new List<int>();
            for (PetriNet net = this; net.parent != null; net = net.parent)
                path.Insert(0, net.parent.subnets.IndexOf(net));

            PetriNet copy;
            using (MemoryStream stream = new MemoryStream())
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(stream, GetRootNet());
                stream.Position = 0;
                copy = (PetriNet)formatter.Deserialize(stream);
            }
            foreach (int index in path)
                copy = copy.subnets[index];
            return copy;
        }

        public override string ToString()
        {
            return name;
        }
    }
}
