/*
 * Single-member enum exposed to COM; Production is explicitly 0, the default value.
 */
using System;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    [ComVisible(true)]
    [Guid("CD754D55-B3F3-4888-A354-4CF729412261")]
    public enum ToolFamily
    {
        Production=0
    }
}
