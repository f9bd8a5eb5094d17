namespace Torlalor.INSITE
{
    /// <summary>
    /// What the add-ins of the common layer share: the kernel of the page shown last.
    /// </summary>
    public static class Globe
    {
        public static Kernel.CNLKernel CurrentKernel { get; set; }
    }
}

namespace Torlalor.INSITE.Kernel
{
    /// <summary>
    /// The kernel as the common layer's add-ins hold it: the kernel's ECM services.
    /// </summary>
    public class CNLKernel
    {
        public CNLKernel(ECMServicesAPI.IECMServices ecmServices)
        {
            ECMServices = ecmServices;
        }

        public ECMServicesAPI.IECMServices ECMServices { get; private set; }
    }
}
