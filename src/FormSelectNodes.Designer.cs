#region Using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PetriNetBase;

#endregion Using directives

namespace PetriTool
{
	public class FormSelectNodes : Form
	{
        private class ItemDescriptor
        {
            PetriNetBase.Node node;
            string str;

            public ItemDescriptor(PetriNetBase.Node node, string str)
            {
                this.node = node;
                this.str = str;
            }

            public override string ToString()
            {
                return str;
            }

            public PetriNetBase.Node Node
            {
                get { return this.node; }
            }
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblSelectorText;
        private System.Windows.Forms.ListBox lbNodes;
        private System.Windows.Forms.Button btnOK;

        public Node Result { get; private set; }

		public FormSelectNodes(string title, string headerString)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            this.Text = title;
            lblSelectorText.Text = headerString;
		}

        public void AddNode(Node node, string str)
        {
            lbNodes.Items.Add(new ItemDescriptor(node, str));
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (lbNodes.SelectedItem != null && 
                lbNodes.SelectedItem is ItemDescriptor)
            {
                Result = (lbNodes.SelectedItem as ItemDescriptor).Node;
            }
            else { Result = null; }

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblSelectorText = new System.Windows.Forms.Label();
            this.lbNodes = new System.Windows.Forms.ListBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblSelectorText
            // 
            this.lblSelectorText.Location = new System.Drawing.Point(13, 13);
            this.lblSelectorText.Name = "lblSelectorText";
            this.lblSelectorText.Size = new System.Drawing.Size(284, 43);
            this.lblSelectorText.TabIndex = 0;
            this.lblSelectorText.Text = "<<select text>>";
            // 
            // lbNodes
            // 
            this.lbNodes.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbNodes.FormattingEnabled = true;
            this.lbNodes.Location = new System.Drawing.Point(12, 59);
            this.lbNodes.Name = "lbNodes";
            this.lbNodes.Size = new System.Drawing.Size(285, 277);
            this.lbNodes.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(222, 339);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // FormSelectNodes
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(309, 374);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lbNodes);
            this.Controls.Add(this.lblSelectorText);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "FormSelectNodes";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Select";
            this.ResumeLayout(false);
        }

	}
}
