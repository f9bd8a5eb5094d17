using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;

namespace Torlalor.INSITE.Kernel.MonitorServices
{
    /// <summary>
    /// This class allows the user to manage the trigger setup for parameters being monitored.
    /// </summary>
    internal class CustomTriggerManager : ICustomTriggerManager
    {
        /// <summary>The monitor whose values the triggers compare.</summary>
        private readonly Monitor _monitor;

        /// <summary>The triggers by id.</summary>
        private readonly Dictionary<int, CustomTrigger> _triggers = new Dictionary<int, CustomTrigger>();

        private int _lastTriggerId;

        #region Construction

        /// <summary>
        /// Constructs a manager object and associates/assigns the specified monitor to it.
        /// </summary>
        /// <param name="monitor">The monitor to use with this object</param>
        public CustomTriggerManager(Monitor monitor)
        {
            _monitor = monitor;
        }

        /// <summary>The id of the trigger added last (0 when none).</summary>
        public int CustomTriggerId
        {
            get { return _lastTriggerId; }
        }

        /// <summary>The culture the monitored values are shown in.</summary>
        public string LocaleAbbreviation
        {
            get { return CultureInfo.CurrentCulture.Name; }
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
            return Add(parameterId, ECUId, triggerOperator, CustomTriggerOperandType.Parameter, null, operandParameterId);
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
            return Add(parameterId, ECUId, triggerOperator, CustomTriggerOperandType.Value, operandValue, 0);
        }

        /// <summary>
        /// Gets the custom trigger with the specified id.
        /// </summary>
        /// <param name="triggerId">Id of the custom trigger</param>
        public ICustomTrigger GetTrigger(int triggerId)
        {
            lock (_triggers)
            {
                CustomTrigger trigger;
                _triggers.TryGetValue(triggerId, out trigger);
                return trigger;
            }
        }

        /// <summary>
        /// Gets all the custom triggers that has been established for monitoring associated with
        /// 1. this instance from construction, and,
        /// 2. this Monitor instance have been activated for the parameter and the ECU.
        /// </summary>
        /// <param name="ECUId">Id of the ECU</param>
        public ICustomTriggers GetTriggersForParameter(int parameterId, int ECUId)
        {
            CustomTriggers triggers = new CustomTriggers();
            lock (_triggers)
            {
                triggers.AddRange(_triggers.Values.Where(trigger => trigger.ParameterId == parameterId && trigger.ECUId == ECUId));
            }
            return triggers;
        }
        
        /// <summary>
        /// Removes the trigger from monitoring that is subsequently evaluated.
        /// </summary>       
        public void RemoveTrigger(int triggerId)
        {
            lock (_triggers)
            {
                _triggers.Remove(triggerId);
            }
        }

        #endregion Public Methods

        #region Evaluation

        /// <summary>
        /// Decides whether a received value counts as a reading. The out id is meant to name the
        /// trigger that fired.
        /// </summary>
        public bool Evaluate(int ecuId, int parameterId, IParameterValue parameterValue, out int customTriggerId)
        {
            ICustomTriggers triggers = GetTriggersForParameter(parameterId, ecuId);
            customTriggerId = 0;
            // Without triggers every value counts as a reading.
            if (triggers.Count == 0)
            {
                return true;
            }
            foreach (ICustomTrigger trigger in triggers)
            {
                object operand = trigger.OperandType == CustomTriggerOperandType.Value ? trigger.OperandValue : _monitor.GetLastValue(trigger.OperandParameterId);
                if (operand != null && parameterValue != null && Holds(trigger.Operator, Compare(parameterValue.Value, operand)))
                {
                    customTriggerId = trigger.Id;
                    return true;
                }
            }
            return false;
        }

        private int Add(int parameterId, int ecuId, CustomTriggerOperator triggerOperator, CustomTriggerOperandType operandType, object operandValue, int operandParameterId)
        {
            lock (_triggers)
            {
                _lastTriggerId++;
                _triggers.Add(_lastTriggerId, new CustomTrigger(_lastTriggerId, parameterId, ecuId, triggerOperator, operandType, operandValue, operandParameterId));
                return _lastTriggerId;
            }
        }

        /// <summary>Compares two values as numbers when both are numbers, else as text.</summary>
        private static int Compare(object value, object operand)
        {
            double left, right;
            string leftText = Convert.ToString(value, CultureInfo.InvariantCulture), rightText = Convert.ToString(operand, CultureInfo.InvariantCulture);
            if (double.TryParse(leftText, NumberStyles.Float, CultureInfo.InvariantCulture, out left) && double.TryParse(rightText, NumberStyles.Float, CultureInfo.InvariantCulture, out right))
            {
                return left.CompareTo(right);
            }
            return string.Compare(leftText, rightText, StringComparison.Ordinal);
        }

        private static bool Holds(CustomTriggerOperator triggerOperator, int comparison)
        {
            switch (triggerOperator)
            {
                case CustomTriggerOperator.Equal: return comparison == 0;
                case CustomTriggerOperator.LessThan: return comparison < 0;
                case CustomTriggerOperator.LessThanOrEqual: return comparison <= 0;
                case CustomTriggerOperator.GreaterThan: return comparison > 0;
                case CustomTriggerOperator.GreaterThanOrEqual: return comparison >= 0;
                default: return comparison != 0;
            }
        }

        #endregion Evaluation
    }
}
