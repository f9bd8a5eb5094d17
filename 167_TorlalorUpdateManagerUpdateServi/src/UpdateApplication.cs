/*
 * Exposes a remotable object, derived from DisposableMarshalByRefObject, through which a caller
 * can switch the LocaleManager culture and learn whether the switch succeeded.
 */
using Torlalor.UpdateManager.Remoting;
using Torlalor.UpdateManager.Utilities;

using System.Globalization;
using System.Runtime.CompilerServices;

namespace Torlalor.UpdateManager.UpdateService
{
    public class UpdateApplication : DisposableMarshalByRefObject, IUpdateApplication
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ResetCultureInfo(CultureInfo cultureInfo)
        {
            bool result = true;

            try
            {
                LocaleManager.CurrentCulture = cultureInfo;
            }
            catch
            {
                result = false;
            }

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override object InitializeLifetimeService()
        {
            // A null lease keeps the remoted object alive for the lifetime of the host.
            return null;
        }
    }
}
