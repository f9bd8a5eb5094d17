using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using NemesisCore;

namespace Nemesis
{
    /// <summary>
    /// Protocol Device Simulator class.
    /// </summary>
    public class ProtocolSimDevice : SimDevice, IRequestCallback
    {
        #region Members

        //Simulator ID
        private int m_SimID = -1;

        //Flag indicating whether the Incoming Request Table has been cleared since last update (false = Cleared)
        private bool m_IncomingRqstTableUpdated = false;

        //Response object associated with this device.
        private ResponseManager m_ResponseManager;

        // Broadcast manager object associated with this device  
        private BroadcastManager m_BroadcastManager;

        //The Request Table for the device
        private DataTable m_IncomingRequestTable;

        //The Parameter Data for the device
        private DataTable m_ParamList;

        public override SimulationTypes SimType
        {
            [MethodImpl(MethodImplOptions.NoInlining)] 
            get { return SimulationTypes.Protocol; }
        }

        /// <summary>
        /// Method that is called by the connection manager for sending the incoming request data. This data 
        /// is then used to update the data tables.
        /// </summary>
        public void NotifyRequest(CallbackData data)
        {
            UpdateRequestTable(data);
        }

        /// <summary>
        /// Method that is called by the connection manager to notify device address change
        /// </summary>        
        public void NotifySwitch()
        {
            // The handler is copied first, so a subscriber removing itself between the null check
            // and the call cannot cause a null call.
            DeviceSwitchEventHandler handler = DeviceSwitch;
            if (handler != null)
            {
                handler(SimID);
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Static constructor
        /// </summary>
        static ProtocolSimDevice()
        {
            // The address list is static and shared by all protocol devices, which is how
            // duplicates are detected across instances.
            DeviceAddressList = new List<KeyValuePair<int, DeviceTypes>>();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] 
        public ProtocolSimDevice()
        {
            // -1 marks a device that is not yet registered with the connection manager.
            m_SimID = -1;

            //Initialising the Request Table
            m_IncomingRequestTable = new DataTable();

            //Configure the Request table locale
            m_IncomingRequestTable.Locale = CultureInfo.InvariantCulture;

            // Column order follows RqstTableColumnNames, so indexing by the enum value and by its
            // name select the same column.
            m_IncomingRequestTable.Columns.Add(RqstTableColumnNames.Timestamp.ToString(), typeof(DateTime));
            m_IncomingRequestTable.Columns.Add(RqstTableColumnNames.Count.ToString(), typeof(int));
            m_IncomingRequestTable.Columns.Add(RqstTableColumnNames.Cycle.ToString(), typeof(int));
            m_IncomingRequestTable.Columns.Add(RqstTableColumnNames.RqstType.ToString(), typeof(string));
            m_IncomingRequestTable.Columns.Add(RqstTableColumnNames.Id.ToString(), typeof(string));
            m_IncomingRequestTable.Columns.Add(RqstTableColumnNames.Name.ToString(), typeof(string));
            m_IncomingRequestTable.Columns.Add(RqstTableColumnNames.Data.ToString(), typeof(string));
            m_IncomingRequestTable.Columns.Add(RqstTableColumnNames.NTN.ToString(), typeof(string));
            m_IncomingRequestTable.Columns.Add(RqstTableColumnNames.Offset.ToString(), typeof(string));

            //Initialising the Parameter Data Table
            m_ParamList = new DataTable();
            m_ParamList.Locale = CultureInfo.InvariantCulture;
            // Column order follows ParamListColumnNames. RemoveParameterDataByIndex indexes by the
            // enum value, so the order must not change.
            m_ParamList.Columns.Add(ParamListColumnNames.Id.ToString(), typeof(uint));
            m_ParamList.Columns.Add(ParamListColumnNames.Name.ToString(), typeof(string));
            m_ParamList.Columns.Add(ParamListColumnNames.Formula.ToString(), typeof(string));
            m_ParamList.Columns.Add(ParamListColumnNames.Value.ToString(), typeof(string));
            m_ParamList.Columns.Add(ParamListColumnNames.CValue.ToString(), typeof(string));
            // NTN and offset are filled only for J1939 parameters and stay DBNull for other
            // protocols.
            m_ParamList.Columns.Add(ParamListColumnNames.NTN.ToString(), typeof(uint));
            m_ParamList.Columns.Add(ParamListColumnNames.Offset.ToString(), typeof(uint));
        }

        #endregion

        #region Method Implementations

        [MethodImpl(MethodImplOptions.NoInlining)] 
        protected override void CreateSimulatorInfo()
        {
            NemesisPCLTraceMessage.UpdateLog(
                PCLResource.ErrorSender,
                PCLResource.CreatingSimulatorInstance);
            m_SimID = ConnectionManager.Instance.CreateSimInfo(this);
            // -1 is the failure value from CreateSimInfo and is turned into an exception, so
            // callers never see an unregistered id.
            if (-1 == m_SimID)
            {
                System.Diagnostics.StackFrame currentframe = new System.Diagnostics.StackFrame(1, true);
                uint lineNumber = (uint)currentframe.GetFileLineNumber();
                throw new NemesisException(PCLResource.SimulatorInstanceNotCreated, NemesisExceptionCode_t.METHOD_CALL_NOT_ALLOWED, NemesisErrorType_t.LOGICAL_ERR, PCLResource.CreateSimulatorInfoSource, lineNumber);
            }
            NemesisPCLTraceMessage.UpdateLog(
                PCLResource.ErrorSender, 
                PCLResource.FinishedCreatingSimulatorInstance);
        }

        [MethodImpl(MethodImplOptions.NoInlining)] 
        protected override void DeleteSimulatorInfo()
        {
            NemesisPCLTraceMessage.UpdateLog(
                PCLResource.ErrorSender,
                PCLResource.DeletingSimulatorInstance);
            ConnectionManager.Instance.DeleteSimInfo(m_SimID);
            // The lazily created response manager is cleared as well, so a later start does not
            // reuse old responses.
            ResponseManager.Clear();
            NemesisPCLTraceMessage.UpdateLog(
                PCLResource.ErrorSender,
                PCLResource.FinishedDeletingSimulatorInstance);
        }

        [MethodImpl(MethodImplOptions.NoInlining)] 
        protected override bool StartDeviceSimulation()
        {
            bool bRetVal = false;

            //Check the Address List for a device with the same address and type
            foreach (KeyValuePair<int, DeviceTypes> devInfo in DeviceAddressList)
            {
                if (devInfo.Key == DeviceConfig.DeviceAddr)
                {
                    if (devInfo.Value == DeviceConfig.DeviceType)
                    {
                        System.Diagnostics.StackFrame currentframe = new System.Diagnostics.StackFrame(1, true);
                        string methodName = currentframe.GetMethod().ToString();
                        uint lineNumber = (uint)currentframe.GetFileLineNumber();
                        throw new NemesisException(PCLResource.DuplicateAddress, NemesisExceptionCode_t.DUPLICATE_ADDRESS, NemesisErrorType_t.FAILURE, PCLResource.ExceptionFoundIn + methodName, lineNumber);
                    }
                }
            }

            // The protocol type must be set on the response manager before the simulator is
            // started with this configuration.
            ResponseManager.ProtocolType = DeviceConfig.DeviceType;

            //determine line protocol
            m_SimID = ConnectionManager.Instance.StartSimulator(DeviceConfig.DeviceId,
                (ConnectionManager.ConnInstructionProtocol)DeviceConfig.DeviceType,
                (uint)DeviceConfig.DeviceAddr,
                0xFF,
                DeviceConfig.CbfFilePath,
                (ConnectionManager.ConnByteOrder)DeviceConfig.ByteOrder,
                this,
                m_SimID,
                DeviceConfig.J1939Name);

            if (-1 == m_SimID)
            {
                System.Diagnostics.StackFrame currentframe = new System.Diagnostics.StackFrame(1, true);
                string methodName = currentframe.GetMethod().ToString();
                uint lineNumber = (uint)currentframe.GetFileLineNumber();
                throw new NemesisException(PCLResource.SimulatorNotActive, NemesisExceptionCode_t.METHOD_CALL_NOT_ALLOWED, NemesisErrorType_t.LOGICAL_ERR, PCLResource.ExceptionFoundIn + methodName, lineNumber);
            }

            // Each start begins with an empty request log and flags it as changed, so the view
            // shows the cleared table.
            m_IncomingRequestTable.Clear();

            //set status to updated
            m_IncomingRqstTableUpdated = true;

            // On start, every parameter's current value is reset to its configured value and
            // pushed to the data manager. A failure for one parameter is only logged, so the
            // others are still applied.
            foreach (DataRow param in m_ParamList.Rows)
            {
                param[ParamListColumnNames.CValue.ToString()] = param[ParamListColumnNames.Value.ToString()];
                try
                {
                    DataManager.SetParameterValue((uint)param[ParamListColumnNames.Id.ToString()],
                        (string)param[ParamListColumnNames.Value.ToString()],
                        (string)param[ParamListColumnNames.Formula.ToString()]);
                }
                catch (Exception ex)
                {
                    StackFrame currentFrame = new StackFrame(1, true);
                    string methodName = currentFrame.GetMethod().ToString();
                    uint lineIndex = (uint)currentFrame.GetFileLineNumber();
                    string message = ex.Message + PCLResource.ParameterLabel + (string)param[ParamListColumnNames.Name.ToString()] + PCLResource.ValueSeparator + (string)param[ParamListColumnNames.Value.ToString()];
                    NemesisPCLTraceMessage.UpdateLog(PCLResource.Exception, PCLResource.ExceptionFoundIn + methodName + lineIndex + PCLResource.MessageSeparator + message);
                }
            }

            // Responses start only after parameter values are loaded, so the first replies use the
            // configured values.
            ConnectionManager.Instance.GetResponseManager(m_SimID).Start();

            //Populate the Address List
            DeviceAddressList.Add(new KeyValuePair<int, DeviceTypes>(DeviceConfig.DeviceAddr, DeviceConfig.DeviceType));
            bRetVal = true;
            return bRetVal;
        }

        [MethodImpl(MethodImplOptions.NoInlining)] 
        protected override void StopDeviceSimulation()
        {
            ConnectionManager.Instance.StopSimulator(m_SimID);
            // List.Remove takes out the first equal pair only. Key and value are compared, so
            // address and type must match what was added.
            DeviceAddressList.Remove(new KeyValuePair<int, DeviceTypes>(DeviceConfig.DeviceAddr, DeviceConfig.DeviceType));
        }

        protected override void SaveSimulatorConfig(TextWriter textWriter)
        {
            if (null != textWriter)
            {
                //Save Parameter list to file
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(m_ParamList, ref lockTaken);
                    // The file format is a row count followed by four lines per parameter, in this
                    // order: id, name, current value, formula. LoadSimulatorConfig reads them back
                    // in the same order.
                    textWriter.WriteLine(m_ParamList.Rows.Count);
                    foreach (DataRow param in m_ParamList.Rows)
                    {
                        textWriter.WriteLine((uint)param[ParamListColumnNames.Id.ToString()]);
                        textWriter.WriteLine((string)param[ParamListColumnNames.Name.ToString()]);
                        // The current value, not the configured one, is saved, so a value changed
                        // by a Write request becomes the configured value on the next load.
                        textWriter.WriteLine((string)param[ParamListColumnNames.CValue.ToString()]);
                        textWriter.WriteLine((string)param[ParamListColumnNames.Formula.ToString()]);
                    }
                }
                finally
                {
                    if (lockTaken)
                    {
                        Monitor.Exit(m_ParamList);
                    }
                }
            }
        }

        protected override void LoadSimulatorConfig(TextReader textReader)
        {
            if (null != textReader)
            {
                //read the parameter data
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(m_ParamList, ref lockTaken);
                    // The count line must parse as an integer. A short file makes ReadLine return
                    // null, and the parse then throws.
                    int i = int.Parse(textReader.ReadLine(), CultureInfo.InvariantCulture);
                    // Loaded rows are appended to the existing list without checking for duplicate
                    // ids.
                    for (int index = 0; index < i; index++)
                    {
                        DataRow paramData = m_ParamList.NewRow();
                        paramData[ParamListColumnNames.Id.ToString()] = uint.Parse(textReader.ReadLine(), CultureInfo.InvariantCulture);
                        paramData[ParamListColumnNames.Name.ToString()] = textReader.ReadLine();
                        paramData[ParamListColumnNames.Value.ToString()] = textReader.ReadLine();
                        // After loading, the current value starts equal to the stored value.
                        paramData[ParamListColumnNames.CValue.ToString()] = paramData[ParamListColumnNames.Value.ToString()];
                        if ((DeviceTypes.J1939 == DeviceConfig.DeviceType))
                        {
                            // For J1939 the id is split into NTN and offset the same way as in
                            // AddParameter: the first four hex digits of the HexFormat text, then
                            // the rest.
                            uint paramId = uint.Parse(paramData[ParamListColumnNames.Id.ToString()].ToString(), CultureInfo.InvariantCulture);
                            string tempString = paramId.ToString(PCLResource.HexFormat, CultureInfo.InvariantCulture);
                            paramData[ParamListColumnNames.NTN.ToString()] = uint.Parse(tempString.Substring(0, 4), System.Globalization.NumberStyles.HexNumber, CultureInfo.InvariantCulture);
                            paramData[ParamListColumnNames.Offset.ToString()] = uint.Parse(tempString.Substring(4), System.Globalization.NumberStyles.HexNumber, CultureInfo.InvariantCulture);
                        }

                        string formula = textReader.ReadLine();
                        // A missing last line and both placeholder texts all load as an empty
                        // formula.
                        if (formula == PCLResource.NullFormula || null == formula || formula == PCLResource.NoFormula)
                        {
                            formula = "";
                        }
                        paramData[ParamListColumnNames.Formula.ToString()] = formula;
                        m_ParamList.Rows.Add(paramData);
                    }
                }
                finally
                {
                    if (lockTaken)
                    {
                        Monitor.Exit(m_ParamList);
                    }
                }
            }
        }
        #endregion

        #region member variable accessors
        /// <summary>
        /// Accessor method for Response Manager associated with this simulator
        /// </summary>
        public override ResponseManager ResponseManager
        {
            [MethodImpl(MethodImplOptions.NoInlining)] 
            get
            {
                // Created on first access and kept for the life of the device. DeleteSimulatorInfo
                // clears it but does not replace it.
                if (null == m_ResponseManager)
                {
                    m_ResponseManager = new ResponseManager();
                }
                return m_ResponseManager;
            }
        }

        /// <summary>
        /// Accessor method for Broadcast Manager associated with this simulator
        /// </summary>
        public override BroadcastManager BroadcastManager
        {
            [MethodImpl(MethodImplOptions.NoInlining)] 
            get
            {
                if (null == m_BroadcastManager)
                {
                    m_BroadcastManager = new BroadcastManager();
                }
                return m_BroadcastManager;
            }
        }

        /// <summary>
        /// Accessor method for DataManager associated with this simulator
        /// </summary>
        public DataManager DataManager
        {
            [MethodImpl(MethodImplOptions.NoInlining)] 
            get { return ConnectionManager.Instance.GetDataManager(m_SimID); }
        }

        /// <summary>
        /// Accessor method for ResponseManager associated with this simulator
        /// </summary>
        public override NemesisCore.ResponseManager NemesisCoreResponseManager
        {
            [MethodImpl(MethodImplOptions.NoInlining)] 
            get { return ConnectionManager.Instance.GetResponseManager(m_SimID); }
        }
        
        /// <summary>
        /// returns this sim id
        /// </summary>
        public int SimID
        {
            [MethodImpl(MethodImplOptions.NoInlining)] 
            get { return m_SimID; }
        }
        #endregion

        #region Methods

        ///<summary>
        /// A method to remove a parameter from the parameter list
        ///</summary>            
        public void RemoveParameterDataByIndex(String index)
        {
            NemesisPCLTraceMessage.UpdateLog(
                PCLResource.ErrorSender,
                PCLResource.RemovingParameterByIndex);
            lock (m_ParamList)
            {
                DataRowCollection rows = m_ParamList.Rows;
                for (int rowIndex = rows.Count - 1; rowIndex >= 0; rowIndex--)
                {
                    DataRow dr = rows[rowIndex];
                    // Every row whose id equals the parsed index is marked deleted, so duplicates
                    // are all removed. The index must be a decimal number, otherwise Convert
                    // throws.
                    if (Convert.ToUInt32(dr[(int)ParamListColumnNames.Id], CultureInfo.InvariantCulture) == Convert.ToUInt32(index, CultureInfo.InvariantCulture))
                    {
                        // Delete may remove an added row at once, so the loop runs from the end
                        // and indexing stays valid during the loop.
                        dr.Delete();
                    }
                }
            }
            NemesisPCLTraceMessage.UpdateLog(
                PCLResource.ErrorSender,
                PCLResource.ParameterRemovedSuccessfully);
        }

        ///<summary>
        /// A method to add a new parameter or update an existing one
        ///</summary>            
        public void AddParameter(ParameterData data)
        {
            DataRow[] oldParam;
            NemesisPCLTraceMessage.UpdateLog(
                PCLResource.ErrorSender,
                PCLResource.AddingNewParameter);
            // A parameter without a name is rejected like a null one.
            if (null == data || null == data.ParamName)
            {
                System.Diagnostics.StackFrame currentframe = new System.Diagnostics.StackFrame(1, true);
                string methodName = currentframe.GetMethod().ToString();
                uint lineNumber = (uint)currentframe.GetFileLineNumber();
                throw new NemesisException(PCLResource.ParamDataObjectIsNull, NemesisExceptionCode_t.INVALID_ARGUMENT, NemesisErrorType_t.INFO, PCLResource.ExceptionFoundIn + methodName, lineNumber);
            }
            bool lockTaken = false;
            try
            {
                Monitor.Enter(m_ParamList, ref lockTaken);
                // The filter is built from the id column name and the numeric id, and finds any
                // existing row for that id.
                oldParam = m_ParamList.Select(string.Format(CultureInfo.InvariantCulture, PCLResource.ParameterFilter, ParamListColumnNames.Id.ToString(), data.ParamId));
                if (oldParam.Length == 0)
                {
                    DataRow param = m_ParamList.NewRow();
                    param[ParamListColumnNames.Id.ToString()] = data.ParamId;
                    param[ParamListColumnNames.Name.ToString()] = data.ParamName;
                    param[ParamListColumnNames.Formula.ToString()] = data.ParamFormula;
                    param[ParamListColumnNames.Value.ToString()] = data.Value;
                    param[ParamListColumnNames.CValue.ToString()] = data.Value;
                    if ((DeviceTypes.J1939 == DeviceConfig.DeviceType))
                    {
                        param[ParamListColumnNames.NTN.ToString()] = uint.Parse(data.ParamId.ToString(PCLResource.HexFormat, CultureInfo.InvariantCulture).Substring(0, 4),
                                                                     NumberStyles.HexNumber,
                                                                     CultureInfo.InvariantCulture);
                        param[ParamListColumnNames.Offset.ToString()] = uint.Parse(data.ParamId.ToString(PCLResource.HexFormat, CultureInfo.InvariantCulture).Substring(4),
                                                                        NumberStyles.HexNumber,
                                                                        CultureInfo.InvariantCulture);
                    }
                    // The data manager is updated before the row is added. If SetParameterValue
                    // throws, the list is left unchanged.
                    DataManager.SetParameterValue(data.ParamId, data.Value, data.ParamFormula);
                    m_ParamList.Rows.Add(param);
                    NotifyPropertyChanged(Properties.ParamList.ToString());
                }
                else
                {
                    // An existing parameter keeps its name and NTN/offset; only value, current
                    // value and formula are replaced.
                    DataManager.SetParameterValue(data.ParamId, data.Value, data.ParamFormula);
                    oldParam[0][ParamListColumnNames.Value.ToString()] = data.Value;
                    oldParam[0][ParamListColumnNames.CValue.ToString()] = data.Value;
                    oldParam[0][ParamListColumnNames.Formula.ToString()] = data.ParamFormula;
                    NotifyPropertyChanged(Properties.ParamList.ToString());
                }
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(m_ParamList);
                }
            }

            NemesisPCLTraceMessage.UpdateLog(
                PCLResource.ErrorSender,
                PCLResource.NewParameterAdded);
        }
       
        /// <summary>
        /// Method to keep the datagrid in the view updated
        /// </summary>
        public void UpdateIncomingRequestTable()
        {
            NemesisPCLTraceMessage.UpdateLog(
                PCLResource.ErrorSender,
                PCLResource.CheckNotification);
            // TryEnter skips the notification when another thread holds the lock, instead of
            // blocking. The flag stays set, so a later call still raises the change.
            if (Monitor.TryEnter(this))
            {
                if (m_IncomingRqstTableUpdated)
                {
                    // The flag is cleared before notifying, so each batch of updates raises at
                    // most one property change per call.
                    m_IncomingRqstTableUpdated = false;
                    Properties property = Properties.IncomingRequestTable;
                    NotifyPropertyChanged(property.ToString());
                }
                Monitor.Exit(this);
            }
            NemesisPCLTraceMessage.UpdateLog(
                PCLResource.ErrorSender,
                PCLResource.NotificationChecked);
        }
        #endregion

        #region Properties
        /// <summary>
        /// property for Incoming request(s) and response(s) 
        /// </summary>
        public DataTable IncomingRequestTable
        {
            [MethodImpl(MethodImplOptions.NoInlining)] 
            get
            {
                lock (m_IncomingRequestTable)
                {
                    return m_IncomingRequestTable.Copy();
                }
            }
        }

        /// <summary>
        /// property for Parameter data 
        /// </summary>
        public DataView ParamList
        {
            [MethodImpl(MethodImplOptions.NoInlining)] 
            get { return m_ParamList.DefaultView; }
        }

        /// <summary>
        /// Addresses and types of the devices being simulated
        /// </summary>
        public static List<KeyValuePair<int, DeviceTypes>> DeviceAddressList { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        #endregion

        #region IRequestCallback Members

        ///<summary>
        /// Method that is called by the connection manager for sending the incoming request data. This data
        /// is then used to update the data tables.
        ///</summary>
        [MethodImpl(MethodImplOptions.NoInlining)] 
        public void UpdateRequestTable(CallbackData callbackData)
        {
            // A null callback is ignored without updating tables or raising DataReceived.
            if (null == callbackData)
            {
                return;
            }

            bool rowUpdated = false;
            string requestId = "";
            string paramNames = "";
            List<KeyValuePair<uint, string>> dataList = new List<KeyValuePair<uint, string>>();
            DataManager dataManager = ConnectionManager.Instance.GetDataManager(m_SimID);

            foreach (uint id in callbackData.IdList)
            {
                // Each id is appended as prefix, hex digits and separator, so the result has a
                // trailing separator that is removed after the loop.
                requestId = requestId + PCLResource.HexPrefix + id.ToString(PCLResource.HexFormat, CultureInfo.InvariantCulture) + PCLResource.ListSeparator;
                string paramName;
                // Reset and Control requests have no name lookup, so their names show as
                // NotAvailable.
                if (CallbackData.RequestTypes.Reset == callbackData.Type)
                {
                    paramName = null;
                }
                else if (CallbackData.RequestTypes.Control == callbackData.Type)
                {
                    paramName = null;
                }
                else if (CallbackData.RequestTypes.Service == callbackData.Type)
                {
                    try
                    {
                        // J1939 and both KWP2000 variants look up service names with selector 1,
                        // and all other protocols use selector 2.
                        if (DeviceTypes.J1939 == DeviceConfig.DeviceType
                            || DeviceTypes.KWP2000 == DeviceConfig.DeviceType
                            || DeviceTypes.KWP2000OnCAN == DeviceConfig.DeviceType)
                        {
                            paramName = dataManager.GetServiceName(id.ToString(CultureInfo.InvariantCulture), 1);
                        }
                        else
                        {
                            paramName = dataManager.GetServiceName(id.ToString(CultureInfo.InvariantCulture), 2);
                        }
                    }
                    catch
                    {
                        string message = PCLResource.ServiceNameNotFound + id.ToString(CultureInfo.InvariantCulture);
                        Trace.WriteLine(message);
                        NemesisPCLTraceMessage.UpdateLog(PCLResource.Warning, message);
                        paramName = null;
                    }
                }
                else
                {
                    try
                    {
                        paramName = dataManager.GetParameterName(id);
                    }
                    catch
                    {
                        string message = PCLResource.ParameterNameNotFound + id.ToString(CultureInfo.InvariantCulture);
                        Trace.WriteLine(message);
                        NemesisPCLTraceMessage.UpdateLog(PCLResource.Warning, message);
                        paramName = null;
                    }
                }

                paramNames = paramNames + (paramName ?? PCLResource.NotAvailable) + PCLResource.ListSeparator;
                dataList.Add(new KeyValuePair<uint, string>(id, paramName ?? PCLResource.NotAvailable));
            }

            // Drops the two trailing separator characters added after the last id. This relies on
            // ListSeparator being exactly two characters; a request with no ids (an operation
            // without inputs) has none to drop.
            if (requestId.Length > 0)
            {
                requestId = requestId.Substring(0, requestId.Length - 2);
                // Trims the names list in the same way as the ids, so both lists stay aligned.
                paramNames = paramNames.Substring(0, paramNames.Length - 2);
            }

            string requestType;
            // The request table is locked for the whole scan so that a concurrent callback cannot
            // change counts while rows are being matched.
            lock (m_IncomingRequestTable)
            {
                foreach (DataRow row in m_IncomingRequestTable.Rows)
                {
                    if (DeviceTypes.UDS == DeviceConfig.DeviceType)
                    {
                        // For UDS the joined id text is parsed as one base-16 number, so it must
                        // hold a single id; Convert.ToInt32 with base 16 accepts an optional 0x
                        // prefix.
                        int idValue = Convert.ToInt32(requestId, 16);
                        if (((string)row[RqstTableColumnNames.Id.ToString()]).Equals(requestId))
                        {
                            // Ids from 0xFF00 to 0xFFFF that carry data are counted per distinct
                            // data text, so each payload gets its own row; any other id reuses the
                            // first row with the same id text and overwrites its data.
                            if (null != callbackData.Data && idValue >= 0xFF00 && idValue <= 0xFFFF)
                            {
                                // A matching id with different data does not break the loop, so
                                // later rows are still checked and a new row is added if none
                                // matches.
                                if (((string)row[RqstTableColumnNames.Data.ToString()]).Equals(callbackData.Data.ToString()))
                                {
                                    row[RqstTableColumnNames.Count.ToString()] = (int)row[RqstTableColumnNames.Count.ToString()] + 1;
                                    rowUpdated = true;
                                    break;
                                }
                            }
                            else
                            {
                                row[RqstTableColumnNames.Count.ToString()] = (int)row[RqstTableColumnNames.Count.ToString()] + 1;
                                row[RqstTableColumnNames.Data.ToString()] = callbackData.Data;
                                rowUpdated = true;
                                break;
                            }
                        }
                    }
                    else
                    {
                        string rowId = row[RqstTableColumnNames.Id.ToString()].ToString();
                        // J1939 rows made for Write, Read and ReadPeriodic store NotAvailable as
                        // the id and keep the NTN and offset. This rebuilds the prefixed id text
                        // from those two columns so it can be compared with requestId.
                        if (DeviceTypes.J1939 == DeviceConfig.DeviceType && rowId.Equals(PCLResource.NotAvailable))
                        {
                            rowId = PCLResource.HexPrefix
                                + uint.Parse(row[RqstTableColumnNames.NTN.ToString()].ToString(), CultureInfo.InvariantCulture).ToString(PCLResource.HexWordFormat, CultureInfo.InvariantCulture)
                                + uint.Parse(row[RqstTableColumnNames.Offset.ToString()].ToString(), CultureInfo.InvariantCulture).ToString(PCLResource.HexWordFormat, CultureInfo.InvariantCulture);
                        }

                        // The stored type is the protocol-specific form of the request type, so
                        // the incoming type is converted the same way before comparing.
                        requestType = Common.UpdateProtocolSpecificData(callbackData.Type.ToString(), DeviceConfig.DeviceType);
                        // A row is reused only when both the type and the id match, so the same id
                        // seen with two request types gets two rows.
                        if (((string)row[RqstTableColumnNames.RqstType.ToString()]).Equals(requestType) && rowId.Equals(requestId))
                        {
                            row[RqstTableColumnNames.Count.ToString()] = (int)row[RqstTableColumnNames.Count.ToString()] + 1;
                            row[RqstTableColumnNames.Data.ToString()] = callbackData.Data;
                            rowUpdated = true;
                            break;
                        }
                    }
                }
            }

            // The scan and the insert take the lock separately. Two callbacks with the same key
            // can therefore both miss in the scan and add two rows.
            if (!rowUpdated)
            {
                lock (m_IncomingRequestTable)
                {
                    DataRow newRow = m_IncomingRequestTable.NewRow();
                    newRow[RqstTableColumnNames.Count.ToString()] = 1;
                    newRow[RqstTableColumnNames.Name.ToString()] = paramNames;
                    newRow[RqstTableColumnNames.Data.ToString()] = callbackData.Data;
                    newRow[RqstTableColumnNames.RqstType.ToString()] = Common.UpdateProtocolSpecificData(callbackData.Type.ToString(), DeviceConfig.DeviceType);
                    if (DeviceTypes.J1939 == DeviceConfig.DeviceType
                        && (CallbackData.RequestTypes.Write == callbackData.Type
                            || CallbackData.RequestTypes.Read == callbackData.Type
                            || CallbackData.RequestTypes.ReadPeriodic == callbackData.Type))
                    {
                        // The joined id is parsed back as a 64-bit number and formatted with
                        // HexFormat. The first four hex digits become the NTN and the rest become
                        // the offset. For example, an eight-digit text splits into 4 + 4 digits. A
                        // text shorter than four digits makes Substring throw.
                        string hexId = Convert.ToInt64(requestId, 16).ToString(PCLResource.HexFormat, CultureInfo.InvariantCulture);
                        newRow[RqstTableColumnNames.NTN.ToString()] = uint.Parse(hexId.Substring(0, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
                        newRow[RqstTableColumnNames.Offset.ToString()] = uint.Parse(hexId.Substring(4), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
                        // NotAvailable in the Id column marks the row as keyed by NTN and offset.
                        // The matching loop above depends on this marker.
                        newRow[RqstTableColumnNames.Id.ToString()] = PCLResource.NotAvailable;
                    }
                    else
                    {
                        // Non-J1939 rows keep the joined id text and write NotAvailable into both
                        // NTN and Offset. Those columns are strings in this table, so this is
                        // allowed.
                        newRow[RqstTableColumnNames.NTN.ToString()] = PCLResource.NotAvailable;
                        newRow[RqstTableColumnNames.Offset.ToString()] = PCLResource.NotAvailable;
                        newRow[RqstTableColumnNames.Id.ToString()] = requestId;
                    }
                    m_IncomingRequestTable.Rows.Add(newRow);
                }
            }

            //set status to updated
            m_IncomingRqstTableUpdated = true;

            // Only Write requests change device-side values. The current value column is refreshed
            // from the data manager for every listed parameter id, and an entry is left unchanged
            // when the returned value is null.
            if (CallbackData.RequestTypes.Write == callbackData.Type)
            {
                lock (m_ParamList)
                {
                    foreach (DataRow param in m_ParamList.Rows)
                    {
                        uint paramId = (uint)param[ParamListColumnNames.Id.ToString()];
                        if (callbackData.IdList.Contains(paramId))
                        {
                            string currentValue = DataManager.GetStringParameterValue(paramId);
                            if (null != currentValue)
                            {
                                param[ParamListColumnNames.CValue.ToString()] = currentValue;
                            }
                        }
                    }
                }
            }

            // The event carries names resolved per id, with NotAvailable used where a lookup
            // failed, along with the raw data text. The cast throws if Data is not a string.
            OnDataReceived(dataList, (string)callbackData.Data, callbackData.Timestamp, callbackData.Type);
        }

        #endregion
        #region Events
        /// <summary>
        /// Raised when request data has been received
        /// </summary>
        public event DataReceivedEventHandler DataReceived;
        private void OnDataReceived(List<KeyValuePair<uint, string>> dataList, string data, DateTime timestamp, CallbackData.RequestTypes requestType)
        {
            ReceivedDataEventArgs args = new ReceivedDataEventArgs(dataList, data, requestType, timestamp);
            // The same copy-then-check pattern is used here; the event is raised with this
            // device's sim id.
            DataReceivedEventHandler handler = DataReceived;
            if (handler != null)
            {
                handler(SimID, args);
            }
        }

        /// <summary>
        /// Raised when the device address changes
        /// </summary>
        public event DeviceSwitchEventHandler DeviceSwitch;
        #endregion

        #region Enumeration
        /// <summary>
        /// Columns of the Request Table
        /// </summary>
        private enum RqstTableColumnNames : int
        {
            ///<summary>Name of the Timestamp column in the Request Table</summary>
            Timestamp = 0,
            ///<summary>Name of the Count column in the Request Table</summary>
            Count = 1,
            ///<summary>Name of the Cycle column in the Request Table</summary>
            Cycle = 2,
            ///<summary>Name of the RqstType column in the Request Table</summary>
            RqstType = 3,
            ///<summary>Name of the Id column in the Request Table</summary>
            Id = 4,
            ///<summary>Name of the Name column in the Request Table</summary>
            Name = 5,
            ///<summary>Name of the Data column in the Request Table</summary>
            Data = 6,
            ///<summary>Name of the NTN column in the Request Table</summary>
            NTN = 7,
            ///<summary>Name of the Offset column in the Request Table</summary>
            Offset = 8
        }

        /// <summary>
        /// Columns of the Parameter List
        /// </summary>
        private enum ParamListColumnNames : int
        {
            ///<summary>Name of the IDColumn in the Parameter List</summary>
            Id = 0,
            ///<summary>Name of the NameColumn in the Parameter List</summary>
            Name = 1,
            ///<summary>Name of the FormulaColumn in the Parameter List</summary>
            Formula = 2,
            ///<summary>Name of the ValueColumn in the Parameter List</summary>
            Value = 3,
            ///<summary>Name of the CValueColumn in the Parameter List</summary>
            CValue = 4,
            ///<summary>Name of the NTN Column in the ParameterList</summary>
            NTN = 5,
            ///<summary>Name of the Offset Column in the ParameterList</summary>
            Offset = 6,
        }
        #endregion

        #region Properties Enum
        private enum Properties
        {
            IncomingRequestTable, // Incoming request Table
            ParamList,            // Parameter List
        }
        #endregion
    }
    #region Log Messages
    static class PCLResource
    {
        /// <summary>
        /// Exception found in
        /// </summary>
        public static string ExceptionFoundIn
        {
            get { return ResourceStrings.Itc2S2rhe(1358); }
        }

        /// <summary>
        /// Source reported when no simulator instance was created
        /// </summary>
        public static string CreateSimulatorInfoSource
        {
            get { return ResourceStrings.Itc2S2rhe(720); }
        }

        /// <summary>
        /// Message raised when no simulator instance was created
        /// </summary>
        public static string SimulatorInstanceNotCreated
        {
            get { return ResourceStrings.Itc2S2rhe(672); }
        }

        /// <summary>
        /// Param Data object is null
        /// </summary>
        public static string ParamDataObjectIsNull
        {
            get { return ResourceStrings.Itc2S2rhe(2112); }
        }

        /// <summary>
        /// Creating simulator instance..
        /// </summary>
        public static string CreatingSimulatorInstance
        {
            get { return ResourceStrings.Itc2S2rhe(504); }
        }

        /// <summary>
        /// Finished creating simulator instance.
        /// </summary>
        public static string FinishedCreatingSimulatorInstance
        {
            get { return ResourceStrings.Itc2S2rhe(766); }
        }

        /// <summary>
        /// Deleting Simulator instance
        /// </summary>
        public static string DeletingSimulatorInstance
        {
            get { return ResourceStrings.Itc2S2rhe(930); }
        }

        /// <summary>
        /// Finished deleting Simulator instance
        /// </summary>
        public static string FinishedDeletingSimulatorInstance
        {
            get { return ResourceStrings.Itc2S2rhe(1096); }
        }

        /// <summary>
        /// Simulator has not been initialised
        /// </summary>
        public static string SimulatorNotActive
        {
            get { return ResourceStrings.Itc2S2rhe(1498); }
        }

        /// <summary>
        /// Adding new parameter
        /// </summary>
        public static string AddingNewParameter
        {
            get { return ResourceStrings.Itc2S2rhe(1920); }
        }

        /// <summary>
        /// New Parameter added successfully.
        /// </summary>
        public static string NewParameterAdded
        {
            get { return ResourceStrings.Itc2S2rhe(2150); }
        }

        /// <summary>
        /// Filter used to find a parameter by its id
        /// </summary>
        public static string ParameterFilter
        {
            get { return ResourceStrings.Itc2S2rhe(2086); }
        }

        /// <summary>
        /// Checking Notification..
        /// </summary>
        public static string CheckNotification
        {
            get { return ResourceStrings.Itc2S2rhe(2312); }
        }

        /// <summary>
        /// Logged when the notification check is finished
        /// </summary>
        public static string NotificationChecked
        {
            get { return ResourceStrings.Itc2S2rhe(2470); }
        }

        /// <summary>
        /// Removing parameter..
        /// </summary>
        public static string RemovingParameterByIndex
        {
            get { return ResourceStrings.Itc2S2rhe(1572); }
        }

        /// <summary>
        /// Successfully removed parameter
        /// </summary>
        public static string ParameterRemovedSuccessfully
        {
            get { return ResourceStrings.Itc2S2rhe(1748); }
        }

        /// <summary>
        /// Another device is using the same device address.
        /// </summary>
        public static string DuplicateAddress
        {
            get { return ResourceStrings.Itc2S2rhe(1258); }
        }

        /// <summary>
        /// Exception
        /// </summary>
        public static string Exception
        {
            get { return ResourceStrings.Itc2S2rhe(1478); }
        }

        public static string ErrorSender
        {
            get { return ResourceStrings.Itc2S2rhe(490); }
        }

        /// <summary>
        /// Sender of warnings written while resolving names
        /// </summary>
        public static string Warning
        {
            get { return ResourceStrings.Itc2S2rhe(452); }
        }

        /// <summary>
        /// Label placed before the parameter name in a message
        /// </summary>
        public static string ParameterLabel
        {
            get { return ResourceStrings.Itc2S2rhe(1422); }
        }

        /// <summary>
        /// Separator between the parameter name and its value in a message
        /// </summary>
        public static string ValueSeparator
        {
            get { return ResourceStrings.Itc2S2rhe(1458); }
        }

        /// <summary>
        /// Separator between the location and the message text
        /// </summary>
        public static string MessageSeparator
        {
            get { return ResourceStrings.Itc2S2rhe(1492); }
        }

        /// <summary>
        /// Format of a parameter id in hexadecimal
        /// </summary>
        public static string HexFormat
        {
            get { return ResourceStrings.Itc2S2rhe(1552); }
        }

        /// <summary>
        /// Format of an NTN or offset in hexadecimal
        /// </summary>
        public static string HexWordFormat
        {
            get { return ResourceStrings.Itc2S2rhe(3022); }
        }

        /// <summary>
        /// Prefix of a hexadecimal id
        /// </summary>
        public static string HexPrefix
        {
            get { return ResourceStrings.Itc2S2rhe(2624); }
        }

        /// <summary>
        /// Separator between listed ids and names
        /// </summary>
        public static string ListSeparator
        {
            get { return ResourceStrings.Itc2S2rhe(2632); }
        }

        /// <summary>
        /// Text used where no value is available
        /// </summary>
        public static string NotAvailable
        {
            get { return ResourceStrings.Itc2S2rhe(3012); }
        }

        /// <summary>
        /// Formula text that is read as an empty formula
        /// </summary>
        public static string NullFormula
        {
            get { return ResourceStrings.Itc2S2rhe(1560); }
        }

        /// <summary>
        /// Formula text that is read as an empty formula
        /// </summary>
        public static string NoFormula
        {
            get { return ResourceStrings.Itc2S2rhe(1566); }
        }

        /// <summary>
        /// Message written when a service name cannot be resolved
        /// </summary>
        public static string ServiceNameNotFound
        {
            get { return ResourceStrings.Itc2S2rhe(2640); }
        }

        /// <summary>
        /// Message written when a parameter name cannot be resolved
        /// </summary>
        public static string ParameterNameNotFound
        {
            get { return ResourceStrings.Itc2S2rhe(2822); }
        }
    }
    #endregion
}
