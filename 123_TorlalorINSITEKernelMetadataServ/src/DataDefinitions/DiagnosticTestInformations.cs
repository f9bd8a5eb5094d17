using System.Collections.Generic;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.Kernel.MetadataServices.DataDefinitions
{
	/// <summary>
	/// Collection of <see cref="IDiagnosticTestInformation"/>. Represents the list of supported Diagnostic tests for a detect.
	/// </summary>
	internal class DiagnosticTestInformations : List<Torlalor.INSITE.Kernel.ECMServicesAPI.IDiagnosticTestInformation>, Torlalor.INSITE.Kernel.ECMServicesAPI.IDiagnosticTestInformations
	{
	}
}
