/*
 * Reports a detected problem, either by offering a Yes/No dialog that opens a mailto: link through
 * the shell, or, in silent mode, by writing an AUTOMEAS;ERROR line to the console and exiting the
 * application. Both overloads follow that same path. One includes the given error message in the
 * output.
 */
using System;
using System.Windows.Forms;

namespace PetriTool
{
    public class Feedback
    {
        public static void SendFeedback()
        {
            System.Diagnostics.Process.Start("mailto:feedback@support.example");
        }

        public static void FeedbackQuestion()
        {
            if (FormMain.SilentMode)
            {
                Console.WriteLine("AUTOMEAS;ERROR.");
                // Application.Exit is followed by return, so no dialog is shown when running
                // silently.
                Application.Exit();
                return;
            }

            if (MessageBox.Show("The application detected a problem. Please help us with your feedback.\n\nDo you want to send an error feedback?", "Send feedback", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                SendFeedback();
            }
        }

        public static void FeedbackQuestion(string errorMessage)
        {
            if (FormMain.SilentMode)
            {
                Console.WriteLine("AUTOMEAS;ERROR: {0}", errorMessage);
                Application.Exit();
                return;
            }
            
            if (MessageBox.Show(String.Format("The application detected the following problem: {0}\n\nPlease help us with your feedback.\n\nDo you want to send an error feedback?", errorMessage), "Send feedback", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                SendFeedback();
            }
        }
    }
}
