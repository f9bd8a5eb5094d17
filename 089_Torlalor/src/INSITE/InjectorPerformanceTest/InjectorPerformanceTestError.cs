namespace Torlalor.INSITE.InjectorPerformanceTest
{
    /// <summary>
    /// The error that ErrorOccurredEventArgs carries. No part declares it and nothing in the code
    /// names its values, so it has none of its own here.
    /// </summary>
    public enum InjectorPerformanceTestError
    {
    }
}
