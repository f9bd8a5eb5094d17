/*
 * Holds one GUID-format string constant, ConManWorker, for use as a class identifier.
 */
namespace Torlalor.INSITE.FuelOrTimingSystemTableReset
{
    public static class Clsids
    {
        public const string ConManWorker = "{052113AD-8285-4E41-83FA-66B61C7458DF}";
    }
}
