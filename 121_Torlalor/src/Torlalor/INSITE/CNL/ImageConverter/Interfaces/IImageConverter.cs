using System.Web.Script.Serialization;
using System.Runtime.InteropServices;


namespace Torlalor.INSITE.CNL.ImageConverter.Interfaces
{
    /// <summary>
    /// Converts image files to templates and JSON files.
    /// </summary>
    
    [ComVisible(true)]    
    [GuidAttribute("05BF4DE8-24C7-4C37-9B62-37F18660738F")]
    public interface IImageConverter
    {
        /// <summary>
        /// Initializes the converter.
        /// </summary>
        /// <param name="kernel">INSITE Kernel.</param>
        void Initialize(object kernel);


        /// <summary>
        /// Reads the image file and writes a template file; the file paths are passed through
        /// unchanged.
        /// </summary>
        void ConvertImageToTemplate(string imageFilePath, string templateFilePath);

        /// <summary>
        /// Writes the same image as a JSON file instead of a template.
        /// </summary>
        void ExportImageToJsonFile(string imageFilePath, string jsonFilePath);       
    }
}
