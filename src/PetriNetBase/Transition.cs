/*
 * Models a transition of a place/transition net, which fires by moving tokens along weighted
 * edges. A new transition takes a fresh id and uses it as its name. One read from PNML is filled
 * in by the base constructor. HasEnablingMarking checks that every input place holds enough
 * tokens, and Fire then moves them. Drawing paints the shared bar in black. WritePNML writes the
 * common name and position, then a toolspecific block with label placement and timing.
 */
using System;
using System.Drawing;
using System.Xml;
using PetriTool;

namespace PetriNetBase
{
    /// <summary>
    /// A transition of a place/transition net.
    /// </summary>
    [Serializable]
    public class Transition : TransitionNode
    {
        public Transition(PetriNet containingNet)
            : base(containingNet)
        {
            GetNewID();
            // Set after GetNewID, so the name is the id just assigned.
            Name = Id;
        }

        /// <summary>
        /// Reads a PNML transition.
        /// </summary>
        public Transition(PetriNet containingNet, XmlNode pnmlNode)
            : base(containingNet, pnmlNode)
        {
        }

        protected override string KindName { get { return "Transition"; } }

        /// <summary>
        /// Copies name, label placement, orientation and delay.
        /// </summary>
        public void CopyAttributesFromOtherTransition(Transition other)
        {
            // The Id is not copied, so the target keeps its own identity.
            Name = other.Name;
            NameVisible = other.NameVisible;
            TextAlign = other.TextAlign;
            Orientation = other.Orientation;
            Delay = other.Delay;
        }

        /// <summary>
        /// Each input place holds at least the weight of its edge.
        /// </summary>
        public override bool HasEnablingMarking()
        {
            foreach (Edge edge in InputEdges)
            {
                Place place = edge.Source as Place;
                // A source that is not a Place disables the transition. Example: weight 2 against
                // 1 token returns false. With no input edges the loop is skipped and the result is
                // true.
                if (place == null || place.TokenCount < edge.Weight)
                    return false;
            }
            return true;
        }

        protected internal override void Fire()
        {
            foreach (Edge edge in InputEdges)
                ((Place)edge.Source).TokenCount -= edge.Weight;
            foreach (Edge edge in OutputEdges)
            {
                // Targets that are not places get nothing.
                Place place = edge.Target as Place;
                if (place != null)
                    place.TokenCount += edge.Weight;
            }
        }

        public override void Draw(GraphicsAdapter g, AppMode mode)
        {
            DrawBar(g, mode, Color.Black);
        }

        public override void WritePNML(XmlWriter writer)
        {
            writer.WriteStartElement("transition");
            writer.WriteAttributeString("id", Id);
            WriteNameAndPosition(writer);
            XmlHelper.WriteToolspecificStart(writer);
            WriteLabelPlacement(writer);
            WriteTiming(writer);
            writer.WriteEndElement();
            // The first WriteEndElement closes the toolspecific element opened by
            // WriteToolspecificStart, and this one closes the transition.
            writer.WriteEndElement();
        }
    }
}
