using System;
using System.Collections.Generic;
using Torlalor.INSITE.CNL.Errors.Dialogs;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.CNL.Errors
{
    /// <summary>
    /// The common layer's error display: each error is written to the log and shown in an error
    /// dialog that stays open, without waiting, until the user closes it or Clear is called. It is
    /// the JALNOTEC add-ins' error display too.
    /// </summary>
    public class ErrorDisplay : IErrorDisplay, Torlalor.JALNOTEC.CNL.Errors.IErrorDisplay
    {
        private const string ErrorTitle = "Error";

        private readonly List<ErrorDialog> dialogs = new List<ErrorDialog>();

        public ErrorDisplay()
        {
        }

        public void Show(string message, string title)
        {
            if (string.IsNullOrEmpty(title))
            {
                title = ErrorTitle;
            }
            Logger.Log(MessageType.Error, title + ": " + message);

            ErrorDialog dialog = new ErrorDialog(title, message);
            dialog.FormClosed += (sender, e) => { lock (dialogs) { dialogs.Remove(dialog); } };
            lock (dialogs)
            {
                dialogs.Add(dialog);
            }
            dialog.Show();
        }

        public void ShowError(object error)
        {
            if (error == null)
            {
                // Nothing to show: the report is only logged.
                Logger.Log(MessageType.WRN, "An error was reported without an error to show.");
                return;
            }
            Show(GetErrorText(error), ErrorTitle);
        }

        public void Clear()
        {
            ErrorDialog[] open;
            lock (dialogs)
            {
                open = dialogs.ToArray();
                dialogs.Clear();
            }
            foreach (ErrorDialog dialog in open)
            {
                dialog.Close();
            }
        }

        /// <summary>
        /// The text of an error: a string as it is, an exception's message, an error code's name
        /// and number, any other error object's own text.
        /// </summary>
        private static string GetErrorText(object error)
        {
            Exception exception = error as Exception;
            if (exception != null)
            {
                return exception.Message;
            }
            Enum code = error as Enum;
            if (code != null)
            {
                return string.Format("{0} ({1})", code, Convert.ToInt64(code));
            }
            return error.ToString();
        }
    }
}
