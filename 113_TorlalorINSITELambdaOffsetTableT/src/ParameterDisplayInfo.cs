/*
 * An immutable pair of display name and display unit that only the constructor sets.
 */
namespace Torlalor.INSITE.LambdaOffsetTableTest
{
	public struct ParameterDisplayInfo
	{
		private string _displayUnit;

		private string _displayName;

		public string DisplayName
		{
			get { return _displayName; }
		}

		public string DisplayUnit
		{
			get { return _displayUnit; }
		}

		public ParameterDisplayInfo(string displayName, string displayUnits)
		{
			// Clears every field before the two assignments; an instance made with the default
			// constructor instead leaves DisplayName and DisplayUnit null.
			this = default(ParameterDisplayInfo);
			_displayName = displayName;
			_displayUnit = displayUnits;
		}
	}
}
