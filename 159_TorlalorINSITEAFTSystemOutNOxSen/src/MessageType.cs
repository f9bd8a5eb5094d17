namespace Torlalor.INSITE.AFTSystemOutNOxSensorTest
{
    /// <summary>
    /// The kinds of the model's log lines: the test's objectives (its start and end), the actions
    /// it takes and its errors. The model writes them to the shared message log.
    /// </summary>
    internal enum MessageType
    {
        Objective,
        Action,
        Error
    }
}
