/*
 * Error codes with explicit numbers: None is 0, the two read failures are 48000 and 48001, and a
 * failed stop is 15047.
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
	public enum TestError
	{
		None,
		FailedToReadParameterData = 48000,
		FailedToReadTestStatusEnum = 48001,
		StopOperationFailed = 15047
	}
}
