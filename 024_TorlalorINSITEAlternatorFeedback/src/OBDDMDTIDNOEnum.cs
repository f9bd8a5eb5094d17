using System.Runtime.InteropServices;

namespace ECMSERVICESAPILib
{
    /// <summary>
    /// Which of the ECM's OBD DTID counters a reset clears: all of them, those of the current
    /// (active) faults, or those of the deactivated ones.
    /// </summary>
    [ComVisible(true)]
    public enum OBDDMDTIDNOEnum
    {
        OBDDMDTIDNO_COUNTERS_ALL,
        OBDDMDTIDNO_COUNTERS_CURRENT,
        OBDDMDTIDNO_COUNTERS_DEACTIVATED
    }
}
