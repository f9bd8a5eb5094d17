using System.ComponentModel;

namespace Torlalor.INSITE.EngineStartStopOverride
{
	/// <summary>
	/// What the operator's override request has come to, as the page shows it; each description
	/// names the text in EngineStartStopOverrideResources.
	/// </summary>
	public enum OperatorIntentState
	{
		[Description("OperatorIntentNoOverrideRequest")]
		NoOverrideRequest,
		[Description("OperatorIntentStartRequestReady")]
		StartRequestReady,
		[Description("OperatorIntentStartRequestInProgress")]
		StartRequestInProgress,
		[Description("OperatorIntentStopRequestInProgress")]
		StopRequestInProgress
	}
}
