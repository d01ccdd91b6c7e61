namespace PetriTool
{
    partial class FormNetLoading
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

        private void InitializeComponent()
        {
            this.pbLoading = new System.Windows.Forms.PictureBox();
            this.lbMessage = new System.Windows.Forms.Label();
            this.lbPlacesCaption = new System.Windows.Forms.Label();
            this.lbTransitionsCaption = new System.Windows.Forms.Label();
            this.lbEdgesCaption = new System.Windows.Forms.Label();
            this.lbPlaces = new System.Windows.Forms.Label();
            this.lbTransitions = new System.Windows.Forms.Label();
            this.lbEdges = new System.Windows.Forms.Label();
            this.btnAbort = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pbLoading)).BeginInit();
            this.SuspendLayout();
            // 
            // pbLoading
            // 
            this.pbLoading.Image = global::PetriTool.Properties.Resources.loading;
            this.pbLoading.Location = new System.Drawing.Point(12, 12);
            this.pbLoading.Name = "pbLoading";
            this.pbLoading.Size = new System.Drawing.Size(32, 32);
            this.pbLoading.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pbLoading.TabIndex = 0;
            this.pbLoading.TabStop = false;
            // 
            // lbMessage
            // 
            this.lbMessage.AutoSize = true;
            this.lbMessage.Location = new System.Drawing.Point(56, 21);
            this.lbMessage.Name = "lbMessage";
            this.lbMessage.Size = new System.Drawing.Size(76, 13);
            this.lbMessage.TabIndex = 1;
            this.lbMessage.Text = "Loading net...";
            // 
            // lbPlacesCaption
            // 
            this.lbPlacesCaption.AutoSize = true;
            this.lbPlacesCaption.Location = new System.Drawing.Point(56, 52);
            this.lbPlacesCaption.Name = "lbPlacesCaption";
            this.lbPlacesCaption.Size = new System.Drawing.Size(42, 13);
            this.lbPlacesCaption.TabIndex = 2;
            this.lbPlacesCaption.Text = "Places:";
            // 
            // lbTransitionsCaption
            // 
            this.lbTransitionsCaption.AutoSize = true;
            this.lbTransitionsCaption.Location = new System.Drawing.Point(56, 72);
            this.lbTransitionsCaption.Name = "lbTransitionsCaption";
            this.lbTransitionsCaption.Size = new System.Drawing.Size(61, 13);
            this.lbTransitionsCaption.TabIndex = 3;
            this.lbTransitionsCaption.Text = "Transitions:";
            // 
            // lbEdgesCaption
            // 
            this.lbEdgesCaption.AutoSize = true;
            this.lbEdgesCaption.Location = new System.Drawing.Point(56, 92);
            this.lbEdgesCaption.Name = "lbEdgesCaption";
            this.lbEdgesCaption.Size = new System.Drawing.Size(40, 13);
            this.lbEdgesCaption.TabIndex = 4;
            this.lbEdgesCaption.Text = "Edges:";
            // 
            // lbPlaces
            // 
            this.lbPlaces.AutoSize = true;
            this.lbPlaces.Location = new System.Drawing.Point(140, 52);
            this.lbPlaces.Name = "lbPlaces";
            this.lbPlaces.Size = new System.Drawing.Size(13, 13);
            this.lbPlaces.TabIndex = 5;
            this.lbPlaces.Text = "0";
            // 
            // lbTransitions
            // 
            this.lbTransitions.AutoSize = true;
            this.lbTransitions.Location = new System.Drawing.Point(140, 72);
            this.lbTransitions.Name = "lbTransitions";
            this.lbTransitions.Size = new System.Drawing.Size(13, 13);
            this.lbTransitions.TabIndex = 6;
            this.lbTransitions.Text = "0";
            // 
            // lbEdges
            // 
            this.lbEdges.AutoSize = true;
            this.lbEdges.Location = new System.Drawing.Point(140, 92);
            this.lbEdges.Name = "lbEdges";
            this.lbEdges.Size = new System.Drawing.Size(13, 13);
            this.lbEdges.TabIndex = 7;
            this.lbEdges.Text = "0";
            // 
            // btnAbort
            // 
            this.btnAbort.Location = new System.Drawing.Point(137, 118);
            this.btnAbort.Name = "btnAbort";
            this.btnAbort.Size = new System.Drawing.Size(75, 23);
            this.btnAbort.TabIndex = 8;
            this.btnAbort.Text = "Abort";
            this.btnAbort.UseVisualStyleBackColor = true;
            this.btnAbort.Click += new System.EventHandler(this.btnAbort_Click);
            // 
            // FormNetLoading
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(224, 153);
            this.ControlBox = false;
            this.Controls.Add(this.btnAbort);
            this.Controls.Add(this.lbEdges);
            this.Controls.Add(this.lbTransitions);
            this.Controls.Add(this.lbPlaces);
            this.Controls.Add(this.lbEdgesCaption);
            this.Controls.Add(this.lbTransitionsCaption);
            this.Controls.Add(this.lbPlacesCaption);
            this.Controls.Add(this.lbMessage);
            this.Controls.Add(this.pbLoading);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormNetLoading";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Opening net";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.FormNetLoading_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pbLoading)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox pbLoading;
        private System.Windows.Forms.Label lbMessage;
        private System.Windows.Forms.Label lbPlacesCaption;
        private System.Windows.Forms.Label lbTransitionsCaption;
        private System.Windows.Forms.Label lbEdgesCaption;
        private System.Windows.Forms.Label lbPlaces;
        private System.Windows.Forms.Label lbTransitions;
        private System.Windows.Forms.Label lbEdges;
        private System.Windows.Forms.Button btnAbort;
    }
}
