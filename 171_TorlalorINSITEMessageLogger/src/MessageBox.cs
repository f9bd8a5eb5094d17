using System.Windows.Forms;

namespace Torlalor.INSITE.MessageLogger
{
    /// <summary>
    /// Shows a message to the user and writes it to the log file.
    /// </summary>
    public static class MessageBox
    {
        public static DialogResult Show(string text, string caption, MessageType type)
        {
            LogFile.Write(type.ToString(), caption + ": " + text);
            MessageBoxIcon icon = type == MessageType.Info ? MessageBoxIcon.Information : MessageBoxIcon.Error;
            return System.Windows.Forms.MessageBox.Show(text, caption, MessageBoxButtons.OK, icon);
        }
    }
}
