/*
 * Immutable pair of a display name and a unit label; default(ParameterDisplayInfo) leaves both
 * strings null.
 */
namespace Torlalor.INSITE.AirHandlingPerformanceTest
{
	public struct ParameterDisplayInfo
	{
		private string _displayName;

		private string _displayUnit;

		public string DisplayName => _displayName;

		public string DisplayUnit => _displayUnit;

		public ParameterDisplayInfo(string displayName, string displayUnits)
		{
			_displayName = displayName;
			_displayUnit = displayUnits;
		}
	}
}
