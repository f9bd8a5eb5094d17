using System.Runtime.InteropServices;

namespace Torlalor.INSITE.CNL.SpecialFeatures
{
    /// <summary>
    /// Helps a feature let go of the kernel objects it was handed.
    /// </summary>
    public static class ConnectionServices
    {
        /// <summary>
        /// Releases the caller's reference to a kernel object: a COM object's reference count is
        /// lowered, a managed object needs nothing.
        /// </summary>
        public static void ReleaseObject(object kernelObject)
        {
            if (kernelObject != null && Marshal.IsComObject(kernelObject))
            {
                Marshal.ReleaseComObject(kernelObject);
            }
        }
    }
}
