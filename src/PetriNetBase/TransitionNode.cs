using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Xml;
using PetriTool;

namespace PetriNetBase
{
    /// <summary>
    /// A transition of any kind: a bar that fires in the token game after its delay.
    /// </summary>
    [Serializable]
    public abstract class TransitionNode : Node
    {
        private const int HalfLength = 12;
        private const int HalfThickness = 4;

        private TransitionOrientation orientation;
        private double delay;
        private double? enabledSince;

        [NonSerialized]
        private List<Edge> inputEdges;
        [NonSerialized]
        private List<Edge> outputEdges;
        [NonSerialized]
        private int edgeVersion;

        protected TransitionNode(PetriNet containingNet)
            : base(containingNet)
        {
        }

        /// <summary>
        /// Reads a PNML transition with its orientation and delay.
        /// </summary>
        protected TransitionNode(PetriNet containingNet, XmlNode pnmlNode)
            : base(containingNet, pnmlNode)
        {
            XmlNode toolspecific = XmlHelper.GetToolspecificNode(pnmlNode.ChildNodes);
            string value = XmlHelper.GetToolspecificValue(toolspecific, "orientation");
            if (value != null)
                orientation = (TransitionOrientation)Enum.Parse(typeof(TransitionOrientation), value);
            value = XmlHelper.GetToolspecificValue(toolspecific, "delay");
            if (value != null)
                delay = double.Parse(value, CultureInfo.InvariantCulture);
        }

        protected override string IdPrefix { get { return "t"; } }

        [Description("Direction of the transition's bar.")]
        public TransitionOrientation Orientation
        {
            get { return orientation; }
            set { orientation = value; }
        }

        /// <summary>
        /// Logic time units the transition must stay enabled before it can fire.
        /// </summary>
        [Description("Logic time the transition must stay enabled before it fires.")]
        public double Delay
        {
            get { return delay; }
            set
            {
                if (value < 0)
                    throw new ArgumentOutOfRangeException("value", "The delay cannot be negative.");
                delay = value;
            }
        }

        /// <summary>
        /// Logic time since the marking has enabled the transition; null while it is not enabled.
        /// </summary>
        internal double? EnabledSince
        {
            get { return enabledSince; }
            set { enabledSince = value; }
        }

        public override Rectangle Bounds
        {
            get
            {
                return orientation == TransitionOrientation.Horizontal
                    ? BoundsAround(Coordinate, HalfLength, HalfThickness)
                    : BoundsAround(Coordinate, HalfThickness, HalfLength);
            }
        }

        /// <summary>
        /// Turns the bar between horizontal and vertical.
        /// </summary>
        public void ChangeOrientation()
        {
            orientation = orientation == TransitionOrientation.Horizontal
                ? TransitionOrientation.Vertical
                : TransitionOrientation.Horizontal;
        }

        /// <summary>
        /// Edges of the net that end at the transition.
        /// </summary>
        [Browsable(false)]
        public List<Edge> InputEdges
        {
            get
            {
                if (inputEdges == null || edgeVersion != PetriNet.EdgeVersion)
                    MaintainIOEdges();
                return inputEdges;
            }
        }

        /// <summary>
        /// Edges of the net that start at the transition.
        /// </summary>
        [Browsable(false)]
        public List<Edge> OutputEdges
        {
            get
            {
                if (outputEdges == null || edgeVersion != PetriNet.EdgeVersion)
                    MaintainIOEdges();
                return outputEdges;
            }
        }

        /// <summary>
        /// Rebuilds the input and output edge lists from the edges of the net.
        /// </summary>
        public void MaintainIOEdges()
        {
            inputEdges = ScanEdges(true);
            outputEdges = ScanEdges(false);
            edgeVersion = PetriNet.EdgeVersion;
        }

        protected override void CopyOwnState()
        {
            inputEdges = null;
            outputEdges = null;
            enabledSince = null;
        }

        /// <summary>
        /// True when the current marking lets the transition fire, its delay aside.
        /// </summary>
        public abstract bool HasEnablingMarking();

        /// <summary>
        /// Moves the tokens of one firing. Called only when HasEnablingMarking is true.
        /// </summary>
        protected internal abstract void Fire();

        public override string GetDescription()
        {
            string text = base.GetDescription();
            if (delay > 0)
                text += ", delay: " + delay.ToString(CultureInfo.InvariantCulture);
            return text;
        }

        protected void DrawBar(GraphicsAdapter g, AppMode mode, Color fill)
        {
            if (mode == AppMode.TokenGameSimulationMode && ContainingNet.FireTransition(this, true))
                fill = VisualizeSettings.EnabledTransitionColor;
            DrawBox(g, fill, Color.Black);
            DrawName(g);
        }

        /// <summary>
        /// Writes orientation and delay, inside a toolspecific element.
        /// </summary>
        protected void WriteTiming(XmlWriter writer)
        {
            writer.WriteElementString("orientation", orientation.ToString());
            writer.WriteElementString("delay", delay.ToString(CultureInfo.InvariantCulture));
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
