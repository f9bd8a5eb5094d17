using System.Globalization;
using Torlalor.CNL.Common;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.CNL.SpecialFeatures
{
    /// <summary>
    /// Where a log message comes from: the server, application, operator and site.
    /// </summary>
    public class ServerInfo
    {
        public string ServerName { get; set; }

        public string ApplicationId { get; set; }

        public string OperatorId { get; set; }

        public string SiteId { get; set; }
    }

    /// <summary>
    /// The server log: its messages go to the tool's one log file, with where they came from.
    /// </summary>
    public class MessageLog
    {
        private readonly ServerInfo serverInfo;

        public MessageLog(ServerInfo serverInfo)
        {
            this.serverInfo = serverInfo;
        }

        public void SendMessageToLog(string source, string text, MessageID messageID)
        {
            Logger.Log(MessageType.Info, string.Format(CultureInfo.InvariantCulture, "{0} [{1}/{2}/{3}/{4}] #{5}: {6}",
                source, serverInfo.ServerName, serverInfo.ApplicationId, serverInfo.OperatorId, serverInfo.SiteId, messageID.Number, text));
        }
    }
}
