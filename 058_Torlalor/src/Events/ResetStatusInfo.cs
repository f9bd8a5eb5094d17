namespace Events
{
    /// <summary>
    /// The status of a reset that ResetStatusEventArgs carries to the reset-status handlers.
    /// </summary>
    internal class ResetStatusInfo
    {
    }
}
