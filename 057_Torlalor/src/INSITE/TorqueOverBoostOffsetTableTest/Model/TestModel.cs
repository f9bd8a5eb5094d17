using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Monitors;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.JALNOTEC.CNL.SpecialFeatures;
using Torlalor.JALNOTEC.TorqueOverBoostOffsetTableTest;
using Group = Torlalor.JALNOTEC.CNL.SpecialFeatures.ParameterHelper.Group;
using IGroup = Torlalor.JALNOTEC.CNL.SpecialFeatures.ParameterHelper.IGroup;
using IParameterValueGroup = Torlalor.JALNOTEC.CNL.SpecialFeatures.ParameterHelper.IParameterValueGroup;

namespace Torlalor.INSITE.TorqueOverBoostOffsetTableTest.Model
{
    /// <summary>
    /// The ECM side of the torque-over-boost offset table test: it reads the monitors, the
    /// adjustable parameters and the offset table (eight intake manifold pressures by two supply
    /// gas methane percentages) from the ECM, writes them to its RAM, copies RAM to EEPROM, sets
    /// the run location and follows the monitors while the test runs. Its events are raised on the
    /// thread that loaded it (the page's).
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("6B0F2C57-3E51-4D8A-9C0E-57A1D4E60571")]
    [ProgId("Torlalor.TorqueOverBoostOffsetTableTestModel.1")]
    public class TestModel : ECMTestHelper, ITestModel
    {
        private static readonly string[] MonitorTokens =
        {
            TestTokens.EngineSpeed_token, TestTokens.KiloWattLoad_token, TestTokens.IntakeManifoldPressure_Token,
            TestTokens.SensedSupplyGasMethanePercent_token, TestTokens.TorqueOverBoostCompensation_Token
        };

        private static readonly string[] AdjustableTokens =
        {
            TestTokens.TorqueOverBoostLoopGain_token, TestTokens.TorqueOverBoostManualOffset_token,
            TestTokens.TorqueOverBoostCompensationUpperLimit_Token, TestTokens.TorqueOverBoostCompensationLowerLimit_Token
        };

        private readonly List<string> monitorParameters = new List<string>();
        private readonly List<string> adjustableParameters = new List<string>();
        private readonly List<string> intakeManifoldParameters = new List<string>();
        private readonly List<string> supplyGasParameters = new List<string>();
        private readonly List<string> torqueOverBoostOffsetParameters = new List<string>();
        private readonly List<IMonitor> runningMonitors = new List<IMonitor>();
        private IECUDataService dataService;
        private IMonitorManager monitorManager;
        private TestStatus testStatus;

        /// <summary>
        /// A window of the thread that loaded the model (the page's): the monitors' values are
        /// handed to that thread through it.
        /// </summary>
        private Control invoker;

        public TestModel()
        {
            CurrentTestState = TestState.Initialize;
        }

        public event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;

        public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        public event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

        public event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        public event EventHandler TestStopped;

        public List<string> SupportedMonitorParametersList
        {
            get { return monitorParameters; }
        }

        public List<string> SupportedAdjustableParametersList
        {
            get { return adjustableParameters; }
        }

        public List<string> SupportedIntakeManifoldParametersList
        {
            get { return intakeManifoldParameters; }
        }

        public List<string> SupportedSupplyGasParametersList
        {
            get { return supplyGasParameters; }
        }

        public List<string> SupportedTorqueOverBoostOffsetParametersList
        {
            get { return torqueOverBoostOffsetParameters; }
        }

        public TestStatus TestStatus
        {
            get
            {
                return testStatus;
            }

            set
            {
                testStatus = value;
                TestStatusUpdated?.Invoke(this, new TestStatusUpdatedEventArgs(value));
            }
        }

        public TestState CurrentTestState { get; set; }

        public int CAFMNLD_OriginalValue { get; set; }

        /// <summary>
        /// Takes the kernel's services and the parameters of each section that the ECM's metadata
        /// has: the pressures are the codes 15911-15918, the methane percentages 15919-15920 and
        /// the offsets 15921-15936 (offset n of the table at 15920 + n).
        /// </summary>
        protected override void Init(string regKeyPath)
        {
            try
            {
                base.Init(regKeyPath);
                invoker = new Control();
                invoker.CreateControl();
                dataService = (IECUDataService)GetSubSystem(typeof(IECUDataService), SubSystemIDs.DataService, new Version(1, 1), true);
                monitorManager = (IMonitorManager)GetSubSystem(typeof(IMonitorManager), SubSystemIDs.MonitorManager, new Version(1, 0), true);
                monitorManager.DataChanged += OnMonitorDataChanged;
                AddSupported(monitorParameters, MonitorTokens);
                AddSupported(adjustableParameters, AdjustableTokens);
                AddSupported(intakeManifoldParameters, Codes(TestTokens.IntakeManifoldPressure1_token, 8));
                AddSupported(supplyGasParameters, Codes(TestTokens.SupplyGasMethanePercent1_token, 2));
                AddSupported(torqueOverBoostOffsetParameters, Codes(TestTokens.TorqueOverBoostOffset1_token, 16));
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        protected override void UnLoad()
        {
            StopMonitors();
            if (monitorManager != null)
            {
                monitorManager.DataChanged -= OnMonitorDataChanged;
            }

            if (invoker != null)
            {
                invoker.Dispose();
            }

            base.UnLoad();
        }

        #region Test

        /// <summary>
        /// Runs the ECM from RAM, so that the values written go to RAM, and follows the monitors.
        /// A run location the ECM does not take is reported and leaves the test OperationFailed;
        /// a running test is not started again.
        /// </summary>
        public TestState StartTest()
        {
            if (CurrentTestState == TestState.Running)
            {
                return CurrentTestState;
            }

            if (!TryWrite(TestTokens.Run_Location_token, TestConstants.DevMode))
            {
                CurrentTestState = TestState.OperationFailed;
                ErrorOccurredInOperation?.Invoke(this, new RunOperationEventArgs(RunOperationEventError.StartOperationFailed));
                return CurrentTestState;
            }

            CurrentTestState = TestState.Running;
            foreach (string token in monitorParameters)
            {
                IMonitor monitor = monitorManager.GetMonitor(token);
                runningMonitors.Add(monitor);
                monitor.Start(TestConstants.MonitorPollingRate, TestConstants.MonitorUpdateRate);
            }
            return CurrentTestState;
        }

        /// <summary>
        /// Puts the ECM back to its default run location and ends the monitors. A run location the
        /// ECM does not take is reported and leaves the test running.
        /// </summary>
        public TestState StopTest()
        {
            if (CurrentTestState != TestState.Running)
            {
                return CurrentTestState;
            }

            if (!TryWrite(TestTokens.Run_Location_token, TestConstants.DefaultMode))
            {
                OnErrorOccurred(TestError.StopOperationFailed);
                return CurrentTestState;
            }

            StopMonitors();
            CurrentTestState = TestState.Stopped;
            TestStopped?.Invoke(this, EventArgs.Empty);
            return CurrentTestState;
        }

        public void setRAMMode(bool runFromRAM)
        {
            TryWrite(TestTokens.Run_Location_token, runFromRAM ? TestConstants.DevMode : TestConstants.DefaultMode);
        }

        public void setDefaultMode()
        {
            setRAMMode(false);
        }

        /// <summary>
        /// Runs the test's operation with the RAM-to-EEPROM command, which has the ECM keep the
        /// values in RAM; one the ECM does not run is reported (SaveOperationFailed).
        /// </summary>
        public void issueCopyRAMToEECommand()
        {
            int answer;
            try
            {
                IParameterValueGroup inputArgs = new Torlalor.JALNOTEC.CNL.SpecialFeatures.ParameterHelper.ParameterValueGroup();
                inputArgs.Add(TestTokens.StateToken, TestTokens.RAMToEEToken);
                Torlalor.INSITE.Kernel.ECMServicesAPI.IGroup outParams;
                answer = dataService.ExecuteOperation(TestConstants.OperationID, inputArgs, out outParams);
            }
            catch (Exception ex)
            {
                HandleException(ex);
                answer = -1;
            }

            if (answer != TestConstants.OperationSuccess)
            {
                OnErrorOccurred(TestError.SaveOperationFailed);
            }
        }

        /// <summary>
        /// The values are saved while the engine is stopped.
        /// </summary>
        public bool CheckPreSaveCondition()
        {
            return GetEngineSpeed() == 0;
        }

        /// <summary>
        /// On a simulator the key is turned off and on by stopping its engine and running it at
        /// its speed again; an ECM's key is the user's.
        /// </summary>
        public void KeySwitchOnOff()
        {
            if (IsSimulatorConnection())
            {
                SetEngineSpeed(TestConstants.SimulatorZeroEngineSpeed);
                SetEngineSpeed(TestConstants.SimulatorOrgEngineSpeed);
            }
        }

        #endregion

        #region Parameters

        public ParameterDisplayInfo GetParameterDisplayInfo(string parameterId)
        {
            try
            {
                IMetadataServices metadata = ECMServices.MetadataServices;
                int id = ToId(parameterId);
                IParameterDefinition definition = metadata.ParameterDefinitions.GetParameterDefinition(EcuType, id);
                string unit = definition == null ? string.Empty : metadata.GetUnitShortNameInEnglish(definition.UnitId);
                return new ParameterDisplayInfo(metadata.GetParameterDisplayNameInEnglish(id, EcuType), unit);
            }
            catch (Exception ex)
            {
                HandleException(ex);
                return new ParameterDisplayInfo(parameterId, string.Empty);
            }
        }

        /// <summary>
        /// The value as the ECM gives it; null when it cannot be read.
        /// </summary>
        public string GetDisplayValue(string tokenId)
        {
            IParameter parameter = ReadParameter(ToId(tokenId));
            return parameter == null ? null : parameter.DisplayValue;
        }

        /// <summary>
        /// The engine speed (rpm); -1 when it cannot be read.
        /// </summary>
        public int GetEngineSpeed()
        {
            return ReadRaw(TestTokens.EngineSpeed_token);
        }

        public void SetEngineSpeed(string val)
        {
            TryWrite(ToId(TestTokens.EngineSpeed_token), val);
        }

        /// <summary>
        /// The manual methane number; 0 when manual methane is disabled, -1 when it cannot be
        /// read.
        /// </summary>
        public int GetAN_MNPENvalue()
        {
            return ReadRaw(TestTokens.AN_MNPEN_token);
        }

        public int Get_C_AFMNLD_value()
        {
            return ReadRaw(TestTokens.C_AFMNLD_token);
        }

        public void set_C_AFMNLD_value(string val)
        {
            TryWrite(ToId(TestTokens.C_AFMNLD_token), val);
        }

        public int getTestEnableParmValue()
        {
            return ReadRaw(TestTokens.TestEnable);
        }

        public string GetMaxIntakeParmMaxmLimit()
        {
            IParameter parameter = ReadParameter(TestTokens.IntakeParmMAxLimit);
            return parameter == null ? null : parameter.DisplayValue;
        }

        public string GetMaxSupplyGasParmLimit()
        {
            IParameter parameter = ReadParameter(TestTokens.SupplyGasMethaneMAxLimit);
            return parameter == null ? null : parameter.DisplayValue;
        }

        /// <summary>
        /// Writes the value to the ECM's RAM. An offset outside the torque-over-boost compensation
        /// limits, or a pressure or methane percentage above its maximum, is not written: limit
        /// gives the id of the limit parameter it breaks (0 otherwise). A write the ECM does not
        /// take returns false.
        /// </summary>
        public bool SetParameterValue(int parameterId, string desiredValue, out int limit, bool ValueIsRaw = false)
        {
            limit = 0;
            double value;
            if (!double.TryParse(desiredValue, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
            {
                return false;
            }

            string token = parameterId.ToString(CultureInfo.InvariantCulture);
            if (torqueOverBoostOffsetParameters.Contains(token))
            {
                limit = BrokenLimit(value, ToId(TestTokens.TorqueOverBoostCompensationLowerLimit_Token), ToId(TestTokens.TorqueOverBoostCompensationUpperLimit_Token));
            }
            else if (intakeManifoldParameters.Contains(token))
            {
                limit = BrokenLimit(value, 0, TestTokens.IntakeParmMAxLimit);
            }
            else if (supplyGasParameters.Contains(token))
            {
                limit = BrokenLimit(value, 0, TestTokens.SupplyGasMethaneMAxLimit);
            }

            return limit == 0 && TryWrite(parameterId, desiredValue, ValueIsRaw);
        }

        /// <summary>
        /// Writes every value of the group to the ECM's RAM; the parameters it could not write are
        /// reported (FailedToReadParameterData).
        /// </summary>
        public void RestoreAllOriginalValues(IParameterValueGroup igroup)
        {
            bool failed = false;
            foreach (KeyValuePair<int, object> value in igroup)
            {
                failed |= !TryWrite(value.Key, Convert.ToString(value.Value, CultureInfo.CurrentCulture));
            }

            if (failed)
            {
                OnErrorOccurred(TestError.FailedToReadParameterData);
            }
        }

        public IGroup ReadAllTorqueParams()
        {
            return ReadAll(torqueOverBoostOffsetParameters);
        }

        public IGroup ReadAllIntakeManifoldParms()
        {
            return ReadAll(intakeManifoldParameters);
        }

        public IGroup ReadAllSGMPParms()
        {
            return ReadAll(supplyGasParameters);
        }

        public IGroup ReadAllAdjusatableParms()
        {
            return ReadAll(adjustableParameters);
        }

        public bool IsSimulatorConnection()
        {
            IConnection connection = Connection;
            return connection != null && connection.ConnectionType == ConnectionType.Simulator;
        }

        public bool IsConnectionActive()
        {
            IConnection connection = Connection;
            return connection != null && connection.IsConnected;
        }

        #endregion

        private IConnection Connection
        {
            get
            {
                try
                {
                    return ECMServices.Connections.Get(ConnectionId);
                }
                catch (Exception ex)
                {
                    HandleException(ex);
                    return null;
                }
            }
        }

        private int EcuType
        {
            get { return ECMServices.Connections.Get(ConnectionId).Systems[0].GetECU(ModuleId).ECUType; }
        }

        private static int ToId(string token)
        {
            return int.Parse(token, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The count codes that follow one another from the first.
        /// </summary>
        private static IEnumerable<string> Codes(string first, int count)
        {
            return Enumerable.Range(ToId(first), count).Select(id => id.ToString(CultureInfo.InvariantCulture));
        }

        private void AddSupported(List<string> list, IEnumerable<string> tokens)
        {
            foreach (string token in tokens)
            {
                if (ECMServices.MetadataServices.ParameterDefinitions.IsParameterSupported(EcuType, ToId(token)))
                {
                    list.Add(token);
                }
            }
        }

        /// <summary>
        /// The id of the limit parameter (minimum, maximum) that the value breaks; 0 when it
        /// breaks none. A minimum id of 0: no minimum.
        /// </summary>
        private int BrokenLimit(double value, int minimumId, int maximumId)
        {
            double maximum;
            if (ReadNumber(maximumId, out maximum) && value > maximum)
            {
                return maximumId;
            }

            double minimum;
            return minimumId != 0 && ReadNumber(minimumId, out minimum) && value < minimum ? minimumId : 0;
        }

        private bool ReadNumber(int id, out double value)
        {
            value = 0;
            IParameter parameter = ReadParameter(id);
            return parameter != null && double.TryParse(parameter.DisplayValue, NumberStyles.Float, CultureInfo.CurrentCulture, out value);
        }

        private int ReadRaw(string token)
        {
            IParameter parameter = ReadParameter(ToId(token));
            int value;
            return parameter != null && int.TryParse(Convert.ToString(parameter.RawValue, CultureInfo.InvariantCulture), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : -1;
        }

        /// <summary>
        /// The parameter as the ECM gives it; null when it cannot be read.
        /// </summary>
        private IParameter ReadParameter(int id)
        {
            try
            {
                IParameter parameter = dataService.ReadParameter(id);
                if (parameter != null && parameter.LastReadStatus == ECMServicesErrorCodes.NoError)
                {
                    return parameter;
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            return null;
        }

        /// <summary>
        /// The parameters read, in the list's order; one that cannot be read is reported
        /// (FailedToReadParameterData) and the group says so.
        /// </summary>
        private IGroup ReadAll(List<string> tokens)
        {
            var parameters = new List<IParameter>();
            foreach (string token in tokens)
            {
                IParameter parameter = ReadParameter(ToId(token));
                if (parameter == null)
                {
                    OnErrorOccurred(TestError.FailedToReadParameterData);
                    return new Group(parameters, ECMServicesErrorCodes.DatalinkError);
                }
                parameters.Add(parameter);
            }
            return new Group(parameters, ECMServicesErrorCodes.NoError);
        }

        private bool TryWrite(int id, string value, bool valueIsRaw = false)
        {
            try
            {
                dataService.WriteParameter(id, (object)value, valueIsRaw, false);
                return true;
            }
            catch (Exception ex)
            {
                HandleException(ex);
                return false;
            }
        }

        private void StopMonitors()
        {
            foreach (IMonitor monitor in runningMonitors)
            {
                try
                {
                    monitor.Stop();
                }
                catch (Exception ex)
                {
                    HandleException(ex);
                }
            }
            runningMonitors.Clear();
        }

        /// <summary>
        /// A new value while the test runs, handed to the page's thread and read there again
        /// through the data service (so a value that comes late is never an old one). Values that
        /// come after the test ended are dropped.
        /// </summary>
        private void OnMonitorDataChanged(object sender, MonitorDataChangedEventArgs e)
        {
            string token = e.ParameterToken;
            Control target = invoker;
            if (!monitorParameters.Contains(token) || target == null || !target.IsHandleCreated || target.IsDisposed)
            {
                return;
            }

            target.BeginInvoke((MethodInvoker)delegate
            {
                if (CurrentTestState != TestState.Running)
                {
                    return;
                }

                string value = GetDisplayValue(token);
                if (value == null)
                {
                    ErrorOccurredInOperation?.Invoke(this, new RunOperationEventArgs(RunOperationEventError.ReadOperationFailed));
                    return;
                }
                MonitorUpdated?.Invoke(this, new MonitorUpdatedEventArgs(token, value));
            });
        }

        private void OnErrorOccurred(TestError error)
        {
            ErrorOccurred?.Invoke(this, new ErrorOccurredEventArgs(error));
        }
    }
}
