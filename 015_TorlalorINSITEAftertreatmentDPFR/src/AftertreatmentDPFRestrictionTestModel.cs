using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Monitors;
using Torlalor.INSITE.MessageLogger;
using System.Reflection;
using ECMSERVICESAPILib;
using ECMTESTAPILib;
using System.Threading;

namespace Torlalor.INSITE.AftertreatmentDPFRestrictionTest
{
    /// <summary>
    /// Model of AftertreatmentDPFRestriction Test
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), System.Runtime.InteropServices.ProgId("Torlalor.AftertreatmentDPFRestrictionTestModel.1"), Guid("4415B198-65BD-431A-8A9C-4868E442B9EF"), ComVisible(true)]
    public class AftertreatmentDPFRestrictionTestModel : INSITE.CNL.SpecialFeatures.ECMTestHelper, IAftertreatmentDPFRestrictionTestModel
    {
        /// <summary>
        /// There is one output-file object per model, and GetExternalFileData returns this same
        /// instance.
        /// </summary>
        private AftertreatmentDPFRestrictionTestOutputFileData m_OutputFileData = new AftertreatmentDPFRestrictionTestOutputFileData("Aftertreatment_Diesel_Particulate_Filter_Restriction_Test_{0}.csv");
        private PacketsMonitor m_PacketsMonitor;
        private Object threadLock = new Object();
        private static readonly AftertreatmentDPFRestrictionTestLog s_Log = new AftertreatmentDPFRestrictionTestLog();
        private AftertreatmentDPFRestrictionTestParameters testParameters;
        private IECMServices ecmServices;
        private IDataService dataService;
        private IMonitorManager monitorManager;

        /// <summary>
        /// A window on the page's thread (the host's): the monitors' values are handled there.
        /// </summary>
        private Control pageThread;

        /// <summary>
        /// The last value and display value of each monitored parameter, by its name.
        /// </summary>
        private readonly Dictionary<string, object> rawValues = new Dictionary<string, object>();
        private readonly Dictionary<string, string> displayValues = new Dictionary<string, string>();

        private bool isCsvFileCreated;
        private int lastPacketNumber;
        private bool isStatusMonitored;

        /// <summary>
        /// Event raised to provide updated test status.
        /// </summary>
        public event EventHandler<TestStatusUpdatedEventArgs> AftertreatmentDPFRestrictionTestStatusUpdated;

        /// <summary>
        /// Event raised to provide an error message.
        /// </summary>
        public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        /// <summary>
        /// Event raised to provide an error during execution of an operation.
        /// </summary>
        public event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

        /// <summary>
        /// Event raised to provide update of monitored values
        /// </summary>
        public event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        // AftertreatmentDPFRestrictionTest state..
        private AftertreatmentDPFRestrictionTestState testState;

        /// <summary>
        /// Event raised to provide TestStopped acknowledgement
        /// </summary>
        public event EventHandler TestStopped;

        /// <summary>
        /// Returns the output file data of the test.
        /// </summary>
        public AftertreatmentDPFRestrictionTestOutputFileData GetExternalFileData()
        {
            // The live instance is returned, not a copy, so callers share its state with the
            // model.
            return m_OutputFileData;
        }

        private void HasError(AftertreatmentDPFRestrictionTestError errorMsg)
        {
            // The error is always logged, even when no handler is attached to ErrorOccurred.
            s_Log.Log(errorMsg.ToString(), MessageType.Error);
            if (ErrorOccurred != null)
            {
                ErrorOccurred(this, new ErrorOccurredEventArgs(errorMsg));
            }
        }

        private void RunError(RunOperationEventError runError)
        {
            // Unlike HasError, nothing is logged here. With no subscriber, the operation error
            // goes unreported.
            if (ErrorOccurredInOperation != null)
            {
                ErrorOccurredInOperation(this, new RunOperationEventArgs(runError));
            }
        }

        private void UpdateTestStatus(AftertreatmentDPFRestrictionTestStatus testStatus)
        {
            // Only ACTIVE sets the flag; every other status clears it. The flag is updated
            // before the event is raised, so handlers already see the new value.
            Testing_In_Progress=(testStatus == AftertreatmentDPFRestrictionTestStatus.ACTIVE);

            if (AftertreatmentDPFRestrictionTestStatusUpdated != null)
            {
                AftertreatmentDPFRestrictionTestStatusUpdated(this, new TestStatusUpdatedEventArgs(testStatus));
            }
        }

        /// <summary>
        /// A monitored parameter's value (on the page's thread): a changed value is read for
        /// display and shown; while the test runs, each complete packet is added to the log.
        /// </summary>
        private void UpdateMonitor(string parameterId, object value)
        {
            object last;
            if (!rawValues.TryGetValue(parameterId, out last) || !Equals(last, value))
            {
                rawValues[parameterId] = value;
                displayValues[parameterId] = GetDisplayValue(parameterId);
                if (MonitorUpdated != null)
                {
                    MonitorUpdated(this, new MonitorUpdatedEventArgs(parameterId, displayValues[parameterId]));
                }
            }

            lock (threadLock)
            {
                int packetNumber = m_PacketsMonitor.PacketNumber;
                if (testState == AftertreatmentDPFRestrictionTestState.Running && isCsvFileCreated && packetNumber > lastPacketNumber)
                {
                    lastPacketNumber = packetNumber;
                    try
                    {
                        m_OutputFileData.WritePacket(packetNumber, displayValues);
                    }
                    catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
                    {
                        isCsvFileCreated = false;
                        FileError(ex);
                    }
                }
            }
        }

        private bool Testing_In_Progress
        {
            get; set;
        }

        private bool IsKeyswitchON
        {
            get; set;
        }

        /// <summary>
        /// The test's ECU on its connection.
        /// </summary>
        private IECU ECMDevice
        {
            get
            {
                IConnection connection = ecmServices == null ? null : ecmServices.Connections.Get(ConnectionId);
                if (connection != null && connection.Systems != null)
                {
                    foreach (ISystem system in connection.Systems)
                    {
                        IECU ecu = system.GetECU(ModuleId);
                        if (ecu != null)
                        {
                            return ecu;
                        }
                    }
                }
                return null;
            }
        }
        /// <summary>
        /// This function aborts the threeshold temperature thread
        /// </summary>
        public void AbortSilmulatorThread()
        {
            // This only clears IsKeyswitchON; nothing here waits for a thread to finish.
            IsKeyswitchON = false;
        }


        /// <summary>
        /// This function starts AftertreatmentDPFRestrictionTest Test
        /// </summary>
        /// 
        public AftertreatmentDPFRestrictionTestState StartTest()
        {
#if DPFRESTRICTION_LEFT_OUT // a device object with services and a data service flash-logging switch exist in no part; the kernel's data service logs no flash
            ((IDataService)ECMDevice.GetService(typeof(IDataService))).FlashLogging=false;
#endif
            lock (threadLock)
            {
                if (testState == AftertreatmentDPFRestrictionTestState.Running)
                {
                    return testState;
                }

                if (!RunOperation(OperationInputArgument.Start))
                {
                    testState = AftertreatmentDPFRestrictionTestState.OperationFailed;
                    RunError(RunOperationEventError.StartOperationFailed);
                    return testState;
                }

                testState = AftertreatmentDPFRestrictionTestState.Running;
                try
                {
                    CreateCsvFile();
                    isCsvFileCreated = true;
                }
                catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException || ex is NotSupportedException)
                {
                    isCsvFileCreated = false;
                    FileError(ex);
                }

                // The status the ECM reports now, then each change of it.
                ReadStatus(true);
                if (testState == AftertreatmentDPFRestrictionTestState.Running)
                {
                    StartStatusMonitor();
                }
                return testState;
            }
        }

        /// <summary>
        /// This function aborts AftertreatmentDPFRestriction test
        /// </summary>
        public AftertreatmentDPFRestrictionTestState StopTest()
        {
            lock (threadLock)
            {
                if (testState != AftertreatmentDPFRestrictionTestState.Running)
                {
                    return this.testState;
                }

                if (!RunOperation(OperationInputArgument.Stop))
                {
                    testState = AftertreatmentDPFRestrictionTestState.OperationFailed;
                    RunError(RunOperationEventError.StopOperationFailed);
                    return this.testState;
                }

                testState = AftertreatmentDPFRestrictionTestState.Stopped;
                ReadStatus(true);
                FinishTest();
                return this.testState;
            }
        }

        /// <summary>
        /// Gets the display value of the specified token.
        /// </summary>
        /// <param name="tokenId">The token identifier.</param>
        /// <returns>The display value.</returns>
        public string GetDisplayValue(string tokenId)
        {
            return testParameters.GetDisplayValue(tokenId);
        }

        public string GetDisplayValueForEngineDistance(string tokenId)
        {
            return testParameters.GetDisplayValueForEngineDistance(tokenId);
        }

        public void SetFilterCondition(string filterCondition)
        {
            // The match is exact and case-sensitive. Null or any unmatched text leaves
            // FilterCondition at its previous value and reports no error.
            switch (filterCondition)
            {
                case StringConstants.Default:
                    // The enum's numeric value is stored as an int rather than as the enum itself.
                    FilterCondition = (int)AftertreatmentConstants.DEFAULT_DEFAULT;
                    break;
                case StringConstants.Clean:
                    FilterCondition = (int)AftertreatmentConstants.CLEAN;
                    break;
                case StringConstants.Light:
                    FilterCondition = (int)AftertreatmentConstants.LIGHT;
                    break;
                case StringConstants.HeavyNotFull:
                    FilterCondition = (int)AftertreatmentConstants.HEAVY_NOT_FULL;
                    break;
                case StringConstants.HeavyFull:
                    FilterCondition = (int)AftertreatmentConstants.HEAVY_FULL;
                    break;
                default:
                    break;
            }
        }

        private int FilterCondition
        {
            get; set;
        }

        private AftertreatmentDPFRestrictionTestStatus Status
        {
            get; set;
        }

        /// <summary>
        /// This function indicates to the gui that reading/writing to external csv file is complete and gui Can now create new thread/execute new test 
        /// </summary>
        public AftertreatmentDPFRestrictionTestStatus GetTestStatus()
        {

            return this.Status;
        }

        protected override void Init(string regKeyPath)
        {
            try
            {
                ecmServices = GetSubSystem(typeof(IECMServices), SubSystemIDs.ECMServices, new Version(1, 2), true) as IECMServices;
                dataService = GetSubSystem(typeof(IDataService), SubSystemIDs.DataService, new Version(1, 1), true) as IDataService;
                monitorManager = GetSubSystem(typeof(IMonitorManager), SubSystemIDs.MonitorManager, new Version(1, 0), true) as IMonitorManager;
                IECU ecu = ECMDevice;
                testParameters = new AftertreatmentDPFRestrictionTestParameters(dataService, ecmServices.MetadataServices, ecu == null ? 0 : ecu.ECUType);
                m_PacketsMonitor = new PacketsMonitor(monitorManager, testParameters);
                m_PacketsMonitor.MonitorDataChanged += monitor_MonitorDataChanged;

                pageThread = new Control();
                IntPtr handle = pageThread.Handle;
                IsKeyswitchON = true;
                testState = AftertreatmentDPFRestrictionTestState.Initialize;
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        protected override void UnLoad()
        {
            try
            {
                lock (threadLock)
                {
                    StopStatusMonitor();
                    if (m_PacketsMonitor != null)
                    {
                        m_PacketsMonitor.MonitorDataChanged -= monitor_MonitorDataChanged;
                        m_PacketsMonitor.Stop();
                    }
                }
                if (pageThread != null)
                {
                    pageThread.Dispose();
                    pageThread = null;
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        /// <summary>
        /// This method is used to create csv file before reading monitors.
        /// </summary>
        private void CreateCsvFile()
        {
            ReadExternalFileData();
            // m_PacketsMonitor must be set before this runs, or this line throws. The packet
            // number is read before the header is written and is passed to WriteHeader.
            Int32 iPacketNumber = m_PacketsMonitor.PacketNumber;
            lastPacketNumber = iPacketNumber;
            // The array is sized from one get and filled from a second get. Both build the same
            // fixed list, so the count always matches and CopyTo fills the array exactly.
            string[] parameIDList = new string[this.SupportedMonitorParametersList.Count];
            this.SupportedMonitorParametersList.CopyTo(parameIDList);

            //Write to CSV file
            this.m_OutputFileData.ConfigFile(System.Reflection.Assembly.GetExecutingAssembly().Location, "Torlalor.AftertreatmentDPFRestrictionTest", ECMDevice.Name);
            // This is called on the type, so the list is shared by every instance rather than held
            // by this model. It runs after ConfigFile and before WriteHeader, so the list is in
            // place when the header is written.
            AftertreatmentDPFRestrictionTestOutputFileData.SetParameterIDList(parameIDList);
            this.m_OutputFileData.WriteHeader(iPacketNumber);
            return;
        }

        private AftertreatmentDPFRestrictionTestStatus PerformCleanTipOutCondition()
        {
            return AftertreatmentDPFRestrictionTestStatus.INACTIVE;
        }

#if DPFRESTRICTION_LEFT_OUT // written against an operation argument object with an Input; the part's OperationInputArgument is an enum, and nothing calls it
        private int UserMessageBoxInput(OperationInputArgument message)
        {
            // Zero is returned both for an input of 0 and when conversion fails. Convert.ToInt32
            // gives 0 for null and throws on non-numeric or out-of-range text. Such exceptions are
            // logged here and not rethrown, so callers cannot tell the two cases apart.
            int userResponse = 0;
            try
            {
                userResponse = Convert.ToInt32(message.Input);
            }
            catch (Exception ex)
            {
                s_Log.LogWithContext("UserMessageBoxInput: " + ex.ToString(), new System.Diagnostics.StackTrace(0, true), MessageType.Error);
            }
            return userResponse;
        }
#endif

        private bool UserMessageBoxInput()
        {
            return true;
        }
        // GetCurrentTestState Interface implementation
        public AftertreatmentDPFRestrictionTestState GetCurrentTestState()
        {
            return testState;
        }

        /// <summary>
        /// ReadMonitors Interface implementation
        /// </summary> 
        public ParameterDisplayInfo GetParameterDisplayInfo(string parameterId)
        {
            // There is no null guard here; m_PacketsMonitor must be assigned before display info
            // is requested.
            return m_PacketsMonitor.GetParameterDisplayInfo(parameterId);
        }

        // A new method for checning if the connection is simulator or physical
        public bool IsSimulatorConnection()
        {
            IConnection connection = ecmServices == null ? null : ecmServices.Connections.Get(ConnectionId);
            return connection != null && connection.ConnectionType == ConnectionType.Simulator;
        }

        public void SetMonitorParameters()
        {
            // Until the monitor is assigned, this call does nothing and the parameter list is not
            // applied.
            if (m_PacketsMonitor != null)
            {
                m_PacketsMonitor.ChangeParameters(SupportedMonitorParametersList);
            }
        }

        public List<string> SupportedMonitorParametersList
        {
            get
            {
                // A new list is built on every get, so callers can change what they receive
                // without affecting later reads. CreateCsvFile copies it into an array in this
                // same order, and SetMonitorParameters passes a fresh copy to the monitor.
                return new List<string> {

                    "AftRstrctScalingCal",
                    "AirIntakeSystemPlugIssue",
                    "AirMdulDPFRstrctnTestSts",
                    "AirMdulDPFRstrctnTestTstPt",
                    "AirMdulDPFRstrctnTestPerfCond",
                    "AirMdulLwFlwDPFRstrctnTstSts",
                    "AirMdulLwFlwDPFRstrctnTstSts",
                    "AMOUDPFRestrictionDesire",
                    "ApplicationDataStatus",
                    "AsDesiredAirMassFlowIntern",
                    "AsDesiredAirMassFlow",
                    "AsDesiredReductionAgentRate",
                    "AsPrimaryDPFIntakePress",
                    "AsPrimaryDPFOutletPress",
                    "AsPrimaryDPFPress",
                    "BarometricPress",
                    "BoostPress",
                    "DiffAmbientAirPress1",
                    "DiffAmbientAirPress2",
                    "DiffAmbientAirPress3",
                    "DiffAmbientAirPress4",
                    "DPFRestriction",
                    "ECMHrsOfOperation",
                    "EGRActltMassFlowRate",
                    "EGRDsrdValveActuatorDutyRatio",
                    "ExtndRegenActvSts",
                    "FinalEgrCoolerInCoolantPress",
                    "FinalEgrCoolerInCoolantTemp",
                    "FinalEgrCoolerOutCoolantPress",
                    "FinalEgrCoolerOutCoolantTemp",
                    "FltrPerfDorCondCAed",
                    "FltrPerfDorCondECMLPDDFlsnPrevr",
                    "Fuel1Temperature",
                    "Fuel2DeliveryRate",
                    "GasolineParticulateFilterTempDesired",
                    "GasolineParticulateFilterIntakePress",
                    "IntAirMassFlow",
                    "LowressureEgrFlow",
                    "NitrogenOxidesMassFlowRatePostSCR",
                    "NOxInMassFlowRatePreSCR",
                    "NOxInMassFlowRateSensor",
                    "NOxOutMassFlowRatePreSCR",
                    "OFDPFRestrictBaselineThrshld",
                    "OFDpfRestrctnDistncVetoConditionMet",
                    "OFDpfRestrctnDsrdAirMassFlow",
                    "OFDPFRestrictFinalRestrictThrshld",
                    "OFDPFRestrictIntermediateRestrctThrshld",
                    "OFDPFRstrctnDistnceIGTimer",
                    "OFDPFRestrictRecentlyUpdatedThrshld",
                    "OFDPFRestrictStockThrshld",
                    "OFDpfRestrictTestHardRestrictDist",
                    "OFDPFRestrictTestIAPIFinalDistanceIGTimeOut",
                    "OFDpfRestrictTestMediumWarmingUpDist",
                    "OFDPFRestrictTestRestrictednessConditionsMet",
                    "OFDpfRestrictTestSeqActiveFlag",
                    "OFDPFRestrictTestSoftRestrictDist",
                    "OFDpfRestrictTestWarmingUpConditionsMet",
                    "OFDPFRestrictTestWarmingUpIAPIDstncIGTimOut",
                    "OFDPFRestrictTestWarmingUpIAPIIGTimeOut",
                    "OFDPFRestrictTestWrmUpIAPIFinlDstncIGTimOut",
                    "OFDPFRestriction",
                    "OFDpfRestrictnMaxAssistDistance",
                    "OFDpfRestrictnMaxAccelTimer",
                    "OFDpfRestrictnMaxAirMassFlow",
                    "OFDpfRestrictnMaxAirMassFlow",
                    "OFDpfRestrictnMaxEngSpeedReqMet",
                    "OFDpfRestrictnMaxEngSpeedStbltyTmr",
                    "OxygenSensor2LambdaEquivalenceRatio",
                    "InNOxConcentratSCR1",
                    "OutNOxConcentratSCR1",
                    "Power take offSpeed",
                    "PostAstSClnsSubModStatus",
                    "PostAstSClnsType",
                    "PreviousIAPIStatus",
                    "SCR1CatContainrTyp",
                    "SCR2CatContainrTyp",
                    "SCRCatContnrTyp",
                    "ReferenceTorque Percent",
                    "SoftwarePartNumber",
                    "SourceAddress",
                    "StpTestSeqStatus",
                    "StepTestSeqTstNum1",
                    "StepTestSeqTstNum2",
                    "StepTestSeqTstPntID1",
                    "StepTestSeqTstPntID2",
                    "SystemNumber",
                    "TestResultsAcceptable",
                    "TestResultsQuestionable",
                    "ThrottleActuator2DesiredDutyRatio",
                    "ThrottleActuator2ActualDutyRatio",
                    "VIN_ReadRequestSupport",
                    "VehicleHlth_OFDetrmntCntr"
                };
            }
        }

        /// <summary>
        /// Monitor updated Event Handler
        /// </summary>
        private void monitor_MonitorDataChanged(object sender, MonitorDataChangedEventArgs e)
        {
            // Updates without data are dropped. Each value is handled on the page's thread.
            if (e.Value != null)
            {
                OnPageThread(delegate { UpdateMonitor(e.ParameterToken, e.Value); });
            }
            return;
        }

        /// <summary>
        /// Raises an error for a received error message
        /// </summary>
#if DPFRESTRICTION_LEFT_OUT // creates the error enum with new, with fault types that exist in no part; nothing calls it
        private void Test_ErrorMessageReceived(string messageString, string AlertColorType)
        {
            // Every received message is reported as a general fault, with this type's full name as
            // its source.
            HasError(new AftertreatmentDPFRestrictionTestError(messageString, FaultTypes.General_Fault, GetType().FullName));
        }

#endif

        /// <summary>
        /// Adds the test's results, as the ECM leaves them, to the test's log: the result under
        /// the filter condition tested (only a clean filter is the one after cleaning), the
        /// exhaust flow element and differential pressure and the ECM's restriction test log.
        /// </summary>
        private void AddUserLog()
        {
            if (!isCsvFileCreated)
            {
                return;
            }

            string result = Resources.GetText(Resources.StatusText(Status));
            if (FilterCondition == (int)AftertreatmentConstants.CLEAN)
            {
                m_OutputFileData.DPFAfterCleaningLog = result;
            }
            else
            {
                m_OutputFileData.DPFBeforeCleaningLog = result;
            }

            ParameterDisplayInfo info = GetParameterDisplayInfo(AftertreatmentDPFRestrictionTestTokens.DPFTestLogExhaustFlowElement);
            m_OutputFileData.DPFTestLogExhaustFlowElementDispName = info.DisplayName;
            m_OutputFileData.DPFTestLogExhaustFlowElementUnit = info.DisplayUnits;
            m_OutputFileData.DPFTestLogExhaustFlowElementValue = GetDisplayValue(AftertreatmentDPFRestrictionTestTokens.DPFTestLogExhaustFlowElement);
            info = GetParameterDisplayInfo(AftertreatmentDPFRestrictionTestTokens.DPFRestrictionTestLogDeltapPressure);
            m_OutputFileData.DPFRestrictionTestLogDeltapPressureDispName = info.DisplayName;
            m_OutputFileData.DPFRestrictionTestLogDeltapPressureUnit = info.DisplayUnits;
            m_OutputFileData.DPFRestrictionTestLogDeltapPressureValue = GetDisplayValue(AftertreatmentDPFRestrictionTestTokens.DPFRestrictionTestLogDeltapPressure);
            m_OutputFileData.AFTDPFRestrictionTestLog = GetDisplayValue(AftertreatmentDPFRestrictionTestTokens.DPFRestrictionTestLog);
            try
            {
                m_OutputFileData.WriteTestLog();
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                FileError(ex);
            }
            isCsvFileCreated = false;
        }

        /// <summary>
        /// Reads what the log's header shows from the ECM: its code, the engine's hours, serial
        /// number and distance, and the restriction thresholds before and after cleaning.
        /// </summary>
        private void ReadExternalFileData()
        {
            ParameterDisplayInfo info;
            m_OutputFileData.ECMCode = GetDisplayValue(AftertreatmentDPFRestrictionTestTokens.ECMCodeToken);
            m_OutputFileData.EngineHoursValue = GetDisplayValue(AftertreatmentDPFRestrictionTestTokens.EngineHoursToken);
            m_OutputFileData.EnginHoursUnit = GetParameterDisplayInfo(AftertreatmentDPFRestrictionTestTokens.EngineHoursToken).DisplayUnits;
            m_OutputFileData.EngineSerialNumber = GetDisplayValue(AftertreatmentDPFRestrictionTestTokens.SystemSerialNumberToken);
            m_OutputFileData.EngineDistanceValue = GetDisplayValueForEngineDistance(AftertreatmentDPFRestrictionTestTokens.EngineDistanceToken);
            m_OutputFileData.EngineDistanceUnit = GetParameterDisplayInfo(AftertreatmentDPFRestrictionTestTokens.EngineDistanceToken).DisplayUnits;

            info = GetParameterDisplayInfo(AftertreatmentDPFRestrictionTestTokens.DPFRestrictionTestBeforeFlowThreshold);
            m_OutputFileData.DPFRestrictionTestBeforeFlowThresholdDispName = info.DisplayName;
            m_OutputFileData.DPFRestrictionTestBeforeFlowThresholdUnit = info.DisplayUnits;
            m_OutputFileData.DPFRestrictionTestBeforeFlowThresholdLog = GetDisplayValue(AftertreatmentDPFRestrictionTestTokens.DPFRestrictionTestBeforeFlowThreshold);
            info = GetParameterDisplayInfo(AftertreatmentDPFRestrictionTestTokens.DPFRestrictionTestBeforeDeltaPThreshold);
            m_OutputFileData.DPFRestrictionTestBeforeDeltaPThresholdDispName = info.DisplayName;
            m_OutputFileData.DPFRestrictionTestBeforeDeltaPThresholdUnit = info.DisplayUnits;
            m_OutputFileData.DPFRestrictionTestBeforeDeltaPThresholdLog = GetDisplayValue(AftertreatmentDPFRestrictionTestTokens.DPFRestrictionTestBeforeDeltaPThreshold);
            info = GetParameterDisplayInfo(AftertreatmentDPFRestrictionTestTokens.DPFRestrictionTestAfterFlowThreshold);
            m_OutputFileData.DPFRestrictionTestAfterFlowThresholdDispName = info.DisplayName;
            m_OutputFileData.DPFRestrictionTestAfterFlowThresholdUnit = info.DisplayUnits;
            m_OutputFileData.DPFRestrictionTestAfterFlowThresholdLog = GetDisplayValue(AftertreatmentDPFRestrictionTestTokens.DPFRestrictionTestAfterFlowThreshold);
            info = GetParameterDisplayInfo(AftertreatmentDPFRestrictionTestTokens.DPFRestrictionTestAfterDeltaPThreshold);
            m_OutputFileData.DPFRestrictionTestAfterDeltaPThresholdDispName = info.DisplayName;
            m_OutputFileData.DPFRestrictionTestAfterDeltaPThresholdDispUnit = info.DisplayUnits;
            m_OutputFileData.DPFRestrictionTestAfterDeltaPThresholdLog = GetDisplayValue(AftertreatmentDPFRestrictionTestTokens.DPFRestrictionTestAfterDeltaPThreshold);
        }

        /// <summary>
        /// Runs the test's operation: the test state (start or stop) and the filter condition.
        /// </summary>
        private bool RunOperation(OperationInputArgument argument)
        {
            IParameterValueGroup inputArgs = new Torlalor.INSITE.Kernel.DataServices.ParameterValueGroup();
            inputArgs.Add(AftertreatmentDPFRestrictionTestTokens.TestStateToken, (int)argument);
            inputArgs.Add(AftertreatmentDPFRestrictionTestTokens.FilterCondtionToken, FilterCondition);
            try
            {
                IGroup outParams;
                return dataService.ExecuteOperation(AftertreatmentDPFRestrictionTestConstants.OperationID, inputArgs, out outParams) == AftertreatmentDPFRestrictionTestConstants.OperationSuccess;
            }
            catch (ECMServicesException ex)
            {
                HandleException(ex);
                return false;
            }
        }

        /// <summary>
        /// Reads the status the ECM reports and shows it when it changed (or when report is set).
        /// A running test that the ECM no longer reports active has ended: its results are logged.
        /// </summary>
        private void ReadStatus(bool report)
        {
            IParameter parameter = null;
            try
            {
                parameter = dataService.ReadParameter(int.Parse(AftertreatmentDPFRestrictionTestTokens.AftertreatmentDPFRestrictionTestStatus, CultureInfo.InvariantCulture));
            }
            catch (ECMServicesException ex)
            {
                HandleException(ex);
            }
            int value;
            if (parameter == null || parameter.LastReadStatus != ECMServicesErrorCodes.NoError
                || !int.TryParse(Convert.ToString(parameter.RawValue, CultureInfo.InvariantCulture), NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
            {
                HasError(AftertreatmentDPFRestrictionTestError.FailedToReadParameterData);
                return;
            }

            AftertreatmentDPFRestrictionTestStatus status = (AftertreatmentDPFRestrictionTestStatus)value;
            if (!report && status == Status)
            {
                return;
            }
            Status = status;
            UpdateTestStatus(status);
            if (testState == AftertreatmentDPFRestrictionTestState.Running && status != AftertreatmentDPFRestrictionTestStatus.ACTIVE)
            {
                testState = AftertreatmentDPFRestrictionTestState.Stopped;
                FinishTest();
            }
        }

        /// <summary>
        /// The test has ended: its status is no longer followed and its results are logged.
        /// </summary>
        private void FinishTest()
        {
            StopStatusMonitor();
            AddUserLog();
            if (TestStopped != null)
            {
                TestStopped(this, EventArgs.Empty);
            }
        }

        private void StartStatusMonitor()
        {
            IMonitor monitor = monitorManager.GetMonitor(AftertreatmentDPFRestrictionTestTokens.AftertreatmentDPFRestrictionTestStatus);
            monitor.DataChanged += status_MonitorDataChanged;
            monitor.Start(AftertreatmentDPFRestrictionTestConstants.MonitorPollingRate, AftertreatmentDPFRestrictionTestConstants.MonitorUpdateRate);
            isStatusMonitored = true;
        }

        private void StopStatusMonitor()
        {
            if (!isStatusMonitored)
            {
                return;
            }
            isStatusMonitored = false;
            IMonitor monitor = monitorManager.GetMonitor(AftertreatmentDPFRestrictionTestTokens.AftertreatmentDPFRestrictionTestStatus);
            monitor.Stop();
            monitor.DataChanged -= status_MonitorDataChanged;
        }

        /// <summary>
        /// A new reading of the status (on the monitor's thread): read again on the page's thread.
        /// </summary>
        private void status_MonitorDataChanged(object sender, MonitorDataChangedEventArgs e)
        {
            OnPageThread(delegate
            {
                lock (threadLock)
                {
                    if (isStatusMonitored)
                    {
                        ReadStatus(false);
                    }
                }
            });
        }

        private void OnPageThread(MethodInvoker action)
        {
            Control control = pageThread;
            if (control == null || control.IsDisposed)
            {
                return;
            }
            try
            {
                control.BeginInvoke(action);
            }
            catch (InvalidOperationException)
            {
                // The model was unloaded while the value was read.
            }
        }

        /// <summary>
        /// The log could not be written: no right to its folder, no room on the disk, or another
        /// failure to save it.
        /// </summary>
        private void FileError(Exception ex)
        {
            HandleException(ex);
            const int DiskFull = 0x70, HandleDiskFull = 0x27;
            if (ex is UnauthorizedAccessException)
            {
                HasError(AftertreatmentDPFRestrictionTestError.InsufficientPriviledge);
            }
            else if ((ex.HResult & 0xFFFF) == DiskFull || (ex.HResult & 0xFFFF) == HandleDiskFull)
            {
                HasError(AftertreatmentDPFRestrictionTestError.NotEnoughSpace);
            }
            else
            {
                HasError(AftertreatmentDPFRestrictionTestError.FailedToSaveTestData);
            }
        }
    }
}
