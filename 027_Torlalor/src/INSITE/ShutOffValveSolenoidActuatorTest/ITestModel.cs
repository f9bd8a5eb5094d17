using System;
using System.Collections.Generic;
// The part holds ParameterDisplayInfo and the event arguments this contract names in its JALNOTEC
// namespace only, which the file did not import.
using Torlalor.JALNOTEC.ShutOffValveSolenoidActuatorTest;

namespace Torlalor.INSITE.ShutOffValveSolenoidActuatorTest
{
    /// <summary>
    /// Interface for test model functionality
    /// </summary>
    public interface ITestModel
    {
        #region Test Operations
        /// <summary>
        /// Starts test
        /// </summary>
        /// <returns></returns>
        TestState StartTest();

        /// <summary>
        /// Stops test
        /// </summary>
        /// <returns></returns>
        TestState StopTest();

        /// <summary>
        /// Get the display string for token when ECM status code is ECM_COM_T_IS_BLOCKED or ECM_ACTION_REPEAT
        /// </summary>
        /// <param name="tokenId">Token Id.</param>
        /// <returns>Display string for token.</returns>
        string GetDisplayValue(string tokenId);

        /// <summary>
        /// Gets the parameter display information from given parameter id.
        /// </summary>
        /// <param name="parameterId"></param>        
        /// <returns></returns>
        ParameterDisplayInfo GetParameterDisplayInfo(String parameterId);

        /// <summary>
        /// Event to notify upper layers that test status is updated
        /// </summary>
        event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;

        /// <summary>
        /// Event to notify caller of the error
        /// </summary>
        event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        /// <summary>
        ///  Event to notify caller of the error while operation is running
        /// </summary>
        event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;
        #endregion

        #region Feature specific
        /// <summary>
        /// Event to notify upper layers monitor parameter updated
        /// </summary>
        event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        /// <summary>
        /// Event to notify monitor stop updated
        /// </summary>
        event EventHandler TestStopped;
        
        /// <summary>
        /// Test status enum value from ECM
        /// </summary>
        TestStatusEnum TestStatus { get; set; }
         
         /// <summary>
        /// Current test state
        /// </summary>
        TestState CurrentTestState { get; set; }

        /// <summary>
        /// Gets the param id list to monitor
        /// </summary>
        List<string> SupportedMonitorParametersList { get; }
        
        /// <summary>
        /// Sets the selected test mode index.
        /// </summary>
        /// <param name="TestMode"></param>
        void SetSelectedTestMode(int TestMode);
        
        /// <summary>
        /// Sets the monitor parameters dictionary.
        /// </summary>
        void SetMonitorParameters();

        /// <summary>
        /// Gets the external file name.
        /// </summary>      
        string GetExternalFileName();
        /// <summary>
        /// Determine if ModuleConnection has been established with the ECM simulator vs. ECM device.
        /// </summary>
        /// <returns>
        /// True if no physical ECM is present and the simulator has been selected.
        /// False if a physical ECM is present or the simulator has been disabled.
        /// </returns>        
        bool IsSimulatorConnection();        
        /// <summary>
        /// To Check whether the Reading the given token is blocked or not.Based on this check the parameters will be read further
        /// </summary>
        /// <param name="token">Token Id</param>
        /// <returns>Returns true or false </returns>
        bool IsReadBlocked(string token);
        #endregion

    }
}
