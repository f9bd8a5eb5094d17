using System.Runtime.InteropServices;

namespace Torlalor.INSITE.CNL.SpecialFeatures
{
    /// <summary>
    /// The host drives a feature's helper (its logic) through this interface: SetKernel with the
    /// kernel and the connection and ECU the feature works on, then Init; UnLoad when the feature
    /// closes.
    /// </summary>
    [ComVisible(true)]
    public interface IECMPropertyPageHelper
    {
        /// <summary>
        /// The kernel (IECMServices), the id of an open connection of it (as text) and the id of
        /// the ECU on that connection.
        /// </summary>
        void SetKernel(string registryPath, object kernel, string bstrConnectionId, int moduleID);

        void Init(string regKeyPath);

        void UnLoad();
    }
}
