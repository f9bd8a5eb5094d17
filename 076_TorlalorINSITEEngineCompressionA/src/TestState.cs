using Torlalor.INSITE.CNL.Common;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Errors.ExceptionHandling;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.CNL.SpecialFeatures.Engine;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using ECMTESTAPILib;

namespace Torlalor.INSITE.EngineCompressionAndAirHandlingSystemTest
{
	/// <summary>
	/// Overall phase of the test run, which StartTest and StopTest on the model return.
	/// </summary>
	public enum TestState
	{
		Initialize,
		Precondition,
		Running,
		Stopped,
		OperationFailed,
		InvalidAppState,
		/// <summary>
		/// The page's requests to the presenter (ProcessEvent): stop, start.
		/// </summary>
		Idle,
		Active
	}
}
