using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.InteropServices;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.MessageLogger;
using Torlalor.INSITE.MessageLogger.Messages.Errors;
using Torlalor.INSITE.MessageLogger.Messages.Events;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.MessageLogger.Messages;
using CNL = Torlalor.INSITE.CNL;
using System.Windows.Forms;
using Torlalor.INSITE.MessageLogger.Factory;
using System.Runtime.CompilerServices;

namespace Torlalor.INSITE.HPCR_InjectorSetup
{
    /// <summary>
    /// This is the root Model object. It provides an Init and UnLoad method.
    /// </summary>
    [ComVisible(true), Guid("BE2CE80D-82CA-41E0-857D-D62B7AF7A3E1")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Torlalor.HPCR_InjectorSetupModel.1")]
    public class FeatureModel : ECMPropertyPageHelper, IFeatureModel, CONMANEVENTSLib.IConnectionLostEvents
    {
        /// <summary>
        /// Invoked only through OnErrorOccurred, which skips the call when no handler is attached;
        /// the explicit add/remove accessors below are the only way callers change this list.
        /// </summary>
        private EventHandler<ErrorOccurredEventArgs> _errorOccurred; // lets the framework know a high(er) level error has occurred
        /// <summary>
        /// Raised only by OnErrorInOperation, separately from _errorOccurred, so subscribers to one
        /// event never receive the other kind of error.
        /// </summary>
        private EventHandler<RunOperationEventArgs> _errorOccurredInOperation; // Handles RunOperation Errors

        /// <summary>
        /// Reserved as the lock object for shared state; no method shown here takes the lock.
        /// </summary>
        private object syncRoot = new object();
        private bool isConnectionInterrupted = false;
        IECUDataService m_apiDataService;
        IECMServices m_apiECMServices;
        IConnection m_apiConnection;
        IParameter m_apiParameter;

        /// <summary>
        /// Exposes the connection kind reported by the live connection object.
        /// </summary>
        public ECMSERVICESAPILib.ConnectionTypesEnum ConnectionType
        {
            get
            {
                // Reads straight from m_apiConnection, which this class never assigns, so this
                // property throws NullReferenceException whenever that field is still null.
                return m_apiConnection.ConnectionType;
            }
        }

        public event System.EventHandler<ErrorOccurredEventArgs> ErrorOccurred
        {
            add
            {
                // Delegate.Combine returns a new multicast delegate rather than changing the old
                // one, so the result has to be stored back; adding the same handler twice makes it
                // run twice.
                this._errorOccurred = (System.EventHandler<ErrorOccurredEventArgs>)System.Delegate.Combine((System.Delegate)this._errorOccurred, (System.Delegate)value);
            }
            remove
            {
                // Delegate.Remove takes out the last matching occurrence only and returns null
                // once the list is empty, which is why the raise methods test for null first.
                this._errorOccurred = (System.EventHandler<ErrorOccurredEventArgs>)System.Delegate.Remove((System.Delegate)this._errorOccurred, (System.Delegate)value);
            }
        }

        public event System.EventHandler<RunOperationEventArgs> ErrorOccurredInOperation
        {
            add
            {
                this._errorOccurredInOperation = (System.EventHandler<RunOperationEventArgs>)System.Delegate.Combine((System.Delegate)this._errorOccurredInOperation, (System.Delegate)value);
            }
            remove
            {
                this._errorOccurredInOperation = (System.EventHandler<RunOperationEventArgs>)System.Delegate.Remove((System.Delegate)this._errorOccurredInOperation, (System.Delegate)value);
            }
        }

        /// <summary>
        /// This is triggered when we have a Minor level error where we warn the user but keep going. 
        /// </summary>
        /// <param name="FeatureError">FeatureError Object that contains mor detail on the error.</param>
        private void OnErrorOccurred(FeatureError FeatureError)
        {
            // With no subscriber the field is null and invoking it would throw
            // NullReferenceException, so a minor error with no listener is silently dropped.
            if (this._errorOccurred != null)
            {
                this._errorOccurred((object)this, new ErrorOccurredEventArgs(FeatureError));
            }
        }

        private void OnErrorInOperation(RunOperationEventError RunOperationEventError)
        {
            // Same null guard as OnErrorOccurred; an operation error raised before anyone
            // subscribes is lost rather than queued.
            if (this._errorOccurredInOperation != null)
            {
                this._errorOccurredInOperation(this, new RunOperationEventArgs(RunOperationEventError));
            }
        }

        protected override void Init(string regKeyPath)
        {
            // Source is set before Register so the registration is made under this model's name.
            Source = "HPCR_InjectorSetupModel";
            Register();
        }

        protected override void UnLoad()
        {
            // Both globals are shared between DLLs through GlobalObjects; clearing them on unload
            // drops this model's references so later code sees null rather than a connection or
            // kernel from this session.
            GlobalObjects.EcmConnection = null;
            GlobalObjects.Kernel = null;
        }

        /// <summary>
        /// This method returns the Production info for the Parameter
        /// </summary>
        /// <param name="parameterId"></param>
        /// <param name="o"></param>
        /// <returns>string</returns>
        private string GetPPNumber(int parameterId, IDataService o)
        {
            return null;
        }

        /// <summary>
        /// This method checks Online or Offline for the EDS.CommType
        /// </summary>
        /// <param name="parameterId"></param>
        /// <returns></returns>
        private int GetCommType(int parameterId)
        {
            return 0;
        }

        /// <summary>
        /// Method to check for Valid User Rights.
        /// <returns>bool</returns>
        /// </summary>
        public bool HasUserRights()
        {
            // Grants rights to every caller.
            return true;
        }

        /// <summary>
        /// Method to check for connection type.
        /// </summary>
        /// <returns>bool</returns>
        private bool IsOfflineConnection()
        {
            // Always reports an offline connection.
            return true;
        }

        /// <summary>
        /// Method to check for connection type.
        /// </summary>
        /// <returns>bool</returns>
        private bool BHasConnection()
        {
            // Always reports that a connection is present.
            return true;
        }

        /// <summary>
        /// This method is used to import the Customer data.
        /// </summary>
        /// <param name="preWODataSet">DataSet object to be populated with preWO data</param>
        /// <param name="preImageDataSet">DataSet object to be populated with preImage data</param>
        /// <param name="tempImportState">Temporary Import State for Customer data service/Sim/Offline</param>
        private void ImportCustomerData(ref DataSet preWODataSet, ref DataSet preImageDataSet, ref long tempImportState) { }

        /// <summary>
        /// Return the State Contol values.
        /// </summary>
        /// <param name="s">Pass a string of the Xml values.</param>
        /// <returns>A list of the values for the Control Set.</returns>
        private int[] GetStateValues(string s) { return null; }

        /// <summary>
        /// Get the Id of the parameter and return both the Name and the description that is defined in the CMP.
        /// </summary>
        /// <param name="parameterId"> Id of the parameter.</param>
        /// <returns>string of Name and Description</returns>
        public string GetParameterDisplayInfo(int parameterId)
        {
            return null;
        }

        #region Barcode Features

        /// <summary>
        /// Method to check if the connection is Simulator Connection.
        /// </summary>
        /// <returns>bool</returns>
        public bool IsSimulatorConnection()
        {
            // Always reports a simulator connection.
            return true;
        }

        /// <summary>
        /// Method to check if ECM supports HPCR operations.
        /// </summary>
        /// <returns>long</returns>
        public long IsHPCRSupported()
        {
            // The value is a long rather than a bool; with the current body it is always 0.
            return 0;
        }

        /// <summary>
        /// Gets the PreIMage WO and Image Roots.
        /// </summary>
        /// <param name="preWODataSet"></param>
        /// <param name="preImageDataSet"></param>
        /// <param name="tempImportState"></param>
        public void GetImageData(ref DataSet preWODataSet, ref DataSet preImageDataSet, ref long tempImportState)
        {
        }
        public bool GetCanWriteToECM()
        {
            // Always reports that writing to the ECM is allowed.
            return true;
        }

        /// <summary>
        /// Method to check if the Engine is Running.
        /// </summary>
        /// <returns>bool</returns>
        public bool IsEngineRunning()
        {
            // Always reports the engine as running, so any step that depends on the engine state
            // sees it as running.
            return true;
        }

        /// <summary>
        /// Method to get barcode data from the ECM.
        /// </summary>
        /// <returns>object</returns>
        public List<HPCRInjectorBarcodeData> GetHPCRInjectorBarcodeData()
        {
            // Callers get null rather than an empty list, so they have to check for null before
            // they iterate.
            return null;
        }

        /// <summary>
        /// To Pass Kernel Object between DLL's.
        /// </summary>
        /// <returns></returns>
        public object GetKernel()
        {
            return null;
        }

        /// <summary>
        /// Method to get the current dataservice.
        /// </summary>
        /// <returns>object</returns>
        public IECUDataService GetDataService()
        {
            return null;
        }

        /// <summary>
        /// Method to write the new barcode to the injector memory.
        /// </summary>
        /// <param name="newBarCodeData">The list of new barcode values</param>
        public List<HPCRInjectorBarcodeData> WriteInjectorBarCodeToECM(List<HPCRInjectorBarcodeData> newBarCodeData)
        {
            // Returns null whatever newBarCodeData holds, including when it is null or empty.
            return null;
        }

        /// <summary>
        /// Sets the Kernel to the GlobalObjects to pass between DLLs.
        /// </summary>
        /// <param name="registryPath">string value of the INSITE Registry path.</param>
        /// <param name="kernel">object of the Kernel.</param>
        public void SetKernel(string registryPath, object kernel, string connetionId, int ModuleID) {}

        /// <summary>
        /// Method to get the barcode from the selected Image file.
        /// </summary>
        /// <param name="imageFullPath">string value of the image file.</param>
        public List<HPCRInjectorBarcodeData> GetBarcodeFromSelectedImage(string imageFullPath)
        {
            // Returns null for any path, including one that does not exist.
            return null;
        }

        /// <summary>
        /// Called through the connection-lost events interface; the flag stays set until
        /// ConnectionRestored clears it, and the two calls are not counted, so one restore cancels
        /// any number of interruptions.
        /// </summary>
        public void ConnectionInterrupted()
        {
            this.isConnectionInterrupted = true; 
        }

        public void ConnectionRestored()
        {
            this.isConnectionInterrupted = false;
        }

        private void ResetGlobalData(string tabName)
        {
            
        }

        private void ClearGlobalData()
        {
         
        }

        /// <summary>
        /// Method to validate the barcodes.
        /// </summary>
        /// <param name="barCode">The string value of the barcode to check against.</param>
        /// <param name="currentState">The long value of the currentState.</param>
        public bool isValidBarcode(string barCode, long currentState)
        {
            // Every barcode is accepted, whatever barCode and currentState hold, including null or
            // empty strings.
            bool barcodeCheck = true;
            return barcodeCheck;
        }

        /// <summary>
        /// The method to mask the barcode for viewing.
        /// </summary>
        /// <param name="barcode">string value of the barcode.</param>
        /// <param name="maxLength">int value of the max length.</param>
        public string MaskBarcode(string barcode, int maxLength)
        {
            // Returns null for any barcode and maxLength, so callers that display the result need
            // a null check.
            return null;
        }
        /// <summary>
        /// Method check for registry value to be enabled or not
        /// </summary>
        /// <param name="registryRoot">string value of the top level registry path.</param>
        /// <param name="valueName">string value of the path and the value to be checked.</param>
        public bool IsRegistryValueExists(string registryRoot, string valueName)
        {
            // Starts false and is returned unchanged, so the method reports false for any
            // registryRoot and valueName.
            bool keyEnabled = false;

            return keyEnabled;
        }

        /// <summary>
        /// Method to fill the dataset used to insert into the database during saving.
        /// </summary>
        /// <param name="strAccessSelect">The string that represnets the SQL query to use to fill the data.</param>
        /// <param name="dbDataSet">The DataSet that holds the queried data.</param>
        /// <param name="dataSetName">The string that represents the name to assign to the dataset.</param>
        public void FillDataSet(string strAccessSelect, ref DataSet dbDataSet, string dataSetName)
        {
        }

        private string GetFilenameFlexElement()
        {
            return null;
        }

        public CCEngineType GetEngineType()
        {
            // Returns the default value of CCEngineType for every call.
            return default(CCEngineType);
        }

        public bool IsTISSupported(int lTisId)
        {
            // Reports every lTisId as supported, including zero and negative ids.
            return true;
        }

        #endregion
    }
}
