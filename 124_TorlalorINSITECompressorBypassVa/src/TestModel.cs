using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.Kernel.DataServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.CompressorBypassValveOverrideTest
{
    /// <summary>
    /// The test's logic: runs the override's operation (128) with the test state and the valve
    /// position to start and stop it, and reads the override's status, the valve's position, the
    /// monitored values and the valve's fault from the ECM through the helper's data service.
    /// </summary>
    [Guid("B3C1E8A4-2D57-4F0B-9E61-1240C0DE0001")]
    [ComVisible(true)]
    [ProgId("Torlalor.CompressorBypassValveOverrideTestModel.1")]
    [ClassInterface(ClassInterfaceType.None)]
    public class TestModel : ECMTestHelper, ITestModel
    {
        private IECUDataService dataService;
        private bool monitoringStopped;

        public TestModel()
        {
            CurrentTestState = TestState.Initialize;
            TestStatus = TestStatus.Unknown;
        }

        public event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;

        public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        public event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

        public event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        public event EventHandler TestStopped;

        public TestStatus TestStatus { get; set; }

        public TestState CurrentTestState { get; set; }

        /// <summary>
        /// The valve's position as the ECM reports it; NoValvePositionIsSelected when it cannot be
        /// read or is none of the test's.
        /// </summary>
        public ValvePosition BypassValveState
        {
            get
            {
                int value;
                return TryReadValue(TestTokens.ValvePosition, out value) && Enum.IsDefined(typeof(ValvePosition), value)
                    ? (ValvePosition)value
                    : ValvePosition.NoValvePositionIsSelected;
            }
        }

        /// <summary>
        /// The ambient air temperature with its unit.
        /// </summary>
        public string AmbientAirTemp
        {
            get
            {
                ParameterDisplayInfo info = GetParameterDisplayInfo(TestTokens.AmbientAirTemp);
                return string.IsNullOrEmpty(info.Unit) ? info.ValueText : info.ValueText + " " + info.Unit;
            }
        }

        protected override void Init(string regKeyPath)
        {
            try
            {
                base.Init(regKeyPath);
                dataService = (IECUDataService)GetSubSystem(typeof(IECUDataService), SubSystemIDs.DataService, new Version(1, 1), true);
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        /// <summary>
        /// Starts the override with the valve position: the ECM runs it unless a condition keeps
        /// it from running (the status it then reports). An override that runs is not started again.
        /// </summary>
        public TestState StartTest(ValvePosition SelectedValvePosition)
        {
            if (CurrentTestState == TestState.Running)
            {
                return CurrentTestState;
            }

            int code = RunOverrideOperation(OperationInputArgument.Start, SelectedValvePosition);
            if (code != TestConstants.OperationSuccess)
            {
                CurrentTestState = TestState.OperationFailed;
                ErrorOccurredInOperation?.Invoke(this, new RunOperationEventArgs(new RunOperation(RunOperation.StartTest)) { ErrorCode = code });
                return CurrentTestState;
            }

            CurrentTestState = CheckTestStatus() == TestStatus.Running ? TestState.Running : TestState.Stopped;
            return CurrentTestState;
        }

        /// <summary>
        /// Stops the override; a stop the ECM does not take is reported and leaves it running.
        /// </summary>
        public TestState StopTest(ValvePosition SelectedValvePosition)
        {
            if (RunOverrideOperation(OperationInputArgument.Stop, SelectedValvePosition) != TestConstants.OperationSuccess)
            {
                ErrorOccurred?.Invoke(this, new ErrorOccurredEventArgs(TestError.StopOperationFailed));
                return CurrentTestState;
            }

            CurrentTestState = TestState.Stopped;
            CheckTestStatus();
            TestStopped?.Invoke(this, EventArgs.Empty);
            return CurrentTestState;
        }

        /// <summary>
        /// Sends a new valve position to the running override.
        /// </summary>
        public TestState SendUpdatedValvePostionToECM(ValvePosition SelectedValvePosition)
        {
            if (CurrentTestState == TestState.Running && RunOverrideOperation(OperationInputArgument.Start, SelectedValvePosition) != TestConstants.OperationSuccess)
            {
                ErrorOccurredInOperation?.Invoke(this, new RunOperationEventArgs(new RunOperation(RunOperation.StartTest)));
            }

            return CurrentTestState;
        }

        /// <summary>
        /// Starts the override with the valve open, or stops it (a stop of an override that does
        /// not run sends nothing). The error code is the operation's when the ECM did not take it,
        /// the status it reports when it refused the start, else OperationSuccess.
        /// </summary>
        public RunOperationEventArgs RunTest(RunOperation runOperation)
        {
            RunOperationEventArgs result = new RunOperationEventArgs(runOperation);
            if (runOperation.Equals(RunOperation.StartTest))
            {
                TestState state = StartTest(ValvePosition.Open);
                result.ErrorCode = state == TestState.Running ? TestConstants.OperationSuccess : state == TestState.OperationFailed ? lastOperationCode : (int)TestStatus;
            }
            else if (CurrentTestState == TestState.Running)
            {
                result.ErrorCode = StopTest(ValvePosition.Closed) == TestState.Stopped ? TestConstants.OperationSuccess : lastOperationCode;
            }

            return result;
        }

        /// <summary>
        /// The parameter's display name and unit from the metadata and its value as the ECM gives
        /// it ("-" when it cannot be read: the failure is reported).
        /// </summary>
        public ParameterDisplayInfo GetParameterDisplayInfo(string parameterId)
        {
            IMetadataServices metadata = ECMServices.MetadataServices;
            int ecuType = GetEcuType();
            IParameterDefinition definition = metadata.ParameterDefinitions.GetParameterDefinition(ecuType, ToId(parameterId));
            return new ParameterDisplayInfo
            {
                ValueText = GetDisplayValue(parameterId),
                DisplayName = metadata.GetParameterDisplayNameInEnglish(ToId(parameterId), ecuType),
                Unit = definition == null ? string.Empty : metadata.GetUnitShortNameInEnglish(definition.UnitId)
            };
        }

        /// <summary>
        /// The parameter's value as the ECM gives it for display; "-" when it is blocked or cannot
        /// be read (the failure is reported). A value read is told to the monitor's listeners.
        /// </summary>
        public string GetDisplayValue(string tokenId)
        {
            if (!IsReadBlocked(ToId(tokenId)))
            {
                try
                {
                    IParameter parameter = dataService.ReadParameter(ToId(tokenId));
                    if (parameter.LastReadStatus == ECMServicesErrorCodes.NoError)
                    {
                        if (!monitoringStopped)
                        {
                            MonitorUpdated?.Invoke(this, new MonitorUpdatedEventArgs(tokenId, parameter.DisplayValue));
                        }

                        return parameter.DisplayValue;
                    }
                }
                catch (Exception ex)
                {
                    HandleException(ex);
                }
            }

            ErrorOccurred?.Invoke(this, new ErrorOccurredEventArgs(TestError.FailedToReadParameterData));
            return "-";
        }

        /// <summary>
        /// Reads the status the ECM reports, keeps it and reports it; Unknown when it cannot be
        /// read (the failure is reported) or is none of the test's.
        /// </summary>
        public TestStatus CheckTestStatus()
        {
            int value;
            if (!TryReadValue(TestTokens.TestStatus, out value))
            {
                TestStatus = TestStatus.Unknown;
                ErrorOccurred?.Invoke(this, new ErrorOccurredEventArgs(TestError.FailedToReadTestStatusEnum));
            }
            else
            {
                TestStatus = Enum.IsDefined(typeof(TestStatus), value) ? (TestStatus)value : TestStatus.Unknown;
            }

            TestStatusUpdated?.Invoke(this, new TestStatusUpdatedEventArgs(TestStatus));
            return TestStatus;
        }

        /// <summary>
        /// The detailed data file of the day: DT-CBVO-MM-dd-yyyy.csv.
        /// </summary>
        public string GetExternalFileName()
        {
            return TestConstants.CSVFilePrefix + TestConstants.hypen + DateTime.Now.ToString("MM-dd-yyyy", CultureInfo.InvariantCulture) + TestConstants.CSVFormat;
        }

        /// <summary>
        /// A parameter the ECM's metadata does not have cannot be read.
        /// </summary>
        public bool IsReadBlocked(int parameterId)
        {
            return !ECMServices.MetadataServices.ParameterDefinitions.IsParameterSupported(GetEcuType(), parameterId);
        }

        /// <summary>
        /// The version of the tool: this library's.
        /// </summary>
        public string GetCurrentToolVersion()
        {
            return Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        public bool CheckConnection()
        {
            try
            {
                return ECMServices.Connections.Get(ConnectionId).IsConnected;
            }
            catch (Exception ex)
            {
                HandleException(ex);
                return false;
            }
        }

        /// <summary>
        /// The valve's fault as the ECM holds it (code, count, active "1"); none when it cannot be read.
        /// </summary>
        public List<ECMFaultInfo> GetECMFaultCodeData()
        {
            List<ECMFaultInfo> faults = new List<ECMFaultInfo>();
            int code, counts, active;
            if (TryReadValue(TestTokens.FaultCode, out code) && TryReadValue(TestTokens.FaultCounts, out counts) && TryReadValue(TestTokens.FaultActive, out active))
            {
                faults.Add(new ECMFaultInfo
                {
                    FaultCode = code.ToString(CultureInfo.InvariantCulture),
                    FaultCounts = counts.ToString(CultureInfo.InvariantCulture),
                    FaultActive = active.ToString(CultureInfo.InvariantCulture)
                });
            }

            return faults;
        }

        /// <summary>
        /// Stops (or resumes) telling the monitor's listeners of the values read.
        /// </summary>
        public void StopMonitoring(bool stopMonitoring)
        {
            monitoringStopped = stopMonitoring;
        }

        /// <summary>
        /// The code of the last operation the ECM did not take.
        /// </summary>
        private int lastOperationCode;

        private static int ToId(string token)
        {
            return int.Parse(token, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        private int GetEcuType()
        {
            return ECMServices.Connections.Get(ConnectionId).Systems[0].GetECU(ModuleId).ECUType;
        }

        private bool TryReadValue(string token, out int value)
        {
            value = 0;
            try
            {
                IParameter parameter = dataService.ReadParameter(ToId(token));
                if (parameter.LastReadStatus == ECMServicesErrorCodes.NoError)
                {
                    value = Convert.ToInt32(Convert.ToDouble(Convert.ToString(parameter.RawValue, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture));
                    return true;
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }

            return false;
        }

        /// <summary>
        /// Runs the override's operation with the test state and the valve position; its code
        /// (OperationSuccess when the ECM took it).
        /// </summary>
        private int RunOverrideOperation(OperationInputArgument argument, ValvePosition position)
        {
            int code;
            try
            {
                IParameterValueGroup inputArgs = new ParameterValueGroup();
                inputArgs.Add(TestTokens.TestStateToken, (int)argument);
                inputArgs.Add(TestTokens.ValvePositionCommand, (int)position);
                IGroup outParams;
                code = dataService.ExecuteOperation(TestConstants.OperationID, inputArgs, out outParams);
            }
            catch (Exception ex)
            {
                HandleException(ex);
                code = -1;
            }

            if (code != TestConstants.OperationSuccess)
            {
                lastOperationCode = code;
            }

            return code;
        }
    }
}
