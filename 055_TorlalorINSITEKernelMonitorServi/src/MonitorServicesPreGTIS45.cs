using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;
using Torlalor.INSITE.Kernel.CommunicationServicesPreGTIS45;
using Torlalor.INSITE.Kernel.DataServicesPreGTIS45;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.Kernel.MonitorServicesPreGTIS45
{
	/// <summary>
	/// CustomTrigger class provides CustomTrigger Info
	/// </summary>
	class CustomTrigger : ICustomTrigger
    {
		private readonly int id;
		private readonly int parameterId;
		private readonly int ecuId;
		private readonly CustomTriggerOperator triggerOperator;
		private readonly CustomTriggerOperandType operandType;
		private readonly object operandValue;
		private readonly int operandParameterId;

		/// <summary>
		/// A trigger comparing the monitored parameter with a constant (operandValue) or with
		/// another parameter (operandParameterId).
		/// </summary>
		public CustomTrigger(int id, int parameterId, int ecuId, CustomTriggerOperator triggerOperator,
			CustomTriggerOperandType operandType, object operandValue, int operandParameterId)
		{
			this.id = id;
			this.parameterId = parameterId;
			this.ecuId = ecuId;
			this.triggerOperator = triggerOperator;
			this.operandType = operandType;
			this.operandValue = operandValue;
			this.operandParameterId = operandParameterId;
		}

		#region Interface ICustomTrigger methods

		/// <summary>
		/// Get Engine Control Unit ID
		/// </summary>
		public int ECUId
		{
			get
			{
				return ecuId;
			}
		}

		/// <summary>
		/// Get CustomTrigger Id
		/// </summary>
		public int Id
		{
			get
			{
				return id;
			}
		}

		/// <summary>
		/// Get parameter Id used for comparing with operand parameter.
		/// </summary>
		public int OperandParameterId
		{
			// 0 unless OperandType says the operand is a parameter.
			get
			{
				return operandParameterId;
			}
		}

		/// <summary>
		/// Get Operand Type
		/// </summary>
		public CustomTriggerOperandType OperandType
		{
			get
			{
				return operandType;
			}
		}

		/// <summary>
		/// Get the value used to compare with the value of the parameter being monitored.
		/// </summary>
		public object OperandValue
		{
			// Null unless OperandType says the operand is a value.
			get
			{
				return operandValue;
			}
		}

		/// <summary>
		/// Get the Operator used to compare the parameter value vs the operand.
		/// </summary>
		public CustomTriggerOperator Operator
		{
			get
			{
				return triggerOperator;
			}
		}

		/// <summary>
		/// Get ParameterId being monitored
		/// </summary>
		public int ParameterId
		{
			get
			{
				return parameterId;
			}
		}

		#endregion
	}

	/// <summary>
	/// CustomTriggerManager class provides APIs to monitorPlugin for ECU CustomTrigger
	/// </summary>
	class CustomTriggerManager : ICustomTriggerManager
    {
		/// <summary>The monitor whose values the triggers compare.</summary>
		private readonly Monitor monitor;

		/// <summary>The triggers by id.</summary>
		private readonly Dictionary<int, CustomTrigger> triggers = new Dictionary<int, CustomTrigger>();

		/// <summary>The id given to the trigger added last; ids start at 1.</summary>
		private int lastTriggerId;

		#region constructors

		/// <summary>
		/// Constructor method for CustomTriggerManager
		/// </summary>
		/// <param name="monitor">Monitor instance</param>
		public CustomTriggerManager(Monitor monitor)
        {
			this.monitor = monitor;
        }

		#endregion

		#region Interface ICustomTriggerManager methods

		/// <summary>
		/// Creats a custom trigger to compare the monitored parameter value with
		/// another parameter
		/// </summary>
		/// <example>
		/// <para>Engine Coolant Temperature  &gt;  Engine Oil Temperature</para>
		/// </example>
		/// <param name="parameterId">Parameter Id being monitored</param>
		/// <param name="ECUId">The Id of the ECU to monitor</param>
		/// <param name="triggerOperator">Operator for comparison</param>
		/// <param name="operandParameterId">Operand Parameter Id</param>
		/// <returns>Id of the trigger created</returns>
		public int AddTriggerWithParameterCheck(int parameterId, int ECUId, CustomTriggerOperator triggerOperator,
			int operandParameterId)
        {
			return Add(parameterId, ECUId, triggerOperator, CustomTriggerOperandType.Parameter, null, operandParameterId);
        }

		/// <summary>
		/// Creats a custom trigger to compare the monitored parameter value with a
		/// constant
		/// </summary>
		/// <example>
		/// <para>Engine Speed  &lt;  500</para>
		/// <para>Engine Load  =  100</para>
		/// <para>Injector Solenoid Diagnostic  =  true</para>
		/// <para>Vehicle Speed  &gt;  60</para>
		/// </example>
		/// <param name="parameterId">Parameter Id being monitored</param>
		/// <param name="ECUId">The Id of the ECU to monitor</param>
		/// <param name="triggerOperator">Operator for comparison</param>
		/// <param name="operandValue">Operand Value</param>
		/// <returns>Id of the Trigger created</returns>
		public int AddTriggerWithValueCheck(int parameterId, int ECUId, CustomTriggerOperator triggerOperator,
			object operandValue)
        {
            return Add(parameterId, ECUId, triggerOperator, CustomTriggerOperandType.Value, operandValue, 0);
        }

		/// <summary>
		/// Get CustomTrigger by Id
		/// </summary>
		/// <param name="triggerId">CustomTrigger Id</param>
		/// <returns>CustomTrigger instance</returns>
		public ICustomTrigger GetTrigger(int triggerId)
        {
			// Null for an id that is not (or no longer) a trigger.
			lock (triggers)
			{
				CustomTrigger trigger;
				triggers.TryGetValue(triggerId, out trigger);
				return trigger;
			}
        }

		/// <summary>
		/// Retrieves CustomTriggers for a particular parameter
		/// </summary>
		/// <param name="parameterId">Parameter Id for which triggers has to be retrieved</param>
		/// <param name="ECUId">The Id of the ECU</param>
		/// <returns>ICustomTriggers instance</returns>
		public ICustomTriggers GetTriggersForParameter(int parameterId, int ECUId)
        {
            CustomTriggers found = new CustomTriggers();
            lock (triggers)
            {
                foreach (CustomTrigger trigger in triggers.Values)
                {
                    if (trigger.ParameterId == parameterId && trigger.ECUId == ECUId)
                    {
                        found.Add(trigger);
                    }
                }
            }
            return found;
        }

		/// <summary>
		/// Deletes a CustomTrigger
		/// </summary>
		/// <param name="triggerId">Id of the trigger to be deleted</param>
		public void RemoveTrigger(int triggerId)
        {
			// An id that is not a trigger is ignored.
			lock (triggers)
			{
				triggers.Remove(triggerId);
			}
        }

		/// <summary>
		/// Evaluate all custom trigger and return the matched custom trigger id
		/// </summary>
		/// <param name="ecuId">the id of the ecu we are reading from</param>
		/// <param name="parameterId">the id of the parameter we are reading</param>
		/// <param name="parameterValue">The value of the parameter</param>
		/// <param name="customTriggerId">out The id of the matched custom trigger</param>
		/// <returns>true if we found a match, false otherwise</returns>
		public bool Evaluate(int ecuId, int parameterId, IParameterValue parameterValue, out int customTriggerId)
        {
			// The first trigger of the parameter whose comparison holds matches; an operand
			// parameter is compared by its last value read (none: no match).
			customTriggerId = 0;
			if (parameterValue == null || parameterValue.ReadStatus != ECMServicesErrorCodes.NoError)
			{
				return false;
			}
			foreach (ICustomTrigger trigger in GetTriggersForParameter(parameterId, ecuId))
			{
				object operand = trigger.OperandType == CustomTriggerOperandType.Value ? trigger.OperandValue : monitor.GetLastValue(trigger.OperandParameterId);
				if (operand != null && Holds(trigger.Operator, Compare(parameterValue.ValueAs<object>(), operand)))
				{
					customTriggerId = trigger.Id;
					return true;
				}
			}
			return false;
		}

		#endregion

		private int Add(int parameterId, int ecuId, CustomTriggerOperator triggerOperator, CustomTriggerOperandType operandType, object operandValue, int operandParameterId)
		{
			lock (triggers)
			{
				lastTriggerId++;
				triggers.Add(lastTriggerId, new CustomTrigger(lastTriggerId, parameterId, ecuId, triggerOperator, operandType, operandValue, operandParameterId));
				return lastTriggerId;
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
	}

	/// <summary>
	/// CustomTriggers class provides CustomTriggers set
	/// </summary>
	class CustomTriggers : List<ICustomTrigger>, ICustomTriggers
	{
	}

	/// <summary>
	/// Logfile class provides an abstraction to the logfile being generated
	/// </summary>
	abstract class Logfile : DisposableObject
	{
        #region Abstract Events

		/// <summary>
		/// Raised when free disk space runs low
		/// </summary>
		public abstract event System.EventHandler LowDiskSpace;

		#endregion
		#region public methods (abstract)


		/// <summary>
		/// Adds a name/value header item to the logfile
		/// </summary>
		public abstract void AddHeaderInfo( string itemName,
							string itemValue);

		/// <summary>
		/// Add ECU information to the logfile.
		/// </summary>
		/// <param name="ecuInfo">ECU and Connection Id mapping</param>
		public abstract void AddECUInformation(IDictionary<int, int> ecuInfo);

		/// <summary>
		/// add data sample to the logfile.  IE, a value for a specific parameter at a specific point in time
		/// </summary>
		public abstract void AddSample( int ecuId, int parameterId, object value,  DateTime timestamp, int sourceAddress);

		/// <summary>
		/// notification that logging resumed after a pause, to be added to the logfile.
		/// </summary>
		public abstract void AddLoggingResumedNotification(DateTime lastPausedTime, TimeSpan pauseDuration);
	
		/// <summary>
		/// event data to be added to the logfile.
		/// </summary>
		public abstract void AddEvent( int eventId, DateTime timestamp, string description);

        /// <summary>
        /// Add a notification that we stop trying to monitor a parameter
        /// </summary>
        /// <param name="timestamp"></param>
        /// <param name="parameterId"></param>
        /// <param name="sourceAddress"></param>
        public abstract void AddParameterRemovedNotification(DateTime timestamp, int parameterId, int sourceAddress);

		/// <summary>
		/// Finalizes the logfile and closes it
		/// </summary>
		public abstract void Save();

		/// <summary>
		/// Finalizes the logfile and copies it to the specified location, and closes it
		/// </summary>
		public abstract void SaveTo(string outputFileName);
		#endregion

    }
}
