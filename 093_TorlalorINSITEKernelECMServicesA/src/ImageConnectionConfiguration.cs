using System;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
	/// <summary>
	/// COM clients reach this class through IImageConnectionConfiguration or
	/// IConnectionConfiguration only.
	/// </summary>
	[ComVisible(true)]
	[ProgId("Torlalor.INSITE.Kernel.ImageConnectionConfiguration.1")]
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("C6EC3AE3-D78D-4842-93D6-2CBEF553E34D")]
	public sealed class ImageConnectionConfiguration : ConnectionConfiguration, IImageConnectionConfiguration, IConnectionConfiguration
	{
		private string imageFilePath;

		private int detectType;

		private string imageName;

		private bool isLegacyImage;

		private bool isVisibleConnection;

		public ImageConnectionConfiguration()
		{
		}

		/// <summary>
		/// Returns the enum's zero value for every instance.
		/// </summary>
		public override ConnectionType ConnectionType
		{
			get
			{
				return default(ConnectionType);
			}
		}

		/// <summary>
		/// Reads back null even after a path is assigned, so callers cannot confirm the stored
		/// path.
		/// </summary>
		public string ImageFilePath
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public int DetectType
		{
			get
			{
				return 0;
			}
			set
			{
			}
		}

		public string ImageName
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		/// <summary>
		/// IsLegacyImage and IsVisibleConnection always read false.
		/// </summary>
		public bool IsLegacyImage
		{
			get
			{
				return default(bool);
			}
			set
			{
			}
		}

		public bool IsVisibleConnection
		{
			get
			{
				return default(bool);
			}
			set
			{
			}
		}
	}
}
