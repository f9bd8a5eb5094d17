/*
 * Declares a two-value update kind and a holder for one integer constant.
 */
namespace Torlalor.INSITE.Kernel.MonitorServicesPreGTIS45
{
	internal enum MonitorUpdateType
	{
		ParameterAdded,
		ParameterRemoved
	}
}

namespace Torlalor.INSITE.Kernel.MonitorServicesPreGTIS45.LogFiles
{
	public struct Constants
	{
		public const int DriveLetter = 3;
	}
}
