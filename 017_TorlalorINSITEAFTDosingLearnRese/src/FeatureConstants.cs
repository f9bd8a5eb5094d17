namespace Torlalor.INSITE.AFTDosingLearnReset
{
	/// <summary>
	/// The ECM's reset operation and its answers. The contract names no id, so the operation
	/// carries the feature's own name (AFT_DOSING_LEARN_RESET) in the sample ECM and metadata.
	/// </summary>
	internal static class FeatureConstants
	{
		/// <summary>
		/// The dosing learn reset operation.
		/// </summary>
		public const int ResetOperationId = 0x00170001;

		/// <summary>
		/// The exit code of a reset the ECM accepted.
		/// </summary>
		public const int PositiveResponse = 0;

		/// <summary>
		/// PerformReset's exit code when no response came from the ECM.
		/// </summary>
		public const int NoResponse = -1;
	}
}
