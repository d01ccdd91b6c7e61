using System;
using System.ComponentModel;
using System.Linq;
using System.Xml;

namespace PetriNetBase
{
    /// <summary>
    /// A place of a subnet that stands for a place of the parent net: it has no marking of its
    /// own, and a visual edge in the parent net joins the parent place to the coarse transition.
    /// </summary>
    [Serializable]
    public class ReferencePlace : Place
    {
        private readonly Place referenceParent;
        private VisualEdge visualEdge;

        internal ReferencePlace(PetriNet subnet, Place referenceParent)
            : base(subnet)
        {
            this.referenceParent = referenceParent;
        }

        protected override string KindName { get { return "Reference place"; } }

        [Browsable(false)]
        public override Node ReferenceParent
        {
            get { return referenceParent; }
        }

        /// <summary>
        /// The edge from the parent place to the coarse transition in the parent net.
        /// </summary>
        [Browsable(false)]
        public VisualEdge VisualEdge
        {
            get { return visualEdge; }
            internal set { visualEdge = value; }
        }

        /// <summary>
        /// The hierarchical name of the parent place, e.g. "Net1.p1".
        /// </summary>
        [ReadOnly(true)]
        public override string Name
        {
            get { return referenceParent.HierarchicalName; }
            set { }
        }

        public override string HierarchicalName
        {
            get { return referenceParent.HierarchicalName; }
        }

        public override int InitialTokenCount
        {
            get { return referenceParent.InitialTokenCount; }
            set { referenceParent.InitialTokenCount = value; }
        }

        public override int TokenCount
        {
            get { return referenceParent.TokenCount; }
            set { referenceParent.TokenCount = value; }
        }

        /// <summary>
        /// Sets the visual edge's arrow from the edges of this place in the subnet.
        /// </summary>
        public void RefreshVisualEdgeDirection()
        {
            visualEdge.SetDirection(InputEdges.Count > 0, OutputEdges.Count > 0);
        }

        /// <summary>
        /// Reads the position, label placement and visual edge direction of a PNML
        /// referencePlace element.
        /// </summary>
        public void LoadPropertiesFromPNML(XmlNode pnmlNode)
        {
            XmlNode graphics = pnmlNode["graphics"];
            if (graphics != null && graphics["position"] != null)
                Coordinate = XmlHelper.GetPointFromNode(graphics["position"]);
            XmlNode toolspecific = XmlHelper.GetToolspecificNode(pnmlNode.ChildNodes);
            ReadLabelPlacement(toolspecific);
            string value = XmlHelper.GetToolspecificValue(toolspecific, "direction");
            if (value != null)
                visualEdge.Direction = (VisualEdge.VisualEdgeDirection)Enum.Parse(typeof(VisualEdge.VisualEdgeDirection), value);
        }

        /// <summary>
        /// Removes the reference place, its edges in the subnet and its visual edge.
        /// </summary>
        public override void Kill()
        {
            if (visualEdge.ContainingNet != null)
                visualEdge.ContainingNet.Elements.Remove(visualEdge);
            PetriNet.EdgesChanged();
            base.Kill();
        }

        public override string GetDescription()
        {
            return KindName + " " + Id + " of " + referenceParent.HierarchicalName;
        }

        /// <summary>
        /// Writes the referencePlace element of the subnet's page.
        /// </summary>
        public override void WritePNML(XmlWriter writer)
        {
            writer.WriteStartElement("referencePlace");
            writer.WriteAttributeString("id", Id);
            writer.WriteAttributeString("refid", referenceParent.Id);
            writer.WriteStartElement("graphics");
            XmlHelper.WritePoint(writer, "position", Coordinate);
            writer.WriteEndElement();
            XmlHelper.WriteToolspecificStart(writer);
            writer.WriteStartElement("visualedge");
            foreach (System.Drawing.Point p in visualEdge.Points)
                XmlHelper.WritePoint(writer, "position", p);
            writer.WriteEndElement();
            WriteLabelPlacement(writer);
            writer.WriteElementString("direction", visualEdge.Direction.ToString());
            writer.WriteEndElement();
            writer.WriteEndElement();
        }
    }
}
