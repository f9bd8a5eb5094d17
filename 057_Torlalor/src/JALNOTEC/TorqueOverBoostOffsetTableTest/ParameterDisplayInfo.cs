namespace Torlalor.JALNOTEC.TorqueOverBoostOffsetTableTest
{
	/// <summary>
	/// Holds display information related to a single parameter
	/// </summary>
	public struct ParameterDisplayInfo
	{
		/// <summary>
		/// As a struct, a default instance leaves both fields null.
		/// </summary>
		private string m_displayName;
		private string m_displayUnit;

		/// <summary>
		/// Gets the display name for the paramter.
		/// </summary>
		public string DisplayName
		{
			// Read-only, so any change needs a new instance.
			get{ return m_displayName; }
		}

		/// <summary>
		/// Gets the display units for the parameter.
		/// </summary>
		public string DisplayUnit
		{
			get{ return m_displayUnit; }
		}

		/// <summary>
		/// Creates an object holding display information related to a single parameter.
		/// </summary>
		/// <param name="displayName">Gets the display name for the paramter.</param>
		/// <param name="displayUnits">Gets the display units for the parameter.</param>
		public ParameterDisplayInfo( string displayName, string displayUnits )
		{
			m_displayName = displayName;
			m_displayUnit = displayUnits;
		}
	}
}
