// Stand-in for the KSPAPILib COM type library (the kernel service provider's interfaces), whose
// server is neither in this code nor served. Only the member that the build implements is here.
namespace KSPAPILib
{
    /// <summary>A kernel service the service provider starts with its registry path and GIT cookie.</summary>
    public interface IKernelService
    {
        void Init(string RegistryPath, int GITCookie);
    }
}
