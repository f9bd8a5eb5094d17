namespace Torlalor.INSITE.AFTDEFSystemLeakTest
{
    /// <summary>
    /// Test Support enumeration for AFT DEF System Leak Test
    /// </summary>
    public enum TestSupport
    {
        /// <summary>
        /// NotSupported - TestSupport enum
        /// </summary>
        NotSupported,

        /// <summary>
        /// Supported - TestSupport enum
        /// </summary>
        Supported
    }
}
