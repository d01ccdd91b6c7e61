using System;
using System.Collections.Generic;
using System.Linq;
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

        /// <summary>
        /// The owner's net when the shown elements were last looked up. Undo and redo replace it
        /// with a clone.
        /// </summary>
        private PetriNet boundNet;

        #region Constructors

        public FormElementProperties(FormChild owner)
        {
            InitializeComponent();
            this.owner = owner;
            // Undo and redo do not tell the property windows, so the window checks when idle.
            Application.Idle += Application_Idle;
        }

        #endregion

        public void SetSelectedObject(Element element)
        {
            pgProperties.SelectedObject = element;
            boundNet = owner.GetActualNet();
            Text = "Properties - " + element.Id;
        }

        public void SetSelectedObjects(Element[] elements)
        {
            pgProperties.SelectedObjects = elements;
            boundNet = owner.GetActualNet();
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

        #region Private functions

        /// <summary>
        /// Undo and redo replace the owner's net with a clone, so the shown elements may no longer
        /// be part of it. They are swapped for the elements with the same Id in the current
        /// hierarchy; elements that no longer exist are dropped.
        /// </summary>
        private void RebindToCurrentNet()
        {
            object[] shown = pgProperties.SelectedObjects;
            if (shown == null || shown.Length == 0)
                return;

            PetriNet root = owner.GetActualNet().GetRootNet();
            List<Element> current = new List<Element>();
            bool changed = false;
            foreach (object o in shown)
            {
                Element found = root.AllElements().FirstOrDefault(element => element.Id == ((Element)o).Id);
                if (found != null)
                    current.Add(found);
                changed |= found != o;
            }
            if (changed)
                pgProperties.SelectedObjects = current.ToArray();
        }

        #endregion

        #region Form events

        private void Application_Idle(object sender, EventArgs e)
        {
            if (owner.GetActualNet() == boundNet)
                return;
            boundNet = owner.GetActualNet();
            RebindToCurrentNet();
        }

        private void FormElementProperties_FormClosed(object sender, FormClosedEventArgs e)
        {
            Application.Idle -= Application_Idle;
        }

        private void pgProperties_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            // The owner pushes its snapshot from before the edit onto the undo stack, refreshes
            // every property grid and redraws the canvas.
            owner.SignalPetriNetChanged();
        }

        #endregion
    }
}
