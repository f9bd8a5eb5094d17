/*
 * Exposes one braced GUID string as a compile-time constant.
 */
namespace Torlalor.INSITE.DEFPumpFilterLifeMonitor
{
    public static class CLSIDs
    {
        public const string ConManWorker = "{052113AD-8285-4E41-83FA-66B61C7458DF}";
    }
}
