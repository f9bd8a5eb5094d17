using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.Win32;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Factory.Exceptions;
using IDeviceProperties = Torlalor.INSITE.CNL.SpecialFeatures.ECMPropertyPageHelper.IDeviceProperties;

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
        /// The connection type starts as a DMC connection, and ConnectionType returns this value.
        /// </summary>
        private ECMSERVICESAPILib.ConnectionTypesEnum myConnType = ECMSERVICESAPILib.ConnectionTypesEnum.csnDMCConnection;
        private bool ConnectedStatus;
        private int DUHWPartNumRow;
        private Torlalor.INSITE.Kernel.ECMServicesAPI.IDataService dataService;
        private int _hwPartNumRow;
        private int _swPartNumRow;
        private int _hwSerialNumRow;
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
        }

        /// <summary>
        /// Unload.
        /// </summary>
        protected override void UnLoad()
        {
        }

        private bool CheckProperties()
        {            
            return true;
        }

        /// <summary>
        /// Reads the received message buffer
        /// </summary>
        /// <param name="msgId">message id</param>
        /// <param name="message">output message</param>
        /// <param name="RL_out">the log struct to return</param>
        private void ReadReceivedData(int msgId, string message, ref DEFDosingUnitCompatibilityLogParam RL_out)
        {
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
                    // This reads the row held in DUHWPartNumRow, not the row set by SetParamRow,
                    // so SetParamRow does not change this value.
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
                return false;
        }

        #endregion //Interface Methods Implementation

        #region IConnectionLostEvents Members
        /// <summary>
        /// Interface method implementation
        /// </summary>
        private void SubscribeConnectionLostEventHandler()
        {

        }

        /// <summary>
        /// UnSubscribe to Connection Lost Event Handler
        /// </summary>
        private void UnSubscribeConnectionLostEventHandler()
        {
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
            // The three rows are consecutive, starting at the hardware part number row. For
            // example, rowId 5 gives hardware 5, software 6 and serial 7.
            _swPartNumRow = _hwPartNumRow + 1;
            _hwSerialNumRow = _swPartNumRow + 1;
        }
        public ICollection<DEFDosingUnitCompatibilityLogParam> InternalReadExternalDeviceLogArray()
        {
            return null;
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
