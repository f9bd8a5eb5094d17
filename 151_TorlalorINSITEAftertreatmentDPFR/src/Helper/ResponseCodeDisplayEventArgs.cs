/*
 * Carries one message identifier as event data; the constructor sets it, and MessageID can be read
 * or replaced afterwards.
 */
using System;

namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer.Helper
{
    public class ResponseCodeDisplayEventArgs : EventArgs
    {
        private string messageId;

        public string MessageID { get { return messageId; } set { messageId = value; } }

        public ResponseCodeDisplayEventArgs(string msgId)
        {
            MessageID = msgId;
        }
    }
}
