namespace Torlalor.JALNOTEC.WastegateControlValveOverrideTest
{
    /// <summary>
    /// Error details while running Run operation in external test process
    /// </summary>
    public enum RunOperationEventError
    {
        StartOperationFailed,
        ReadOperationFailed
    }
}
