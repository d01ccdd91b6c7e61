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
    /// A place of a place/transition net: a circle holding tokens.
    /// </summary>
    [Serializable]
    public class Place : Node
    {
        private int initialTokenCount;
        private int tokenCount;

        public Place(PetriNet containingNet)
            : base(containingNet)
        {
            GetNewID();
            Name = Id;
        }

        /// <summary>
        /// Reads a PNML place: identifier, name, position, label placement and initial marking.
        /// </summary>
        public Place(PetriNet containingNet, XmlNode pnmlNode)
            : base(containingNet, pnmlNode)
        {
            if (pnmlNode["initialMarking"] != null)
                initialTokenCount = int.Parse(XmlHelper.GetTextOrValue(pnmlNode["initialMarking"]).Trim(), CultureInfo.InvariantCulture);
            tokenCount = initialTokenCount;
        }

        protected override string IdPrefix { get { return "p"; } }

        protected override string KindName { get { return "Place"; } }

        protected override bool IsRound { get { return true; } }

        public override Rectangle Bounds
        {
            get { return BoundsAround(Coordinate, Radius, Radius); }
        }

        /// <summary>
        /// Tokens in the place when the token game starts; design mode shows and edits these.
        /// </summary>
        [Description("Number of tokens when the token game starts.")]
        public virtual int InitialTokenCount
        {
            get { return initialTokenCount; }
            set { initialTokenCount = value; }
        }

        /// <summary>
        /// Tokens in the place now, during the token game.
        /// </summary>
        [Browsable(false)]
        public virtual int TokenCount
        {
            get { return tokenCount; }
            set { tokenCount = value; }
        }

        /// <summary>
        /// The names of the nets from the root down to the place's own, then its name, e.g.
        /// "Net1.Net2.p3".
        /// </summary>
        [Browsable(false)]
        public virtual string HierarchicalName
        {
            get
            {
                List<string> names = new List<string>();
                for (PetriNet net = ContainingNet; net != null; net = net.Parent)
                    names.Insert(0, net.Name);
                names.Add(Name);
                return string.Join(".", names);
            }
        }

        [Browsable(false)]
        public List<Edge> InputEdges
        {
            get { return ScanEdges(true); }
        }

        [Browsable(false)]
        public List<Edge> OutputEdges
        {
            get { return ScanEdges(false); }
        }

        public override string GetDescription()
        {
            return base.GetDescription() + ", tokens: " + InitialTokenCount.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Copies name, label placement and, unless this is a reference, the initial marking.
        /// </summary>
        public void CopyAttributesFromOtherPlace(Place other)
        {
            Name = other.Name;
            NameVisible = other.NameVisible;
            TextAlign = other.TextAlign;
            if (!HasParentReference())
                InitialTokenCount = other.InitialTokenCount;
        }

        protected internal override void ResetMarking()
        {
            if (!HasParentReference())
                TokenCount = InitialTokenCount;
        }

        public override void Draw(GraphicsAdapter g, AppMode mode)
        {
            DrawCircle(g, Color.White, HasParentReference());
            DrawTokens(g, mode == AppMode.TokenGameSimulationMode ? TokenCount : InitialTokenCount);
            DrawName(g);
        }

        public override void WritePNML(XmlWriter writer)
        {
            writer.WriteStartElement("place");
            writer.WriteAttributeString("id", Id);
            WriteNameAndPosition(writer);
            XmlHelper.WriteLabel(writer, "initialMarking", InitialTokenCount.ToString(CultureInfo.InvariantCulture));
            XmlHelper.WriteToolspecificStart(writer);
            WriteLabelPlacement(writer);
            writer.WriteEndElement();
            writer.WriteEndElement();
        }
    }
}
