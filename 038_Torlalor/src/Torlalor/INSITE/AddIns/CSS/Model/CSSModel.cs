/*
 * Wraps the kernel object passed to Initialize and gives the CSS add-in connection, module and
 * fault data. Initialize must run first. It stores the kernel under three interfaces and records
 * the shell connection ID. Only when that ID is positive does it create a fault data provider and
 * subscribe to it. Reported fault data is forwarded to this model's FCADataReceived subscribers,
 * the package is consumed if one of them asked for it, and then FCADataConsumed is raised. Module
 * queries use the separately set connection ID, while CSV and prognostics data use the original
 * shell connection ID.
 */
using System;
using System.Collections.Generic;
using ActivityLogging;
using Torlalor.INSITE.AddIns.CSS.Helper;
using Torlalor.JALNOTEC.AddIns.CSS.Helper;
using Torlalor.INSITE.CNL.FaultDataProvider;
using CONMANEVENTSLib;
using ECMSERVICESAPILib;

namespace Torlalor.INSITE.AddIns.CSS.Model
{
    public sealed class CSSModel : ICSSModel, IModelEventPublisher
    {
        #region Private Variables

        // Variable access level is set to object to prevent COM interop dll from loading
        private object _operationsManager;
        private object _connectionManager;

        /// <summary>
        /// The value -1 means no connection ID has been set. SetConnectionId replaces it, and
        /// SetWOImageName and every CSSHelper module query read it.
        /// </summary>
        private int _connectionId = -1;

        //The reference to the Kernel after initialization
        private ECMSERVICESAPILib.IECMServicesOld _kernel;

        //Keep hold of the connection ID that is initially set in the First Run
        private int _originalConnectionId = 0;

        /// <summary>
        /// Stays null when the shell connection ID is not positive, and becomes null again after
        /// ClearCSSData, so every method that uses it checks for null first.
        /// </summary>
        private IFaultDataProvider _faultDataProvider;

        private CSSArgument _cssclaims = new CSSArgument();

        //List of All Images
        private List<string> imagesList;
        //List of Images to export
        private List<string> _imagesListToExport;

        private EventHandler<FCADataArgs> _fcaDataReceived;
        private EventHandler _fcaDataConsumed;

        /// <summary>
        /// Initialize sets this to connected only when it creates a provider; otherwise it stays
        /// disconnected until SetConnectionStatus is called.
        /// </summary>
        private ConnectionStatusEnum _connectionStatus = ConnectionStatusEnum.CONNECTION_DISCONNECTED;

        /// <summary>
        /// List of Deleted Images
        /// </summary>
        private List<string> _deletedImagesList;

        private ActivityLogger _activityLogger;

        /// <summary>
        /// This class never creates these two lists, so callers must assign them before
        /// SetWOImageName or ClearWOImageName runs.
        /// </summary>
        public List<string> ImagesListToExport { get { return _imagesListToExport; } set { _imagesListToExport = value; } }
        public List<string> DeletedImagesName { get { return _deletedImagesList; } set { _deletedImagesList = value; } }

        #endregion

        #region Events

        /// <summary>
        /// Because these are explicit implementations, subscribers can reach these events only
        /// through an IModelEventPublisher reference.
        /// </summary>
        event EventHandler<FCADataArgs> IModelEventPublisher.FCADataReceived
        {
            add { _fcaDataReceived += value; }
            remove { _fcaDataReceived -= value; }
        }

        event EventHandler IModelEventPublisher.FCADataConsumed
        {
            add { _fcaDataConsumed += value; }
            remove { _fcaDataConsumed -= value; }
        }

        private void OnFCADataReceived(FCADataArgs e)
        {
            // Copying the delegate to a local means a subscriber removed between the null check
            // and the call cannot leave a null delegate being invoked.
            EventHandler<FCADataArgs> handler = _fcaDataReceived;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private void OnFCADataConsumed()
        {
            EventHandler handler = _fcaDataConsumed;
            if (handler != null)
            {
                // Subscribers receive null rather than EventArgs.Empty as the event arguments.
                handler(this, null);
            }
        }

        #endregion

        #region General CNL Methods

        public CSSModel()
        {
            imagesList = new List<string>();
        }

        public void Initialize(object kernel, object shell)
        {
            // Each cast throws InvalidCastException if the kernel object lacks that interface.
            _operationsManager = (IOperationsManagerOld)kernel;
            _connectionManager = (IConnectionManagerOld)kernel;
            _kernel = (ECMSERVICESAPILib.IECMServicesOld)kernel;

            //Keep hold of the original connectionId
            this._originalConnectionId = this._kernel.getShellConnectionID();

            // An ID of zero or less leaves the provider null, so prognostics queries return an
            // empty list or false.
            if (this._originalConnectionId > 0)
            {
                _faultDataProvider = new FCAFaultDataProviderService();
                _faultDataProvider.FaultDataAvailable +=
                    new EventHandler<FCADataArgs>(DataServiceFCADataReceived);
                _faultDataProvider.FaultDataConsumed +=
                    new EventHandler<PackageConsumedArgs>(DataServiceFCADataConsumed);
                // Subscribing before this call lets any notification it triggers reach the
                // handlers.
                this._faultDataProvider.CheckForExistingFCAData(this._originalConnectionId);
                _connectionStatus = ConnectionStatusEnum.CONNECTION_CONNECTED;
            }

            ((IOperationsManagerOld)_operationsManager).BootModeOverrideAllowed(
                (int)ECMSERVICESAPILib.BootTypesEnum.MONITOR_APPLICATION_BOOT_TYPE);
        }
        #endregion

        #region Public Methods

        public void SetCSSArguments(CSSArgument cssArgument)
        {
            _cssclaims = cssArgument;
        }

        public CSSArgument GetCSSArguments()
        {
            return _cssclaims;
        }

        public string GetCSSData(bool bFirstRequest)
        {
            // Reads the CSV through the original shell connection ID, not the ID set by
            // SetConnectionId.
            return CSSHelper.GetCSSDataFromCSV(this._originalConnectionId);
        }

        public void ClearCSSData()
        {
            // Only drops the reference. Afterwards GetPrognosticsData returns an empty list,
            // GetPrognosticsFlag returns false and RecollectFCAData does nothing.
            this._faultDataProvider = null;
        }

        public List<PrognosticsPopupData> GetPrognosticsData()
        {
            if (_faultDataProvider != null)
            {
                return _faultDataProvider.GetPrognosticsData(_originalConnectionId);
            }

            return new List<PrognosticsPopupData>();
        }

        public bool GetPrognosticsFlag()
        {
            if (_faultDataProvider != null)
            {
                return _faultDataProvider.GetPrognosticFlag(_originalConnectionId);
            }

            return false;
        }

        public void SetConnectionId(int connectionId)
        {
            _connectionId = connectionId;
        }

        public void SetWOImageName(string imageName)
        {
            if (_connectionId != -1)
            {
                // Once an ID has been set, it is replaced by the kernel's lookup result, so later
                // CSSHelper queries use the looked-up value. Each further call looks up the
                // already replaced value again.
                this._connectionId = (int)_kernel.lookupConnectionID(_connectionId);
            }

            _imagesListToExport.Add(imageName);
        }

        public void ClearWOImageName(string imageName)
        {
            // If the name is not in the export list, Remove changes nothing, but the name is still
            // added to the deleted list, so repeated calls add duplicates.
            _imagesListToExport.Remove(imageName);
            _deletedImagesList.Add(imageName);
        }

        public void SetConnectionStatus(ConnectionStatusEnum connectionStatus)
        {
            _connectionStatus = connectionStatus;
        }

        void DataServiceFCADataReceived(object e, FCADataArgs o)
        {
            // Removing itself works because delegates with the same target and method compare
            // equal. As a result, only the first FaultDataAvailable notification is forwarded.
            _faultDataProvider.FaultDataAvailable -=
                new EventHandler<FCADataArgs>(DataServiceFCADataReceived);
            OnFCADataReceived(o);
            // Subscribers ask for consumption by setting consumePackage on the shared args. The
            // flag is reset before consuming, and FCADataConsumed is raised in both cases.
            if (o.consumePackage)
            {
                o.consumePackage = false;
                this._faultDataProvider.ConsumeFCAData(OperationType.DATA_RETRIEVAL);
            }
            OnFCADataConsumed();
        }

        void DataServiceFCADataConsumed(object e, PackageConsumedArgs o)
        {
        }

        public ConnectionTypesEnum GetConnectionType()
        {
            // This and the following module queries all pass _connectionId, which stays -1 until
            // SetConnectionId is called.
            ConnectionTypesEnum conType = CSSHelper.GetConnectionType(this._connectionId);
            return conType;
        }

        public ModuleState GetModuleState()
        {
            return CSSHelper.GetModuleState(this._connectionId);
        }

        public bool IsModuleRomBooted()
        {
            return CSSHelper.IsModuleRomBooted(this._connectionId);
        }

        public bool IsModuldeCoreII()
        {
            return CSSHelper.IsModuleBootedCore2(this._connectionId);
        }

        public int GetModuleCount()
        {
            return CSSHelper.GetModuleCount(this._connectionId);
        }

        public string GetToolInstance()
        {
            return CSSHelper.GetToolInstance(this._connectionId);
        }

        /// <summary>
        /// Recollect the FCA Data when user come from the previous page
        /// </summary>
        public void RecollectFCAData()
        {
            // The provider is null when there was no shell connection or after ClearCSSData; in
            // that case nothing is recollected.
            if (this._faultDataProvider != null)
            {
                this._faultDataProvider.ConsumeFCAData(OperationType.DATA_RETRIEVAL);
            }
        }
        #endregion
    }
}
