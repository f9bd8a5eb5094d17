using System.Globalization;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.Kernel.MonitorServicesPreGTIS45
{
	/// <summary>
	/// The monitor services may not use the connection (or its parameter).
	/// </summary>
	internal class InvalidCommunicationError : ECMServicesException
	{
		public InvalidCommunicationError(string message, params object[] args)
			: base(ECMServicesErrorCodes.ConnectionNotActive, string.Format(CultureInfo.InvariantCulture, message, args))
		{
		}
	}

	/// <summary>
	/// The monitor services lack a service they need.
	/// </summary>
	internal class InvalidServicesConfigurationError : ECMServicesException
	{
		public InvalidServicesConfigurationError(string message)
			: base(ECMServicesErrorCodes.MetadataSourceUnavailable, message)
		{
		}
	}

	/// <summary>
	/// The texts of the monitor services' errors.
	/// </summary>
	internal static class Messages
	{
		public const string UtilitiesAccessToConnectionNotAllowed = "Connection {0} ({1}) is not connected; the monitor services cannot use it.";
		public const string UtilitiesAccessToParameterWithConnectionNotAllowed = "Parameter {0} cannot be read on connection {1} ({2}): it has no connected system.";
		public const string MonitorServicesConfigurationMetadataAccessMissing = "The monitor services were given no metadata services.";
	}
}
