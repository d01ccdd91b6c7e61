using System;
using System.Drawing;
using System.Windows.Forms;

namespace PetriTool
{
    /// <summary>
    /// Progress window shown by FileHandlingHelper while a PNML file is read.
    /// </summary>
    public partial class FormNetLoading : Form
    {
        #region Constructors

        public FormNetLoading()
        {
            InitializeComponent();
        }

        #endregion

        /// <summary>
        /// Shows how many elements of one kind have been read so far. The reader runs on the UI
        /// thread, so pending events are processed here: the window repaints and the Abort button
        /// can be clicked.
        /// </summary>
        public void ShowLoadedItems(int count, pnElementType elementType)
        {
            switch (elementType)
            {
                case pnElementType.etPlace:
                    lbPlaces.Text = count.ToString();
                    break;
                case pnElementType.etTransition:
                    lbTransitions.Text = count.ToString();
                    break;
                case pnElementType.etEdge:
                    lbEdges.Text = count.ToString();
                    break;
            }
            Application.DoEvents();
        }

        public void SetMessage(string message)
        {
            lbMessage.Text = message;
            Application.DoEvents();
        }

        #region Form events

        private void FormNetLoading_Load(object sender, EventArgs e)
        {
            // Mono sizes a window without control box too small once the font scaling is done,
            // which cut off the Abort button, so the height is taken from the controls.
            ClientSize = new Size(ClientSize.Width, btnAbort.Bottom + pbLoading.Top);
        }

        private void btnAbort_Click(object sender, EventArgs e)
        {
            // The reader checks the flag at its next progress report and gives up; it hides this
            // window itself.
            FileHandlingHelper.Abort();
            btnAbort.Enabled = false;
            lbMessage.Text = "Aborting...";
        }

        #endregion
    }
}
