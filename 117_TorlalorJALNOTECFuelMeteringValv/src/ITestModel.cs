using System;

namespace Torlalor.JALNOTEC.FuelMeteringValveInjectorOverride
{
    /// <summary>
    /// Provides an interface for the test's model.
    /// </summary>
    public interface ITestModel
    {
        /// <summary>
        /// Invokes application services to check connectivity within the ECM
        /// </summary>
        bool CheckConnection();

        /// <summary>
        /// Invokes application services to start a test.
        /// </summary>
        /// <remarks>
        /// <para>Invoke the ECM Services operation.</para>
        /// </remarks>
        TestState StartTest(uint[] list);

        /// <summary>
        /// Invokes application services to stop a test.
        /// </summary>
        /// <remarks>
        /// <para>Invoke the ECM Services operation.</para>
        /// </remarks>
        TestState StopTest(uint[] list);

        /// <summary>
        /// Gives the display value for the given message.
        /// </summary>
        string GetDisplayValue(int tokenId);

        /// <summary>
        /// Checks the current state of the test.
        /// </summary>
        TestStatus CheckTestStatus();

        /// <summary>
        /// Occurs when the test status is updated.
        /// </summary>
        event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;

        /// <summary>
        /// Occurs when an error occurs on the test.
        /// </summary>
        event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        /// <summary>
        /// Occurs when the monitor is updated.
        /// </summary>
        event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        /// <summary>
        /// Occurs when the test is stopped
        /// </summary>
        event EventHandler TestStopped;

        /// <summary>
        /// Gets or sets the current test status.
        /// </summary>
        TestStatus TestStatus { get; set; }

        /// <summary>
        /// Gets or sets the current test state.
        /// </summary>
        TestState CurrentTestState { get; set; }
    }
}
