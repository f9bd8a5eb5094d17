/*
 * Exposes to COM, under a fixed GUID, a contract to set up a graph view, show or close it, and ask
 * whether it is shown.
 */
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.CNL.GraphicalMonitoring
{
	[ComVisible(true)]
	[Guid("6F34E155-A209-4562-9DB4-F590D65808F5")]
	public interface IGraphicalMonitor
	{
		void Initialize(object kernel, object shell, object availableGroups);

		void DisplayGraph();

		void SetInitialSelection(object parameters);

		bool GraphDisplayed { get; }

		void CloseGraph();
	}
}
