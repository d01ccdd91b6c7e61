// Temporary skeleton of the coloured-net namespace, replaced by the real classes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using PetriTool;

namespace PetriNetBase.CPN
{
    [Serializable]
    public class ColouredNetData
    {
        public ColouredNetData() { ComplexTokenTypes = new ComplexTokenTypeCollection(); }
        public ColouredNetData(PetriNet net, XmlNode declarationNode) : this() { }
        public ComplexTokenTypeCollection ComplexTokenTypes { get; private set; }
        public void WritePNML(XmlWriter writer) { }
    }

    [Serializable]
    public class ComplexTokenTypeCollection : List<ColouredTokenType> { }

    [Serializable]
    public class ColouredTokenType { public string LongName { get { return ""; } } }

    [Serializable]
    public class ColouredDescartesToken { public string ValueString { get { return ""; } } }

    [Serializable]
    public class MultiSet<T> : IEnumerable<KeyValuePair<T, int>>
    {
        private readonly Dictionary<T, int> items = new Dictionary<T, int>();
        public int UniqueElementCount { get { return items.Count; } }
        public IEnumerator<KeyValuePair<T, int>> GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    [Serializable]
    public class ColouredPlace : Node
    {
        public ColouredPlace(PetriNet net) : base(net) { GetNewID(); Name = Id; }
        public ColouredPlace(PetriNet net, XmlNode node) : base(net, node) { }
        public static string ElementName { get { return "Coloured place"; } }
        public MultiSet<ColouredDescartesToken> InitialTokens { get { return new MultiSet<ColouredDescartesToken>(); } }
        public MultiSet<ColouredDescartesToken> Tokens { get { return new MultiSet<ColouredDescartesToken>(); } }
        public ColouredTokenType TokenType { get { return null; } }
        protected override string IdPrefix { get { return "p"; } }
        protected override string KindName { get { return ElementName; } }
        protected override bool IsRound { get { return true; } }
        public override Rectangle Bounds { get { return BoundsAround(Coordinate, Radius, Radius); } }
        public override void Draw(GraphicsAdapter g, AppMode mode) { DrawCircle(g, Color.White, false); DrawName(g); }
        public override void WritePNML(XmlWriter writer) { throw new NotImplementedException(); }
    }

    [Serializable]
    public class ColouredTransition : TransitionNode
    {
        public ColouredTransition(PetriNet net) : base(net) { GetNewID(); Name = Id; }
        public ColouredTransition(PetriNet net, XmlNode node) : base(net, node) { }
        public static string ElementName { get { return "Coloured transition"; } }
        protected override string KindName { get { return ElementName; } }
        public override bool HasEnablingMarking() { return false; }
        protected internal override void Fire() { throw new NotImplementedException(); }
        public override void Draw(GraphicsAdapter g, AppMode mode) { DrawBar(g, mode, Color.DimGray); }
        public override void WritePNML(XmlWriter writer) { throw new NotImplementedException(); }
    }

    [Serializable]
    public class ColouredEdge : Edge
    {
        public ColouredEdge(PetriNet net, Node source, Node target, List<Point> points) : base(net, source, target, points) { }
        public ColouredEdge(PetriNet net, XmlNode node, Dictionary<string, Node> ids) : base(net, node, ids) { }
    }

    public class ColouredTokensEditorForm : Form
    {
        public void Initialize(ColouredPlace place, ComplexTokenTypeCollection types) { throw new NotImplementedException(); }
    }

    public class ColouredTokenTypesCollectionEditorForm : Form
    {
        public ColouredTokenTypesCollectionEditorForm(ColouredNetData data) { throw new NotImplementedException(); }
    }

    public class VariablesEditorForm : Form
    {
        public VariablesEditorForm(ColouredNetData data) { throw new NotImplementedException(); }
    }
}
