using System;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.Kernel.DataServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.IgnitionSystemOverrideTest
{
    /// <summary>
    /// The test's logic: runs the test operation with the test state and the coils requested in
    /// ToolOverride (a bit a coil, coil 1 the lowest) to start the test, and with the coils to
    /// restore to stop it, and reads the status the ECM reports.
    /// </summary>
    [Guid("6B1D2F40-0590-4C3A-9E59-0590C0590001")]
    [ComVisible(true)]
    [ProgId("Torlalor.IgnitionSystemOverrideTestModel.1")]
    [ClassInterface(ClassInterfaceType.None)]
    public class TestModel : ECMTestHelper, ITestModel
    {
        private IECUDataService dataService;
        private uint[] overriddenCoils = new uint[0];

        public TestModel()
        {
            this.CurrentTestState = TestState.Initialize;
            this.TestStatus = TestStatus.Unknown;
        }

        public event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;

        public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        public event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

        public event EventHandler TestStopped;

        public TestStatus TestStatus { get; set; }

        public TestState CurrentTestState { get; set; }

        protected override void Init(string regKeyPath)
        {
            try
            {
                base.Init(regKeyPath);
                this.dataService = (IECUDataService)this.GetSubSystem(typeof(IECUDataService), SubSystemIDs.DataService, new Version(1, 1), true);
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }
        }

        /// <summary>
        /// The helper's connection to the ECM is open.
        /// </summary>
        public bool CheckConnection()
        {
            IConnection connection = this.ECMServices == null ? null : this.ECMServices.Connections.Get(this.ConnectionId);
            return this.dataService != null && connection != null && connection.IsConnected;
        }

        /// <summary>
        /// An ECM that does not give the test's status runs an application the test is not for;
        /// else the status it reports is taken.
        /// </summary>
        public TestState CheckPrecondition()
        {
            int value;
            this.CurrentTestState = this.TryReadValue(TestTokens.TestStatus, out value) ? TestState.Precondition : TestState.InvalidAppState;
            if (this.CurrentTestState == TestState.Precondition)
            {
                this.TestStatus = ToTestStatus(value);
                this.OnTestStatusUpdated();
            }

            return this.CurrentTestState;
        }

        /// <summary>
        /// Runs the start with the coils in ToolOverride; once the ECM takes it the test runs and
        /// the status it then reports is taken. A running test, or an application the test is not
        /// for, starts nothing; without the connection nothing is sent and the start is reported.
        /// </summary>
        public TestState StartTest(uint[] ignitionCoillist)
        {
            if (this.CurrentTestState == TestState.Running || this.CurrentTestState == TestState.InvalidAppState)
            {
                return this.CurrentTestState;
            }

            if (!this.CheckConnection() || !this.RunOperation(OperationInputArgument.Start, ignitionCoillist))
            {
                this.CurrentTestState = TestState.OperationFailed;
                this.ErrorOccurredInOperation?.Invoke(this, new RunOperationEventArgs(RunOperationEventError.StartOperationFailed));
                return this.CurrentTestState;
            }

            this.overriddenCoils = ignitionCoillist;
            this.CurrentTestState = TestState.Running;
            this.CheckTestStatus();
            return this.CurrentTestState;
        }

        /// <summary>
        /// Runs the stop with the coils to restore to Normal; a stop the ECM does not take, or one
        /// without the connection, is reported and leaves the test running.
        /// </summary>
        public TestState StopTest(uint[] ignitionCoilList)
        {
            if (this.CurrentTestState != TestState.Running)
            {
                return this.CurrentTestState;
            }

            if (!this.CheckConnection() || !this.RunOperation(OperationInputArgument.Stop, ignitionCoilList))
            {
                this.OnErrorOccurred(TestError.StopOperationFailed);
                return this.CurrentTestState;
            }

            this.overriddenCoils = new uint[0];
            this.CurrentTestState = TestState.Stopped;
            this.CheckTestStatus();
            this.TestStopped?.Invoke(this, EventArgs.Empty);
            return this.CurrentTestState;
        }

        /// <summary>
        /// The parameter's display name from the metadata (its id without the connection's ECU) and
        /// its value as the ECM gives it (null when it cannot be read: the failure is reported).
        /// </summary>
        public ParameterDisplayInfo GetParameterDisplayInfo(string parameterId)
        {
            ParameterDisplayInfo info = new ParameterDisplayInfo { DisplayName = parameterId };
            try
            {
                int ecuType = this.ECMServices.Connections.Get(this.ConnectionId).Systems[0].GetECU(this.ModuleId).ECUType;
                info.DisplayName = this.ECMServices.MetadataServices.GetParameterDisplayNameInEnglish(ToId(parameterId), ecuType);
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }

            info.ValueText = this.GetDisplayValue(parameterId);
            return info;
        }

        /// <summary>
        /// The token's value as the ECM gives it for display; null when it cannot be read (the
        /// failure is reported).
        /// </summary>
        public string GetDisplayValue(string tokenId)
        {
            try
            {
                IParameter parameter = this.dataService.ReadParameter(ToId(tokenId));
                if (parameter.LastReadStatus == ECMServicesErrorCodes.NoError)
                {
                    return parameter.DisplayValue;
                }
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }

            this.OnErrorOccurred(TestError.FailedToReadParameterData);
            return null;
        }

        /// <summary>
        /// Reads the status the ECM reports, keeps it and reports it; Unknown when it cannot be
        /// read (the failure is reported) or is none of the test's.
        /// </summary>
        public TestStatus CheckTestStatus()
        {
            int value;
            if (!this.TryReadValue(TestTokens.TestStatus, out value))
            {
                this.TestStatus = TestStatus.Unknown;
                this.OnErrorOccurred(TestError.FailedToReadTestStatusEnum);
                return this.TestStatus;
            }

            this.TestStatus = ToTestStatus(value);
            this.OnTestStatusUpdated();
            return this.TestStatus;
        }

        public string GetAdvancedMessages()
        {
            return string.Format(CultureInfo.CurrentCulture, "{0}   {1}{2}{3}   {4}{2}",
                LanguageResources.Text("CoilsInToolOverride"), string.Join(TestConstants.Comma + TestConstants.space, this.overriddenCoils),
                Environment.NewLine, LanguageResources.Text("LastStatus"), this.TestStatus);
        }

        private static int ToId(string token)
        {
            return int.Parse(token, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        private static TestStatus ToTestStatus(int value)
        {
            return Enum.IsDefined(typeof(TestStatus), value) ? (TestStatus)value : TestStatus.Unknown;
        }

        private bool TryReadValue(string token, out int value)
        {
            value = 0;
            try
            {
                IParameter parameter = this.dataService.ReadParameter(ToId(token));
                if (parameter.LastReadStatus == ECMServicesErrorCodes.NoError)
                {
                    value = Convert.ToInt32(Convert.ToDouble(Convert.ToString(parameter.RawValue, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture));
                    return true;
                }
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }

            return false;
        }

        /// <summary>
        /// Runs the test operation with the test state and the coils (a bit a coil); true when the
        /// ECM accepted it.
        /// </summary>
        private bool RunOperation(OperationInputArgument argument, uint[] coils)
        {
            try
            {
                IParameterValueGroup inputArgs = new ParameterValueGroup();
                inputArgs.Add(TestTokens.TestStateToken, (int)argument);
                inputArgs.Add(TestTokens.ISOTStateRequested, coils.Aggregate(0, (mask, coil) => mask | (1 << ((int)coil - 1))));
                IGroup outParams;
                return this.dataService.ExecuteOperation(TestConstants.OperationID, inputArgs, out outParams) == TestConstants.OperationSuccess;
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
                return false;
            }
        }

        private void OnTestStatusUpdated()
        {
            this.TestStatusUpdated?.Invoke(this, new TestStatusUpdatedEventArgs(this.TestStatus));
        }

        private void OnErrorOccurred(TestError error)
        {
            this.ErrorOccurred?.Invoke(this, new ErrorOccurredEventArgs(error));
        }
    }
}
