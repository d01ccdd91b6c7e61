using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace PetriNetBase.CPN
{
    /// <summary>
    /// Edits the token type and the initial tokens of a coloured place: a value is picked for
    /// each component of the type, with a count.
    /// </summary>
    public partial class ColouredTokensEditorForm : Form
    {
        private readonly MultiSet<ColouredDescartesToken> tokens = new MultiSet<ColouredDescartesToken>();
        private ColouredPlace place;

        public ColouredTokensEditorForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the form modally for the place, offering the given token types; OK stores the
        /// type and the tokens in the place.
        /// </summary>
        public void Initialize(ColouredPlace place, ComplexTokenTypeCollection types)
        {
            if (types.Count == 0)
            {
                MessageBox.Show("There is no token type yet. Declare one with CPN > Token types.", Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            this.place = place;
            lblPlace.Text = "Initial tokens of the place " + place.Name;
            cbType.Items.AddRange(types.Cast<object>().ToArray());
            cbType.SelectedItem = place.TokenType;
            if (cbType.SelectedIndex < 0)
                cbType.SelectedIndex = 0;
            ShowDialog();
        }

        private ColouredTokenType SelectedType
        {
            get { return cbType.SelectedItem as ColouredTokenType; }
        }

        /// <summary>
        /// Offers the values of the chosen type's components; the place's tokens are kept only
        /// for its own type.
        /// </summary>
        private void cbType_SelectedIndexChanged(object sender, EventArgs e)
        {
            tokens.Clear();
            if (SelectedType == place.TokenType)
                tokens.Add(place.InitialTokens);
            flpValues.Controls.Clear();
            foreach (TokenTypeComponent component in SelectedType.Components)
            {
                ComboBox values = new ComboBox();
                values.DropDownStyle = ComboBoxStyle.DropDownList;
                values.Width = 75;
                values.Items.AddRange(component.Values.Cast<object>().ToArray());
                if (values.Items.Count > 0)
                    values.SelectedIndex = 0;
                flpValues.Controls.Add(values);
            }
            FillList();
        }

        private void FillList()
        {
            lbTokens.Items.Clear();
            foreach (KeyValuePair<ColouredDescartesToken, int> token in tokens)
            {
                lbTokens.Items.Add(token.Value + " x " + token.Key.ValueString);
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            List<string> values = flpValues.Controls.OfType<ComboBox>().Select(c => c.SelectedItem as string).ToList();
            if (values.Contains(null))
                return;
            tokens.Add(new ColouredDescartesToken(values), (int)nudCount.Value);
            FillList();
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            if (lbTokens.SelectedIndex < 0)
                return;
            MultiSet<ColouredDescartesToken> line = new MultiSet<ColouredDescartesToken>();
            ColouredDescartesToken token = tokens.ElementAt(lbTokens.SelectedIndex).Key;
            line.Add(token, tokens.CountOf(token));
            tokens.Remove(line);
            FillList();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            place.TokenType = SelectedType;
            place.InitialTokens.Clear();
            place.InitialTokens.Add(tokens);
        }
    }
}
