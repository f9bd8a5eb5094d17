using System.Collections.Generic;
using System.Runtime.InteropServices;
using System;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
	/// <summary>Provides the ability to log engine data and to save engine data to a new datafile.</summary>
	[ComVisible(true)]
	[Guid("02806E14-1CD3-4E3A-835B-93D791547A8F")]
	public interface ILogger
	{
		/// <summary>Signals that the hard drive on which the active log file is being written has very little disk space left in it.</summary>
		event EventHandler LowDiskSpace;

		/// <summary>Gets or sets the path of  the datafile for logging.</summary>
		string LogFilePath { get; set; }

		/// <summary>Gets whether the logger is active.</summary>
		bool IsActive { get; }

		/// <summary>
		///   Determines how often, in seconds, to write log data to the
		///   datafile.
		/// </summary>
		/// <remarks>
		///   <para>
		///     This property is valid while the logger is active. The
		///     minimum/maximum write frequency is 1 second/a week.
		///   </para>
		///   <note>
		///     <para>If this property is set to zero, data is not saved.</para>
		///   </note>
		/// </remarks>
		int AutoWriteFrequency { get; set; }

		/// <summary>Starts the log.</summary>
		void StartLogging();

		/// <summary>Stops the log.</summary>
		void StopLogging();

		/// <summary>Saves the data  to the datafile.</summary>
		/// <param name="clearCachedData">Specifies, to free up memory, whether to clear cached data after saving.</param>
		void SaveLogFile(bool clearCachedData);

		/// <summary>Sets a single header item.</summary>
		/// <param name="itemName">Specifies the header item to set.</param>
		/// <param name="itemValue">Specifies the value to set header item.</param>
		void SetHeaderItem(string itemName, string itemValue);

		/// <summary>Sets the header items to the specified setting.</summary>
		/// <param name="headerItems">Specifies a new value for item name.</param>
		void SetHeaderItems(IDictionary<string, string> headerItems);

		/// <summary>Adds a specified event to the log data.</summary>
		/// <param name="eventId">Specifies the event to add to the log data.</param>
		void AddEventMarker(int eventId);

		/// <summary>
		/// function to log events for random events during the test
		/// </summary>
		void AddEventDescription(int eventId, string description);

		/// <summary>
		/// function to identify the running test
		/// </summary>
		void SetupStageInfo(Dictionary<string, Dictionary<string, string>> stageItems);

		/// <summary>
		/// Pass/fail details for the running test. Keys and values are plain strings with no fixed
		/// schema shown in this contract.
		/// </summary>
		void SetupPassFailInfo(Dictionary<string, string> passFailInfo);

		/// <summary>
		/// Logged values per parameter ID, one list of doubles per ID. This is a concrete
		/// Dictionary, so callers can change it in place as well as replace it.
		/// </summary>
		Dictionary<int, List<double>> MatlabInputArray { get; set; }

		/// <summary>
		/// Write-only flag. Callers cannot read the current setting back through this interface.
		/// </summary>
		bool IsFAT { set;}

		/// <summary>
		/// Write-only flag, like IsFAT.
		/// </summary>
		bool IsEHAT { set;}

		/// <summary>
		/// Read-only list of ParameterStruct entries collected while logging.
		/// </summary>
		List<ParameterStruct> NoxStabilityMatlabArray { get; }
	}
}
