namespace Torlalor.INSITE.CNL.Common.Helper
{
    using System.Diagnostics;

    /// <summary>
    /// Checks of the common layer's objects.
    /// </summary>
    public static class BLib
    {
        /// <summary>
        /// Asserts (in debug builds) that an object is there.
        /// </summary>
        [Conditional("DEBUG")]
        public static void AssertValid(object value)
        {
            Debug.Assert(value != null, "The object is not valid.");
        }
    }
}
