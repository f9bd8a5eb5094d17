using System;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
	/// <summary>
	/// Exposed under a fixed Guid without a ProgId, so COM clients cannot create it by name.
	/// </summary>
	[ComVisible(true)]
	[Guid("0117D719-5BB1-4F88-B073-F9A23DD9FADA")]
	public class SessionInfo : ISessionInfo
	{
		private string sessionInformation;

		private string password;

		private PasswordType passwordType;

		private int encryptionLevel;

		private uint toolFamily;

		private uint toolId;

		private uint toolInstance;

		private uint toolVersion;

		public SessionInfo()
		{
		}

		/// <summary>
		/// Reads back null. The setter ignores its value and does not call ParseSessionInformation.
		/// </summary>
		public string SessionInformation
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		private void ParseSessionInformation(string value)
		{
		}

		/// <summary>
		/// The password reads back null after any write.
		/// </summary>
		public string Password
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public PasswordType PasswordType
		{
			get
			{
				return default(PasswordType);
			}
			set
			{
			}
		}

		public int EncryptionLevel
		{
			get
			{
				return 0;
			}
			set
			{
			}
		}

		/// <summary>
		/// The four tool values are unsigned and read back 0u.
		/// </summary>
		public uint ToolFamily
		{
			get
			{
				return 0u;
			}
			set
			{
			}
		}

		public uint ToolId
		{
			get
			{
				return 0u;
			}
			set
			{
			}
		}

		public uint ToolInstance
		{
			get
			{
				return 0u;
			}
			set
			{
			}
		}

		public uint ToolVersion
		{
			get
			{
				return 0u;
			}
			set
			{
			}
		}
	}
}
