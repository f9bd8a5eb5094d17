namespace Torlalor.INSITE.SingleBankCutoutTest
{
    /// <summary>
    /// Provides the errors that might occur while executing the Single Bank 
    /// Cutout Test functionality.
    /// </summary>
    public enum SingleBankCutoutTestError
    {
        /// <summary>
        /// Failed to read the Test Parameters from the ECM.
        /// </summary>
        FailedToReadParameterData = 43000,

        /// <summary>
        /// Failed to Start the Single Bank Cutout Test
        /// </summary>
        StartTestFailed = 43001,

        /// <summary>
        /// Failed to Stop the Single Bank Cutout Test
        /// </summary>
        StopTestFailed = 43002
    }
}
