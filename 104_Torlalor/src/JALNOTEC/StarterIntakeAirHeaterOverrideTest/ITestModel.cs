using System;
using System.Collections.Generic;
using Torlalor.JALNOTEC.Modules.Services;

namespace Torlalor.JALNOTEC.StarterIntakeAirHeaterOverrideTest
{
    /// <summary>
    /// A status of the test: the ECM's test status (its numbers), or the presenter's own.
    /// </summary>
    public enum TestStatus
    {
        Inactive = 0,
        Active = 1,
        TestLimitReached = 2,
        ActiveFaults = 3,
        TestTimerComplete = 5,
        EngineSpeedDetected = 6,
        /// <summary>A status the ECM does not answer, or none of the test's.</summary>
        Unknown = 255,
        TestNotStarted,
        TestRunning,
        Stopped,
        /// <summary>The ECM already runs the heater command chosen.</summary>
        CommandStatusCurrent,
        /// <summary>The ECM runs another heater command than the one chosen.</summary>
        CommandStatusNotCurrent,
        CommandStatusNotSupported,
        CommandStatusNotAvailable,
        /// <summary>The ECM's enable of the test reads zero: the test is not enabled.</summary>
        EnableZeroMode
    }

    /// <summary>
    /// An error of the test.
    /// </summary>
    public enum TestError
    {
        None = 0,
        MethodError = 1,
        ParameterLoadError = 2,
        FailedToReadParameterData = 0xBB80
    }

    /// <summary>
    /// The heater command chosen.
    /// </summary>
    public enum OnOffInputArgument
    {
        Off = 0,
        On = 1
    }

    /// <summary>
    /// The error codes of the test's operation results.
    /// </summary>
    public enum TestErrors
    {
        InvalidApplicationState = TestConstants.InvalidApplicationState
    }

    /// <summary>
    /// The ECM's application states the test names.
    /// </summary>
    public enum ApplicationState
    {
        InvalidApplicationState = TestConstants.InvalidApplicationState
    }

    /// <summary>
    /// The test's logic, as the presenter calls it.
    /// </summary>
    public interface ITestModel : IDisposable
    {
        /// <summary>Whether the helper's connection is open.</summary>
        bool IsECMConnected { get; }

        /// <summary>The heater command the test runs with.</summary>
        OnOffInputArgument TestInput { get; set; }

        /// <summary>Takes the ECM's services for the test.</summary>
        void Initialize(object kernel, TestIds testId, string regKeyPath);

        /// <summary>The object the model's callbacks lock on.</summary>
        object GetSyncRoot();

        void StartTest();

        void StopTest();

        /// <summary>Sends a changed heater command to the running test.</summary>
        void SetOperation(OnOffInputArgument testInput);

        /// <summary>Reads the ECM's test status and reports it.</summary>
        void UpdateTestStatus();

        /// <summary>
        /// Reads the heater's state on the ECM (0 off, 1 on): a ResultStrings value tells how.
        /// </summary>
        string RetrieveTestStatus(out int dataValue);

        /// <summary>The monitor parameters the ECM supports, with their grid columns.</summary>
        Dictionary<string, int> LoadMonitorGridParameters();

        /// <summary>The display name and unit of the first parameter named; false when unknown.</summary>
        bool GetParameterInformation(string[] ids, out string displayName, out string displayUnits);

        void SubscribeToOperationComplete(EventHandler<RunOperationEventArgs> handler);

        void SubscribeToMonitorUpdate(EventHandler<MonitorUpdatedEventArgs> handler);

        void SubscribeToStatusUpdate(EventHandler<TestStatusUpdatedEventArgs> handler);

        void SubscribeToErrors(EventHandler<ErrorOccurredEventArgs> handler);

        /// <summary>Stops following the ECM's values.</summary>
        void UnSubscribeToRefreshStatus();

        void UnSubscribeToOperationComplete();

        void UnSubscribeToMonitorUpdate();

        void UnSubscribeToStatusUpdate();

        void UnSubscribeToErrors();
    }
}
