using System;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;
using Torlalor.CNL.Common;

namespace Torlalor.Components.CompactMessage.Factory
{
    /// <summary>
    /// Gives the texts of the messages and shows them. The application message file is the
    /// resources it is made with, which hold each message under its number; a message they do
    /// not hold reads as its number ("#901").
    /// </summary>
    public class CompactMessageHandler
    {
        private readonly ResourceManager applicationMessages;

        public CompactMessageHandler(ResourceManager applicationMessages)
        {
            this.applicationMessages = applicationMessages;
        }

        /// <summary>
        /// The message's text, with its argument in place of {0}.
        /// </summary>
        public string getMessage(MessageID messageID)
        {
            string number = messageID.Number.ToString(CultureInfo.InvariantCulture);
            string text = messageID.File == MessageFiles.APPLICATION ? applicationMessages.GetString(number, CultureInfo.CurrentUICulture) : null;
            return (text ?? "#" + number).Replace("{0}", messageID.Argument ?? string.Empty);
        }

        /// <summary>
        /// The message's text, each substitution's text in place of {its number}.
        /// </summary>
        public string getMessage(MessageID messageID, List<Tuple<int, string>> substitutionParameters)
        {
            string text = getMessage(messageID);
            foreach (Tuple<int, string> substitution in substitutionParameters)
            {
                text = text.Replace("{" + substitution.Item1.ToString(CultureInfo.InvariantCulture) + "}", substitution.Item2);
            }
            return text;
        }

        /// <summary>
        /// Shows the message and waits for the user's answer, which goes to its listeners.
        /// </summary>
        public void show(CompactMessageDefinition message)
        {
            DialogResult answer = MessageBox.Show(getMessage(message.MessageID), Application.ProductName,
                (MessageBoxButtons)message.ButtonMask, MessageBoxIcon.Information);
            message.Press(answer == DialogResult.Cancel ? MessageButton.Cancel : MessageButton.OK);
        }
    }
}
