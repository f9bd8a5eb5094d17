/*
 * Checks the given ECM information and gives a true or false result, with a CancellationToken
 * passed in.
 */
using System.Threading;
using Torlalor.INSITE.CNL.CalibrationProvider;

namespace Calibration.Validation;

internal interface ICalibrationValidator
{
	bool Validate(IECMsInformation ecmsInformation, CancellationToken cancellationToken);
}
