using System.Runtime.InteropServices;

namespace Bits10_0
{
    /// <summary>
    /// Where a BITS job error happened, as the native BG_ERROR_CONTEXT enumeration numbers it.
    /// </summary>
    [TypeIdentifier("9FD340E7-BB7E-46E6-B912-C6D0894F9AC9", "Bits10_0.BG_ERROR_CONTEXT")]
    public enum BG_ERROR_CONTEXT
    {
        BG_ERROR_CONTEXT_NONE = 0,
        BG_ERROR_CONTEXT_UNKNOWN = 1,
        BG_ERROR_CONTEXT_GENERAL_QUEUE_MANAGER = 2,
        BG_ERROR_CONTEXT_QUEUE_MANAGER_NOTIFICATION = 3,
        BG_ERROR_CONTEXT_LOCAL_FILE = 4,
        BG_ERROR_CONTEXT_REMOTE_FILE = 5,
        BG_ERROR_CONTEXT_GENERAL_TRANSPORT = 6,
        BG_ERROR_CONTEXT_REMOTE_APPLICATION = 7,
        BG_ERROR_CONTEXT_SERVER_CERTIFICATE_CALLBACK = 8
    }
}
