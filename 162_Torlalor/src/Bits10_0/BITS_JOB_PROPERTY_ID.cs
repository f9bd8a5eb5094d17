using System.Runtime.InteropServices;

namespace Bits10_0
{
    /// <summary>
    /// The job property that IBackgroundCopyJob5.SetProperty sets, numbered as in the native enumeration.
    /// </summary>
    [TypeIdentifier("9FD340E7-BB7E-46E6-B912-C6D0894F9AC9", "Bits10_0.BITS_JOB_PROPERTY_ID")]
    public enum BITS_JOB_PROPERTY_ID
    {
        BITS_JOB_PROPERTY_ID_COST_FLAGS = 1
    }
}
