using System;
using System.Collections.Generic;
using Torlalor.CNL.Common;
using Torlalor.CNL.Common.Events;

namespace Torlalor.Components.CompactMessage
{
    /// <summary>
    /// The kind of a message.
    /// </summary>
    public enum MessageType
    {
        Message
    }

    /// <summary>
    /// A button of a message.
    /// </summary>
    public enum MessageButton
    {
        OK,
        Cancel
    }

    /// <summary>
    /// A message to show: its text (a message of a message file), its kind, its buttons (the mask
    /// as Windows Forms numbers the button sets: 0 OK, 1 OK and Cancel) and the answers its
    /// listeners take (the buttons added).
    /// </summary>
    public class CompactMessageDefinition
    {
        private readonly List<MessageButton> buttons = new List<MessageButton>();

        public CompactMessageDefinition(MessageID messageID, MessageType type, int buttonMask = 0)
        {
            MessageID = messageID;
            Type = type;
            ButtonMask = buttonMask;
        }

        /// <summary>
        /// Raised with the button pressed, when it is one of the buttons added.
        /// </summary>
        public event EventHandler<CNLMessageEventArgs> ButtonPressed;

        public MessageID MessageID { get; }

        public MessageType Type { get; }

        public int ButtonMask { get; }

        public void Add(MessageButton button)
        {
            buttons.Add(button);
        }

        internal void Press(MessageButton button)
        {
            if (buttons.Contains(button))
            {
                ButtonPressed?.Invoke(this, new CNLMessageEventArgs(button));
            }
        }
    }
}
