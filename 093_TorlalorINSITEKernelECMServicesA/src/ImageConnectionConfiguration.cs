/*
 * Holds the settings for an image connection in a COM-creatable object. It has a parameterless
 * constructor and five plain get/set properties that store values unchanged. Its ConnectionType is
 * fixed to Image by the override, so the kind cannot be set.
 */
using System;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
	[ComVisible(true)]
	[ProgId("Torlalor.INSITE.Kernel.ImageConnectionConfiguration.1")]
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("C6EC3AE3-D78D-4842-93D6-2CBEF553E34D")]
	public sealed class ImageConnectionConfiguration : ConnectionConfiguration, IImageConnectionConfiguration, IConnectionConfiguration
	{
		/// <summary>
		/// Stored as given: a null, empty or nonexistent path is not checked here.
		/// </summary>
		private string imageFilePath;

		private int detectType;

		private string imageName;

		private bool isLegacyImage;

		private bool isVisibleConnection;

		public ImageConnectionConfiguration()
		{
		}

		/// <summary>
		/// Always Image whatever the other properties hold, and there is no setter.
		/// </summary>
		public override ConnectionType ConnectionType
		{
			get
			{
				return ConnectionType.Image;
			}
		}

		public string ImageFilePath
		{
			get
			{
				return imageFilePath;
			}
			set
			{
				imageFilePath = value;
			}
		}

		public int DetectType
		{
			get
			{
				return detectType;
			}
			set
			{
				detectType = value;
			}
		}

		public string ImageName
		{
			get
			{
				return imageName;
			}
			set
			{
				imageName = value;
			}
		}

		public bool IsLegacyImage
		{
			get
			{
				return isLegacyImage;
			}
			set
			{
				isLegacyImage = value;
			}
		}

		public bool IsVisibleConnection
		{
			get
			{
				return isVisibleConnection;
			}
			set
			{
				isVisibleConnection = value;
			}
		}
	}
}
