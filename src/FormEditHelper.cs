using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PetriNetBase;

namespace PetriTool
{
    /// <summary>
    /// Small tool window over the design area for quick edits of the selected element: the name of
    /// a node, the initial tokens of a place, the weight of an edge.
    /// </summary>
    public partial class FormEditHelper : Form
    {
        /// <summary>
        /// Distance of the window's corner from the mouse or the element, in pixels.
        /// </summary>
        private const int Offset = 16;

        private PictureBox designArea;
        private FormChild owner;
        private Element element;

        /// <summary>
        /// Set while the boxes are filled from the element, so their change events do not write
        /// the values back as edits.
        /// </summary>
        private bool loading;

        /// <summary>
        /// The top of the value row below the name row, read when the window loads, after the
        /// controls are scaled to the font; 0 before.
        /// </summary>
        private int valueRowTop;

        #region Constructors

        public FormEditHelper(PictureBox designArea, FormChild owner)
        {
            InitializeComponent();
            this.designArea = designArea;
            this.owner = owner;
        }

        #endregion

        /// <summary>
        /// The window appears without taking the focus from the canvas.
        /// </summary>
        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        /// <summary>
        /// Shows the element's values. The owner calls this on every mouse move while one element
        /// is selected, so for the element already shown it only refreshes values not being edited
        /// and shows the window again.
        /// </summary>
        public void SetSelectedElement(Element element)
        {
            if (IsDisposed)
                return;
            if (element != this.element)
            {
                // A name still being typed belongs to the element shown so far.
                ApplyName();
                this.element = element;
                LayoutFor(element);
                FillValues();
                Location = ToScreen(AnchorPoint(element));
            }
            else if (!ContainsFocus)
            {
                FillValues();
            }
            SetVisibility(true);
        }

        public void SetVisibility(bool visible)
        {
            if (IsDisposed)
                return;
            if (!visible)
            {
                // The owner loses the activation when the user clicks into this window; it must
                // stay open for that edit.
                if (Visible && Bounds.Contains(Control.MousePosition))
                    return;
                // A later selection of the same element starts afresh, beside the element.
                ApplyName();
                element = null;
            }
            else if (element == null || Visible)
            {
                return;
            }

            // Mono focuses a control of a form it shows, ShowWithoutActivation or not, so the
            // focus goes back to the owner's control, usually the design panel.
            Control focused = owner.ActiveControl;
            Visible = visible;
            if (visible && focused != null)
                focused.Focus();
        }

        /// <summary>
        /// Hooked to the canvas's MouseMove. While the mouse is over the selected element the
        /// window follows it, so it stays next to the pointer; once the pointer leaves the element
        /// the window stays put and can be reached.
        /// </summary>
        public void MouseMoveEventHandler(object sender, MouseEventArgs e)
        {
            if (IsDisposed || element == null || !Visible)
                return;
            if (element.InSelectionArea(e.Location))
                Location = ToScreen(e.Location);
        }

        #region Private functions

        /// <summary>
        /// Names are edited on nodes, tokens on places and weights on edges. Rows not needed for
        /// the element are hidden and the window shrinks to the rest.
        /// </summary>
        private void LayoutFor(Element element)
        {
            bool hasName = element is Node;
            bool hasValue = element is Place || element is Edge;

            lbNameCaption.Visible = tbName.Visible = hasName;
            lbValueCaption.Visible = nudValue.Visible = hasValue;
            if (valueRowTop == 0)
                return;

            // A single row sits where the name row is. The window ends below the last row with the
            // margin above the first.
            nudValue.Top = hasName ? valueRowTop : tbName.Top;
            lbValueCaption.Top = lbNameCaption.Top + nudValue.Top - tbName.Top;
            Control lastRow = hasValue ? (Control)nudValue : tbName;
            ClientSize = new Size(ClientSize.Width, lastRow.Bottom + tbName.Top);
        }

        private void FillValues()
        {
            loading = true;
            try
            {
                // The description shows values, such as the tokens of a place.
                string description = element.GetDescription();
                if (Text != description)
                    Text = description;

                Node node = element as Node;
                if (node != null)
                {
                    if (tbName.Text != node.Name)
                        tbName.Text = node.Name;
                    // Reference places show the name of their parent and ignore a new one.
                    tbName.ReadOnly = TypeDescriptor.GetProperties(node)["Name"].IsReadOnly;
                }

                Place place = element as Place;
                Edge edge = element as Edge;
                if (place != null)
                {
                    // Ctrl+minus on the canvas can take a place below zero tokens.
                    lbValueCaption.Text = "Tokens:";
                    nudValue.Minimum = Math.Min(0, place.InitialTokenCount);
                    nudValue.Value = place.InitialTokenCount;
                }
                else if (edge != null)
                {
                    // The model refuses weights below 1.
                    lbValueCaption.Text = "Weight:";
                    nudValue.Minimum = 1;
                    nudValue.Value = edge.Weight;
                }
            }
            finally
            {
                loading = false;
            }
        }

        /// <summary>
        /// The lower right corner of a node, or the middle of an edge, as the default place of the
        /// window.
        /// </summary>
        private static Point AnchorPoint(Element element)
        {
            Node node = element as Node;
            if (node != null)
                return new Point(node.Bounds.Right, node.Bounds.Bottom);
            Edge edge = element as Edge;
            if (edge != null && edge.Source != null && edge.Target != null)
                return new Point((edge.Source.Coordinate.X + edge.Target.Coordinate.X) / 2,
                    (edge.Source.Coordinate.Y + edge.Target.Coordinate.Y) / 2);
            return Point.Empty;
        }

        private Point ToScreen(Point designPoint)
        {
            Point p = designArea.PointToScreen(designPoint);
            return new Point(p.X + Offset, p.Y + Offset);
        }

        private void ApplyName()
        {
            Node node = element as Node;
            if (loading || node == null || tbName.ReadOnly || tbName.Text == node.Name)
                return;
            node.Name = tbName.Text;
            owner.SignalPetriNetChanged();
            Text = element.GetDescription();
        }

        #endregion

        #region Form events

        private void FormEditHelper_Load(object sender, EventArgs e)
        {
            valueRowTop = nudValue.Top;
            if (element != null)
                LayoutFor(element);
        }

        private void tbName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                ApplyName();
                e.SuppressKeyPress = true;
            }
            else if (e.KeyCode == Keys.Escape)
            {
                FillValues();
                e.SuppressKeyPress = true;
            }
        }

        private void tbName_Leave(object sender, EventArgs e)
        {
            ApplyName();
        }

        private void nudValue_ValueChanged(object sender, EventArgs e)
        {
            if (loading || element == null)
                return;

            Place place = element as Place;
            Edge edge = element as Edge;
            int value = (int)nudValue.Value;
            if (place != null && place.InitialTokenCount != value)
                place.InitialTokenCount = value;
            else if (edge != null && edge.Weight != value)
                edge.Weight = value;
            else
                return;
            owner.SignalPetriNetChanged();
            Text = element.GetDescription();
        }

        #endregion
    }
}
