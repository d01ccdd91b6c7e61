using System;
using System.ComponentModel;
using System.Drawing;
using System.Xml;
using PetriNetBase.PNException;
using PetriTool;

namespace PetriNetBase.CPN
{
    /// <summary>
    /// A transition of a coloured net. It fires with a binding of the variables of its
    /// inscriptions that satisfies its guard and that the tokens of its input places allow.
    /// </summary>
    [Serializable]
    public class ColouredTransition : TransitionNode
    {
        private string guard = "";

        public ColouredTransition(PetriNet containingNet)
            : base(containingNet)
        {
            GetNewID();
            Name = Id;
        }

        /// <summary>
        /// Reads a PNML transition with its condition.
        /// </summary>
        public ColouredTransition(PetriNet containingNet, XmlNode pnmlNode)
            : base(containingNet, pnmlNode)
        {
            guard = (XmlHelper.GetTextOrValue(pnmlNode["condition"]) ?? "").Trim();
        }

        public static string ElementName
        {
            get { return "Coloured transition"; }
        }

        protected override string KindName { get { return ElementName; } }

        [Description("Condition of firing over the variables: comparisons with = and != joined by and, or, not and parentheses, e.g. x = y and x != red. Empty means true.")]
        public string Guard
        {
            get { return guard; }
            set
            {
                ColouredExpression.ParseGuard(value, "guard");
                guard = (value ?? "").Trim();
            }
        }

        public override bool HasEnablingMarking()
        {
            return new ColouredFiring(this).Find();
        }

        protected internal override void Fire()
        {
            ColouredFiring firing = new ColouredFiring(this);
            if (!firing.Find())
                throw new PetriNetException(ColouredExpression.ErrorCode, "The coloured transition " + Name + " cannot fire now.");
            firing.Execute();
        }

        public override void Draw(GraphicsAdapter g, AppMode mode)
        {
            try
            {
                DrawBar(g, mode, Color.DimGray);
            }
            catch (PetriNetException)
            {
                // The token game reports the faulty inscription; the bar is drawn as not enabled.
                DrawBar(g, AppMode.DesignMode, Color.DimGray);
            }
            if (guard.Length > 0)
                DrawLabel(g, "[" + guard + "]", (Directions)(((int)TextAlign + 2) % 4));
        }

        public override void WritePNML(XmlWriter writer)
        {
            writer.WriteStartElement("transition");
            writer.WriteAttributeString("id", Id);
            WriteNameAndPosition(writer);
            XmlHelper.WriteLabel(writer, "condition", guard);
            XmlHelper.WriteToolspecificStart(writer);
            WriteLabelPlacement(writer);
            WriteTiming(writer);
            writer.WriteEndElement();
            writer.WriteEndElement();
        }
    }
}
