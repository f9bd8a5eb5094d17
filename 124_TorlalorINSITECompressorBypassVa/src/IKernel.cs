using System;

namespace Torlalor.INSITE.Kernel.SystemInterface.CNL
{
    /// <summary>
    /// The kernel's system interface as an add-in sees it: the services it offers by their type.
    /// </summary>
    public interface IKernel
    {
        /// <summary>
        /// The kernel's service of the given type; null when it has none.
        /// </summary>
        object GetService(Type serviceType);
    }
}
