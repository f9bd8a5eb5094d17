using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Microsoft.Win32;
using ECMServicesAdapter.ConnectionServicesAdapters;
using Torlalor.INSITE.CNL.Events.Proxies;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.Kernel.CommunicationServices;
using Torlalor.INSITE.Kernel.DataServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Factory.Exceptions;
// Fault: the alias IDeviceProperties named ECMPropertyPageHelper.IDeviceProperties, a type the helper
// base does not hold, and nothing here uses it: it is dropped.

namespace Torlalor.INSITE.DEFDosingUnitCompatibility
{
    /// <summary>
    /// This should define a custom event class that's derived from eventargs, with
    /// any info you need to pass to the event handlers.
    /// This is for threads to pass custom objects (errors) to the UI.
    /// </summary>
    public class ErrorOccurredEventArgs : EventArgs
    {
        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="error">error</param>
        public ErrorOccurredEventArgs(FeatureError error)
        {
            this.Error = error;       
        }

        #endregion //Constructors

        #region Properties

        /// <summary>
        /// Error
        /// </summary>
        public FeatureError Error { get; private set; }
        #endregion
    }

    /// <summary>
    /// ExternalDeviceLog struct parameter naming conventions
    /// </summary>
    public struct DEFDosingUnitCompatibilityLogParam
    {
        public string AllowAppIdentification { get; set; }
        public string AllowCertiLevel { get; set; }
    }

    /// <summary>
    /// structure for dosing reporter parameters
    /// </summary>
    public struct ParameterDisplayInfo
    {
        private string displayName;
        private string displayUnits;

        /// <summary>
        /// Both fields are read-only from outside, so a default instance has a null name and null
        /// units.
        /// </summary>
        public string DisplayName => displayName;

        public string DisplayUnits => displayUnits;

        /// <summary>
        /// Dosing reporter structure constructor
        /// </summary>
        /// <param name="displayName"> string</param>
        /// <param name="displayUnits"> string</param>	
        public ParameterDisplayInfo(string displayName, string displayUnits)
        {
            this.displayName = displayName;
            this.displayUnits = displayUnits;
        }
    }
}

namespace Torlalor.INSITE.DEFDosingUnitCompatibility
{
    /// <summary>
    /// Dosing unit compatiblity information model
    /// </summary>
    [System.Runtime.InteropServices.Guid("A1B41F5A-C67B-4230-8676-3AFE2C8688E9")]
    [System.Runtime.InteropServices.ProgId("Torlalor.DEFDosingUnitCompatibilityModel.1")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComVisible(true)]
    public class DEFDosingUnitCompatibilityModel : ECMPropertyPageHelper, IDEFDosingUnitCompatibilityModel, CONMANEVENTSLib.IConnectionLostEvents
    {
        #region private member

        private EventHandler<ErrorOccurredEventArgs> myErrorOccurredEvent;
        private List<int> DosingUnitParamList = new List<int>();
        private List<int> DevParamList = new List<int>();
        private object dataLock = new object();
        /// <summary>
        /// The connection type starts as no connection; Init takes the type of the helper's
        /// connection, and ConnectionType returns this value.
        /// Fault: it started as csnDMCConnection, a member the built ConnectionTypesEnum does not hold.
        /// </summary>
        private ECMSERVICESAPILib.ConnectionTypesEnum myConnType = ECMSERVICESAPILib.ConnectionTypesEnum.CT_NoConnection;
        private bool ConnectedStatus;
        private int DUHWPartNumRow;
        private Torlalor.INSITE.Kernel.ECMServicesAPI.IDataService dataService;
        private int _hwPartNumRow;
        private int _swPartNumRow;
        private int _hwSerialNumRow;

        /// <summary>
        /// The ECM's array of the dosing units its calibration allows: a record of two elements a
        /// dosing unit, its application identification and its certification level. The part names
        /// no ids: this one and the rows' parameters take its range 0x0108nnnn.
        /// </summary>
        private const int CalibrationListArrayId = 0x0108;

        /// <summary>
        /// Row r of the ECM's dosing unit information (GridRowIndex) is the parameter of this id + r.
        /// </summary>
        private const int DosingUnitInformationId = 0x01080100;

        private ConnectionEventsSource connectionEvents;
        private int connectionEventsCookie;
        #endregion

        #region Proterites
        /// <summary>
        /// return supported dosing unit parameter list.
        /// </summary>
        /// <returns>supported dosing unit parameter list</returns>
        public List<int> SupportedDosingUnitParamList { get { return DosingUnitParamList; } }

        /// <summary>
        /// return supported device parameter list.
        /// </summary>
        /// <returns>supported device parameter list</returns>
        public List<int> SupportedDeviceParamList { get { return DevParamList; } }

        /// <summary>
        /// return connection type.
        /// </summary>
        /// <returns>connection type</returns>
        public ECMSERVICESAPILib.ConnectionTypesEnum ConnectionType { get { return myConnType; } }
        /// <summary>
        /// This has a private setter, so only this class can assign the connection id.
        /// </summary>
        public int ConnectionId { get; private set; }

        public int HWPartNumRow => _hwPartNumRow;

        public int SWPartNumRow => _swPartNumRow;

        public int HWSerialNumRow => _hwSerialNumRow;

        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public DEFDosingUnitCompatibilityModel()
        {
            // The order here sets the order of SupportedDosingUnitParamList:
            // AllowAppIdentification first, then AllowCertiLevel.
            DosingUnitParamList.Add((int)Decision.theDecision_AllowAppIdentification);
            DosingUnitParamList.Add((int)Decision.theDecision_AllowCertiLevel);
            // The data service is taken from the current session when the model is built, so a
            // session must already exist before construction.
            dataService = SessionFactory.GetSession().DataService;
        }
        #endregion //Constructors

        #region Events

        /// <summary>
        /// Raised when an error occurs.
        /// </summary>
        public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred
        {
            // The add and remove accessors only combine and remove delegates on the private field,
            // and they use no lock.
            add { myErrorOccurredEvent += value; }
            remove { myErrorOccurredEvent -= value; }
        }
        #endregion //Events

        #region private methods
        /// <summary>
        /// When an error occurs, send the error to any listeners with
        /// a delegate, and if no listeners, ignore it.
        /// </summary>
        /// <param name="error">FeatureError object</param>
        private void PublishErrorOccurredEvent(FeatureError error)
        {
            // The handler is checked for null so that an error with no subscribers is dropped
            // instead of causing a NullReferenceException.
            if (this.myErrorOccurredEvent != null)
            {
                // The handler is called on the thread that raised the error, so UI subscribers
                // must marshal to the UI thread themselves.
                this.myErrorOccurredEvent(this, new ErrorOccurredEventArgs(error));
            }
        }
                
        /// <summary>
        /// Initialize.
        /// </summary>
        /// <param name="regKeyPath">Registry key path</param>
        protected override void Init(string regKeyPath)
        {
            try
            {
                base.Init(regKeyPath);
                ConnectionId = base.ConnectionId;
                // The host builds the model before it hands over the kernel, so the session had no
                // data service then: the helper's for the feature's ECU is taken.
                if (dataService == null)
                {
                    dataService = (IECUDataService)GetSubSystem(typeof(IECUDataService), SubSystemIDs.DataService, new Version(1, 1), true);
                }
                IConnection connection = ECMServices.Connections.Get(ConnectionId);
                myConnType = new ConnectionAdapter(connection).type;
                ConnectedStatus = connection.IsConnected;
                // The dosing unit's other rows follow the two decisions; the device's part numbers
                // and serial number come after them.
                for (int row = (int)GridRowIndex.DatasetRevisionRow; row <= (int)GridRowIndex.VarientRow; row++)
                {
                    DosingUnitParamList.Add(row);
                }
                DevParamList.Add((int)GridRowIndex.HWPartNumberRow);
                DevParamList.Add((int)GridRowIndex.SWPartNumberRow);
                DevParamList.Add((int)GridRowIndex.HWSerialNumberRow);
                SubscribeConnectionLostEventHandler();
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        /// <summary>
        /// Unload.
        /// </summary>
        protected override void UnLoad()
        {
            UnSubscribeConnectionLostEventHandler();
            dataService = null;
            base.UnLoad();
        }

        /// <summary>
        /// Whether the ECM can be read: the connection is up and the model has its data service.
        /// </summary>
        private bool CheckProperties()
        {
            return ConnectedStatus && dataService != null;
        }

        /// <summary>
        /// Reads a row of the ECM's dosing unit information; null when it cannot be read (the
        /// failure is reported).
        /// </summary>
        /// <param name="row">The row (GridRowIndex, or the row SetParamRow gives)</param>
        /// <returns>The row's display value, or null</returns>
        private string IGetInternalParameter(int row)
        {
            if (CheckProperties())
            {
                try
                {
                    IParameter parameter = dataService.ReadParameter(DosingUnitInformationId + row);
                    if (parameter.LastReadStatus == ECMServicesErrorCodes.NoError)
                    {
                        return parameter.DisplayValue;
                    }
                }
                catch (Exception ex)
                {
                    HandleException(ex);
                }
            }
            PublishErrorOccurredEvent(FeatureError.FailedToReadParameterData);
            return null;
        }

        /// <summary>
        /// Reads the received message buffer
        /// </summary>
        /// <param name="msgId">message id</param>
        /// <param name="message">output message</param>
        /// <param name="RL_out">the log struct to return</param>
        private void ReadReceivedData(int msgId, string message, ref DEFDosingUnitCompatibilityLogParam RL_out)
        {
            switch (msgId)
            {
                case (int)GridColumnIndex.LogCol_1Index:
                    RL_out.AllowAppIdentification = message;
                    break;
                case (int)GridColumnIndex.LogCol_2Index:
                    RL_out.AllowCertiLevel = message;
                    break;
            }
        }
        #endregion //private methods
        #region Interface Methods Implementation
        
        /// <summary>
        /// Get the parameter display name and units at runtime.
        /// </summary>
        /// <param name="parameterId">Paramater mapping Id</param>
        /// <returns>Returns the display name and units for one parameter</returns>
        public ParameterDisplayInfo GetParameterDisplayInfo(string parameterId)
        {
            // The value is read before the switch even when parameterId does not match, and the
            // default then returns an empty ParameterDisplayInfo whose name and units are both
            // null.
            string parameter = IGetInternalParameter(DUHWPartNumRow);
            ParameterDisplayInfo parameterDisplayInfo = new ParameterDisplayInfo();
            switch (parameterId)
            {
                case "BLANK_COL1":
                    // A null value from the read is shown as "Not Available" instead of leaving
                    // the display name empty.
                    string HWPartNum_Text = parameter ?? "Not Available";
                    parameterDisplayInfo = new ParameterDisplayInfo(HWPartNum_Text, "");
                    break;
                default:
                    break;
            }

            return parameterDisplayInfo;
        }

        /// <summary>
        /// Generic interface for the MVC framework to get the display value of various tokens.
        /// </summary>
        /// <param name="tokenId">The Id of the token</param>
        /// <returns>The display value of the token</returns>
        public string GetDisplayValue(string tokenId)
        {
            string displayValue;
            switch(tokenId)
            {
                case "HWPartValue":
                    // This reads the row held in DUHWPartNumRow, the row SetParamRow was last given.
                    string hardwareValueParameterTextValue = IGetInternalParameter(DUHWPartNumRow);

                    displayValue = hardwareValueParameterTextValue;
                    // A null from the read is reported as "Not Available"; an empty string is
                    // returned as it stands.
                    if (displayValue == null)
                        return "Not Available";
                    else
                        return hardwareValueParameterTextValue;
                case "Dosing_Control_Status":
                    // The dosing control status is read by the AllowCertiLevel decision id, which
                    // is cast to int and passed where the other case passes a row number.
                    string dosChangecontrolstatus = IGetInternalParameter((int)Decision.theDecision_AllowCertiLevel);
                    displayValue = dosChangecontrolstatus;
                    if (displayValue == null)
                        return "Not Available";
                    else
                        return dosChangecontrolstatus;
                default:
                    // An unknown token gives this fixed text rather than null, so callers always
                    // get a string.
                    displayValue = "Cannot map to a display value";
                    break;
            }
            return displayValue;
        }

        /// <summary>
        /// Get Connection Type
        /// </summary>
        /// <returns>Returns whether we are connected to simulator or physical ECM</returns>
        public bool IsSimulatorConnection()
        {
            return myConnType == ECMSERVICESAPILib.ConnectionTypesEnum.CT_Simulator;
        }

        #endregion //Interface Methods Implementation

        #region IConnectionLostEvents Members
        /// <summary>
        /// Interface method implementation
        /// </summary>
        private void SubscribeConnectionLostEventHandler()
        {
            connectionEvents = new ConnectionEventsSource(ECMServices.Connections.Get(ConnectionId));
            connectionEventsCookie = connectionEvents.Advise(this);
        }

        /// <summary>
        /// UnSubscribe to Connection Lost Event Handler
        /// </summary>
        private void UnSubscribeConnectionLostEventHandler()
        {
            if (connectionEvents != null)
            {
                connectionEvents.Unadvise(connectionEventsCookie);
                connectionEvents.Dispose();
                connectionEvents = null;
            }
        }

        /// <summary>
        /// Set the row Id (values between 1 and 32) where the parameters needs to be read
        /// </summary>
        /// <param name="rowId">Row Id</param>
        public void SetParamRow(int rowId)
        {
            // Only 1 to 32 is accepted; the two rows after the given one are used too, so 32 gives
            // rows 33 and 34 for the software part number and serial number.
            if (rowId < 1 || rowId > 32)
                throw new ArgumentOutOfRangeException(nameof(rowId), "Should be between 1 and 32");
            _hwPartNumRow = rowId;
            // Fault: DUHWPartNumRow, the row GetDisplayValue and GetParameterDisplayInfo read, was
            // never assigned (always 0, no row); it is the row given here.
            DUHWPartNumRow = rowId;
            // The three rows are consecutive, starting at the hardware part number row. For
            // example, rowId 5 gives hardware 5, software 6 and serial 7.
            _swPartNumRow = _hwPartNumRow + 1;
            _hwSerialNumRow = _swPartNumRow + 1;
        }
        /// <summary>
        /// Reads the dosing units the ECM's calibration allows (array 0x0108); a list that cannot be
        /// read gives no entries (the failure is reported).
        /// </summary>
        /// <returns>The calibration list</returns>
        public ICollection<DEFDosingUnitCompatibilityLogParam> InternalReadExternalDeviceLogArray()
        {
            List<DEFDosingUnitCompatibilityLogParam> calibrationList = new List<DEFDosingUnitCompatibilityLogParam>();
            if (CheckProperties())
            {
                try
                {
                    IConnection connection = ECMServices.Connections.Get(ConnectionId);
                    IReader reader = ((ICommunicationServices)ECMServices.CommunicationServices).Connector.GetReader(ConnectionId);
                    IParameterValue log = reader.GetArrayValue(CalibrationListArrayId, connection.Systems[0].GetECU(ModuleId).SourceAddress, ParameterFactory.GetProtocol(connection));
                    if (log.ReadStatus == ECMServicesErrorCodes.NoError)
                    {
                        List<IParameterValue> elements = new List<IParameterValue>(log.ValueAsCollection());
                        for (int index = 0; index + 1 < elements.Count; index += 2)
                        {
                            DEFDosingUnitCompatibilityLogParam entry = new DEFDosingUnitCompatibilityLogParam();
                            ReadReceivedData((int)GridColumnIndex.LogCol_1Index, Convert.ToString(elements[index].Value, CultureInfo.InvariantCulture), ref entry);
                            ReadReceivedData((int)GridColumnIndex.LogCol_2Index, Convert.ToString(elements[index + 1].Value, CultureInfo.InvariantCulture), ref entry);
                            calibrationList.Add(entry);
                        }
                        return calibrationList;
                    }
                }
                catch (Exception ex)
                {
                    HandleException(ex);
                }
            }
            PublishErrorOccurredEvent(FeatureError.FailedToReadParameterData);
            return calibrationList;
        }
        #endregion // IConnectionLostEvents Members

        /// <summary>
        /// Connection got interrupted
        /// </summary>
        public void ConnectionInterrupted()
        {
            // This is the handler for connection loss from IConnectionLostEvents. It only records
            // the state and does not stop reads that are already running.
            this.ConnectedStatus = false;
        }

        /// <summary>
        /// Connection got restored
        /// </summary>
        public void ConnectionRestored()
        {
            // This is set back to true when the connection is restored, to match the false set in
            // ConnectionInterrupted.
            this.ConnectedStatus = true;
        }
    }
}
