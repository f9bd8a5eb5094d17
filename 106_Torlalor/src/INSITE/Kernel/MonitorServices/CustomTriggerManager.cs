using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;

namespace Torlalor.INSITE.Kernel.MonitorServices
{
    /// <summary>
    /// This class allows the user to manage the trigger setup for parameters being monitored.
    /// </summary>
    internal class CustomTriggerManager : ICustomTriggerManager
    {
        #region Construction

        /// <summary>
        /// Constructs a manager object and associates/assigns the specified monitor to it.
        /// </summary>
        /// <param name="monitor">The monitor to use with this object</param>
        public CustomTriggerManager(Monitor monitor)
        {
        }
        #endregion Construction

        #region Public Methods

        /// <summary>
        /// Adds a custom trigger with a parameter based comparison
        /// </summary>
        /// <param name="parameterId">The parameter id to monitor</param>
        /// <param name="ECUId">ID of the ECU</param>
        /// <param name="triggerOperator">The comparison operator to use</param>
        /// <param name="operandParameterId">The id of the parameter to use in the comparison.</param>
        /// <returns>The id of the newly constructed custom trigger.</returns>
        public int AddTriggerWithParameterCheck(int parameterId, int ECUId, CustomTriggerOperator triggerOperator, int operandParameterId)
        {
            // Always returns 0 and keeps nothing. Calling it twice gives the same id, and
            // GetTrigger(0) still returns null.
            return 0;
        }

        /// <summary>
        /// Adds a custom trigger with a value based comparison
        /// </summary>
        /// <param name="parameterId">The parameter id to monitor</param>
        /// <param name="ECUId">ID of the ECU</param>
        /// <param name="triggerOperator">The comparison operator to use.</param>
        /// <param name="operandValue">The value to use in the comparison.</param>
        /// <returns>The id of the newly constructed custom trigger.</returns>
        public int AddTriggerWithValueCheck(int parameterId, int ECUId, CustomTriggerOperator triggerOperator, object operandValue)
        {
            // operandValue is neither checked nor stored, so a null or a value of the wrong type
            // is accepted silently, and the result is always 0.
            return 0;
        }

        /// <summary>
        /// Gets the custom trigger with the specified id.
        /// </summary>
        /// <param name="triggerId">Id of the custom trigger</param>
        public ICustomTrigger GetTrigger(int triggerId)
        {
            // Null for every id, including ids returned by the Add methods. Callers must handle
            // null rather than expect an empty trigger.
            return null;
        }

        /// <summary>
        /// Gets all the custom triggers that has been established for monitoring associated with
        /// 1. this instance from construction, and,
        /// 2. this Monitor instance have been activated for the parameter and the ECU.
        /// </summary>
        /// <param name="ECUId">Id of the ECU</param>
        public ICustomTriggers GetTriggersForParameter(int parameterId, int ECUId)
        {
            // Returns null, not an empty CustomTriggers, so enumerating the result without a null
            // check throws.
            return null;
        }
        
        /// <summary>
        /// Removes the trigger from monitoring that is subsequently evaluated.
        /// </summary>       
        public void RemoveTrigger(int triggerId)
        {
        }

        #endregion Public Methods

        #region Evaluation

        /// <summary>
        /// Decides whether a received value counts as a reading. The out id is meant to name the
        /// trigger that fired.
        /// </summary>
        public bool Evaluate(int ecuId, int parameterId, IParameterValue parameterValue, out int customTriggerId)
        {
            // An out parameter must be assigned before the method returns. 0 matches the id every
            // CustomTrigger reports.
            customTriggerId = 0;
            // Every value counts as a reading: no registered trigger can reject one, because none
            // are stored.
            return true;
        }

        #endregion Evaluation
    }
}
