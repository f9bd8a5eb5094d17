/*
 * Holds the shared names from which both ends of the IPC remoting link build their channel, port
 * and object addresses, plus the security settings for those channels. Each URI is the ipc scheme,
 * a port name and an object name joined by a slash. The proxy classes pass these URIs to
 * Activator.GetObject to reach the published objects.
 */
using System.Net.Security;

namespace Torlalor.UpdateManager.Remoting
{
    /// <summary>
    /// Names and URIs shared by the service and its clients; both sides must agree on these values
    /// for the IPC remoting objects to be found.
    /// </summary>
    public static class RemotingConstants
    {
        public static readonly string ServiceChannelName = "UpdateManagerService";
        public static readonly string ServicePortName = "UpdateManagerService";

        public static readonly string ClientChannelName = "UpdateManagerClient";
        public static readonly string ClientPortName = "UpdateManagerClient";

        public static readonly string PushUIAppChannelName = "PushUIApp";
        public static readonly string PushUIClientChannelName = "PushUIClient";

        public static readonly string PushUIAppPortName = "PushUIApp";
        public static readonly string PushUIClientPortName = "PushUIClient";

        public static readonly string UpdateInstallerName = "UpdateInstaller.rem";
        public static readonly string UpdateSchedulerName = "UpdateScheduler.rem";
        public static readonly string UpdateAppName = "UpdateApp.rem";

        public static readonly string PushUIName = "PushUI.rem";
        public static readonly string UpdateSyncName = "UpdateSync.rem";

        public static readonly string UpdateInstallerUri =
            "ipc://" + ServicePortName + "/" + UpdateInstallerName;

        public static readonly string UpdateAppUri =
            "ipc://" + ServicePortName + "/" + UpdateAppName;

        public static readonly string UpdateSchedulerUri =
            "ipc://" + ServicePortName + "/" + UpdateSchedulerName;

        /// <summary>
        /// Unlike the other URIs, this one is built on the PushUIApp port rather than the service
        /// port, so it addresses a different endpoint.
        /// </summary>
        public static readonly string PushUiUri =
            "ipc://" + PushUIAppPortName + "/" + PushUIName;

        public static readonly string UpdateSyncUri =
            "ipc://" + ServicePortName + "/" + UpdateSyncName;

        public static readonly bool UseSecureChannels = true;
        /// <summary>
        /// EncryptAndSign asks for messages that are both signed and encrypted, the strongest of
        /// the ProtectionLevel values.
        /// </summary>
        public static readonly ProtectionLevel ProtectionLevel = ProtectionLevel.EncryptAndSign;
    }
}
