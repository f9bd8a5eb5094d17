using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
	/// <summary>Provides access to a container of all the currently open image services.</summary>
	/// <remarks>
	///   The application can open multiple image services. This provides access
	///   to manage the collection of open image services.
	/// </remarks>
	[ComVisible(true)]
	[Guid("D27B9D91-6EF0-433A-B02D-24D3CB3D3251")]
	public interface IImageServices
	{
		/// <summary>
		///   Opens a new image service that can image the controller as defined
		///   by the ECUService's ECU.
		/// </summary>
		/// <param name="connectionId">
		///   Specifies the ECUService to associate with the image service.
		/// </param>
		/// <returns>
		///   Returns the ImageService that can access the resources of the ECU
		///   contained in its ECUService.
		/// </returns>
		/// <exception cref="T:ECMServicesException">
		///   The specified Id is invalid (has not previously been open or has been
		///   closed).
		/// </exception>
		IImageService Add(int connectionId);

		/// <summary>Close the specified image service.</summary>
		/// <param name="imageServiceId">
		///   Specifies the image service to close.
		/// </param>
		/// <exception cref="T:ECMServicesException">
		///   The specified Id is invalid (has not previously been open or has
		///   already been closed).
		/// </exception>
		void Remove(int imageServiceId);

		/// <summary>Gets the number of image services that have been opened.</summary>
		int Count { get; }

		/// <summary>
		///   Retrieves the image service for the specified Id from the
		///   collection of image services.
		/// </summary>
		/// <param name="imageServiceId">
		///   Specifies the image service to retrieve.
		/// </param>
		/// <returns>Returns the ImageService for the specified id.</returns>
		/// <exception cref="T:ECMServicesException">
		///   The specified Id is invalid (has not previously been open or has
		///   been closed).
		/// </exception>
		IImageService Get(int imageServiceId);

		/// <summary>
		/// Overload keyed by a file path instead of a connection ID. It returns an offline service
		/// for an existing image file, not an IImageService tied to a live ECU.
		/// </summary>
		IOfflineImageService Add(string imageFilePath);

		/// <summary>
		///   Open a template service to access the specified template file.
		/// </summary>
		/// <param name="templateFilePath">
		///   The full path of the file containing the template to open.
		/// </param>
		/// <returns>
		///   The OfflineTemplateService representing the template file
		///   specified.
		/// </returns>
		IOfflineTemplateService AddTemplateService(string templateFilePath);
	}
}
