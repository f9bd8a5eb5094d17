namespace Torlalor.JALNOTEC.AftertreatmentEngineOutNOxSensorTest
{
    /// <summary>
    /// How an operation the model ran on the ECM ended.
    /// </summary>
    internal enum OperationResult
    {
        OK,
        CANCEL,
        ERROR
    }

    /// <summary>
    /// The model's return value of an operation: 0 (TestConstants.OperationSuccess) when the ECM
    /// ran it.
    /// </summary>
    internal enum OperationReturnValue
    {
        OK = 0,
        CANCEL = 1,
        ERROR = 2
    }
}
