namespace Torlalor.JALNOTEC.FuelControlValveTest
{
    /// <summary>
    /// Models run operation errors
    /// </summary>
    public enum RunOperationEventError
    {
        /// <summary>
        /// Raised through ErrorOccurredInOperation.
        /// </summary>
        StartOperationFailed,
        ReadOperationFailed
    }
}
