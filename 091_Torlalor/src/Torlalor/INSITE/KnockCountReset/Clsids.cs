/*
 * Holds a braced GUID string used as the class identifier for ConManWorker.
 */
namespace Torlalor.INSITE.KnockCountReset;

public static class Clsids
{
    public const string ConManWorker = "{052113AD-8285-4E41-83FA-66B61C7458DF}";
}
