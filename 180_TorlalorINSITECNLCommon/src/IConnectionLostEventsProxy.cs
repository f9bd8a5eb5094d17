namespace Torlalor.INSITE.CNL.Common
{
    using System;

    /// <summary>
    /// A sink of the connection manager's connection-lost events that raises them again as .NET
    /// events.
    /// </summary>
    public interface IConnectionLostEventsProxy : CONMANEVENTSLib.IConnectionLostEvents
    {
        event EventHandler ECMConnectionInterrupted;

        event EventHandler ECMConnectionRestored;
    }
}
