using System;

namespace Nemesis
{
	/// <summary>
	/// EventId is zero, so HasFlag(EventId) is true for every value.
	/// </summary>
	[Flags]
	public enum CustomResponseColumnNames
	{
		/// <summary>
		/// Event id.
		/// </summary>
		EventId = 0x0,
		/// <summary>
		/// Event type.
		/// </summary>
		EventType = 0x1

	}
}
