using System.Collections.Generic;
using System.Threading;

namespace Torlalor.INSITE.Kernel.MetadataServices.MetadataProviders
{
    /// <summary>
    /// Wraps one resource file as a lookup of string identifiers to texts, and releases its
    /// resources through the DisposableObject cleanup hook.
    /// </summary>
    internal class XmlResource : Torlalor.INSITE.Kernel.ECMServicesCommonTypes.DisposableObject
    {
        private string fileName;
        /// <summary>
        /// A ManualResetEvent stays signalled once set, so every reader waiting on it is released
        /// together and later readers do not block.
        /// </summary>
        private ManualResetEvent loadCompleted;
        /// <summary>
        /// Keys are resource identifiers and values are their display texts.
        /// </summary>
        private Dictionary<string, string> resourceStrings;

        #region Constructors

        public XmlResource(string filename)
        {
        }

        private void LoadResourceFile(string resourceFileName)
        {
        }
        #endregion
        
        #region Accessor methods

        public bool HasResource(string resourceId)
        {
            return true;
        }

        public string GetResourceString(string Id)
        {
            return null;
        }

        public Dictionary<string, string> GetResourceStrings(string primaryResourceId)
        {
            return null;
        }

        #endregion

        #region DisposableObject implementation
        /// <summary>
        /// This override is where the load event and any other held resources are released when the
        /// object is disposed.
        /// </summary>
        protected override void CleanUp()
        {	
        }

        private void WaitForLoad()
        {
        }

        private void ReleaseLoadEvent()
        {
        }
        #endregion
    }
}
