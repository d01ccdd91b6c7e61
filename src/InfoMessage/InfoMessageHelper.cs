/*
 * Static shortcuts for showing information boxes and the modal ExceptionMessage error dialog.
 */
using System.Windows.Forms;
using PetriNetBase.PNException;

namespace PetriTool.InfoMessage
{
    public class InfoMessageHelper
    {
        public static void ShowInfoMessage(string text)
        {
            MessageBox.Show(text, "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        public static void ShowInfoMessage(PNInfoException infoexception)
        {
            MessageBox.Show(infoexception.ErrorMessage, "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        public static void ShowErrorExceptionMessage(PetriNetException exception)
        {
            // ShowDialog does not dispose the form, so the using block releases it after the
            // dialog closes.
            using (ExceptionMessage message = new ExceptionMessage(exception))
                message.ShowDialog();
        }

        public static void ShowErrorMessage(int errCode, string errMessage)
        {
            // A bare code and text are wrapped in a PNInfoException so the same error dialog can
            // show them.
            using (ExceptionMessage message = new ExceptionMessage(new PNInfoException(errCode, errMessage)))
                message.ShowDialog();
        }
    }
}
