/*
 * Shows the coloured tokens of one place in a small tool window: the place name, then its colour
 * set and one line per distinct token with its count. SetTokens chooses either the initial or the
 * current tokens of a place and redraws the labels, and ClearTokens blanks them. The Pin button
 * keeps the window above the others.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using PetriNetBase.CPN;

namespace PetriTool
{
    public partial class FormShowColouredTokens : Form
    {
        private MultiSet<ColouredDescartesToken> tokens = null;

        public FormShowColouredTokens()
        {
            InitializeComponent();
        }

        public MultiSet<ColouredDescartesToken> Tokens
        {
            get { return tokens; }
        }

        public void SetTokens(ColouredPlace place, bool initialTokens)
        {
            // A repeated call for the same place returns here whatever initialTokens is, so the
            // labels keep what they already show.
            if (Place == place) return;

            Place = place;
            if (initialTokens)
            {
                this.tokens = place.InitialTokens;
            }
            else
            {
                this.tokens = place.Tokens;
            }
            FillTokenData();
        }

        public ColouredPlace Place
        {
            get;
            private set;
        }

        private void FillTokenData()
        {
            // Tokens are null after ClearTokens; returning here avoids reading Place.Name while
            // Place is null.
            if (tokens == null)
            {
                lblPlaceName.Text = lblTokens.Text = "";
                return;
            }

            lblPlaceName.Text = Place.Name;
            lblTokens.Text = "";

            if (tokens != null && tokens.UniqueElementCount > 0)
            {
                if (Place.TokenType == null)
                {
                    lblTokens.Text = "Unknown tokentype!!!";
                }
                else
                {
                    lblTokens.Text = String.Format("Colour set: {0}", Place.TokenType.LongName);
                }

                // Each entry pairs a distinct token with its count, so a token held three times
                // shows as 3` followed by its ValueString.
                foreach (KeyValuePair<ColouredDescartesToken, int> token in tokens)
                {
                    lblTokens.Text += Environment.NewLine;
                    lblTokens.Text += String.Format("{0}`{1}", token.Value, token.Key.ValueString);
                }
            }
        }

        public void ClearTokens()
        {
            Place = null;
            this.tokens = null;
            FillTokenData();
        }

        private void cbPin_CheckedChanged(object sender, EventArgs e)
        {
            // TopMost follows the toggle button, keeping the window on top while it is pressed.
            TopMost = cbPin.Checked;
        }

        private void FormShowColouredTokens_Load(object sender, EventArgs e)
        {
            lblPlaceName.Text = "";
            lblTokens.Text = "";
        }

        private void FormShowColouredTokens_FormClosing(object sender, FormClosingEventArgs e)
        {
            
        }
    }
}
