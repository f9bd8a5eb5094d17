/*
 * Exposes the details and status checks of a single calibration file.
 */
namespace Calibration.Files;

internal interface ICalibrationFile
{
	CalibrationFiles.CalibrationFileInfo Format();

	bool IsReadOnly();

	bool IsValid();

	string Location { get; }

	string Name();

	string Description();
}
