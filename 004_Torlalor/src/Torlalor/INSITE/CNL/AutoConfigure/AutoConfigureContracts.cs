/*
 * Declares the COM-visible contracts for an auto-configure component that detects adapters,
 * reports progress and exposes the detected adapters as an indexed collection of IDLAInformation
 * items; each can be copied or validated.
 */
using System.Runtime.InteropServices;
namespace Torlalor.INSITE.CNL.AutoConfigure
{
	/// <summary>
	/// Explicit values keep the numbers COM clients see stable if members are reordered.
	/// </summary>
	[ComVisible(true)]
	[Guid("5B0D1C95-EEA5-4182-98D7-877E81A47736")]
	public enum DLAStatus
	{
		Present = 0,
		Absent = 1,
		Unknown = 2
	}
	[Guid("A33A08A8-0663-43E7-864D-0A7A852096F9")]
	[ComVisible(true)]
	public interface IAutoConfigure
	{
		void Initialize();

		void StartAutoDetection();

		void Cancel();

		IDLAInformations DLAinformations
		{
			get;
		}
	}
	[ComVisible(true)]
	[Guid("A249B29C-E2AF-4528-8BB3-80ACE7A99138")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IAutoConfigureProgressEvents
	{
		/// <summary>
		/// Late-bound event sinks bind by dispatch id 1, so changing it breaks existing handlers.
		/// </summary>
		[DispId(1)]
		void OnUpdateAutoConfigureProgressBar(int percent, string message);
	}
	[Guid("50EFF708-740A-4B2E-8CEA-D0E383DABF99")]
	[ComVisible(true)]
	public interface IDLAInformation
	{
		string INIFileName
		{
			get;
			set;
		}

		int DeviceId
		{
			get;
			set;
		}

		string Vendor
		{
			get;
		}

		string DeviceDescription
		{
			get;
		}

		string Port
		{
			get;
		}

		string Protocol
		{
			get;
			set;
		}

		DLAStatus Status
		{
			get;
		}

		string DeviceName
		{
			get;
		}

		IDLAInformation Copy();

		bool ValidateAdapterConfiguration();
	}
	[ComVisible(true)]
	[Guid("14766EBE-42BC-4851-ACBD-0EE60D2AFC40")]
	public interface IDLAInformations
	{
		int Count
		{
			get;
		}

		IDLAInformation Item(int index);

		void RemoveItem(int index);
	}
	[ComVisible(true)]
	[Guid("0C404C78-03EA-40F0-94CC-529C78EFB7FE")]
	public interface IValidateAdapter
	{
		/// <summary>
		/// Unlike IDLAInformation.ValidateAdapterConfiguration, this takes the concrete
		/// DLAInformation class.
		/// </summary>
		bool ValidateAdapterConfiguration(DLAInformation dlaInformation);
	}
	public enum Protocol
	{
		J1708 = 0,
		J1939 = 1
	}
	internal enum TranslatableStrings
	{
		/// <summary>
		/// Later members count up from 100, so CurrentINSITEVersion is 101 and AutoDetect is 116;
		/// inserting a member shifts every value after it.
		/// </summary>
		AutoConfigureDetails = 100,
		CurrentINSITEVersion,
		Date,
		Time,
		AttemptSummmary,
		SuccessfulConfigurations,
		UnSuccessfulConfigurations,
		Vendor,
		Device,
		DeviceeDescription,
		Port,
		SupportedProtocols,
		Successful,
		UnSuccessful,
		AutoConfigThirdPartyRP1210Adapters,
		AutoConfigTorlalorRP1210Adapters,
		AutoDetect
	}
}
