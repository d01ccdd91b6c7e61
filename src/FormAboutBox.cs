using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace PetriTool
{
    /// <summary>
    /// Shows the program's name and version and the loaded add-ins.
    /// </summary>
    public partial class FormAboutBox : Form
    {
        /// <summary>
        /// The add-ins listed in the box. Set before the box is shown; null lists none.
        /// </summary>
        internal List<AddinDescriptor> AddinDescriptors { get; set; }

        #region Constructors

        public FormAboutBox()
        {
            InitializeComponent();
        }

        #endregion

        #region Form events

        private void FormAboutBox_Load(object sender, EventArgs e)
        {
            // The resource text uses plain \n line breaks, which a TextBox only breaks on as \r\n.
            string text = string.Format(Properties.Resources.aboutText, Assembly.GetExecutingAssembly().GetName().Version);
            tbAboutText.Text = text.Replace("\r\n", "\n").Replace("\n", Environment.NewLine);

            lvAddins.Items.Clear();
            if (AddinDescriptors != null)
            {
                foreach (AddinDescriptor addin in AddinDescriptors)
                {
                    // Add-ins without version or author attributes leave those fields null.
                    ListViewItem item = new ListViewItem(addin.MenuItemName ?? "");
                    item.SubItems.Add(addin.Version == null ? "" : addin.Version.ToString());
                    item.SubItems.Add(addin.Author ?? "");
                    lvAddins.Items.Add(item);
                }
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Close();
        }

        #endregion
    }
}
