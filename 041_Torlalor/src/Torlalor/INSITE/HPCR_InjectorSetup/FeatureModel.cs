using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.Runtime.InteropServices;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.MessageLogger;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using CNL = Torlalor.INSITE.CNL;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace Torlalor.INSITE.HPCR_InjectorSetup
{
    /// <summary>
    /// This is the root Model object. It provides an Init and UnLoad method. It reads the injector
    /// codes from the ECM through the helper's data service and writes new ones, reads the codes
    /// a work-order image holds through the kernel's image services, and lists the work orders
    /// and their images from the work-order store.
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
        /// The name the model's messages are logged under.
        /// </summary>
        private string Source { get; set; }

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
                // The kernel's connection type in the legacy API's terms; SetKernel assigns the
                // connection, and none is CT_NoConnection.
                if (m_apiConnection == null)
                {
                    return ECMSERVICESAPILib.ConnectionTypesEnum.CT_NoConnection;
                }
                switch (m_apiConnection.ConnectionType)
                {
                    case Torlalor.INSITE.Kernel.ECMServicesAPI.ConnectionType.Simulator: return ECMSERVICESAPILib.ConnectionTypesEnum.CT_Simulator;
                    case Torlalor.INSITE.Kernel.ECMServicesAPI.ConnectionType.Image: return ECMSERVICESAPILib.ConnectionTypesEnum.CT_Image;
                    case Torlalor.INSITE.Kernel.ECMServicesAPI.ConnectionType.J1939: return ECMSERVICESAPILib.ConnectionTypesEnum.CT_PCL_PJ1939;
                    default: return ECMSERVICESAPILib.ConnectionTypesEnum.CT_Physical;
                }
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

        /// <summary>
        /// Registers the model as a source of the log: its start on the connection and ECU is
        /// logged under its name.
        /// </summary>
        private void Register()
        {
            Logger.Log(MessageType.Info, string.Format(CultureInfo.InvariantCulture, "{0}: registered on connection {1}, ECU {2}.", Source, ConnectionId, ModuleId));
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
            // The user's tool level as the shell's kernel tells it: the Basic level may not change
            // the barcodes; a kernel that tells no tool level refuses no one.
            ToolSecurityServicesAPILib.IToolLevelRegistration registration = ECMServices as ToolSecurityServicesAPILib.IToolLevelRegistration;
            return registration == null || !string.Equals(registration.GetCurrentToolLevel(), "Basic", StringComparison.Ordinal);
        }

        /// <summary>
        /// Method to check for connection type.
        /// </summary>
        /// <returns>bool</returns>
        private bool IsOfflineConnection()
        {
            // An image connection reads an ECM image: nothing can be written to it.
            return ConnectionType == ECMSERVICESAPILib.ConnectionTypesEnum.CT_Image;
        }

        /// <summary>
        /// Method to check for connection type.
        /// </summary>
        /// <returns>bool</returns>
        private bool BHasConnection()
        {
            return m_apiConnection != null && m_apiConnection.IsConnected && !isConnectionInterrupted;
        }

        /// <summary>
        /// This method is used to import the Customer data.
        /// </summary>
        /// <param name="preWODataSet">DataSet object to be populated with preWO data</param>
        /// <param name="preImageDataSet">DataSet object to be populated with preImage data</param>
        /// <param name="tempImportState">Temporary Import State for Customer data service/Sim/Offline</param>
        private void ImportCustomerData(ref DataSet preWODataSet, ref DataSet preImageDataSet, ref long tempImportState)
        {
            // The work-order store: the work orders (WOID, Name, CustomerName ...) and the images
            // saved for them (WOID, ImageName, FileName, FilePath ...), each a recordset file.
            string store = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Torlalor", "WorkOrders");
            preWODataSet = ReadStore(Path.Combine(store, FeatureConstants.WorkOrdersFile), "WorkOrders");
            preImageDataSet = ReadStore(Path.Combine(store, FeatureConstants.WorkOrderImagesFile), "WorkOrderImages");
            tempImportState = preImageDataSet.Tables.Count > 0 && preImageDataSet.Tables[0].Rows.Count > 0
                ? FeatureConstants.ImportStateImagesAvailable : FeatureConstants.ImportStateNone;
        }

        /// <summary>
        /// A recordset file of the work-order store; one that is missing or unreadable gives an
        /// empty data set.
        /// </summary>
        private DataSet ReadStore(string path, string dataSetName)
        {
            DataSet dataSet = new DataSet(dataSetName);
            try
            {
                if (File.Exists(path))
                {
                    dataSet.ReadXml(path);
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
                dataSet = new DataSet(dataSetName);
            }
            return dataSet;
        }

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
            // From the metadata of the feature's ECU; null for a parameter it does not name.
            try
            {
                string name = m_apiECMServices.MetadataServices.GetParameterDisplayNameInEnglish(parameterId, GetECUType());
                return string.IsNullOrEmpty(name) ? null : name;
            }
            catch (Exception ex)
            {
                HandleException(ex);
                return null;
            }
        }

        #region Barcode Features

        /// <summary>
        /// Method to check if the connection is Simulator Connection.
        /// </summary>
        /// <returns>bool</returns>
        public bool IsSimulatorConnection()
        {
            return ConnectionType == ECMSERVICESAPILib.ConnectionTypesEnum.CT_Simulator;
        }

        /// <summary>
        /// Method to check if ECM supports HPCR operations.
        /// </summary>
        /// <returns>long</returns>
        public long IsHPCRSupported()
        {
            // The ECM's injector code state: 0 when the metadata or the ECM has none (the ECM
            // takes no injector codes), else the code format it takes. A state that cannot be
            // read is reported.
            try
            {
                if (m_apiECMServices.MetadataServices.ParameterDefinitions.IsParameterSupported(GetECUType(), FeatureConstants.InjectorCodeStateToken))
                {
                    IParameter state = m_apiDataService.ReadParameter(FeatureConstants.InjectorCodeStateToken);
                    if (state.LastReadStatus == ECMServicesErrorCodes.NoError)
                    {
                        return Convert.ToInt64(state.RawValue, CultureInfo.InvariantCulture);
                    }
                    OnErrorOccurred(FeatureError.FailedToReadFeatureStatusEnum);
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
                OnErrorOccurred(FeatureError.FailedToReadFeatureStatusEnum);
            }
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
            ImportCustomerData(ref preWODataSet, ref preImageDataSet, ref tempImportState);
        }

        /// <summary>
        /// The codes can be written on a connection to an ECM that is up: not on an image.
        /// </summary>
        public bool GetCanWriteToECM()
        {
            return BHasConnection() && !IsOfflineConnection();
        }

        /// <summary>
        /// Method to check if the Engine is Running.
        /// </summary>
        /// <returns>bool</returns>
        public bool IsEngineRunning()
        {
            // A speed that cannot be read counts as running, so no code is written then.
            try
            {
                IParameter speed = m_apiDataService.ReadParameter(FeatureConstants.EngineSpeedToken);
                if (speed.LastReadStatus == ECMServicesErrorCodes.NoError)
                {
                    return Convert.ToDouble(speed.RawValue, CultureInfo.InvariantCulture) > 0;
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            OnErrorOccurred(FeatureError.FailedToReadParameterData);
            return true;
        }

        /// <summary>
        /// Method to get barcode data from the ECM.
        /// </summary>
        /// <returns>object</returns>
        public List<HPCRInjectorBarcodeData> GetHPCRInjectorBarcodeData()
        {
            // The codes of the injectors the metadata has for the ECU, bank by bank, as the ECM
            // holds them; a code that cannot be read is left out and reported once.
            List<HPCRInjectorBarcodeData> barcodes = new List<HPCRInjectorBarcodeData>();
            bool failed = false;
            try
            {
                int ecuType = GetECUType();
                IParameterDefinitions definitions = m_apiECMServices.MetadataServices.ParameterDefinitions;
                foreach (HPCRInjectorBarcodeData injector in Injectors())
                {
                    if (!definitions.IsParameterSupported(ecuType, injector.ParameterId))
                    {
                        continue;
                    }
                    IParameter code = m_apiDataService.ReadParameter(injector.ParameterId);
                    if (code.LastReadStatus != ECMServicesErrorCodes.NoError)
                    {
                        failed = true;
                        continue;
                    }
                    injector.InjectorName = GetParameterDisplayInfo(injector.ParameterId);
                    injector.CurrentBarcode = code.DisplayValue;
                    barcodes.Add(injector);
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
                failed = true;
            }
            if (failed)
            {
                OnErrorOccurred(FeatureError.FailedToReadParameterData);
            }
            return barcodes;
        }

        /// <summary>
        /// Every injector code parameter the feature knows, with its bank and position.
        /// </summary>
        private static IEnumerable<HPCRInjectorBarcodeData> Injectors()
        {
            for (int bank = 0; bank < FeatureConstants.BankInjectorCodeTokens.Length; bank++)
            {
                for (int position = 0; position < FeatureConstants.BankInjectorCodeTokens[bank].Length; position++)
                {
                    yield return new HPCRInjectorBarcodeData { ParameterId = FeatureConstants.BankInjectorCodeTokens[bank][position], BankNumber = bank + 1, InjectorNumber = position + 1 };
                }
            }
        }

        /// <summary>
        /// The type of the feature's ECU, by which the metadata knows its parameters.
        /// </summary>
        private int GetECUType()
        {
            if (m_apiConnection != null && m_apiConnection.Systems != null)
            {
                foreach (ISystem system in m_apiConnection.Systems)
                {
                    IECU ecu = system.GetECU(ModuleId);
                    if (ecu != null)
                    {
                        return ecu.ECUType;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// To Pass Kernel Object between DLL's.
        /// </summary>
        /// <returns></returns>
        public object GetKernel()
        {
            return GlobalObjects.Kernel;
        }

        /// <summary>
        /// Method to get the current dataservice.
        /// </summary>
        /// <returns>object</returns>
        public IECUDataService GetDataService()
        {
            return m_apiDataService;
        }

        /// <summary>
        /// Method to write the new barcode to the injector memory.
        /// </summary>
        /// <param name="newBarCodeData">The list of new barcode values</param>
        public List<HPCRInjectorBarcodeData> WriteInjectorBarCodeToECM(List<HPCRInjectorBarcodeData> newBarCodeData)
        {
            // Each new code is written to its injector's parameter and saved; a code the ECM does
            // not take is logged. The codes are then read again: the list gives what the ECM
            // holds after the write.
            foreach (HPCRInjectorBarcodeData injector in newBarCodeData ?? new List<HPCRInjectorBarcodeData>())
            {
                if (string.IsNullOrEmpty(injector.NewBarcode))
                {
                    continue;
                }
                try
                {
                    m_apiDataService.WriteParameter(injector.ParameterId, (object)injector.NewBarcode, false, true);
                    Logger.Log(MessageType.Info, string.Format(CultureInfo.InvariantCulture, "{0}: injector code {1} written to parameter {2}.", Source, injector.NewBarcode, injector.ParameterId));
                }
                catch (Exception ex)
                {
                    HandleException(ex);
                }
            }
            return GetHPCRInjectorBarcodeData();
        }

        /// <summary>
        /// Sets the Kernel to the GlobalObjects to pass between DLLs.
        /// </summary>
        /// <param name="registryPath">string value of the INSITE Registry path.</param>
        /// <param name="kernel">object of the Kernel.</param>
        public void SetKernel(string registryPath, object kernel, string connetionId, int ModuleID)
        {
            GlobalObjects.Kernel = kernel;
            RegistryKeyPath = registryPath;
            m_apiECMServices = kernel as IECMServices;
            m_apiConnection = m_apiECMServices == null ? null : m_apiECMServices.Connections.Get(int.Parse(connetionId, CultureInfo.InvariantCulture));
            GlobalObjects.EcmConnection = m_apiConnection;
            // The helper's data service is the one for the connection and ECU the host gave.
            m_apiDataService = Services;
        }

        /// <summary>
        /// Method to get the barcode from the selected Image file.
        /// </summary>
        /// <param name="imageFullPath">string value of the image file.</param>
        public List<HPCRInjectorBarcodeData> GetBarcodeFromSelectedImage(string imageFullPath)
        {
            // The image's printout of the injector codes feature (through the kernel's image
            // services) gives the codes it holds, as new codes for those injectors. An image that
            // is missing or holds none gives an empty list.
            List<HPCRInjectorBarcodeData> barcodes = new List<HPCRInjectorBarcodeData>();
            IOfflineImageService image = null;
            try
            {
                image = m_apiECMServices.ImageServices.Add(imageFullPath);
                XmlDocument printout = new XmlDocument();
                printout.Load(image.TransformImageForPrinting(FeatureConstants.InjectorCodesFeatureId.ToString(CultureInfo.InvariantCulture)));
                Dictionary<int, string> values = new Dictionary<int, string>();
                foreach (XmlElement parameter in printout.SelectNodes("//Parameter"))
                {
                    values[int.Parse(parameter.GetAttribute("ID"), CultureInfo.InvariantCulture)] = parameter.GetAttribute("Value");
                }
                foreach (HPCRInjectorBarcodeData injector in Injectors())
                {
                    string value;
                    if (values.TryGetValue(injector.ParameterId, out value))
                    {
                        injector.NewBarcode = value;
                        barcodes.Add(injector);
                    }
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            finally
            {
                if (image != null)
                {
                    image.Close();
                }
            }
            return barcodes;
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
            // A code of the format the state names: as many digits as it takes, digits only. A
            // state that takes no codes accepts none.
            bool barcodeCheck = currentState > 0 && currentState < FeatureConstants.BarcodeLength.Length
                && barCode != null && barCode.Length == FeatureConstants.BarcodeLength[currentState]
                && barCode.All(c => c >= '0' && c <= '9');
            return barcodeCheck;
        }

        /// <summary>
        /// The method to mask the barcode for viewing.
        /// </summary>
        /// <param name="barcode">string value of the barcode.</param>
        /// <param name="maxLength">int value of the max length.</param>
        public string MaskBarcode(string barcode, int maxLength)
        {
            // The ECM holds a code as a number: its leading zeros are put back to the code's
            // length. No code gives an empty text.
            return string.IsNullOrEmpty(barcode) ? string.Empty : barcode.Trim().PadLeft(maxLength, '0');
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
            // The engine type of the ECU's product in the metadata; NA when it has none.
            try
            {
                IProductInformation product = m_apiECMServices.MetadataServices.GetProductInformation(GetECUType());
                if (product != null)
                {
                    return product.CCEngineType;
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            return CCEngineType.NA;
        }

        public bool IsTISSupported(int lTisId)
        {
            return m_apiDataService != null && m_apiDataService.IsTISSupported(lTisId);
        }

        #endregion
    }
}
