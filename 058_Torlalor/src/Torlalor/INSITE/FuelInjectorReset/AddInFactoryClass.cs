using ADDINFACTORYAPILib;
using Torlalor.INSITE.CNL.Factory;

namespace Torlalor.INSITE.FuelInjectorReset
{
    /// <summary>
    /// The shell's add-in factory as a class: it creates objects by CLSID or ProgId and starts the
    /// requests a feature sends to an ECM (InitAndRetrieve).
    /// </summary>
    public class AddInFactoryClass : AddInFactory
    {
    }

    public static class AddInFactoryRequests
    {
        /// <summary>
        /// A new, empty request to the named ECM at the source address, made for the token; no
        /// flags are defined.
        /// </summary>
        public static IServiceResult InitAndRetrieve(this IAddInFactory factory, string ecmName, string sourceAddressId, string token, int flags)
        {
            return new ServiceResult(ecmName, sourceAddressId, token);
        }
    }
}
