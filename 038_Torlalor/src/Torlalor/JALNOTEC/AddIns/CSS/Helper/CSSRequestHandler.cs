using System;
using System.Threading.Tasks;

using ActivityLogging;
using CSSWrapper;
using Torlalor.INSITE.AddIns.CSS.Helper;
using Torlalor.JALNOTEC.MessageLogger;

namespace Torlalor.JALNOTEC.AddIns.CSS.Helper
{
    public class CSSRequestHandler
    {
        #region private members

        private CSSWrapperClass m_WrapperObj = new CSSWrapperClass();
        private ActivityLogger log = new ActivityLogger();
        private string m_CSSJobId = "";

        #endregion

        /// <summary>
        /// Creates an instance for this class.
        /// </summary>
        public CSSRequestHandler()
        {
        }

        /// <summary>
        /// Gets the last Job order id received from CSS server from SendDataToCSSServer method.
        /// </summary>
        public string ServerCSSJobId
        {
            get { return m_CSSJobId; }
        }

        /// <summary>
        /// Sends an ACKNOWLEDGE message to CSS Server.
        /// </summary>
        /// <param name="cssJobOrderId">job order id of current session</param>
        /// <param name="cssRequestAckCode">Enum containing the type of ack (ok or not ok) to send.</param>
        public async void SendACKToCSSServer(string cssJobOrderId, CSSRequestAcknowledgeCode cssRequestAckCode, string cssSessionId)
        {
            try
            {
                // The wrapper call runs on a thread-pool thread so the caller is not blocked; the
                // returned error code is read but never checked or logged. Because this method is
                // async void, the caller cannot await it or see a failure, so every exception must
                // be caught here.
                int intError = await Task.Run(() => m_WrapperObj.AcknowledgeMessage(cssJobOrderId, (int)cssRequestAckCode, cssSessionId));
            }
            catch (Exception exp)
            {
                // An exception thrown here would escape the async void method unobserved.
                log.LogMessage(MessageType.Error, $"Exception in SendACKToCSSServer: {exp.Message}");
            }
        }



        /// <summary>
        /// Send the data to CSS server.
        /// </summary>
        /// <param name="jsonData">JSON data</param>
        /// <returns>task type bool</returns>
        public async Task<bool> SendDataToCSSServer(string cssJobOrderId, string jsonData)
        {
            try
            {
                // Record job order id received from CSS server
                m_CSSJobId = cssJobOrderId;

                // The id is recorded before the send, so ServerCSSJobId reflects the last
                // attempted job even when this call fails or throws.
                var result = await Task.Run(() => m_WrapperObj.SendReportDataAsync(cssJobOrderId, jsonData));

                if (result == 0)
                {
                    log.LogMessage(MessageType.Debug, $"SendDataToCSSServer called successfully - {result}");
                }
                else
                {
                    log.LogMessage(MessageType.Warning, $"SendDataToCSSServer returned error: {result}");
                }

                // Zero from the wrapper is the only success value; any other code returns false.
                return result == 0;
            }
            catch (Exception exp)
            {
                log.LogMessage(MessageType.Error, $"Exception in SendDataToCSSServer: {exp.Message}");
                return false;
            }
        }

    }
}
