using System;
using System.Windows.Forms;

namespace PetriTool
{
    /// <summary>
    /// Asks for the width and height of the design area.
    /// </summary>
    public partial class FormDesignAreaSize : Form
    {
        /// <summary>
        /// Indicates whether the design area has to be resized.
        /// </summary>
        bool shouldChange;

        /// <summary>
        /// Gets if the design area has to be resized, that is, the dialog was closed with OK.
        /// </summary>
        public bool ShouldChange { get { return shouldChange; } }

        /// <summary>
        /// Values outside the box's range are clamped, because NumericUpDown.Value throws for them.
        /// </summary>
        public int DesignAreaWidth
        {
            get { return (int)nudWidth.Value; }
            set { nudWidth.Value = Clamp(nudWidth, value); }
        }

        public int DesignAreaHeight
        {
            get { return (int)nudHeight.Value; }
            set { nudHeight.Value = Clamp(nudHeight, value); }
        }

        /// <summary>
        /// The smallest width that still shows every element. A current width below it is raised.
        /// </summary>
        public int DesignAreaMinWidth
        {
            set { nudWidth.Minimum = Math.Max(1, Math.Min(value, (int)nudWidth.Maximum)); }
        }

        public int DesignAreaMinHeight
        {
            set { nudHeight.Minimum = Math.Max(1, Math.Min(value, (int)nudHeight.Maximum)); }
        }

        #region Constructors

        public FormDesignAreaSize()
        {
            InitializeComponent();
        }

        #endregion

        private static decimal Clamp(NumericUpDown box, int value)
        {
            return Math.Max(box.Minimum, Math.Min(box.Maximum, value));
        }

        #region Form events

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Callers read ShouldChange and the sizes after the dialog closes.
            shouldChange = true;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            shouldChange = false;
            Close();
        }

        #endregion
    }
}
