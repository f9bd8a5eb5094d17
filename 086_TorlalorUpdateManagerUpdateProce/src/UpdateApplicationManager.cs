using System.Globalization;
using Torlalor.UpdateManager.Remoting;
using Torlalor.UpdateManager.Utilities;

namespace Torlalor.UpdateManager.UpdateProcess
{
    /// <summary>
    /// Communicate with Update Application to check for running comsumer applications
    /// and shut them down and get updates as necessary
    /// </summary>  
    public class UpdateApplicationManager : DisposableObject
    {
        private IUpdateApplication _updateApplication;

        /// <summary>
        /// Constructor
        /// </summary>
        public UpdateApplicationManager()
        {
            // The remote update application is obtained once and reused for every call on this
            // manager.
            _updateApplication = RemotingProvider.GetProvider<IUpdateApplication>();
        }

        /// <summary>
        /// To update backed cultureInfo with selected cultureInfo
        /// </summary>
        /// <param name="selectedCulture"></param>
        /// <returns>whether culture info reset successfully or not</returns>
        public bool ResetCultureInfo(CultureInfo selectedCulture)
        {
            // Any exception from the remote call, such as a lost channel, is reported as false
            // instead of propagating.
            bool result = true;
            try
            {
                result = this._updateApplication.ResetCultureInfo(selectedCulture);
            }
            catch
            {
                result = false;
            }
            return result;
        }      
    }
}
