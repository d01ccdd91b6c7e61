using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Xml;
using PetriTool;

namespace PetriNetBase
{
    /// <summary>
    /// A box that stands for a subnet. It never fires; the transitions of its subnet take part
    /// in the token game of the root net. Its name is the subnet's name.
    /// </summary>
    [Serializable]
    public class CoarseTransition : VisualNode
    {
        private const int HalfWidth = 13;
        private const int HalfHeight = 10;

        private readonly PetriNet attachedNet;
        private Color fillColor = Color.LightSteelBlue;
        private Color borderColor = Color.Black;

        internal CoarseTransition(PetriNet containingNet, PetriNet attachedNet)
            : base(containingNet)
        {
            this.attachedNet = attachedNet;
            GetNewID();
        }

        public static string ElementName()
        {
            return "Coarse transition";
        }

        protected override string IdPrefix { get { return "ct"; } }

        protected override string KindName { get { return ElementName(); } }

        /// <summary>
        /// The subnet the coarse transition stands for.
        /// </summary>
        [Browsable(false)]
        public PetriNet AttachedNet
        {
            get { return attachedNet; }
        }

        [Description("Name of the coarse transition and of its subnet.")]
        public override string Name
        {
            get { return attachedNet.Name; }
            set { attachedNet.Name = value; }
        }

        public Color FillColor
        {
            get { return fillColor; }
            set { fillColor = value; }
        }

        public Color BorderColor
        {
            get { return borderColor; }
            set { borderColor = value; }
        }

        public override Rectangle Bounds
        {
            get { return BoundsAround(Coordinate, HalfWidth, HalfHeight); }
        }

        /// <summary>
        /// Removes the coarse transition, its visual edges and its subnet.
        /// </summary>
        public override void Kill()
        {
            base.Kill();
            if (ContainingNet != null)
                ContainingNet.Subnets.Remove(attachedNet);
        }

        public override void Draw(GraphicsAdapter g, AppMode mode)
        {
            DrawBox(g, fillColor, borderColor);
            Rectangle b = Bounds;
            using (Pen pen = new Pen(borderColor))
                g.DrawRectangle(pen, b.X + 3, b.Y + 3, b.Width - 6, b.Height - 6);
            DrawName(g);
        }

        /// <summary>
        /// Writes the coarsetransition element that the subnet's page carries in its
        /// toolspecific element.
        /// </summary>
        public override void WritePNML(XmlWriter writer)
        {
            writer.WriteStartElement("coarsetransition");
            writer.WriteAttributeString("id", Id);
            XmlHelper.WriteLabel(writer, "name", Name);
            writer.WriteStartElement("graphics");
            XmlHelper.WritePoint(writer, "position", Coordinate);
            writer.WriteStartElement("fill");
            writer.WriteAttributeString("color", ColorTranslator.ToHtml(fillColor));
            writer.WriteEndElement();
            writer.WriteStartElement("line");
            writer.WriteAttributeString("color", ColorTranslator.ToHtml(borderColor));
            writer.WriteEndElement();
            writer.WriteEndElement();
            WriteLabelPlacement(writer);
            writer.WriteEndElement();
        }
    }
}
