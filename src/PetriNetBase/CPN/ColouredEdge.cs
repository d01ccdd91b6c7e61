using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Xml;

namespace PetriNetBase.CPN
{
    /// <summary>
    /// An arc between a coloured place and a coloured transition. Its inscription is the
    /// multiset of tokens that one firing moves, e.g. "2'(x,red) + y".
    /// </summary>
    [Serializable]
    public class ColouredEdge : Edge
    {
        private string inscriptionText = "";

        public ColouredEdge(PetriNet containingNet, Node source, Node target, List<Point> points)
            : base(containingNet, source, target, points)
        {
        }

        /// <summary>
        /// Reads a PNML arc with its hlinscription.
        /// </summary>
        public ColouredEdge(PetriNet containingNet, XmlNode pnmlNode, Dictionary<string, Node> idDictionary)
            : base(containingNet, pnmlNode, idDictionary)
        {
            inscriptionText = (XmlHelper.GetTextOrValue(pnmlNode["hlinscription"]) ?? "").Trim();
        }

        protected override string KindName { get { return "Coloured edge"; } }

        [DisplayName("Inscription")]
        [Description("Tokens that one firing moves along the edge: terms joined by +, each a variable, a constant or a tuple with an optional count, e.g. 2'(x,red) + y.")]
        public string InscriptionText
        {
            get { return inscriptionText; }
            set
            {
                ColouredExpression.ParseInscription(value, "inscription");
                inscriptionText = (value ?? "").Trim();
            }
        }

        /// <summary>
        /// Not used by coloured edges, whose inscription says what moves; hidden from the grid.
        /// </summary>
        [Browsable(false)]
        public new int Weight
        {
            get { return base.Weight; }
            set { base.Weight = value; }
        }

        protected override string Inscription
        {
            get { return inscriptionText; }
        }

        public override string GetDescription()
        {
            return KindName + " " + Id + ": " + (Source == null ? "?" : Source.Id) + " -> "
                + (Target == null ? "?" : Target.Id) + ", " + inscriptionText;
        }

        public override void WritePNML(XmlWriter writer)
        {
            WriteArcStart(writer);
            XmlHelper.WriteLabel(writer, "hlinscription", inscriptionText);
            writer.WriteEndElement();
        }
    }
}
