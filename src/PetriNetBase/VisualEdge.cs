using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;
using PetriTool;

namespace PetriNetBase
{
    /// <summary>
    /// The dashed edge in a parent net from a place to a coarse transition whose subnet holds a
    /// reference place for it. It shows where tokens flow and takes no part in the token game.
    /// </summary>
    [Serializable]
    public class VisualEdge : Edge
    {
        /// <summary>
        /// OnlyIn: tokens flow from the place into the subnet; OnlyOut: from the subnet into the
        /// place; Ambiguous: both.
        /// </summary>
        public enum VisualEdgeDirection
        {
            None,
            OnlyIn,
            OnlyOut,
            Ambiguous
        }

        private readonly ReferencePlace referencePlace;
        private VisualEdgeDirection direction;

        internal VisualEdge(PetriNet containingNet, Place place, CoarseTransition coarseTransition,
            ReferencePlace referencePlace, VisualEdgeDirection direction, List<Point> points)
            : base(containingNet, place, coarseTransition, points)
        {
            this.referencePlace = referencePlace;
            this.direction = direction;
        }

        protected override string KindName { get { return "Visual edge"; } }

        public VisualEdgeDirection Direction
        {
            get { return direction; }
            internal set { direction = value; }
        }

        /// <summary>
        /// Sets the direction from whether edges enter (isIn) and leave (isOut) the reference
        /// place in the subnet: entering edges carry tokens out of the subnet to the place.
        /// </summary>
        public void SetDirection(bool isIn, bool isOut)
        {
            if (isIn && isOut)
                direction = VisualEdgeDirection.Ambiguous;
            else if (isIn)
                direction = VisualEdgeDirection.OnlyOut;
            else if (isOut)
                direction = VisualEdgeDirection.OnlyIn;
            else
                direction = VisualEdgeDirection.None;
        }

        protected override string Inscription
        {
            get { return null; }
        }

        public override string GetDescription()
        {
            return KindName + " " + Id + " to " + referencePlace.Id + " (" + direction + ")";
        }

        /// <summary>
        /// Removes the visual edge together with its reference place.
        /// </summary>
        public override void Kill()
        {
            base.Kill();
            if (referencePlace.ContainingNet != null && referencePlace.ContainingNet.Elements.Contains(referencePlace))
                referencePlace.Kill();
        }

        public override void Draw(GraphicsAdapter g, AppMode mode)
        {
            List<Point> path = GetPath();
            DrawPath(g, path, true);
            int last = path.Count - 1;
            if (direction == VisualEdgeDirection.OnlyIn || direction == VisualEdgeDirection.Ambiguous)
                DrawArrowHead(g, path[last - 1], path[last]);
            if (direction == VisualEdgeDirection.OnlyOut || direction == VisualEdgeDirection.Ambiguous)
                DrawArrowHead(g, path[1], path[0]);
        }

        /// <summary>
        /// Writes nothing: the reference place writes the visual edge in the subnet's page.
        /// </summary>
        public override void WritePNML(XmlWriter writer)
        {
        }
    }
}
