using System.Runtime.InteropServices;

namespace Bits10_0
{
    /// <summary>
    /// The state of a BITS job, as the native BG_JOB_STATE enumeration numbers it.
    /// </summary>
    [TypeIdentifier("9FD340E7-BB7E-46E6-B912-C6D0894F9AC9", "Bits10_0.BG_JOB_STATE")]
    public enum BG_JOB_STATE
    {
        BG_JOB_STATE_QUEUED = 0,
        BG_JOB_STATE_CONNECTING = 1,
        BG_JOB_STATE_TRANSFERRING = 2,
        BG_JOB_STATE_SUSPENDED = 3,
        BG_JOB_STATE_ERROR = 4,
        BG_JOB_STATE_TRANSIENT_ERROR = 5,
        BG_JOB_STATE_TRANSFERRED = 6,
        BG_JOB_STATE_ACKNOWLEDGED = 7,
        BG_JOB_STATE_CANCELLED = 8
    }
}
