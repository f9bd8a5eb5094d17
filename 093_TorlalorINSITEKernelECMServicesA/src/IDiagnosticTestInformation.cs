using System;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
	/// <summary>
	/// Represents the GTIS diagnostic test information.
	/// </summary>
	[ComVisible(true)]
	[Guid("D2743BC5-DBA5-43ED-A9E4-D325A18EFA33")]
	public  interface IDiagnosticTestInformation
	{
		/// <summary>
		/// Gets the GTIS Id for this instance.
		/// </summary>
		int Id { get; }

		/// <summary>
		/// Gets the GTIS Resource Id for this instance.
		/// </summary>
		int ResourceId { get; }

		/// <summary>
		/// Gets the GTIS Name for this instance.
		/// </summary>
		string DisplayName { get; }

		/// <summary>
		/// Gets the GTIS NavId for this instance.
		/// </summary>
		System.Guid PageGUID { get; }

		/// <summary>
		/// Gets the GTIS LogicId for this instance.
		/// </summary>
		System.Guid LogicGUID { get; }

		/// <summary>
		/// Gets the indication of whether GTIS Test is legacy or not for this instance
		/// </summary>
		bool IsLegacy { get; }

		/// <summary>
		/// Gets the GTIS Source file name for this instance.
		/// </summary>
		string SourceFileName { get; }

		/// <summary>
		/// Gets the GTIS Subtitle for this instance.
		/// </summary>
		string Subtitle { get; }

		/// <summary>
		/// Gets the GTIS Assembly name for this instance.
		/// </summary>
		string AssemblyName { get; }

		/// <summary>
		/// Gets the GTIS Resource Assembly name for this instance.
		/// </summary>
		string ResourceAssemblyName { get; }

	}
}
