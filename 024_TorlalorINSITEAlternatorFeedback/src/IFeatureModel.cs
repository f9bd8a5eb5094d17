/*
 * Interface for the feature's data source: it reads parameters, token values and units, resets
 * stored data, and reports monitor updates and errors through events rather than return values.
 */
using System;
using System.Collections.Generic;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

#nullable enable
namespace Torlalor.INSITE.AlternatorFeedbackMonitorVer2
{
	public interface IFeatureModel
	{
		event EventHandler<ErrorOccurredEventArgs>? ErrorOccurred;

		event EventHandler<RunOperationEventArgs>? ErrorOccurredInOperation;

		/// <summary>
		/// Most lookups return nullable values, so callers must handle null.
		/// </summary>
		string? GetDisplayValue(string tokenId);

		string? GetRawValue(string tokenId);

		string? GetPCFGParameterUnit(int parameterId);

		int ResetAlternatorFeedbackMonitorVer2Data(int selection);

		bool IsTokenSupported(int parameterId);

		List<IParameter>? GetFileParameters();

		IParameter? ReadParameter(int parameterId);

		bool IsSimulatorConnection();

		List<int>? SupportedParametersList
		{
			get;
		}

		event EventHandler<MonitorUpdatedEventArgs>? MonitorUpdated;

		void SetMonitorGrid();

		void BeginMonitoring();

		ParameterDisplayInfo? GetParameterDisplayInfo(string parameterId);

		string? GetExternalFileName();

		string? GetCurrentToolVersion();
	}
}
