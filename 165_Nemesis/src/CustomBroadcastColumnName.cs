namespace Nemesis
{
	/// <summary>
	/// Custom Broadcast column name enumeration.
	/// </summary>
	public enum CustomBroadcastColumnName
	{
		/// <summary>
		/// The Ccustom Bbroadcast is EventId.
		/// </summary>
		EventId,

		/// <summary>
		/// The Ccustom Bbroadcast is EventType.
		/// </summary>
		EventType
	}
}
