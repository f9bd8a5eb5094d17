namespace Torlalor.INSITE.BatteryPackIsolationReset
{
	/// <summary>
	/// The ECM's reset operation and its answers. The contract names no id, so the operation
	/// carries the feature's own name (BATTERY_PACK_ISOLATION_RESET) in the sample ECM and metadata.
	/// </summary>
	internal static class FeaturesConstants
	{
		/// <summary>
		/// The battery pack isolation reset operation.
		/// </summary>
		public const int ResetOperationId = 0x01070001;

		/// <summary>
		/// The exit code of a reset the ECM accepted.
		/// </summary>
		public const int OperationSuccess = 0;

		/// <summary>
		/// ExecuteOperation's exit code when no response came from the ECM.
		/// </summary>
		public const int NoResponse = -1;
	}
}
