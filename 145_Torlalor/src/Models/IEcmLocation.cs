/*
 * Describes one ECM location: its location string, connection and validity checks, and part and
 * serial numbers.
 */
namespace Models
{
	internal interface IEcmLocation
	{
		StatusCodes.CalibrationContext GetCalibrationContext();

		string Location
		{
			get;
		}

		bool IsConnected();

		bool IsValid();

		string GetPartNumber();

		string GetSerialNumber();
	}
}
