namespace Torlalor.INSITE.CNL.Common.Enums
{
    /// <summary>
    /// The status of an ECM test as the test logic reports it to its page: not started (the
    /// default), started, underway, a final result (passed, failed, timed out, overruled) or a
    /// condition that stops it; Undefined when a start failed.
    /// </summary>
    public enum TestStatusValue
    {
        NotStarted,
        Started,
        Passed,
        Failed,
        Timeout,
        Overruled,
        Underway,
        TooCold,
        TooSmoky,
        NSCTooLow,
        NSCTooHigh,
        NotPrimed,
        EngineMisfire,
        Undefined
    }
}
