/*
 * Immutable pairing of a display name and a unit for a parameter; a default instance leaves both
 * null.
 */
namespace Torlalor.INSITE.AFTSystemOutNOxSensorTest
{
	public struct ParameterDisplayInfo
	{
		private string displayName;

		private string displayUnits;

		public string DisplayName
		{
			get
			{
				return displayName;
			}
		}

		public string DisplayUnit
		{
			get
			{
				return displayUnits;
			}
		}

		/// <summary>
		/// The chained this() zeroes both fields before they are assigned here.
		/// </summary>
		public ParameterDisplayInfo(string displayName, string displayUnits)
			: this()
		{
			this.displayName = displayName;
			this.displayUnits = displayUnits;
		}
	}
}
