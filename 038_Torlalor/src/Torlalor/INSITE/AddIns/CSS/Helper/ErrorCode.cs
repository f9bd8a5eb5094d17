namespace Torlalor.INSITE.AddIns.CSS.Helper;

/// <summary>
/// ErrorSendingAck and ErrorSendingData have distinct values, so each code tells which send failed,
/// and a switch can hold both as cases.
/// </summary>
public enum ErrorCode
{
	/// <summary>
	/// This error means that no issues were encountered
	/// </summary>
	ErrorSuccess,
	/// <summary>
	/// This error means that config info could not be loaded
	/// </summary>
	ErrorLoadingConfigInfo,
	/// <summary>
	/// The error means Auth Token information could not be retrieved
	/// </summary>
	ErrorRetrievingAuthToken,
	/// <summary>
	/// This error means the acknowledgement could not be sent to the CSS service
	/// </summary>
	ErrorSendingAck = 3,
	/// <summary>
	/// The error occures when job data was not sent to web service
	/// </summary>
	ErrorSendingData = 4
}
