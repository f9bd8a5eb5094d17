/*
 * Declares a lookup that turns an IECMsInformation collection into a list of ICalibrationFile
 * entries.
 */
using System.Collections.Generic;
using Torlalor.INSITE.CNL.CalibrationProvider;

namespace Calibration.Discovery;

internal interface ICalibrationFileFinder
{
	List<Calibration.Files.ICalibrationFile> FindFiles(IECMsInformation ecmsInformation);
}
