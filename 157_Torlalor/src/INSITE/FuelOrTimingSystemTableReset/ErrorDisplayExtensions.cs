using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.FuelOrTimingSystemTableReset
{
    /// <summary>
    /// The error display's call for an error in the communication with an ECM.
    /// </summary>
    internal static class ErrorDisplayExtensions
    {
        /// <summary>
        /// Shows the error under the name of the ECM it happened with, or only logs it.
        /// </summary>
        public static void UserNotifyCommError(this IErrorDisplay errorDisplay, string message, object ecm, bool logOnly)
        {
            ECM module = ecm as ECM;
            string title = module == null ? null : module.Name;
            if (logOnly)
            {
                Logger.Log(MessageType.Error, title + ": " + message);
            }
            else
            {
                errorDisplay.Show(message, title);
            }
        }
    }
}
