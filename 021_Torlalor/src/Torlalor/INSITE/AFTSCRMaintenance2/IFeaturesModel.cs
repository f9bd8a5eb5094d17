namespace Torlalor.INSITE.AFTSCRMaintenance2
{
	using System;
	using ECMSERVICESAPILib;

    /// <summary>
    /// Interface to all UI Features.
    /// </summary>
    public interface IFeaturesModel
	{
		/// <summary>
		/// Fires when the model receives a bad response from the JBus from CAL, it needs to pass on to
		/// the user.
		/// </summary>
		event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

		/// <summary>
		/// Indicates the model has encountered an error running an operation.
		/// </summary>
		event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;
		/// <summary>
		/// Gets the type of the connection. 
		/// </summary>
		ConnectionTypesEnum ConnectionType
		{
			// Read-only here, so callers of the interface cannot change the connection type
			// through it.
			get;
		}

		/// <summary>
		/// Performs the reset.
		/// </summary>
		/// <param name="type">The type.</param>
		/// <returns>Returns the response number.</returns>
		int PerformReset(ReplacementType type);

		/// <summary>
		/// Checks the status of the kernel against the feature to see if anything needs to be reset.
		/// </summary>
		/// <returns>Returns the current status of the feature.</returns>
		FeatureStatus CheckStatus();
	}
}
