using System;
using Torlalor.Components.CompactMessage;

namespace Torlalor.CNL.Common.Events
{
    /// <summary>
    /// The button the user pressed on a message.
    /// </summary>
    public class CNLMessageEventArgs : EventArgs
    {
        public CNLMessageEventArgs(MessageButton button)
        {
            Button = button;
        }

        public MessageButton Button { get; }
    }
}
