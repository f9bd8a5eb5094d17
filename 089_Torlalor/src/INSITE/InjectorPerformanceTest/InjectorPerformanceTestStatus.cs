namespace Torlalor.INSITE.InjectorPerformanceTest
{
    /// <summary>
    /// The test status that TestStatusUpdatedEventArgs carries (the ECM's
    /// InjectorPerformanceTestTokens.InjectorPerformanceTestStatus). No part declares it and
    /// nothing in the code names its values, so it has none of its own here.
    /// </summary>
    public enum InjectorPerformanceTestStatus
    {
    }
}
