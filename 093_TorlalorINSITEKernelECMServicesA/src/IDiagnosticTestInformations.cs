using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
	/// <summary>
	/// Collection of GTIS diagnostic test information.
	/// </summary>
	[ComVisible(true)]
	[Guid("98F58C2C-BBED-4FD8-AF8B-5EB9A5239333")]
	public  interface IDiagnosticTestInformations: IList<IDiagnosticTestInformation>
	{
		/// <summary>
		/// Gets the count of Diagnostic Tests.
		/// </summary>
		new int Count { get; }

		/// <summary>
		/// Gets the GTIS Test information item at the specified index.
		/// </summary>
		/// <param name="index">Index of the required GTIS Test item</param>
		/// <returns>Item at the specified index as IDiagnosticTestInformation</returns>
		new IDiagnosticTestInformation this[int index] { get; }
	}
}
