/*
 * Declares the contract a fuel control valve test model offers its presenter: events that report
 * status, errors, monitor values and stopping, properties for the test's status and lifecycle
 * state, and methods that start or stop the test, read its status and set up monitored parameters.
 */
using Torlalor.JALNOTEC.CNL.Events;
using Torlalor.JALNOTEC.CNL.SpecialFeatures;
using System;
using System.Collections.Generic;

namespace Torlalor.JALNOTEC.FuelControlValveTest
{
    public interface ITestModel
    {
        

        #region Events

        event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;
        event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;
        /// <summary>
        /// Reported with RunOperationEventArgs rather than ErrorOccurredEventArgs.
        /// </summary>
        event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;
        event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;
        event EventHandler TestStopped;

        #endregion

        #region Getter and Setter Methods

        List<string> SupportedMonitorParametersList { get; }
        /// <summary>
        /// Holds a TestStatusEnum value such as TEST_PASS, separate from the TestState lifecycle
        /// value below.
        /// </summary>
        TestStatusEnum TestStatus { get; set; }

        TestState CurrentTestState { get; set; }


        #endregion

        #region Public Methods        

        /// <summary>
        /// Returns a TestState for the outcome of the call.
        /// </summary>
        TestState StartTest();
        TestState StopTest();
        ParameterDisplayInfo GetParameterDisplayInfo(string parameterId);
        TestStatusEnum CheckTestStatus();
        void SetMonitorParameters();
        void AddParametersToMonitorManager();
        string GetStatusParameterDisplayValue();
        bool IsBatteryConservationEnabled();
        
        #endregion

    }
}
