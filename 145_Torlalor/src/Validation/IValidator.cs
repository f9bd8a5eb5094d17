/*
 * Declares a cancellable yes-or-no check over a set of ECM information.
 */
using System.Threading;

namespace Validation
{
	internal interface IValidator
	{
		bool Validate(Torlalor.INSITE.CNL.CalibrationProvider.IECMsInformation ecmsInformation, CancellationToken cancellationToken);
	}
}
