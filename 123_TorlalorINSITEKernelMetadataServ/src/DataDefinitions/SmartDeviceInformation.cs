/*
 * Holds a device's source address, detect type, ECU type and name. It has only the default
 * constructor, so the ints start at 0 and the name starts as null. Only internal setters can fill
 * them in.
 */
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.Kernel.MetadataServices.DataDefinitions
{
	internal class SmartDeviceInformation : ISmartDeviceInformation
	{
		private int sourceAddress;

		private int detectType;

		private int ecuType;

		private string name;

		public int SourceAddress
		{
			get
			{
				return sourceAddress;
			}
			internal set
			{
				sourceAddress = value;
			}
		}

		public int DetectType
		{
			get
			{
				return detectType;
			}
			internal set
			{
				detectType = value;
			}
		}

		public int ECUType
		{
			get
			{
				return ecuType;
			}
			internal set
			{
				ecuType = value;
			}
		}

		public string Name
		{
			get
			{
				return name;
			}
			internal set
			{
				name = value;
			}
		}
	}
}
