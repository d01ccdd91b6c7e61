/*
 * Edits the variable list of a ColouredNetData through a dialog. The list box mirrors
 * data.Variables by index, so SelectedVariable depends on FillList adding the variables in the
 * same order. Add, change and remove all go through Apply, which rebuilds the list and reselects
 * the variable the change returns. When a change throws an ArgumentException, its message is shown
 * and the list box is not rebuilt.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace PetriNetBase.CPN
{
    /// <summary>
    /// Adds, renames, changes and removes the variables of a coloured net.
    /// </summary>
    public partial class VariablesEditorForm : Form
    {
        private readonly ColouredNetData data;

        public VariablesEditorForm(ColouredNetData data)
        {
            InitializeComponent();
            this.data = data;
            cbType.Items.AddRange(data.ComplexTokenTypes.Cast<object>().ToArray());
            if (cbType.Items.Count > 0)
                cbType.SelectedIndex = 0;
            FillList(null);
        }

        private ColouredVariable SelectedVariable
        {
            // A list-box index is also an index into data.Variables, because FillList fills the
            // box from that list in order.
            get { return lbVariables.SelectedIndex < 0 ? null : data.Variables[lbVariables.SelectedIndex]; }
        }

        private void FillList(ColouredVariable selected)
        {
            lbVariables.Items.Clear();
            lbVariables.Items.AddRange(data.Variables.Select(v => (object)v.ToString()).ToArray());
            // IndexOf gives -1 for null or for a variable no longer in the list, which clears the
            // selection.
            lbVariables.SelectedIndex = data.Variables.IndexOf(selected);
        }

        /// <summary>
        /// Runs a change of the variables; a refused one is shown in a message box.
        /// </summary>
        private void Apply(Func<ColouredVariable> change)
        {
            try
            {
                FillList(change());
            }
            catch (ArgumentException ex)
            {
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void lbVariables_SelectedIndexChanged(object sender, EventArgs e)
        {
            ColouredVariable variable = SelectedVariable;
            // With nothing selected, the name and type fields keep what was typed.
            if (variable == null)
                return;
            tbName.Text = variable.Name;
            cbType.SelectedItem = variable.Type;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            Apply(() => data.AddVariable(tbName.Text.Trim(), cbType.SelectedItem as ColouredTokenType));
        }

        private void btnChange_Click(object sender, EventArgs e)
        {
            ColouredVariable variable = SelectedVariable;
            if (variable != null)
                Apply(() => { data.ChangeVariable(variable, tbName.Text.Trim(), cbType.SelectedItem as ColouredTokenType); return variable; });
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            ColouredVariable variable = SelectedVariable;
            if (variable != null)
                Apply(() => { data.Variables.Remove(variable); return null; });
        }
    }
}
