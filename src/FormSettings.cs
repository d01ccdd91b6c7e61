/*
 * Settings dialog that loads every value from Properties.Settings.Default into its controls when
 * the form loads, lets the user edit them, and on OK writes them all back and calls Save.
 * Enum-backed choices are stored as plain ints, namely the item index in a combo box, so the lists
 * must be filled before any SelectedIndex is assigned. Undo and redo stack sizes use int.MaxValue
 * to mean unlimited, shown as a checkbox that disables the numeric box. When "Bind stack sizes" is
 * checked, event handlers mirror every undo change onto redo and back. The caller reads
 * ShouldChange after the dialog closes, and it stays false unless OK was pressed.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace PetriTool
{
    /// <summary>
    /// Displays settings.
    /// </summary>
    public partial class FormSettings : Form
    {
        /// <summary>
        /// Indicates whether ProgramSettings have to be changed.
        /// </summary>
        bool shouldChange;

        /// <summary>
        /// Gets if the settings have to be changed.
        /// </summary>
        public bool ShouldChange { get { return shouldChange; } }

        #region Constructors

        /// <summary>
        /// Only builds the designer controls; combo lists and setting values are filled later, in
        /// the Load handler.
        /// </summary>
        public FormSettings()
        {
            InitializeComponent();
        }

        #endregion

        #region Private functions

        /// <summary>
        /// Adds items to comboboxes, which doen't follow the design technology used.
        /// </summary>
        private void FillComboBoxLists()
        {
            #region Editor

            // Names are appended in the order Enum.GetNames returns them, so an item's index is
            // the int stored in the GridStyle setting and written back by btnOK_Click.
            foreach (string gridStyle in Enum.GetNames(typeof(DesignerGridStyle)))
            {
                cbGridStyle.Items.Add(gridStyle);
            }

            foreach (string transitionOrientation in Enum.GetNames(typeof(PetriNetBase.TransitionOrientation)))
            {
                cbDefaultTransitionOrientation.Items.Add(transitionOrientation);
            }

            // Both orphan-edge combos receive the same list, so OrphanEdgesCutCopy and
            // OrphanEdgesDelete use the same index scheme.
            foreach (string operationExecute in Enum.GetNames(typeof(OrphanEdgesOperationExecute)))
            {
                cbOrphanEdgesCutCopy.Items.Add(operationExecute);
                cbOrphanEdgesDelete.Items.Add(operationExecute);
            }

            #endregion

            #region View

            // The Resize group is hidden by the designer, but its combo is still filled because
            // FillSettingsValues assigns its SelectedIndex.
            foreach (string ResizeStyle in Enum.GetNames(typeof(ToolboxButtonsResizeStyle)))
            {
                cbToolboxButtonResizeStyle.Items.Add(ResizeStyle);
            }

            #endregion
        }

        /// <summary>
        /// Copies each stored setting into its control. It must run after FillComboBoxLists,
        /// because assigning a SelectedIndex beyond the item count throws. Likewise a NumericUpDown
        /// throws when given a value outside its Minimum..Maximum; for example, a stored GridWidth
        /// of 3 fails against the minimum of 5.
        /// </summary>
        private void FillSettingsValues()
        {
            #region Page Editor

            cbShowElementNames.Checked = Properties.Settings.Default.ShowElementNames;
            cbEdgeSectionArrowCap.Checked = Properties.Settings.Default.EdgeSectionsArrowCap;
            cbMoreVisibleSelection.Checked = Properties.Settings.Default.MoreVisibleSelection;
            // The float setting is converted to decimal, because NumericUpDown works only in
            // decimal.
            nudEdgeArrowSize.Value = (decimal)Properties.Settings.Default.EdgeArrowSize;

            cbAlignToGrid.Checked = Properties.Settings.Default.AlignToGrid;
            cbShowGrid.Checked = Properties.Settings.Default.ShowGrid;
            cbGridStyle.SelectedIndex = Properties.Settings.Default.GridStyle;
            nudGridWidth.Value = (decimal)Properties.Settings.Default.GridWidth;
            nudGridHeight.Value = (decimal)Properties.Settings.Default.GridHeight;

            cbAddMultipleElements.Checked = Properties.Settings.Default.AddMultipleElements;
            cbDefaultTransitionOrientation.SelectedIndex = Properties.Settings.Default.DefaultTransitionOrientation;
            cbOrphanEdgesCutCopy.SelectedIndex = Properties.Settings.Default.OrphanEdgesCutCopy;
            cbOrphanEdgesDelete.SelectedIndex = Properties.Settings.Default.OrphanEdgesDelete;
            #endregion

            #region Page View

            nudDefaultWidth.Value = (decimal)Properties.Settings.Default.DefaultWidth;
            nudDefaultHeight.Value = (decimal)Properties.Settings.Default.DefaultHeight;
            nudGrowWidth.Value = (decimal)Properties.Settings.Default.GrowWidth;
            nudGrowHeight.Value = (decimal)Properties.Settings.Default.GrowHeight;
            cbEditHelperEnabled.Checked = Properties.Settings.Default.EditHelperFormEnabled;

            cbShowToolbar.Checked = Properties.Settings.Default.ShowToolbar;
            cbShowSelectionToolbar.Checked = Properties.Settings.Default.ShowSelectionToolbar;
            cbShowStatusBar.Checked = Properties.Settings.Default.ShowStatusBar;
            cbShowToolbox.Checked = Properties.Settings.Default.ShowToolbox;
            cbShowPropertyPane.Checked = Properties.Settings.Default.ShowPropertyPane;
            cbShowTokenGamePane.Checked = Properties.Settings.Default.ShowTokenGamePane;
            cbShowOverview.Checked = Properties.Settings.Default.ShowOverview;

            cbToolboxButtonResizeStyle.SelectedIndex = Properties.Settings.Default.ToolboxButtonsResizeStyle;

            #endregion

            #region Token game page

            // Shown with two decimal places next to a "sec" label; btnOK_Click converts it back to
            // float.
            nudDefaultTickInterval.Value = (decimal)Properties.Settings.Default.DefaultTickInterval;
            // This control and its label are hidden, yet the value is still loaded here and saved
            // on OK, so it round-trips unchanged.
            nudDefaultLargeScaleIterationCount.Value = Properties.Settings.Default.DefaultLargeScaleIterationCount;
            cbDefaultTokenGameMode.SelectedIndex = Properties.Settings.Default.DefaultTokenGameMode;

            #endregion

            #region Disk, Memory page

            cbDefaultFileType.SelectedIndex = Properties.Settings.Default.DefaultFileType;

            // int.MaxValue marks an unlimited stack. The numeric box is then disabled and keeps
            // its designer value rather than the sentinel.
            if (Properties.Settings.Default.UndoStackSize == int.MaxValue)
            {
                cbUndoStackSizeUnlimited.Checked = true;
                nudUndoStackSize.Enabled = false;
            }
            else
            {
                cbUndoStackSizeUnlimited.Checked = false;
                nudUndoStackSize.Enabled = true;
                // Setting Value raises nudUndoStackSize_ValueChanged. That handler does nothing
                // here because the bind checkbox is still unchecked at this point.
                nudUndoStackSize.Value = Properties.Settings.Default.UndoStackSize;
            }
            if (Properties.Settings.Default.RedoStackSize == int.MaxValue)
            {
                cbRedoStackSizeUnlimited.Checked = true;
                nudRedoStackSize.Enabled = false;
            }
            else
            {
                cbRedoStackSizeUnlimited.Checked = false;
                nudRedoStackSize.Enabled = true;
                nudRedoStackSize.Value = Properties.Settings.Default.RedoStackSize;
            }
            // Set last on purpose: while it is unchecked, the unlimited and value assignments
            // above do not mirror into each other. It is checked whenever both sizes are equal,
            // including when both are unlimited.
            cbBindStackSizes.Checked = Properties.Settings.Default.UndoStackSize == Properties.Settings.Default.RedoStackSize;
            #endregion
        }
        #endregion

        #region Form events

        /// <summary>
        /// List filling must precede value filling; see FillSettingsValues.
        /// </summary>
        private void FormSettings_Load(object sender, EventArgs e)
        {
            FillComboBoxLists();
            FillSettingsValues();
        }

        /// <summary>
        /// Leaves Properties.Settings.Default untouched, so edits made in the controls are
        /// discarded.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            shouldChange = false;
            Close();
        }

        /// <summary>
        /// With binding on, copying the state to the redo checkbox raises its handler, which copies
        /// it back. CheckedChanged fires only on an actual change, so the exchange stops after one
        /// round.
        /// </summary>
        private void cbUndoStackSizeUnlimited_CheckedChanged(object sender, EventArgs e)
        {
            nudUndoStackSize.Enabled = !cbUndoStackSizeUnlimited.Checked;
            if (cbBindStackSizes.Checked == true)
            {
                cbRedoStackSizeUnlimited.Checked = cbUndoStackSizeUnlimited.Checked;
            }
        }

        private void cbRedoStackSizeUnlimited_CheckedChanged(object sender, EventArgs e)
        {
            nudRedoStackSize.Enabled = !cbRedoStackSizeUnlimited.Checked;
            if (cbBindStackSizes.Checked == true)
            {
                cbUndoStackSizeUnlimited.Checked = cbRedoStackSizeUnlimited.Checked;
            }
        }

        /// <summary>
        /// With binding on, a new undo size forces redo to a limited size of the same value. For
        /// example, undo going from 30 to 50 sets redo to 50. The resulting redo ValueChanged
        /// writes 50 back to undo, which is unchanged, so no further event fires.
        /// </summary>
        private void nudUndoStackSize_ValueChanged(object sender, EventArgs e)
        {
            if (cbBindStackSizes.Checked == true)
            {
                cbRedoStackSizeUnlimited.Checked = false;
                nudRedoStackSize.Enabled = true;
                nudRedoStackSize.Value = nudUndoStackSize.Value;
            }
        }

        /// <summary>
        /// Mirror of nudUndoStackSize_ValueChanged in the other direction.
        /// </summary>
        private void nudRedoStackSize_ValueChanged(object sender, EventArgs e)
        {
            if(cbBindStackSizes.Checked == true)
            {
                cbUndoStackSizeUnlimited.Checked = false;
                nudUndoStackSize.Enabled = true;
                nudUndoStackSize.Value = nudRedoStackSize.Value;
            }
        }

        /// <summary>
        /// shouldChange is set before anything else, so the caller sees true once the dialog closes
        /// through this path.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            shouldChange = true;

            #region Page Editor
            Properties.Settings.Default.ShowElementNames = cbShowElementNames.Checked;
            Properties.Settings.Default.EdgeSectionsArrowCap = cbEdgeSectionArrowCap.Checked;
            Properties.Settings.Default.MoreVisibleSelection = cbMoreVisibleSelection.Checked;
            // Decimal back to float, the reverse of the conversion in FillSettingsValues.
            Properties.Settings.Default.EdgeArrowSize = (float)nudEdgeArrowSize.Value;

            Properties.Settings.Default.AlignToGrid = cbAlignToGrid.Checked;
            Properties.Settings.Default.ShowGrid = cbShowGrid.Checked;
            // Stores the combo index, which matches the enum name order used in FillComboBoxLists.
            Properties.Settings.Default.GridStyle = cbGridStyle.SelectedIndex;
            Properties.Settings.Default.GridWidth = (int)nudGridWidth.Value;
            Properties.Settings.Default.GridHeight = (int)nudGridHeight.Value;

            Properties.Settings.Default.AddMultipleElements = cbAddMultipleElements.Checked;
            Properties.Settings.Default.DefaultTransitionOrientation = cbDefaultTransitionOrientation.SelectedIndex;
            Properties.Settings.Default.OrphanEdgesCutCopy = cbOrphanEdgesCutCopy.SelectedIndex;
            Properties.Settings.Default.OrphanEdgesDelete = cbOrphanEdgesDelete.SelectedIndex;
            #endregion

            #region Page View

            Properties.Settings.Default.DefaultWidth = (int)nudDefaultWidth.Value;
            Properties.Settings.Default.DefaultHeight = (int)nudDefaultHeight.Value;
            Properties.Settings.Default.GrowWidth = (int)nudGrowWidth.Value;
            Properties.Settings.Default.GrowHeight = (int)nudGrowHeight.Value;

            Properties.Settings.Default.EditHelperFormEnabled = cbEditHelperEnabled.Checked;

            Properties.Settings.Default.ShowToolbar = cbShowToolbar.Checked;
            Properties.Settings.Default.ShowSelectionToolbar = cbShowSelectionToolbar.Checked;
            Properties.Settings.Default.ShowStatusBar = cbShowStatusBar.Checked;
            Properties.Settings.Default.ShowToolbox = cbShowToolbox.Checked;
            Properties.Settings.Default.ShowPropertyPane = cbShowPropertyPane.Checked;
            Properties.Settings.Default.ShowTokenGamePane = cbShowTokenGamePane.Checked;
            Properties.Settings.Default.ShowOverview = cbShowOverview.Checked;

            Properties.Settings.Default.ToolboxButtonsResizeStyle = cbToolboxButtonResizeStyle.SelectedIndex;

            #endregion

            #region Token game page

            Properties.Settings.Default.DefaultTickInterval = (float)nudDefaultTickInterval.Value;
            // The hidden control's value is written back as it was loaded unless changed
            // elsewhere; the cast truncates any fractional part.
            Properties.Settings.Default.DefaultLargeScaleIterationCount = (int)nudDefaultLargeScaleIterationCount.Value;
            Properties.Settings.Default.DefaultTokenGameMode = cbDefaultTokenGameMode.SelectedIndex;

            #endregion

            #region Disk, Memory page

            Properties.Settings.Default.DefaultFileType = cbDefaultFileType.SelectedIndex;

            // A checked Unlimited box stores the int.MaxValue sentinel regardless of the numeric
            // box, which FillSettingsValues recognises on the next load.
            Properties.Settings.Default.UndoStackSize = cbUndoStackSizeUnlimited.Checked ? int.MaxValue : (int)nudUndoStackSize.Value;
            Properties.Settings.Default.RedoStackSize = cbRedoStackSizeUnlimited.Checked ? int.MaxValue : (int)nudRedoStackSize.Value;
            #endregion

            // Persists all assignments above in one call. Without it, changes would last only for
            // the current run.
            Properties.Settings.Default.Save();

            Close();
        }
        #endregion

    }
}
