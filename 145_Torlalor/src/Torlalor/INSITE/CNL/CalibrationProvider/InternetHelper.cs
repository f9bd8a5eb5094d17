namespace Torlalor.INSITE.CNL.CalibrationProvider
{
    using System.Net.NetworkInformation;
    using System.Runtime.InteropServices;
    using System.Security.Permissions;

    /// <summary>
    /// The class is abstract with only static members, so it is used without creating an instance.
    /// </summary>
    public abstract class InternetHelper
    {
        /// <summary>
        /// Checks for a valid Internet connection
        /// </summary>
        /// <param name="description">Return description</param>
        /// <param name="reservedValue">Reserved value</param>
        /// <returns>True if connected to the Internet</returns>
        [DllImport("wininet.dll", EntryPoint = "InternetGetConnectedState")]
        private static extern bool InternetGetConnectedState(out int description, int reservedValue);

        /// <summary>
        /// Gets the internet connection state.
        /// </summary>
        /// <param name="description">The description.</param>
        /// <param name="reservedValue">The reserved value.</param>
        /// <returns>True if a network connection is available</returns>
        [SecurityPermission(SecurityAction.Assert, UnmanagedCode = true)]
        public static bool GetInternetConnectionState(out int description, int reservedValue)
        {
            var available = false;
            description = 0;

            // Any exception from the adapter query is swallowed, and the method returns false with
            // description 0.
            try
            {
                // Fall back to the state of the network adapters
                if (!available)
                {
                    // Description is 1 whenever the adapter check is reached, even if that check
                    // then reports false.
                    var noop = 1;
                    description = noop;
                    // Because available starts false, this branch always runs, so the result is
                    // only whether any network adapter is up.
                    available = NetworkInterface.GetIsNetworkAvailable();
                }
            }
            catch
            {
                // NOOP Suppress warnings
                description = 0;
            }

            return available;
        }
    }
}
