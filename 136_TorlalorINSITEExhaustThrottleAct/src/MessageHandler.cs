/*
 * Wraps the compact message component for the test. It turns MessageIDs values into application
 * message-file IDs and returns message texts, with or without substitution parameters. It shows
 * informational and OK/Cancel dialogs, and writes log entries tagged with the configured server,
 * application, operator and site.
 */
using Torlalor.CNL.Common;
using Torlalor.CNL.Common.Events;
using Torlalor.CNL.SpecialFeatures;
using Torlalor.Components.CompactMessage;
using Torlalor.Components.CompactMessage.Factory;
using System;
using System.Collections.Generic;

namespace Torlalor.INSITE.ExhaustThrottleActuatorTest
{
    internal static class MessageHandler
    {
        // The compact message component over the test's texts, which hold the application
        // message file's messages under their numbers.
        private static readonly CompactMessageHandler messageHandler = new CompactMessageHandler(TestResources.ResourceManager);

        public static string GetMessageText(MessageIDs messageID)
        {
            return messageHandler.getMessage(assemblyMessageID(messageID));
        }

        /// <summary>
        /// A null substitution list falls back to the plain lookup, so callers without parameters
        /// may pass null instead of an empty list.
        /// </summary>
        public static string GetMessageText(MessageIDs messageID, List<Tuple<int, string>> substitutionParameters)
        {
            return substitutionParameters == null ? messageHandler.getMessage(assemblyMessageID(messageID)) : messageHandler.getMessage(assemblyMessageID(messageID), substitutionParameters);
        }

        public static void ShowInformationalMessage(MessageIDs messageID)
        {
            var information = new CompactMessageDefinition(assemblyMessageID(messageID), MessageType.Message);
            messageHandler.show(information);
        }

        public static void ShowOkCancelMessage(MessageIDs messageID, EventHandler<CNLMessageEventArgs> addButtonEvent)
        {
            // Cancel is added before OK, and the caller's handler is subscribed to ButtonPressed
            // before the dialog is shown.
            var okCancelMessage = new CompactMessageDefinition(assemblyMessageID(messageID), MessageType.Message, buttonMask: 1);
            okCancelMessage.Add(MessageButton.Cancel);
            okCancelMessage.Add(MessageButton.OK);
            okCancelMessage.ButtonPressed += addButtonEvent;
            messageHandler.show(okCancelMessage);
        }

        /// <summary>
        /// Builds a server description from the static Configuration values on every call and sends
        /// one log entry through a new MessageLog.
        /// </summary>
        public static void ShowLogMessage(string logMessageSource, string logMessageText, MessageID logMessageID)
        {
            var serverInfo = new ServerInfo
            {
                ServerName = Configuration.Server,
                ApplicationId = Configuration.ApplicationID,
                OperatorId = Configuration.OperatorID,
                SiteId = Configuration.SiteID
            };

            var logMessage = new MessageLog(serverInfo);
            logMessage.SendMessageToLog(logMessageSource, logMessageText, logMessageID);
        }

        /// <summary>
        /// Every public method routes its enum value through here, so each ID is the enum member's
        /// integer value looked up in the application message file.
        /// </summary>
        private static MessageID assemblyMessageID(MessageIDs messageID)
        {
            return new MessageID((int)messageID, string.Empty, MessageFiles.APPLICATION);
        }
    }
}
