namespace PetriTool
{
    partial class FormAboutBox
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
            this.pbLogo = new System.Windows.Forms.PictureBox();
            this.tbAboutText = new System.Windows.Forms.TextBox();
            this.lbAddinsCaption = new System.Windows.Forms.Label();
            this.lvAddins = new System.Windows.Forms.ListView();
            this.chName = new System.Windows.Forms.ColumnHeader();
            this.chVersion = new System.Windows.Forms.ColumnHeader();
            this.chAuthor = new System.Windows.Forms.ColumnHeader();
            this.btnOK = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pbLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // pbLogo
            // 
            this.pbLogo.Image = global::PetriTool.Properties.Resources.petridotnet2_about;
            this.pbLogo.Location = new System.Drawing.Point(12, 12);
            this.pbLogo.Name = "pbLogo";
            this.pbLogo.Size = new System.Drawing.Size(96, 96);
            this.pbLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbLogo.TabIndex = 0;
            this.pbLogo.TabStop = false;
            // 
            // tbAboutText
            // 
            this.tbAboutText.Location = new System.Drawing.Point(120, 12);
            this.tbAboutText.Multiline = true;
            this.tbAboutText.Name = "tbAboutText";
            this.tbAboutText.ReadOnly = true;
            this.tbAboutText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbAboutText.Size = new System.Drawing.Size(360, 120);
            this.tbAboutText.TabIndex = 1;
            this.tbAboutText.TabStop = false;
            // 
            // lbAddinsCaption
            // 
            this.lbAddinsCaption.AutoSize = true;
            this.lbAddinsCaption.Location = new System.Drawing.Point(12, 144);
            this.lbAddinsCaption.Name = "lbAddinsCaption";
            this.lbAddinsCaption.Size = new System.Drawing.Size(87, 13);
            this.lbAddinsCaption.TabIndex = 2;
            this.lbAddinsCaption.Text = "Loaded add-ins:";
            // 
            // lvAddins
            // 
            this.lvAddins.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chName,
            this.chVersion,
            this.chAuthor});
            this.lvAddins.FullRowSelect = true;
            this.lvAddins.Location = new System.Drawing.Point(12, 162);
            this.lvAddins.Name = "lvAddins";
            this.lvAddins.Size = new System.Drawing.Size(468, 130);
            this.lvAddins.TabIndex = 3;
            this.lvAddins.UseCompatibleStateImageBehavior = false;
            this.lvAddins.View = System.Windows.Forms.View.Details;
            // 
            // chName
            // 
            this.chName.Text = "Name";
            this.chName.Width = 220;
            // 
            // chVersion
            // 
            this.chVersion.Text = "Version";
            this.chVersion.Width = 90;
            // 
            // chAuthor
            // 
            this.chAuthor.Text = "Author";
            this.chAuthor.Width = 150;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(405, 302);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // FormAboutBox
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnOK;
            this.ClientSize = new System.Drawing.Size(492, 337);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lvAddins);
            this.Controls.Add(this.lbAddinsCaption);
            this.Controls.Add(this.tbAboutText);
            this.Controls.Add(this.pbLogo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormAboutBox";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "About PetriDotNet";
            this.Load += new System.EventHandler(this.FormAboutBox_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pbLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox pbLogo;
        private System.Windows.Forms.TextBox tbAboutText;
        private System.Windows.Forms.Label lbAddinsCaption;
        private System.Windows.Forms.ListView lvAddins;
        private System.Windows.Forms.ColumnHeader chName;
        private System.Windows.Forms.ColumnHeader chVersion;
        private System.Windows.Forms.ColumnHeader chAuthor;
        private System.Windows.Forms.Button btnOK;
    }
}
