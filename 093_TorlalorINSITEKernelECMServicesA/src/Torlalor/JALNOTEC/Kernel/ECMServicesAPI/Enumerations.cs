using System;
using System.Runtime.InteropServices;

namespace Torlalor.JALNOTEC.Kernel.ECMServicesAPI
{
	/// <summary>
	/// Description of the Parameter Type defintion.
	/// </summary>
	public enum ParameterDefinitionType
	{
		/// <summary>
		/// Specifies the parameter is a datafile parameter.
		/// </summary>
		Datafile = 0,

		/// <summary>
		/// Specifies the parameter is a database parameter.
		/// </summary>
		Database = 1,

		/// <summary>
		/// Specifies the parameter is a PCFG parameter.
		/// </summary>
		PCFG = 2
	}
	/// <summary>
	/// Description of the run location for an application.
	/// </summary>
	[Guid("EC95040A-47E8-46BE-9503-D651CA209C0C")]
	[ComVisible(true)]
	public enum RunLocation
	{
		/// <summary>
		/// Specifies the run location as unknown
		/// </summary>
		Unknown,

		/// <summary>
		/// Specifies the run location as default
		/// </summary>
		Default,

		/// <summary>
		/// Specifies the run location as Development
		/// </summary>
		Development,

		/// <summary>
		/// Specifies the run location as boot
		/// </summary>
		Boot,

		/// <summary>
		/// Specifies the run location as application
		/// </summary>
		Application
	}
	/// <summary>
	/// Description of the image section currently being processed.
	/// </summary>
	[Guid("E37F449A-5D49-45B1-8FB9-DEE83EBF77F0")]
	[ComVisible(true)]
	public enum ImageSectionInProcess
	{
		/// <summary>
		/// Specifies the header section is currently being processed by a readImage or writeImage function.
		/// </summary>
		Header,

		/// <summary>
		/// Specifies the parameter section is currently being processed by a readImage or writeImage function.
		/// </summary>
		Parameters,

		/// <summary>
		/// Specifies the array section is currently being processed by a readImage or writeImage function.
		/// </summary>
		Arrays,

		/// <summary>
		/// Specifies the special data section is currently being processed by a readImage or writeImage function.
		/// </summary>
		SpecialData,

		/// <summary>
		/// Specifies the file save section is currently being processed by a readImage or writeImage function.
		/// </summary>
		FileSave
	}
	/// <summary>
	/// The Tool Family enumeration will used to handle Tool specific items.
	/// </summary>
	[Guid("CD754D55-B3F3-4888-A354-4CF729412261")]
	[ComVisible(true)]
	public enum ToolFamily
	{
		/// <summary>
		/// Identifies the Production tool
		/// </summary>
		Production = 0
	}
	/// <summary>
	/// Specifies the type of templated option to overwrite
	/// </summary>
	[Guid("B5D78A53-065D-4324-9BC6-9F990884D5D6")]
	[ComVisible(true)]
	public enum TemplateTransferResult
	{
		/// <summary>
		/// Specifies the templated option was successfully transferred
		/// </summary>
		Success = 0,

		/// <summary>
		/// Specifies the templated option failed to transfer as it was not writeable
		/// </summary>
		TemplateNotWriteable = 1,

		/// <summary>
		/// Specifies the templated option failed to transfer as the ECU was not inside an application
		/// </summary>
		ECUNotInApplication = 2,

		/// <summary>
		/// Specifies the templated option failed to transfer as the templated option failed to load
		/// </summary>
		TemplateLoadFailure = 3,

		/// <summary>
		/// Specifies the templated option failed to transfer due to an unknown failure
		/// </summary>
		UnknownFailure = 4,

		/// <summary>
		/// Specifies the templated option failed to transfer as the engine speed was detected as non zero
		/// </summary>
		EngineSpeedDetected = 5,

		/// <summary>
		/// Specifies the templated option failed to transfer as the transfer was interrupted or canceled by the user
		/// </summary>
		Interrupted = 6
	}
	/// <summary>
	/// Specifies the status of the templated option to overwrite.
	/// </summary>
	[Guid("04EDB756-D934-4DC8-B88F-CB74A56FA194")]
	[ComVisible(true)]
	public enum TemplateTransferStatus
	{
		/// <summary>
		/// Specifies the templated option is still in progress towards the after option values
		/// </summary>
		InProgress = 1,

		/// <summary>
		/// Specifies the templated option has successfully transferred to the after option values
		/// </summary>
		Succeeded = 2,

		/// <summary>
		/// Specifies the templated option failed to transfer to the after option values
		/// </summary>
		Failed = 3
	}
	/// <summary>
	/// Specifies the value source or type.
	/// </summary>
	[Guid("E109CDBF-905F-41D1-B71A-9E4096FECDC2")]
	[ComVisible(true)]
	public enum ParameterValueType
	{
		/// <summary>
		/// The value type is unknown.
		/// </summary>
		Unknown = -1,

		/// <summary>
		/// The value type is an array.
		/// </summary>
		Array = 0,

		/// <summary>
		/// The value type is a block.
		/// </summary>
		Block = 1,

		/// <summary>
		/// The value type is an enumeration.
		/// </summary>
		Enumeration = 2,

		/// <summary>
		/// The value type is a decimal.
		/// </summary>
		Decimal = 3,

		/// <summary>
		/// The value type is an integer.
		/// </summary>
		Integer = 4,

		/// <summary>
		/// The value type is a string.
		/// </summary>
		String = 5,

		/// <summary>
		/// The value type is a structure.
		/// </summary>
		Structure = 6,

		/// <summary>
		/// The value type is a datetime.
		/// </summary>
		DateTime = 7,

		/// <summary>
		/// The value type is a dynamic value.
		/// </summary>
		Dynamic = 8,

		/// <summary>
		/// The value type is a z axis value.
		/// </summary>
		Z_Axis = 9
	}
	/// <summary>
	/// The Password Type enumeration will used to determine the password type.
	/// </summary>
	[Guid("B87E0BA4-8616-4FF6-9FCC-82591825810D")]
	[ComVisible(true)]
	public enum PasswordType
	{
		/// <summary>
		/// Identifies the password as a Master
		/// </summary>
		Master = 1,

		/// <summary>
		/// Identifies the password as a Vendor
		/// </summary>
		OEM = 2,

		/// <summary>
		/// Identifies the password as an Adjustable
		/// </summary>
		Adjustable = 3,

		/// <summary>
		/// Identifies the password as a Reset
		/// </summary>
		Reset = 4,

		/// <summary>
		/// A specific type of OEM adjustable password
		/// </summary>
		OEM2 = 6
	}
	/// <summary>
	/// Trigger Types
	/// </summary>
	[Guid("423D6B23-70CA-4F35-9141-0C86DBAF4E07")]
	[ComVisible(true)]
	[Flags()]
	public enum TriggerType
	{
		/// <summary>
		/// No Trigger specified
		/// </summary>
		None = 0,

		/// <summary>
		/// Triggered by Value Change
		/// </summary>
		ValueChanged = 1,

		/// <summary>
		/// Triggered as a Periodic function of time
		/// </summary>
		Periodic = 2,

		/// <summary>
		/// Triggered by a Custom Function Call
		/// </summary>
		Custom = 4,

		/// <summary>
		/// Triggered by all methods
		/// </summary>
		All = 7
	}
}
