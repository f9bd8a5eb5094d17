/*
 * Names the two ways a run operation can fail, starting or reading, with implicit values 0 and 1.
 */
using Torlalor.INSITE.CNL.Common;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Errors.ExceptionHandling;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.CNL.SpecialFeatures.Engine;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using ECMTESTAPILib;

namespace Torlalor.INSITE.EngineCompressionAndAirHandlingSystemTest
{
	public enum RunOperationEventError
	{
		StartOperationFailed,
		ReadOperationFailed
	}
}
