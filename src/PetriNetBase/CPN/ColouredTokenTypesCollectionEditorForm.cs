/*
 * Lets the user edit the token types of a ColouredNetData through a list box and name and
 * definition text boxes. Each button passes its edit to Apply, which calls the data's method. When
 * the call succeeds, Apply refills the list and selects the type the call returns. A refused edit
 * arrives as an ArgumentException and is shown as a warning. The list rows follow the order of
 * ComplexTokenTypes, so a list index is used directly as a collection index.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace PetriNetBase.CPN
{
    /// <summary>
    /// Adds, renames, changes and removes the token types of a coloured net.
    /// </summary>
    public partial class ColouredTokenTypesCollectionEditorForm : Form
    {
        private readonly ColouredNetData data;

        public ColouredTokenTypesCollectionEditorForm(ColouredNetData data)
        {
            InitializeComponent();
            this.data = data;
            FillList(null);
        }

        private ColouredTokenType SelectedType
        {
            get { return lbTypes.SelectedIndex < 0 ? null : data.ComplexTokenTypes[lbTypes.SelectedIndex]; }
        }

        /// <summary>
        /// Lists the long names of the types and selects the given one.
        /// </summary>
        private void FillList(ColouredTokenType selected)
        {
            lbTypes.Items.Clear();
            lbTypes.Items.AddRange(data.ComplexTokenTypes.Select(t => (object)t.LongName).ToArray());
            // IndexOf gives -1 for null or a removed type, which leaves nothing selected.
            lbTypes.SelectedIndex = data.ComplexTokenTypes.IndexOf(selected);
        }

        /// <summary>
        /// Runs a change of the declarations; a refused one is shown in a message box.
        /// </summary>
        private void Apply(Func<ColouredTokenType> change)
        {
            try
            {
                // The list is refilled only when the change returns without an exception.
                FillList(change());
            }
            catch (ArgumentException ex)
            {
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void lbTypes_SelectedIndexChanged(object sender, EventArgs e)
        {
            ColouredTokenType type = SelectedType;
            // With no selection, the text boxes keep their text for the next Add.
            if (type == null)
                return;
            tbName.Text = type.Name;
            tbDefinition.Text = type.Definition;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // The name is trimmed here, while the parts of the definition are trimmed when it is
            // parsed.
            Apply(() => data.AddTokenType(tbName.Text.Trim(), tbDefinition.Text));
        }

        private void btnChange_Click(object sender, EventArgs e)
        {
            ColouredTokenType type = SelectedType;
            if (type != null)
                Apply(() => { data.ChangeTokenType(type, tbName.Text.Trim(), tbDefinition.Text); return type; });
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            ColouredTokenType type = SelectedType;
            if (type != null)
                Apply(() => { data.RemoveTokenType(type); return null; });
        }
    }
}
