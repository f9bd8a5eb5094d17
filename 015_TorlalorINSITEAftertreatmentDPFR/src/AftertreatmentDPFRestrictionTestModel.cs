using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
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
        private IMonitorManager m_PacketsMonitor;
        private Object threadLock = new Object();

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
                ErrorOccurred(this, new ErrorOccurredEventArgs(errorMsg.ToString()));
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
            // Only InProgress sets the flag; every other status clears it. The flag is updated
            // before the event is raised, so handlers already see the new value.
            Testing_In_Progress=(testStatus == AftertreatmentDPFRestrictionTestStatus.InProgress);

            if (AftertreatmentDPFRestrictionTestStatusUpdated != null)
            {
                AftertreatmentDPFRestrictionTestStatusUpdated(this, new TestStatusUpdatedEventArgs(testStatus.ToString()));
            }
        }

        private void UpdateMonitor()
        {
            if (MonitorUpdated != null)
            {
                MonitorUpdated(this, new MonitorUpdatedEventArgs());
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
            ((IDataService)ECMDevice.GetService(typeof(IDataService))).FlashLogging=false;
  
            return testState;
        }

        /// <summary>
        /// This function aborts AftertreatmentDPFRestriction test
        /// </summary>
        public AftertreatmentDPFRestrictionTestState StopTest()
        {
            
            return this.testState;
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
        }

        protected override void UnLoad()
        {

        }

        /// <summary>
        /// This method is used to create csv file before reading monitors.
        /// </summary>
        private void CreateCsvFile()
        {
            // m_PacketsMonitor must be set before this runs, or this line throws. The packet
            // number is read before the header is written and is passed to WriteHeader.
            Int32 iPacketNumber = m_PacketsMonitor.PacketNumber;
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
            return AftertreatmentDPFRestrictionTestStatus.None;
        }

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
            return true;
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
            // Updates without data are dropped. The raised event carries no values, so handlers
            // must read the current values through this model.
            if (e.Data != null)
            {
                UpdateMonitor();
            }
            return;
        }

        /// <summary>
        /// Raises an error for a received error message
        /// </summary>
        private void Test_ErrorMessageReceived(string messageString, string AlertColorType)
        {
            // Every received message is reported as a general fault, with this type's full name as
            // its source.
            HasError(new AftertreatmentDPFRestrictionTestError(messageString, FaultTypes.General_Fault, GetType().FullName));
        }

        private void AddUserLog()
        {
        }
    }
}
