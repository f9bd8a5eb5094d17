using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>
    /// One image service per ECU connection. Obtain it from IImageServices.Add(connectionId).
    /// </summary>
    [ComVisible(true)]
    [Guid("20B60AD1-7829-4404-AD2F-F0F38F433564")]
    public interface IImageService
    {
        /// <summary>
        /// Identifier assigned when the service is opened. Pass it to IImageServices.Get and
        /// Remove.
        /// </summary>
        int Id { get; }  
       
        /// <summary>
        /// ECU the service images. Unlike Id, it is settable, so set it before CreateImage or
        /// TransferTemplateToECU if the connection holds more than one ECU.
        /// </summary>
        int ECUId { get; set; }

        /// <summary>Creates an image file of the current state of the controller with the defined image file path.</summary>
        /// <param name="imageFilePath">Specifies the new image file path.</param>
        /// <returns>This enumeration returns Success, ECUNotInApplication, or NoDiskSpace.</returns>
        /// <exception cref="T:ECMServicesException">No connection to the controller.</exception>
        /// <exception cref="T:ECMServicesException">The specified file path is empty, null, or not a valid path.</exception>
        /// <exception cref="T:ECMServicesException">Another upload is in progress.</exception>
        /// <exception cref="T:ECMServicesException">An error occured while attempting to create the file.</exception>
        ImageCreationResult CreateImage(string imageFilePath, string ToolInstance);

        /// <summary>Transfers a template to the containing ECUService's ECU sending all
        /// parameters and arrays in the template.</summary>
        /// <param name="templateFilePath">
        /// The full path of the file containing the template to send to the ECU.
        /// </param>
        /// <param name="unwrittenParameterIds">
        /// All of the parameters that did not get written to the ECU. if all
        /// parameters are written the list will be empty.
        /// </param>
        /// <returns>The transfer result.</returns>
        TemplateTransferResult TransferTemplateToECU(string templateFilePath, PasswordsStruct Passwords, out IParameterGroup unwrittenParameterIds);

        /// <summary>Cancels the current CreateImage operation.</summary>
        void CancelImageCreation();

        /// <summary>This event is raised while an image is being created.</summary>
        event System.EventHandler<ImageProcessEventArgs> ImageProcessingStatus;
         
        /// <summary>
        /// Raised while TransferTemplateToECU runs, the counterpart of ImageProcessingStatus for
        /// image creation.
        /// </summary>
        event System.EventHandler<TemplateTransferEventArgs> TemplateTransferStatus;
    }
}
