using System.Diagnostics;
using System.Globalization;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.Insite.AftDEFDoserPumpManualOverrideTest
{
    /// <summary>
    /// An error message of the test and its error code.
    /// </summary>
    public class ErrorType
    {
        public ErrorType(string message, ushort code)
        {
            this.Message = message;
            this.Code = code;
        }

        public string Message { get; private set; }

        public ushort Code { get; private set; }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0} ({1})", this.Message, this.Code);
        }
    }

    /// <summary>
    /// The error display's call for an error of the test.
    /// </summary>
    public static class ErrorDisplayExtensions
    {
        /// <summary>
        /// Shows the error; where it arose is logged.
        /// </summary>
        public static void AddErrorMsg(this IErrorDisplay errorDisplay, ErrorType error, StackTrace stackTrace)
        {
            Logger.Log(Torlalor.INSITE.MessageLogger.MessageType.Error, error + "\n" + stackTrace);
            errorDisplay.ShowError(error);
        }
    }
}
