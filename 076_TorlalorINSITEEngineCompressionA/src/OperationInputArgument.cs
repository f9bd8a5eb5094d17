/*
 * Two operation inputs: Start is 0 and Stop is 1.
 */
using Torlalor.INSITE.CNL.Errors;

namespace Torlalor.INSITE.EngineCompressionAndAirHandlingSystemTest
{
	internal enum OperationInputArgument
	{
		Start,
		Stop
	}
}
