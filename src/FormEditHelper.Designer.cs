namespace PetriTool
{
    partial class FormEditHelper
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
            this.lbNameCaption = new System.Windows.Forms.Label();
            this.tbName = new System.Windows.Forms.TextBox();
            this.lbValueCaption = new System.Windows.Forms.Label();
            this.nudValue = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.nudValue)).BeginInit();
            this.SuspendLayout();
            // 
            // lbNameCaption
            // 
            this.lbNameCaption.AutoSize = true;
            this.lbNameCaption.Location = new System.Drawing.Point(4, 7);
            this.lbNameCaption.Name = "lbNameCaption";
            this.lbNameCaption.Size = new System.Drawing.Size(38, 13);
            this.lbNameCaption.TabIndex = 2;
            this.lbNameCaption.Text = "Name:";
            // 
            // tbName
            // 
            this.tbName.Location = new System.Drawing.Point(56, 4);
            this.tbName.Name = "tbName";
            this.tbName.Size = new System.Drawing.Size(100, 20);
            this.tbName.TabIndex = 0;
            this.tbName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbName_KeyDown);
            this.tbName.Leave += new System.EventHandler(this.tbName_Leave);
            // 
            // lbValueCaption
            // 
            this.lbValueCaption.AutoSize = true;
            this.lbValueCaption.Location = new System.Drawing.Point(4, 33);
            this.lbValueCaption.Name = "lbValueCaption";
            this.lbValueCaption.Size = new System.Drawing.Size(44, 13);
            this.lbValueCaption.TabIndex = 3;
            this.lbValueCaption.Text = "Tokens:";
            // 
            // nudValue
            // 
            this.nudValue.Location = new System.Drawing.Point(56, 30);
            this.nudValue.Maximum = new decimal(new int[] { 2147483647, 0, 0, 0 });
            this.nudValue.Name = "nudValue";
            this.nudValue.Size = new System.Drawing.Size(100, 20);
            this.nudValue.TabIndex = 1;
            this.nudValue.ValueChanged += new System.EventHandler(this.nudValue_ValueChanged);
            // 
            // FormEditHelper
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(160, 54);
            this.ControlBox = false;
            this.Controls.Add(this.nudValue);
            this.Controls.Add(this.lbValueCaption);
            this.Controls.Add(this.tbName);
            this.Controls.Add(this.lbNameCaption);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormEditHelper";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Edit helper";
            this.Load += new System.EventHandler(this.FormEditHelper_Load);
            ((System.ComponentModel.ISupportInitialize)(this.nudValue)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lbNameCaption;
        private System.Windows.Forms.TextBox tbName;
        private System.Windows.Forms.Label lbValueCaption;
        private System.Windows.Forms.NumericUpDown nudValue;
    }
}
