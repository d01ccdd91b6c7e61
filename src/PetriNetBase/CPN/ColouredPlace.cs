using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Xml;
using PetriTool;

namespace PetriNetBase.CPN
{
    /// <summary>
    /// A place of a coloured net: it holds coloured tokens of its token type.
    /// </summary>
    [Serializable]
    public class ColouredPlace : Node
    {
        private string tokenTypeName;
        private ColouredTokenType tokenType;
        private MultiSet<ColouredDescartesToken> initialTokens = new MultiSet<ColouredDescartesToken>();
        private MultiSet<ColouredDescartesToken> tokens = new MultiSet<ColouredDescartesToken>();

        public ColouredPlace(PetriNet containingNet)
            : base(containingNet)
        {
            GetNewID();
            Name = Id;
        }

        /// <summary>
        /// Reads a PNML place with its type and initial marking. The declarations of the root
        /// net must have been read.
        /// </summary>
        public ColouredPlace(PetriNet containingNet, XmlNode pnmlNode)
            : base(containingNet, pnmlNode)
        {
            tokenTypeName = (XmlHelper.GetTextOrValue(pnmlNode["type"]) ?? "").Trim();
            ColouredTokenType type = TokenType;
            string marking = XmlHelper.GetTextOrValue(pnmlNode["hlinitialMarking"]);
            foreach (KeyValuePair<int, ColouredTerm> item in ColouredExpression.ParseInscription(marking, "initial marking of the place " + Name))
            {
                string value = item.Value.Evaluate(new Dictionary<string, string>());
                initialTokens.Add(type != null ? type.ParseToken(value, Name) : new ColouredDescartesToken(new[] { value }), item.Key);
            }
            tokens.Add(initialTokens);
        }

        public static string ElementName
        {
            get { return "Coloured place"; }
        }

        protected override string IdPrefix { get { return "p"; } }

        protected override string KindName { get { return ElementName; } }

        protected override bool IsRound { get { return true; } }

        public override Rectangle Bounds
        {
            get { return BoundsAround(Coordinate, Radius, Radius); }
        }

        /// <summary>
        /// The type of the tokens, one of the root net's token types. It is kept by name, so a
        /// copy in another net takes that net's type of the same name; a type renamed in this
        /// net is followed.
        /// </summary>
        [TypeConverter(typeof(ColouredTokenTypeConverter))]
        [Description("Type of the tokens of the place; changing it removes the initial tokens.")]
        public ColouredTokenType TokenType
        {
            get
            {
                PetriNet net = ContainingNet == null ? null : ContainingNet.GetRootNet();
                if (net == null || net.ColouredNetData == null)
                    return null;
                ComplexTokenTypeCollection types = net.ColouredNetData.ComplexTokenTypes;
                if (tokenType != null && types.Contains(tokenType))
                    tokenTypeName = tokenType.Name;
                else
                    tokenType = types.Find(tokenTypeName);
                return tokenType;
            }
            set
            {
                if (value != TokenType)
                    initialTokens.Clear();
                tokenType = value;
                tokenTypeName = value == null ? null : value.Name;
            }
        }

        /// <summary>
        /// Tokens in the place when the token game starts; design mode shows and edits these.
        /// </summary>
        [Browsable(false)]
        public MultiSet<ColouredDescartesToken> InitialTokens
        {
            get { return initialTokens; }
        }

        /// <summary>
        /// Tokens in the place now, during the token game.
        /// </summary>
        [Browsable(false)]
        public MultiSet<ColouredDescartesToken> Tokens
        {
            get { return tokens; }
        }

        public override string GetDescription()
        {
            ColouredTokenType type = TokenType;
            return base.GetDescription() + ", type: " + (type == null ? "none" : type.Name)
                + ", tokens: " + initialTokens.Count.ToString(CultureInfo.InvariantCulture);
        }

        protected internal override void ResetMarking()
        {
            tokens.Clear();
            tokens.Add(initialTokens);
        }

        protected override void CopyOwnState()
        {
            initialTokens = new MultiSet<ColouredDescartesToken>(initialTokens);
            tokens = new MultiSet<ColouredDescartesToken>(tokens);
        }

        public override void Draw(GraphicsAdapter g, AppMode mode)
        {
            DrawCircle(g, Color.White, false);
            DrawTokens(g, (mode == AppMode.TokenGameSimulationMode ? tokens : initialTokens).Count);
            DrawName(g);
        }

        /// <summary>
        /// The marking as text, e.g. "2'red + 1'green".
        /// </summary>
        private static string MarkingText(MultiSet<ColouredDescartesToken> marking)
        {
            return string.Join(" + ", marking.Select(p => p.Value.ToString(CultureInfo.InvariantCulture) + "'" + p.Key.ValueString));
        }

        public override void WritePNML(XmlWriter writer)
        {
            writer.WriteStartElement("place");
            writer.WriteAttributeString("id", Id);
            WriteNameAndPosition(writer);
            ColouredTokenType type = TokenType;
            writer.WriteStartElement("type");
            writer.WriteElementString("text", type == null ? "" : type.Name);
            if (type != null)
            {
                writer.WriteStartElement("structure");
                writer.WriteStartElement("usersort");
                writer.WriteAttributeString("declaration", type.Name);
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            XmlHelper.WriteLabel(writer, "hlinitialMarking", MarkingText(initialTokens));
            XmlHelper.WriteToolspecificStart(writer);
            WriteLabelPlacement(writer);
            writer.WriteEndElement();
            writer.WriteEndElement();
        }
    }
}
