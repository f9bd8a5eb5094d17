/*
 * Error codes for the tuning test logic: None is zero, and the failure codes run from 40550 to
 * 40554.
 */
namespace Torlalor.INSITE.PowerGenTuningTest
{
public enum PowerGenTuningTestLogicError
{
	None = 0,
	UnknownError = 40550,
	InitMethodFailed = 40551,
	StopTestMethodFailed = 40552,
	UnloadMethodFailed = 40553,
	WriteParametersMethodFailed = 40554
}
}
