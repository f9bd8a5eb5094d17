using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.Kernel.DataServices
{
    /// <summary>
    /// The codes GetPCLErrorCode gives for a failure of the protocol layer; they are
    /// ECMServicesErrorCodes values, which callers compare them with.
    /// </summary>
    internal static class ProtocolLayerErrorCodes
    {
        public const int PCLUNK = (int)ECMServicesErrorCodes.UnknownError;

        public const int PCLREADGROUP = (int)ECMServicesErrorCodes.ErrorFromECU;

        public const int PCLWRITEGROUP = (int)ECMServicesErrorCodes.ParameterNotWriteable;
    }
}
