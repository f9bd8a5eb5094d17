using System;

namespace Torlalor.Insite.AftDEFDoserPumpManualOverrideTest
{
    /// <summary>
    /// Where a published message of the test is shown.
    /// </summary>
    public enum MessageType
    {
        /// <summary>
        /// The status log under the test's page.
        /// </summary>
        StatusLog,
    }

    /// <summary>
    /// A message of the test, published through the event publisher under its type; the page
    /// shows it in its status log.
    /// </summary>
    public class ErrorMessageEvent : EventArgs
    {
        public ErrorMessageEvent(string message, MessageType messageType)
        {
            this.Message = message;
            this.MessageType = messageType;
        }

        public string Message { get; private set; }

        public MessageType MessageType { get; private set; }
    }
}
