namespace Torlalor.INSITE.AFTDEFSystemLeakTest
{
    /// <summary>
    /// AFT DEF System Leak Test Error ID Enumeration
    /// </summary>
    public enum AFTDEFSystemLeakTestError
    {
        /// <summary>
        /// Undefined error ID
        /// </summary>
        None = 0,

        /// <summary>
        /// Failed to read parameter data ID
        /// </summary>
        FailedToReadParameterData = 48000,

        /// <summary>
        /// Failed to read test status enum 
        /// </summary>
        FailedToReadTestStatusEnum = 48001
    }
}
