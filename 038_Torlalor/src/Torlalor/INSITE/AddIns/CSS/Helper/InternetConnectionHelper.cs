using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace Torlalor.INSITE.AddIns.CSS.Helper
{
    /// <summary>
    /// InternetConnectionHelper - Which will help to determine internet connection availability
    /// </summary>
    public abstract class InternetConnectionHelper
    {
        #region DLL INTERFACES

        /// <summary>
        /// Check whether a computer has a valid internet connection 
        /// </summary>
        /// <param name="description">description</param>
        /// <param name="reservedValue">reserved value</param>
        /// <returns>returns true if connection available else fase</returns>
        [DllImport("wininet.dll", CharSet = CharSet.Auto)]
        private static extern bool InternetGetConnectedState(out int description, int reservedValue);
        #endregion

        #region PUBLIC METHODS

        /// <summary>
        /// Check whether a computer has a valid internet connection 
        /// </summary>
        /// <param name="description">description</param>
        /// <param name="reservedValue">reserved value</param>
        /// <returns>returns true if connection available else fase</returns>
        [SecurityPermission(SecurityAction.Assert, UnmanagedCode = true)]
        public static bool GetInternetConnectionState(out int description, int reservedValue)
        {
            // The result comes straight from the Windows API: true only means some connection such
            // as a LAN, modem or proxy is configured, not that a remote host can be reached. The
            // flags are written to description even when the result is false.
            return InternetGetConnectedState(out description, reservedValue);
        }
        #endregion
    }
}
