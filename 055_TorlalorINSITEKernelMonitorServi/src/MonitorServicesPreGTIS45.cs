using System;
using System.Collections;
using System.Collections.Generic;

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
		#region Interface ICustomTrigger methods

		/// <summary>
		/// Get Engine Control Unit ID
		/// </summary>
		public int ECUId
		{
			get
			{
				// Always 0, so callers cannot tell which ECU a trigger belongs to from this
				// property.
				return 0;
			}
		}

		/// <summary>
		/// Get CustomTrigger Id
		/// </summary>
		public int Id
		{
			// Always 0, the same value AddTriggerWithParameterCheck and AddTriggerWithValueCheck
			// return, so Id is consistent with what those calls give back.
			get
			{
				return 0;
			}
		}

		/// <summary>
		/// Get parameter Id used for comparing with operand parameter.
		/// </summary>
		public int OperandParameterId
		{
			// Always 0 whatever operand type the trigger has, so read this only when OperandType
			// says the operand is a parameter.
			get
			{
				return 0;
			}
		}

		/// <summary>
		/// Get Operand Type
		/// </summary>
		public CustomTriggerOperandType OperandType
		{
			// default(CustomTriggerOperandType) is the enum member whose value is 0, or plain 0 if
			// no member has that value.
			get
			{
				// This default applies to every instance, so all triggers report the same operand
				// type.
				return default(CustomTriggerOperandType);
			}
		}

		/// <summary>
		/// Get the value used to compare with the value of the parameter being monitored.
		/// </summary>
		public object OperandValue
		{
			// Always null, so a caller comparing against OperandValue must handle null before
			// unboxing or calling members on it.
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Get the Operator used to compare the parameter value vs the operand.
		/// </summary>
		public CustomTriggerOperator Operator
		{
			// default(CustomTriggerOperator) is the operator member with value 0, so every trigger
			// reports that same operator.
			get
			{
				return default(CustomTriggerOperator);
			}
		}

		/// <summary>
		/// Get ParameterId being monitored
		/// </summary>
		public int ParameterId
		{
			// Always 0, so GetTriggersForParameter-style filtering by ParameterId would match only
			// parameter 0.
			get
			{
				return 0;
			}
		}

		#endregion
	}

	/// <summary>
	/// CustomTriggerManager class provides APIs to monitorPlugin for ECU CustomTrigger
	/// </summary>
	class CustomTriggerManager : ICustomTriggerManager
    {
		#region constructors

		/// <summary>
		/// Constructor method for CustomTriggerManager
		/// </summary>
		/// <param name="monitor">Monitor instance</param>
		public CustomTriggerManager(Monitor monitor)
        {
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
			// Returns 0 for any arguments, so every created trigger gets the same Id and the Ids
			// cannot tell triggers apart.
			return 0;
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
            // Returns 0 for any arguments, including a null operandValue, so the caller gets the
            // same Id as from AddTriggerWithParameterCheck.
            return 0;
        }

		/// <summary>
		/// Get CustomTrigger by Id
		/// </summary>
		/// <param name="triggerId">CustomTrigger Id</param>
		/// <returns>CustomTrigger instance</returns>
		public ICustomTrigger GetTrigger(int triggerId)
        {
			// Returns null for every triggerId, so callers must check for null before reading
			// trigger properties.
			return null;
        }

		/// <summary>
		/// Retrieves CustomTriggers for a particular parameter
		/// </summary>
		/// <param name="parameterId">Parameter Id for which triggers has to be retrieved</param>
		/// <param name="ECUId">The Id of the ECU</param>
		/// <returns>ICustomTriggers instance</returns>
		public ICustomTriggers GetTriggersForParameter(int parameterId, int ECUId)
        {
            // Returns null rather than an empty CustomTriggers list, so callers enumerating the
            // result must check for null first.
            return null;
        }

		/// <summary>
		/// Deletes a CustomTrigger
		/// </summary>
		/// <param name="triggerId">Id of the trigger to be deleted</param>
		public void RemoveTrigger(int triggerId)
        {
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
			// The out value is always 1 regardless of ecuId, parameterId or parameterValue, and it
			// does not match the Id 0 that the Add methods return.
			customTriggerId = 1;
            // Always reports a match, so a caller that acts on a match acts on every evaluated
            // sample.
            return true;
		}

		#endregion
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
