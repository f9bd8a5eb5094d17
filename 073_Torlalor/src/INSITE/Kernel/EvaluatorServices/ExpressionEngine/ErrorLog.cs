using System;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.Kernel.EvaluatorServices.ExpressionEngine
{
    /// <summary>
    /// The errors of expression evaluation: each is written to the message log.
    /// </summary>
    internal static class ErrorLog
    {
        public static void addError(string error)
        {
            MessageLog.Instance.WriteMessage(error, MessageType.Error);
        }

        /// <summary>
        /// The ECM services error code an exception carries; NoError for other exceptions.
        /// </summary>
        public static ECMServicesErrorCodes ECMServicesError(Exception exception)
        {
            ECMServicesException ecmServicesException = exception as ECMServicesException;
            return ecmServicesException != null ? ecmServicesException.ErrorCode : ECMServicesErrorCodes.NoError;
        }
    }
}
