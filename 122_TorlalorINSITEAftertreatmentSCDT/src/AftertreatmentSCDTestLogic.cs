using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Threading;
using Torlalor.INSITE.CNL.Common;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.AftertreatmentSCDTest
{
    /// <summary>
    /// The logic of the aftertreatment SCD test page (its helper): checks that the ECM gives the
    /// test's parameters, starts the test on the ECM and retrieves its data while the ECM records,
    /// then stops the record once the ECM has ended the test. It publishes the monitors' progress
    /// and the ECM's test status to the page, and reports what fails.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Torlalor.AftertreatmentSCDTestLogic.1")]
    [Guid("C23D5445-45F1-4F71-8057-4459BB8BBD95")]
    public sealed class AftertreatmentSCDTestLogic : ECMTestHelper, IProvideEventPublisher
    {
        /// <summary>
        /// The test's status on the ECM: 0 inactive, 1 recording, 2 complete. The part names no
        /// ids: the test's are in its range.
        /// </summary>
        public const int StatusToken = 0x01220001;

        /// <summary>
        /// The test's operation, known to the ECM by the test's name; it takes the test state.
        /// </summary>
        public const int OperationId = 0x01220002;

        /// <summary>
        /// The test state the operation takes: 0 start, 1 stop.
        /// </summary>
        public const int TestStateToken = 16788037;

        /// <summary>
        /// How often (ms) the data of the running test are retrieved.
        /// </summary>
        public const int RetrievePeriod = 1000;

        private const int StartTestState = 0;
        private const int StopTestState = 1;
        private const int Recording = 1;
        private const int OperationSuccess = 0;

        private readonly SCDTestEventPublisher eventPublisher = new SCDTestEventPublisher();
        private readonly object sync = new object();
        private IDataService dataService;
        private Timer retrieveTimer;
        private bool running;

        public AftertreatmentSCDTestLogic()
        {
        }

        /// <summary>
        /// Raised with each error of the test, for the page's error grid.
        /// </summary>
        public event SCDTestErrorEventHandler ErrorOccurred;

        /// <summary>
        /// The parameters the test retrieves, the ECM's test status first; the page gives them.
        /// </summary>
        public string[] ParameterList { get; set; }

        /// <summary>
        /// Whether the test runs: started on the ECM and not yet stopped.
        /// </summary>
        public bool IsRunning
        {
            get
            {
                lock (sync)
                {
                    return running;
                }
            }
        }

        public SCDTestEventPublisher GetEventPublisher()
        {
            return eventPublisher;
        }

        protected override void Init(string regKeyPath)
        {
            try
            {
                dataService = GetSubSystem(typeof(IDataService), SubSystemIDs.DataService, new Version(1, 1), true) as IDataService;
            }
            catch (InvalidOperationException ex)
            {
                HandleException(ex);
            }
        }

        /// <summary>
        /// The test ends with the page.
        /// </summary>
        protected override void UnLoad()
        {
            ResetLogic();
            eventPublisher.UnsubscribeAll();
        }

        /// <summary>
        /// Readies the monitors: the ECM must give each of the test's parameters; one it does not
        /// give is reported. A running test keeps its monitors.
        /// </summary>
        public bool InitializeMonitorLogic()
        {
            lock (sync)
            {
                if (running)
                {
                    return true;
                }

                foreach (string token in ParameterList)
                {
                    if (null == Read(token))
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Starts the test on the ECM and the retrieval of its data; a test that runs already is
        /// not started again.
        /// </summary>
        public bool Start()
        {
            lock (sync)
            {
                if (running)
                {
                    return true;
                }

                if (!RunOperation(StartTestState))
                {
                    return false;
                }
                running = true;
                retrieveTimer = new Timer(Retrieve, null, 0, RetrievePeriod);
                return true;
            }
        }

        /// <summary>
        /// Ends the test so that it can run again: a test that runs stops retrieving and is
        /// stopped on the ECM, whose status is then reported.
        /// </summary>
        public void ResetLogic()
        {
            lock (sync)
            {
                if (!running)
                {
                    return;
                }

                EndRetrieval();
                if (RunOperation(StopTestState))
                {
                    IParameter status = Read(ParameterList[0]);
                    if (null != status)
                    {
                        ReportStatus(status);
                    }
                }
            }
        }

        /// <summary>
        /// Retrieves the test's data while the ECM records: the monitor of the retrieval runs.
        /// Once the ECM's status is another, the data are retrieved and the record is stopped on
        /// the ECM. Data that cannot be read, or a record that cannot be stopped, end the test as
        /// a failed access to the ECM.
        /// </summary>
        private void Retrieve(object state)
        {
            lock (sync)
            {
                if (!running)
                {
                    return;
                }

                IParameter status = null;
                foreach (string token in ParameterList)
                {
                    IParameter parameter = Read(token);
                    if (null == parameter)
                    {
                        EndRetrieval();
                        new Error().LogError((int)EventIDs.GetDataFailed, Text(Resources.IDS_ERR_READ_PARAMETER, token));
                        return;
                    }
                    status = status ?? parameter;
                }
                ReportStatus(status);

                if (Recording == Convert.ToInt32(status.RawValue, CultureInfo.InvariantCulture))
                {
                    Publish(MonitorId.RetrieveData, MonitorStatus.Running);
                    return;
                }

                EndRetrieval();
                Publish(MonitorId.RetrieveData, MonitorStatus.Complete);
                Publish(MonitorId.StopRecord, MonitorStatus.Running);
                if (RunOperation(StopTestState))
                {
                    Publish(MonitorId.StopRecord, MonitorStatus.Complete);
                }
                else
                {
                    new Error().LogError((int)EventIDs.GetDataFailed, Text(Resources.IDS_ERR_OPERATION, StopTestState));
                }
            }
        }

        private void EndRetrieval()
        {
            running = false;
            retrieveTimer.Dispose();
            retrieveTimer = null;
        }

        private void ReportStatus(IParameter status)
        {
            eventPublisher.Publish(new TestStatusUpdatedEventArgs(Text(Resources.IDS_ECM_STATUS, status.DisplayValue)), EventIDs.TestStatusUpdated);
        }

        private void Publish(MonitorId monitorId, MonitorStatus monitorStatus)
        {
            eventPublisher.Publish(new MonitorUpdatedEventArgs(new SCDTestMonitor(monitorId, monitorStatus)), EventIDs.MonitorUpdated);
        }

        /// <summary>
        /// A parameter as the ECM gives it; one that cannot be read is reported, and is null.
        /// </summary>
        private IParameter Read(string token)
        {
            try
            {
                IParameter parameter = null == dataService ? null : dataService.ReadParameter(int.Parse(token, CultureInfo.InvariantCulture));
                if (null != parameter && ECMServicesErrorCodes.NoError == parameter.LastReadStatus)
                {
                    return parameter;
                }
            }
            catch (ECMServicesException ex)
            {
                HandleException(ex);
            }
            RaiseError(Resources.IDS_ERR_READ_PARAMETER, token);
            return null;
        }

        /// <summary>
        /// Runs the test's operation with the test state; one the ECM does not run is reported.
        /// </summary>
        private bool RunOperation(int testState)
        {
            int result = -1;
            if (null != dataService)
            {
                IParameterValueGroup inputArgs = new Torlalor.INSITE.Kernel.DataServices.ParameterValueGroup();
                inputArgs.Add(TestStateToken, testState);
                try
                {
                    IGroup outParams;
                    result = dataService.ExecuteOperation(OperationId, inputArgs, out outParams);
                }
                catch (ECMServicesException ex)
                {
                    HandleException(ex);
                }
            }
            if (OperationSuccess != result)
            {
                RaiseError(Resources.IDS_ERR_OPERATION, result);
                return false;
            }
            return true;
        }

        private void RaiseError(string id, object argument)
        {
            SCDTestErrorEventHandler handler = ErrorOccurred;
            if (null != handler)
            {
                handler(new AftertreatmentSCDTestString(id, Text(id, argument)));
            }
        }

        private static string Text(string id, object argument)
        {
            return string.Format(CultureInfo.CurrentCulture, Resources.ResourceManager.GetString(id), argument);
        }
    }
}
