using System;
using Torlalor.INSITE.BatteryPackIsolationReset;
using ECMSERVICESAPILib;

namespace Torlalor.INSITE.BatteryPackIsolationReset
{
	/// <summary>
	/// Interface for Features Model
	/// </summary>
	public interface IFeaturesModel
	{
		/// <summary>
		/// Event to notify that an error has occurred
		/// </summary>
		event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

		/// <summary>
		/// Raised when the operation itself fails to start or stop, kept apart from ErrorOccurred
		/// so that run failures carry their own arguments rather than a general error.
		/// </summary>
		event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

		/// <summary>
		/// Accessor for connection type
		/// </summary>
		ConnectionTypesEnum ConnectionType { get; }

		/// <summary>
		/// The main execution of the features
		/// </summary>
		/// <returns>0 if successful, otherwise error code</returns>
		int ExecuteOperation();
	}
}
