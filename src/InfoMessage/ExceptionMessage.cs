/*
 * Modal error dialog that shows a PetriNetException's code and message, with buttons to close, see
 * internal detail, send feedback or copy the text. The constructor fills the labels from format
 * templates kept in each control's Tag, and the click handlers act on the stored exception.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using PetriNetBase.PNException;

namespace PetriTool.InfoMessage
{
    public class ExceptionMessage : Form
    {
        private PetriNetException exception;

        private IContainer components;
        private PictureBox pictureBox1;
        private Label lbErrorOccured;
        private Label lbErrorCode;
        private Button btnOK;
        private Label lbErrorMessage;
        private Button btnProfInfo;
        private Button btnSendFeedback;
        private Button btnCopy;
        private TextBox tbErrorMessage;

        public ExceptionMessage(PetriNetException exception)
        {
            this.exception = exception;
            InitializeComponent();
            pictureBox1.Image = SystemIcons.Error.ToBitmap();

            // Tag keeps the unformatted template, so Text can be overwritten safely; with
            // ErrorCode 5 the label reads "Error code: 5".
            lbErrorCode.Text = String.Format((string)lbErrorCode.Tag, exception.ErrorCode);
            lbErrorMessage.Text = String.Format((string)lbErrorMessage.Tag, exception.ErrorMessage);
            tbErrorMessage.Text = String.Format((string)tbErrorMessage.Tag, exception.ErrorMessage);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        private void btnProfInfo_Click(object sender, EventArgs e)
        {
            // Shows the exception's internal message in a plain message box on top of this dialog.
            MessageBox.Show(exception.InternalErrorMessage);
        }

        private void btnSendFeedback_Click(object sender, EventArgs e)
        {
            Feedback.SendFeedback();
        }

        private void btnCopy_Click(object sender, EventArgs e)
        {
            // Copies the formatted code line and the full message text, separated by a newline.
            Clipboard.SetText(lbErrorCode.Text + Environment.NewLine + tbErrorMessage.Text);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ExceptionMessage));
            pictureBox1 = new PictureBox();
            lbErrorOccured = new Label();
            lbErrorCode = new Label();
            btnOK = new Button();
            lbErrorMessage = new Label();
            btnProfInfo = new Button();
            btnSendFeedback = new Button();
            btnCopy = new Button();
            tbErrorMessage = new TextBox();
            ((ISupportInitialize)pictureBox1).BeginInit();
            SuspendLayout();
            // 
            // pictureBox1
            // 
            pictureBox1.Location = new Point(12, 12);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(48, 48);
            pictureBox1.SizeMode = PictureBoxSizeMode.AutoSize;
            pictureBox1.TabIndex = 0;
            pictureBox1.TabStop = false;
            // 
            // lbErrorOccured
            // 
            lbErrorOccured.AutoSize = true;
            lbErrorOccured.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            lbErrorOccured.Location = new Point(66, 12);
            lbErrorOccured.Name = "lbErrorOccured";
            lbErrorOccured.Size = new Size(220, 17);
            lbErrorOccured.TabIndex = 1;
            lbErrorOccured.Text = "An error occured, but don't panic.";
            // 
            // lbErrorCode
            // 
            lbErrorCode.AutoSize = true;
            lbErrorCode.Location = new Point(66, 38);
            lbErrorCode.Name = "lbErrorCode";
            lbErrorCode.Size = new Size(76, 13);
            lbErrorCode.TabIndex = 2;
            lbErrorCode.Tag = "Error code: {0}";
            lbErrorCode.Text = "Error code: {0}";
            // 
            // btnOK
            // 
            btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnOK.DialogResult = DialogResult.Cancel;
            btnOK.Location = new Point(425, 149);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(75, 23);
            btnOK.TabIndex = 3;
            btnOK.Text = "OK";
            btnOK.UseVisualStyleBackColor = true;
            btnOK.Click += new EventHandler(btnOK_Click);
            // 
            // lbErrorMessage
            // 
            lbErrorMessage.Location = new Point(66, 60);
            lbErrorMessage.Name = "lbErrorMessage";
            lbErrorMessage.Size = new Size(434, 86);
            lbErrorMessage.TabIndex = 2;
            lbErrorMessage.Tag = "{0}";
            lbErrorMessage.Text = "{0}";
            // 
            // btnProfInfo
            // 
            btnProfInfo.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnProfInfo.Location = new Point(12, 149);
            btnProfInfo.Name = "btnProfInfo";
            btnProfInfo.Size = new Size(115, 23);
            btnProfInfo.TabIndex = 4;
            btnProfInfo.Text = "Professional info";
            btnProfInfo.UseVisualStyleBackColor = true;
            btnProfInfo.Click += new EventHandler(btnProfInfo_Click);
            // 
            // btnSendFeedback
            // 
            btnSendFeedback.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnSendFeedback.Location = new Point(293, 149);
            btnSendFeedback.Name = "btnSendFeedback";
            btnSendFeedback.Size = new Size(126, 23);
            btnSendFeedback.TabIndex = 5;
            btnSendFeedback.Text = "Send error feedback";
            btnSendFeedback.UseVisualStyleBackColor = true;
            btnSendFeedback.Click += new EventHandler(btnSendFeedback_Click);
            // 
            // btnCopy
            // 
            btnCopy.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCopy.Location = new Point(212, 149);
            btnCopy.Name = "btnCopy";
            btnCopy.Size = new Size(75, 23);
            btnCopy.TabIndex = 6;
            btnCopy.Text = "Copy";
            btnCopy.UseVisualStyleBackColor = true;
            btnCopy.Click += new EventHandler(btnCopy_Click);
            // 
            // tbErrorMessage
            // 
            tbErrorMessage.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            tbErrorMessage.BorderStyle = BorderStyle.None;
            tbErrorMessage.Location = new Point(69, 57);
            tbErrorMessage.Multiline = true;
            tbErrorMessage.Name = "tbErrorMessage";
            tbErrorMessage.ReadOnly = true;
            tbErrorMessage.ScrollBars = ScrollBars.Vertical;
            tbErrorMessage.Size = new Size(434, 86);
            tbErrorMessage.TabIndex = 7;
            tbErrorMessage.Tag = "{0}";
            tbErrorMessage.Text = "Lorem ipsum dolor sit amet.";
            // 
            // ExceptionMessage
            // 
            AcceptButton = btnOK;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnOK;
            ClientSize = new Size(512, 184);
            Controls.Add(tbErrorMessage);
            Controls.Add(btnCopy);
            Controls.Add(btnSendFeedback);
            Controls.Add(btnProfInfo);
            Controls.Add(btnOK);
            Controls.Add(lbErrorMessage);
            Controls.Add(lbErrorCode);
            Controls.Add(lbErrorOccured);
            Controls.Add(pictureBox1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ExceptionMessage";
            Text = "Error";
            ((ISupportInitialize)pictureBox1).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
