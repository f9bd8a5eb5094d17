using System.Runtime.InteropServices;
using System.Xml;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
	/// <summary>
	/// Provides access to properties that define the offline image service.
	/// </summary>
	/// <remarks>
	/// Provides access to properties that define the offline image service.
	/// </remarks>
	[ComVisible(true)]
	[Guid("FC047EBF-06A5-4529-BBA8-7278FF0D13CB")]
	public interface IOfflineImageService
	{
		/// <summary>
		/// Gets the feature id's of all printable features that are supported by the currently open image file (INSITE, Garda, CSL or service tool image file).
		/// </summary>
		IPrintableFeatureInformations SupportedPrintableFeatures { get; }		

		/// <summary>
		/// Method to transform the collected ECU data into a printable document.
		/// </summary>
		/// <param name="selectedFeatures">
		/// A string containing the comma separated list with the id's of each of the features to be printed.
		/// </param>
		/// <returns>File path to the printable Xml Doc</returns>
		/// <remarks>
		/// To get the id's of all the supported printable features, use the GetSupportedPrintableFeatures method of the IImageServices interface.
		/// </remarks>
		/// <exception>Throws ECMServicesException in case of failure.</exception>
		/// <seealso cref="M:GetSupportedPrintableFeatures"/>
		string TransformImageForPrinting(string selectedFeatures);

		/// <summary>
		/// Overload that takes the feature collection instead of a comma-separated ID string.
		/// </summary>
		string TransformImageForPrinting(IPrintableFeatureInformations selectedFeatures);

		/// <summary>
		/// Method to transform the collected ECU data into a printable document.
		/// </summary>
		/// <param name="selectedFeatures">
		/// A string containing the comma separated list with the id's of each of the features to be printed.
		/// </param>
		/// <param name="connectionID">
		/// The connection Id.
		/// </param>
		/// <returns>File path to the printable Xml Doc</returns>
		/// <remarks>
		/// To get the id's of all the supported printable features, use the GetSupportedPrintableFeatures method of the IImageServices interface.
		/// </remarks>
        /// <exception>Throws ECMServicesException in case of failure.</exception>
		/// <seealso cref="M:GetSupportedPrintableFeatures"/>
		string TransformImageForPrinting(string selectedFeatures, int connectionID);

		/// <summary>
		/// Overload that takes the feature collection and a connection ID.
		/// </summary>
		string TransformImageForPrinting(IPrintableFeatureInformations selectedFeatures, int connectionID);
        
        /// <summary>
        /// Closes this offline image service.
        /// </summary>
        void Close();
    }
}
