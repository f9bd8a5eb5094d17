// Temporary declarations (helper FNP) of common-layer types other helpers write; only the members
// 126/088 call. The lead replaces them with their owners' types at merge.
namespace Torlalor.INSITE.CNL.Common
{
    /// <summary>Temporary: makes the namespace exist (088 and 126 import it).</summary>
    internal static class FnpCommonNamespaceGap
    {
    }
}

namespace Torlalor.INSITE.CNL.Common.Helper
{
    /// <summary>Temporary: the common layer's object checks (SubFeature, SubFeatures).</summary>
    public static class BLib
    {
        public static void AssertValid(object value)
        {
        }
    }
}
