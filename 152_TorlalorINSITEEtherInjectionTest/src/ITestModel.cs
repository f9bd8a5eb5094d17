using Torlalor.INSITE.CNL.Events;
using System.Collections.Generic;

namespace Torlalor.INSITE.EtherInjectionTest
{
    /// <summary>
    /// Interface defining methods that can be used to act on and retrieve information from the Model.
    /// 
    /// This interface should be used to construct a Model that is stored by the MVP_Base
    /// </summary>
    public interface ITestModel
    {
        /// <summary>
        /// Event that fires when an error occurs in the model
        /// </summary>
        event System.EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        /// <summary>
        /// Event that fires when an error occurs while running a operation
        /// </summary>
        event System.EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

        /// <summary>
        /// Event that fires when INSITE needs to update the test status in the UI
        /// </summary>
        event System.EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;

        /// <summary>
        /// Event that fires when INSITE monitor parameters are updated
        /// </summary>
        event System.EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        #region Precondition Methods

        /// <summary>
        /// Method that checks that all conditions is met before the test can be run
        /// </summary>
        /// <returns>TestState.Precondition when preconditions has been met and otherwise TestState.Running</returns>
        TestState CheckPrecondition();

        #endregion

        #region Control Methods

        /// <summary>
        /// Method that starts the test
        /// </summary>
        TestState StartTest();

        /// <summary>
        /// Method that stops the test
        /// </summary>
        TestState StopTest();

        #endregion

        #region Read Methods

        /// <summary>
        /// Method that retrieves information about a parameter from the Presenter
        /// </summary>
        /// <param name="parameterId">Id of the parameter that display information should be retrieved for</param>
        /// <returns>ParameterInfo object containing information about the requested parameter</returns>
        /// <see cref="ParameterDisplayInfo"/>
        ParameterDisplayInfo GetParameterDisplayInfo(string parameterId);

        /// <summary>
        /// Method that retrieves a string containing a token that should be displayed in the view
        /// </summary>
        /// <param name="tokenId">Id of the token in the TestStatus Enum</param>
        string GetDisplayValue(string tokenId);

        /// <summary>
        /// Returns a list of monitor perameter names supported by the test
        /// </summary>
        List<string> SupportedMonitorParametersList { get; }

        /// <summary>
        /// Method that retrieves the current test status
        /// </summary>
        /// <returns>The current test status</returns>
        TestStatus CheckTestStatus();

        /// <summary>
        ///  Gets the TestStatus type from the model.
        /// </summary>
        TestStatus TestStatus { get; set; }

        /// <summary>
        /// Gets/sets the state that the model/test is in.
        /// </summary>
        TestState CurrentTestState { get; set; }

        /// <summary>
        /// Returns true if the current connection is to a laptop simulator otherwise false.
        /// </summary>
        bool IsSimulatorConnection();

        #endregion

        /// <summary>
        /// Raised when the test stops; unlike the other model events it carries no event data, so a
        /// subscriber that needs the reason or final status has to read CurrentTestState or
        /// TestStatus from the model itself.
        /// </summary>
        event System.EventHandler TestStopped;
    }
}
