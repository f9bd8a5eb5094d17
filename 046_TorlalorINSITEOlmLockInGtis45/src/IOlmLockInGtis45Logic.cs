using System;

namespace Torlalor.INSITE.OlmLockInGtis45
{
    /// <summary>
    /// The open loop mode lock-in's logic, as its page drives it.
    /// </summary>
    public interface IOlmLockInGtis45Logic
    {
        event EventHandler<OperatingModeUpdatedEventArgs> OperatingModeUpdated;

        event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        event EventHandler TestStopped;

        bool IsTestSupported();

        void StartTest();

        void StopTest();
    }

    /// <summary>
    /// What went wrong in the lock-in.
    /// </summary>
    public enum OlmLockInGtis45LogicError
    {
        TestNotSupported,
        StartTestFailed,
        StopTestFailed
    }

    /// <summary>
    /// The engine operating mode the ECM reports (16806499).
    /// </summary>
    public enum OlmLockInGtis45OperatingMode
    {
        ClosedLoop = 0,
        OpenLoop = 1,
        OpenLoopLockedIn = 2
    }
}
