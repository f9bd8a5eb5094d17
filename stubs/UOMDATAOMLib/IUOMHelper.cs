// Stand-in for the UOMDATAOMLib COM type library (the pre-GTIS4 unit-of-measure data object model),
// whose server is neither in this code nor served. The pre-GTIS4.5 value converter (143) keeps a
// helper of this type and calls none of its members, so the interface has none.
namespace UOMDATAOMLib
{
    /// <summary>The unit-of-measure helper of the pre-GTIS4 data object model.</summary>
    public interface IUOMHelper
    {
    }
}
