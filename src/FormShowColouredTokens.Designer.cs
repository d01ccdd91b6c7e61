namespace PetriTool
{
    partial class FormShowColouredTokens
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cbPin = new System.Windows.Forms.CheckBox();
            this.lblTokens = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblPlaceName = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cbPin
            // 
            this.cbPin.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbPin.Location = new System.Drawing.Point(101, 1);
            this.cbPin.Name = "cbPin";
            this.cbPin.Size = new System.Drawing.Size(31, 24);
            this.cbPin.TabIndex = 1;
            this.cbPin.Text = "Pin";
            this.cbPin.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cbPin.UseVisualStyleBackColor = true;
            this.cbPin.CheckedChanged += new System.EventHandler(this.cbPin_CheckedChanged);
            // 
            // lblTokens
            // 
            this.lblTokens.AutoSize = true;
            this.lblTokens.Location = new System.Drawing.Point(8, 9);
            this.lblTokens.Name = "lblTokens";
            this.lblTokens.Size = new System.Drawing.Size(63, 13);
            this.lblTokens.TabIndex = 2;
            this.lblTokens.Text = "<<tokens>>";
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.AutoScroll = true;
            this.panel1.Controls.Add(this.lblTokens);
            this.panel1.Location = new System.Drawing.Point(1, 32);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(131, 142);
            this.panel1.TabIndex = 3;
            // 
            // lblPlaceName
            // 
            this.lblPlaceName.AutoSize = true;
            this.lblPlaceName.Location = new System.Drawing.Point(12, 11);
            this.lblPlaceName.Name = "lblPlaceName";
            this.lblPlaceName.Size = new System.Drawing.Size(83, 13);
            this.lblPlaceName.TabIndex = 4;
            this.lblPlaceName.Text = "<<placename>>";
            // 
            // FormShowColouredTokens
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(132, 174);
            this.Controls.Add(this.lblPlaceName);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.cbPin);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FormShowColouredTokens";
            this.ShowInTaskbar = false;
            this.Text = "Coloured tokens";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormShowColouredTokens_FormClosing);
            this.Load += new System.EventHandler(this.FormShowColouredTokens_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox cbPin;
        private System.Windows.Forms.Label lblTokens;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblPlaceName;
    }
}
