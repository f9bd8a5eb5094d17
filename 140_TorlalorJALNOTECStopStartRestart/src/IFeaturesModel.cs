/*
 * Declares the model contract for the stop-start restart feature. It covers parameter and display
 * lookups, a reset, monitoring that reports through MonitorUpdated, and log reading, and it raises
 * two separate error events, one plain and one tied to an operation. SetKernel receives a registry
 * path, kernel object, connection id and module id.
 */
using System;
using System.Collections.Generic;
using Torlalor.JALNOTEC.CNL.Localization;
using Torlalor.JALNOTEC.StopStartRestartHistory.Helper;

namespace Torlalor.JALNOTEC.StopStartRestartHistory
{
	public interface IFeaturesModel
	{
		event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

		event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

		string GetDisplayValue(string tokenId);

		string ReadParameter(int parameterID);

		string GetDisplayName(string parameterId);

		Dictionary<int, int> SupportedParametersList { get; }

		int PerformReset();

		void BeginMonitoring();

		void SetMonitorParameters();

		ParameterDisplayInfo GetParameterDisplayInfo(string parameterId);

		void SetKernel(string registryPath, object kernel, string bstrConnetionId, int ModuleID);

		event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

		/// <summary>
		/// Returns the log entries as a collection and gives the row count separately through the
		/// out parameter.
		/// </summary>
		ICollection<FeatureLogParameters> InternalReadLogArray(ILocalizedStringProvider stringProvider, out int numberOfRows);

		string GetParameterDisplayValue(int parameterId);

		bool IsSimulatorConnection();
	}
}
