/*
 * Exposes this enum to COM under a fixed GUID.
 */
using System;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    [ComVisible(true)]
    [Guid("EC95040A-47E8-46BE-9503-D651CA209C0C")]
    public enum RunLocation
    {
        /// <summary>
        /// Implicit value 0, the default; Application is 4.
        /// </summary>
        Unknown,
        Default,
        Development,
        Boot,
        Application
    }
}
