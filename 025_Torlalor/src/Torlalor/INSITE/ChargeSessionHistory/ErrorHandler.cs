namespace Torlalor.INSITE.ChargeSessionHistory {
    using System;
    using Torlalor.INSITE.CNL.Errors;
    using Torlalor.INSITE.MessageLogger;

    /// <summary>
    /// Where the page's own failures go: the message log; none is thrown back to a COM caller.
    /// </summary>
    internal static class ErrorHandler {
        public static void ExceptionHandler(Exception exception) {
            Logger.Log(MessageType.Error, "ChargeSessionHistory: " + exception);
        }

        /// <summary>
        /// Stops the display of the error dialogs still pending: the display is cleared.
        /// </summary>
        public static void StopErrorHandling(this IErrorDisplay errorDisplay) {
            errorDisplay.Clear();
        }
    }

    /// <summary>
    /// The picture a printed table cell carries: none.
    /// </summary>
    internal static class PictureHandle {
        public static readonly object Null = null;
    }
}
