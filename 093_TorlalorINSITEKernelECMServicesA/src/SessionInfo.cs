using System;
using System.Runtime.InteropServices;
using System.Xml;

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
		/// The session as an XML document; setting it also sets the values it names.
		/// </summary>
		public string SessionInformation
		{
			get
			{
				return sessionInformation;
			}
			set
			{
				sessionInformation = value;
				ParseSessionInformation(value);
			}
		}

		/// <summary>
		/// Reads an XML session (a root element holding one element per value, named like the
		/// properties: Password, PasswordType, EncryptionLevel, ToolFamily, ToolId, ToolInstance,
		/// ToolVersion). Values it does not name keep what they held; an empty text names none.
		/// </summary>
		private void ParseSessionInformation(string value)
		{
			if (string.IsNullOrEmpty(value))
			{
				return;
			}
			XmlDocument document = new XmlDocument();
			document.LoadXml(value);
			foreach (XmlNode node in document.DocumentElement.ChildNodes)
			{
				string text = node.InnerText.Trim();
				switch (node.Name)
				{
				case "Password":
					password = node.InnerText;
					break;
				case "PasswordType":
					passwordType = (PasswordType)Enum.Parse(typeof(PasswordType), text);
					break;
				case "EncryptionLevel":
					encryptionLevel = int.Parse(text);
					break;
				case "ToolFamily":
					toolFamily = uint.Parse(text);
					break;
				case "ToolId":
					toolId = uint.Parse(text);
					break;
				case "ToolInstance":
					toolInstance = uint.Parse(text);
					break;
				case "ToolVersion":
					toolVersion = uint.Parse(text);
					break;
				}
			}
		}

		public string Password
		{
			get
			{
				return password;
			}
			set
			{
				password = value;
			}
		}

		public PasswordType PasswordType
		{
			get
			{
				return passwordType;
			}
			set
			{
				passwordType = value;
			}
		}

		public int EncryptionLevel
		{
			get
			{
				return encryptionLevel;
			}
			set
			{
				encryptionLevel = value;
			}
		}

		/// <summary>
		/// The four tool values are unsigned.
		/// </summary>
		public uint ToolFamily
		{
			get
			{
				return toolFamily;
			}
			set
			{
				toolFamily = value;
			}
		}

		public uint ToolId
		{
			get
			{
				return toolId;
			}
			set
			{
				toolId = value;
			}
		}

		public uint ToolInstance
		{
			get
			{
				return toolInstance;
			}
			set
			{
				toolInstance = value;
			}
		}

		public uint ToolVersion
		{
			get
			{
				return toolVersion;
			}
			set
			{
				toolVersion = value;
			}
		}
	}
}
