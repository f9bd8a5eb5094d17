using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;

namespace Torlalor.INSITE.Kernel.DataServicesPreGTIS45
{
    /// <summary>The data protocol of a connection by its kind.</summary>
    internal static class Protocols
    {
        /// <summary>
        /// An image connection reads the image; the J1939 and RP1210 links speak J1939; every other
        /// link goes through the ICL module access.
        /// </summary>
        public static Protocol GetProtocol(ConnectionType connectionType)
        {
            switch (connectionType)
            {
                case ConnectionType.Image:
                    return Protocol.Image;
                case ConnectionType.J1939:
                case ConnectionType.J1939Passthru:
                case ConnectionType.RP1210DotNet:
                case ConnectionType.RP1210DotNetAdaptive:
                case ConnectionType.RP1210DotNetSinglePortSharing:
                    return Protocol.J1939;
                default:
                    return Protocol.ICL;
            }
        }
    }
}
