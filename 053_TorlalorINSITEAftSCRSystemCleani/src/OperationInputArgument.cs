namespace Torlalor.INSITE.AftSCRSystemCleaningTest
{
    /// <summary>
    /// Argument passed to the controller operation to begin or end the test.
    /// </summary>
    internal enum OperationInputArgument
    {
        /// <summary>
        /// Start the test
        /// </summary>        
        Start,

        /// <summary>
        /// Stop the test
        /// </summary>        
        Stop
    }
}
