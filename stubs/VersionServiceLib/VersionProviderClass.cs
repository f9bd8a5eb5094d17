// Stand-in for the VersionServiceLib COM class VersionProviderClass (the tool's version service),
// whose server is neither in this code nor served. The pre-GTIS4.5 image builder creates one; it
// calls none of its members yet, so the class has none.
namespace VersionServiceLib
{
    /// <summary>The version service's class.</summary>
    public class VersionProviderClass
    {
    }
}
