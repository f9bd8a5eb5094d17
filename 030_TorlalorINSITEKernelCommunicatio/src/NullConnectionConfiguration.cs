using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.Kernel.CommunicationServices
{
    /// <summary>
    /// Stands for no configuration, for a connection opened by source addresses alone.
    /// </summary>
    internal sealed class NullConnectionConfiguration : ConnectionConfiguration
    {
        public override ConnectionType ConnectionType
        {
            get { return ConnectionType.Physical; }
        }
    }
}
