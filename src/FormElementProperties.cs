using System;
using System.Windows.Forms;
using PetriNetBase;

namespace PetriTool
{
    /// <summary>
    /// Floating property window over one or several elements of a child window's net.
    /// </summary>
    public partial class FormElementProperties : Form
    {
        /// <summary>
        /// The child window whose net is edited; it keeps the undo stack and redraws the canvas.
        /// </summary>
        private FormChild owner;

        #region Constructors

        public FormElementProperties(FormChild owner)
        {
            InitializeComponent();
            this.owner = owner;
        }

        #endregion

        public void SetSelectedObject(Element element)
        {
            pgProperties.SelectedObject = element;
            Text = "Properties - " + element.GetDescription();
        }

        public void SetSelectedObjects(Element[] elements)
        {
            pgProperties.SelectedObjects = elements;
            Text = string.Format("Properties - {0} elements", elements.Length);
        }

        /// <summary>
        /// Shows the current values after the net changed elsewhere. The owner keeps closed windows
        /// in its list, so this is also called on disposed ones and then does nothing.
        /// </summary>
        public void RefreshData()
        {
            if (IsDisposed || pgProperties.IsDisposed)
                return;
            pgProperties.Refresh();
        }

        #region Form events

        private void pgProperties_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            // The owner pushes its snapshot from before the edit onto the undo stack, refreshes
            // every property grid and redraws the canvas.
            owner.SignalPetriNetChanged();
        }

        #endregion
    }
}
