using System;

namespace Torlalor.INSITE.BoostPowerHistory
{
	/// <summary>
	/// A monitored parameter's new value, as the model raises it.
	/// </summary>
	public class MonitorUpdatedEventArgs : EventArgs
	{
		public MonitorUpdatedEventArgs(string parameterId, string value)
		{
			ParameterId = parameterId;
			Value = value;
		}

		/// <summary>
		/// The parameter's ECM id, in decimal.
		/// </summary>
		public string ParameterId { get; private set; }

		/// <summary>
		/// The parameter's display value; empty when it could not be read.
		/// </summary>
		public string Value { get; private set; }
	}

	/// <summary>
	/// An error the model met while reading the ECM.
	/// </summary>
	public class ErrorOccurredEventArgs : EventArgs
	{
		public ErrorOccurredEventArgs(FeatureError error)
		{
			Error = error;
		}

		public FeatureError Error { get; private set; }
	}

	/// <summary>
	/// An operation the ECM did not take.
	/// </summary>
	public class RunOperationEventArgs : EventArgs
	{
		public RunOperationEventArgs(RunOperationEventError error)
		{
			Error = error;
		}

		public RunOperationEventError Error { get; private set; }
	}

	/// <summary>
	/// A parameter's display name and unit, as the metadata gives them.
	/// </summary>
	public struct ParameterDisplayInfo
	{
		public ParameterDisplayInfo(string displayName, string displayUnits)
		{
			DisplayName = displayName;
			DisplayUnits = displayUnits;
		}

		public string DisplayName { get; private set; }

		public string DisplayUnits { get; private set; }
	}

	/// <summary>
	/// One record of the ECM's boost power log: the engine hours (s) when boost power was used,
	/// the EPD duration (s) and the boost power switch state (0 off, 1 on).
	/// </summary>
	public class FeatureLogParameters
	{
		public uint EngineHours { get; set; }

		public uint EpdDuration { get; set; }

		public uint BoostPowerSwitchState { get; set; }
	}
}
