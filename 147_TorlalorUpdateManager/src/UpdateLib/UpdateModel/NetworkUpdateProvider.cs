using Torlalor.UpdateManager.UpdateModel;

namespace Torlalor.UpdateManager.UpdateLib.UpdateModel
{
    /// <summary>
    /// An <see cref="UpdateProvider"/> that gets updates from a network folder (a UNC path or a
    /// mapped network drive), read like a local folder; its updates are marked as on a network drive.
    /// </summary>
    internal sealed class NetworkUpdateProvider : LocalMachineUpdateProvider
    {
        public NetworkUpdateProvider(UpdateRequest request)
            : base(request)
        {
        }

        internal override void ProcessUpdate(Update update, UpdateXmlDefinition xmlDefinition)
        {
            base.ProcessUpdate(update, xmlDefinition);
            update.IsOnNetworkDrive = true;
        }
    }
}
