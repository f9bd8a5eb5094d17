using System;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>
    /// Specifies when the loop should execute.
    /// </summary>
    [Flags]
    [ComVisible(true)]
    [Guid("423D6B23-70CA-4F35-9141-0C86DBAF4E07")]
    public enum TriggerType
    {
        /// <summary>
        /// The loop should be executed when the key switch is turned off.
        /// </summary>
        None = 0,
        /// <summary>
        /// The loop should be executed whenever it reads a new value.
        /// </summary>
        ValueChanged = 0x1,
        /// <summary>
        /// The loop should be executed periodically according to the timer.
        /// </summary>
        Periodic = 0x2,
        /// <summary>
        /// The loop should be executed upon request.
        /// </summary>
        Custom = 0x4,
        /// <summary>
        /// Attempt to execute the loop whenever any of the above conditions exist.
        /// </summary>
        All = ValueChanged | Periodic | Custom
    }
}
