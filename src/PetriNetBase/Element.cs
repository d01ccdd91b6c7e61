using System;
using System.ComponentModel;
using System.Drawing;
using System.Xml;
using PetriTool;

namespace PetriNetBase
{
    /// <summary>
    /// A part of a net: a node or an edge. Elements keep reference equality, because the editor
    /// uses them as dictionary keys and list members.
    /// </summary>
    [Serializable]
    public abstract class Element
    {
        private string id;
        private bool selected;
        private bool highlighted;
        private PetriNet containingNet;

        protected Element(PetriNet containingNet)
        {
            this.containingNet = containingNet;
        }

        [ReadOnly(true)]
        [Description("Identifier of the element, unique in the whole hierarchy of the net.")]
        public string Id
        {
            get { return id; }
            set { id = value; }
        }

        [Browsable(false)]
        public bool Selected
        {
            get { return selected; }
            set { selected = value; }
        }

        /// <summary>
        /// The element is under the mouse.
        /// </summary>
        [Browsable(false)]
        public bool Highlighted
        {
            get { return highlighted; }
            set { highlighted = value; }
        }

        [Browsable(false)]
        public PetriNet ContainingNet
        {
            get { return containingNet; }
            set { containingNet = value; }
        }

        /// <summary>
        /// Prefix of the generated identifiers, e.g. "p" for p1, p2.
        /// </summary>
        protected abstract string IdPrefix { get; }

        /// <summary>
        /// The kind of the element for the status bar, e.g. "Place".
        /// </summary>
        protected abstract string KindName { get; }

        /// <summary>
        /// Text of the element's tooltip on the canvas; null or white space shows none.
        /// </summary>
        [Browsable(false)]
        public virtual string ToolTipText
        {
            get { return GetDescription(); }
        }

        /// <summary>
        /// One line about the element for the status bar.
        /// </summary>
        public virtual string GetDescription()
        {
            return KindName + " " + Id;
        }

        /// <summary>
        /// True if the element lies wholly inside the rectangle.
        /// </summary>
        public abstract bool InRectangle(Rectangle rect);

        /// <summary>
        /// True if the point lies on the shape with the margin that keeps a new node from
        /// overlapping it.
        /// </summary>
        public abstract bool InDrawingArea(Point coord);

        /// <summary>
        /// True if a click at the point hits the element.
        /// </summary>
        public abstract bool InSelectionArea(Point coord);

        /// <summary>
        /// Moves the element by the vector.
        /// </summary>
        public abstract void Move(Point diff);

        public abstract void Draw(GraphicsAdapter g, AppMode mode);

        /// <summary>
        /// Writes the element as PNML.
        /// </summary>
        public abstract void WritePNML(XmlWriter writer);

        /// <summary>
        /// Removes the element from its net, with what depends on it.
        /// </summary>
        public virtual void Kill()
        {
            if (containingNet != null)
                containingNet.Elements.Remove(this);
        }

        /// <summary>
        /// Gives the element the next free identifier of its net's hierarchy.
        /// </summary>
        public void GetNewID()
        {
            id = containingNet.GetRootNet().NewId(IdPrefix);
        }

        /// <summary>
        /// A copy of the element for the given net, with a new identifier, not yet added to the
        /// net. An edge keeps the source and target of the original.
        /// </summary>
        public object Clone(PetriNet containingNet)
        {
            Element clone = (Element)MemberwiseClone();
            clone.containingNet = containingNet;
            clone.selected = false;
            clone.highlighted = false;
            clone.CopyOwnState();
            clone.GetNewID();
            return clone;
        }

        /// <summary>
        /// Outline colour: selected, under the mouse, or plain.
        /// </summary>
        protected Color LineColor
        {
            get
            {
                if (Selected)
                    return VisualizeSettings.SelectionColor;
                return Highlighted ? VisualizeSettings.HighlightColor : Color.Black;
            }
        }

        /// <summary>
        /// Outline width; heavier for a selected element with MoreVisibleSelection.
        /// </summary>
        protected float LineWidth
        {
            get
            {
                if (Selected)
                    return VisualizeSettings.MoreVisibleSelection ? 3f : 2f;
                return Highlighted ? 2f : 1f;
            }
        }

        /// <summary>
        /// Replaces the mutable members that MemberwiseClone shares with the original by copies.
        /// </summary>
        protected virtual void CopyOwnState()
        {
        }

        public override string ToString()
        {
            return Id;
        }
    }
}
