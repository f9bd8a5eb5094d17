/*
 * A search scope that can be linked to a parent scope of the same type and returns the calibration
 * files it finds for the given ECM information.
 */
using System.Collections.Generic;
using Torlalor.INSITE.CNL.CalibrationProvider;

namespace Calibration.SearchScope;

internal interface ICalibrationSearch
{
	ICalibrationSearch GetParent();

	void SetParent(ICalibrationSearch parent);

    List<Calibration.Files.ICalibrationFile> Search(IECMsInformation ecmsInfo);
}
