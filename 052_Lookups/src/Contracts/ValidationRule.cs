namespace Contracts
{
    /// <summary>
    /// A rule on a monitored parameter of a sampling setup (SamplingConfig.Parameters); nothing
    /// reads a member of it yet.
    /// </summary>
    internal class ValidationRule
    {
    }
}
