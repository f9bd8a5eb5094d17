using System;
using System.Globalization;
using System.Runtime.InteropServices;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.AFTDPFDeepCleanRegenerationTest
{
    /// <summary>
    /// Model of the AFT DPF deep clean regeneration test: reads the test's enable and status tokens
    /// through the helper's ECU data service and runs the test operation on the ECM, with the test
    /// state as its argument (start or stop).
    /// </summary>
    [Guid("E1B34470-308B-4497-9042-7CBABCDB3616")]
    [ComVisible(true)]
    [ProgId("Torlalor.AFTDPFDeepCleanRegenerationTestModel.1")]
    [ClassInterface(ClassInterfaceType.None)]
    public class AFTDPFDeepCleanRegenerationTestModel : ECMTestHelper, IAFTDPFDeepCleanRegenerationTestModel
    {
        #region Events

        public event EventHandler<TestStatusUpdatedEventArgs> AFTDPFDeepCleanRegenerationTestStatusUpdated;

        public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        public event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

        public event EventHandler<DisplayUpdatedEventArgs> MonitorUpdated;

        public event EventHandler TestStopped;

        #endregion

        #region Members

        private IDataService dataService;

        private IECMServices ecmServices;

        private AFTDPFDeepCleanRegenerationTestState testState;

        private readonly object stateLock = new object();

        /// <summary>
        /// The last status read, so that a status is reported when it changes; null before the
        /// first read of a check or a run.
        /// </summary>
        private AFTDPFDeepCleanRegenerationTestStatus? lastStatus;

        #endregion

        /// <summary>
        /// Parameterless constructor so the class can be created through COM by its ProgId.
        /// </summary>
        public AFTDPFDeepCleanRegenerationTestModel()
        {
        }

        #region Helper

        protected override void Init(string regKeyPath)
        {
            try
            {
                base.Init(regKeyPath);

                this.dataService = GetSubSystem(typeof(IDataService), SubSystemIDs.DataService,
                    new Version(1, 1), true) as IDataService;
                this.ecmServices = GetSubSystem(typeof(IECMServices), SubSystemIDs.ECMServices,
                    new Version(1, 2), true) as IECMServices;

                this.testState = AFTDPFDeepCleanRegenerationTestState.Initialize;
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        #endregion

        #region IAFTDPFDeepCleanRegenerationTestModel

        public AFTDPFDeepCleanRegenerationTestState CurrentTestState
        {
            get { return this.testState; }
            set { this.testState = value; }
        }

        /// <summary>
        /// The ECM supports the test when its enable token reads TestIsEnabled.
        /// </summary>
        public AFTDPFDeepCleanRegenerationTestSupport IsTestSupported()
        {
            int enabled;
            if (!this.TryReadValue(AFTDPFDeepCleanRegenerationTestTokens.AFTDPFDeepCleanRegenerationTestEnable, out enabled))
            {
                this.RaiseOperationError(RunOperationEventError.ReadOperationFailed);
                return AFTDPFDeepCleanRegenerationTestSupport.NotSupported;
            }

            return enabled == AFTDPFDeepCleanRegenerationTestConstants.TestIsEnabled
                ? AFTDPFDeepCleanRegenerationTestSupport.Supported
                : AFTDPFDeepCleanRegenerationTestSupport.NotSupported;
        }

        /// <summary>
        /// Reads the ECM's status of the test, reported when it has changed: while it is inactive,
        /// or the last regeneration is complete, the test may start; any other status (a condition
        /// of the ECM, reported again, or a status that could not be read) keeps it in Precondition.
        /// </summary>
        public AFTDPFDeepCleanRegenerationTestState CheckPrecondition()
        {
            lock (this.stateLock)
            {
                if (this.testState == AFTDPFDeepCleanRegenerationTestState.Running)
                {
                    return this.testState;
                }

                AFTDPFDeepCleanRegenerationTestStatus? reported = this.lastStatus;
                AFTDPFDeepCleanRegenerationTestStatus status = this.CheckTestStatus();
                if (status == AFTDPFDeepCleanRegenerationTestStatus.Inactive || status == AFTDPFDeepCleanRegenerationTestStatus.TISComplete)
                {
                    this.testState = AFTDPFDeepCleanRegenerationTestState.Initialize;
                }
                else
                {
                    // The condition that keeps the test from starting is reported once more.
                    if (reported == status)
                    {
                        this.ReportStatus(status);
                    }

                    this.testState = AFTDPFDeepCleanRegenerationTestState.Precondition;
                }

                return this.testState;
            }
        }

        /// <summary>
        /// Starts the deep clean regeneration on the ECM and reports the status it then has. An
        /// ECM whose application state does not let the test state change refuses it.
        /// </summary>
        public AFTDPFDeepCleanRegenerationTestState StartTest()
        {
            lock (this.stateLock)
            {
                if (this.testState == AFTDPFDeepCleanRegenerationTestState.Running)
                {
                    return this.testState;
                }

                int result = this.RunOperation(OperationInputArgument.Start);
                if (result == AFTDPFDeepCleanRegenerationTestConstants.OperationSuccess)
                {
                    this.testState = AFTDPFDeepCleanRegenerationTestState.Running;
                    this.lastStatus = null;
                    this.CheckTestStatus();
                }
                else if (result == AFTDPFDeepCleanRegenerationTestConstants.InvalidApplicationState)
                {
                    this.testState = AFTDPFDeepCleanRegenerationTestState.Precondition;
                    this.ReportStatus(AFTDPFDeepCleanRegenerationTestStatus.InvalidApplicationState);
                }
                else
                {
                    this.testState = AFTDPFDeepCleanRegenerationTestState.OperationFailed;
                    this.RaiseOperationError(RunOperationEventError.StartOperationFailed);
                }

                return this.testState;
            }
        }

        /// <summary>
        /// Stops a running test on the ECM; a test that does not run is left as it is.
        /// </summary>
        public AFTDPFDeepCleanRegenerationTestState StopTest()
        {
            lock (this.stateLock)
            {
                if (this.testState != AFTDPFDeepCleanRegenerationTestState.Running)
                {
                    return this.testState;
                }

                if (this.RunOperation(OperationInputArgument.Stop) == AFTDPFDeepCleanRegenerationTestConstants.OperationSuccess)
                {
                    this.testState = AFTDPFDeepCleanRegenerationTestState.Stopped;
                    this.CheckTestStatus();
                    this.TestStopped?.Invoke(this, EventArgs.Empty);
                }
                else
                {
                    this.testState = AFTDPFDeepCleanRegenerationTestState.OperationFailed;
                    this.RaiseError(AFTDPFDeepCleanRegenerationTestError.StopOperationFailed);
                }

                return this.testState;
            }
        }

        /// <summary>
        /// Reads the ECM's status of the test and reports it when it has changed. While the test
        /// runs, a status other than Active means the ECM has ended it (complete, or a condition
        /// stopped it). A status that cannot be read is reported as a failed read and is Unknown.
        /// </summary>
        public AFTDPFDeepCleanRegenerationTestStatus CheckTestStatus()
        {
            lock (this.stateLock)
            {
                int value;
                if (!this.TryReadValue(AFTDPFDeepCleanRegenerationTestTokens.AFTDPFDeepCleanRegenerationTestStatus, out value))
                {
                    this.RaiseOperationError(RunOperationEventError.ReadOperationFailed);
                    return AFTDPFDeepCleanRegenerationTestStatus.Unknown;
                }

                var status = (AFTDPFDeepCleanRegenerationTestStatus)value;
                if (this.lastStatus != status)
                {
                    this.ReportStatus(status);
                }

                if (this.testState == AFTDPFDeepCleanRegenerationTestState.Running && status != AFTDPFDeepCleanRegenerationTestStatus.Active)
                {
                    this.testState = AFTDPFDeepCleanRegenerationTestState.Stopped;
                    this.TestStopped?.Invoke(this, EventArgs.Empty);
                }

                return status;
            }
        }

        /// <summary>
        /// Whether the test's connection to the ECM is open.
        /// </summary>
        public bool CheckConnection()
        {
            IConnection connection = this.ecmServices == null ? null : this.ecmServices.Connections.Get(ConnectionId);
            return connection != null && connection.IsConnected;
        }

        /// <summary>
        /// The token's value as the ECM gives it, for display; a failed read is reported and
        /// gives an empty value.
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
            catch (ECMServicesException ex)
            {
                HandleException(ex);
            }

            this.RaiseOperationError(RunOperationEventError.ReadOperationFailed);
            return string.Empty;
        }

        #endregion

        #region Private Methods

        private static int ToId(string token)
        {
            return int.Parse(token, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        private bool TryReadValue(string token, out int value)
        {
            value = 0;
            try
            {
                IParameter parameter = this.dataService.ReadParameter(ToId(token));
                if (parameter.LastReadStatus != ECMServicesErrorCodes.NoError)
                {
                    return false;
                }

                value = Convert.ToInt32(parameter.RawValue, CultureInfo.InvariantCulture);
                return true;
            }
            catch (ECMServicesException ex)
            {
                HandleException(ex);
                return false;
            }
            catch (FormatException ex)
            {
                HandleException(ex);
                return false;
            }
        }

        /// <summary>
        /// Runs the test operation with its test state argument (start or stop); the ECM's result,
        /// or -1 when the operation could not be run.
        /// </summary>
        private int RunOperation(OperationInputArgument argument)
        {
            IParameterValueGroup inputArgs = new Torlalor.INSITE.Kernel.DataServices.ParameterValueGroup();
            inputArgs.Add(AFTDPFDeepCleanRegenerationTestTokens.TestStateToken, (int)argument);
            try
            {
                IGroup outParams;
                return this.dataService.ExecuteOperation(AFTDPFDeepCleanRegenerationTestConstants.OperationID, inputArgs, out outParams);
            }
            catch (ECMServicesException ex)
            {
                HandleException(ex);
                return -1;
            }
        }

        private void ReportStatus(AFTDPFDeepCleanRegenerationTestStatus status)
        {
            this.lastStatus = status;
            this.AFTDPFDeepCleanRegenerationTestStatusUpdated?.Invoke(this, new TestStatusUpdatedEventArgs(status));
        }

        private void RaiseError(AFTDPFDeepCleanRegenerationTestError error)
        {
            Logger.Log(MessageType.Error, GetType().Name + ": " + error);
            this.ErrorOccurred?.Invoke(this, new ErrorOccurredEventArgs(error));
        }

        private void RaiseOperationError(RunOperationEventError error)
        {
            Logger.Log(MessageType.Error, GetType().Name + ": " + error);
            this.ErrorOccurredInOperation?.Invoke(this, new RunOperationEventArgs(error));
        }

        #endregion
    }
}
