using System.Windows.Forms;

namespace Mbox2Nsf
{
    /// <summary>
    /// A message box shown above every other window; it owns a form of its own, so it can be
    /// called from the worker thread.
    /// </summary>
    public static class TopMostMessageBox
    {
        public static DialogResult Show(string message, string title)
        {
            return Show(message, title, MessageBoxButtons.OK);
        }

        public static DialogResult Show(string message, string title, MessageBoxButtons buttons)
        {
            using (Form topMostForm = new Form())
            {
                topMostForm.TopMost = true;
                return MessageBox.Show(topMostForm, message, title, buttons);
            }
        }
    }
}
