using System;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ImageServices;
using Torlalor.INSITE.Kernel.ImageServicesPreGTIS45.ImageBuilders;
using System.Runtime.InteropServices;
using ER = Resources.ErrorResources;

namespace Torlalor.INSITE.Kernel.ImageServicesPreGTIS45
{ /// <summary>
    /// COM object for interacting with INSITE image services. ImageService allows a
    /// client to build an image file.
    /// </summary>
    [ComSourceInterfaces(typeof(IImageEvents), typeof(ITemplateEvents))]
    internal class ImageService : IImageService
    {
        #region Member Declarations
        /// <summary>
        /// Shared by every ImageService. Ids are taken with ++count before use, so the first
        /// instance gets 2, the next 3, and so on; 1 is never handed out.
        /// </summary>
        static int count = 1;
        /// <summary>
        /// Set once, when the object is constructed, from the shared counter, so ids differ between
        /// instances created in one process.
        /// </summary>
        private int id = ++count;
        private int ecuId;
        IMetadataServices metadataServices;
        IConnection connection;
        IECUDataService dataService;
        ISystemDataService sysDataService;
        /// <summary>
        /// Builder used for image creation; an image can be created only once per image id.
        /// </summary>
        private XmlImageBuilder xmlImageBuilder;

        private TemplateService templateService;

        #region events
        /// <summary>
        /// Backing delegates for the explicit event accessors below, kept apart from the public
        /// event names.
        /// </summary>
        private EventHandler<ImageProcessEventArgs> imageProcessingStatus;
        private EventHandler<TemplateTransferEventArgs> templateTransferStatus;
        #endregion
        #endregion
        #region Constructors

        /// <summary>
        /// creates a new imageService
        /// </summary>
        /// <param name="metadataServices"></param>
        /// <param name="connection"></param>
        /// <param name="dataService"></param>
        /// <param name="sysDataService"></param>
        public ImageService(IMetadataServices metadataServices, IConnection connection, IECUDataService dataService, ISystemDataService sysDataService)
        {
            this.metadataServices = metadataServices;
            this.connection = connection;
            this.dataService = dataService;
            this.sysDataService = sysDataService;
            xmlImageBuilder = new XmlImageBuilder(metadataServices, connection, dataService, sysDataService);
            xmlImageBuilder.ImageProcessingStatus += ecuData_imageProcessingStatus;
            templateService = new TemplateService(connection, dataService, sysDataService, metadataServices);
            templateService.TemplateTransferStatus += ecuData_templateTransferStatus;
        }
        #endregion

        #region Methods
        public IDataService DataService => dataService;
        #endregion

        public ISystemDataService SystemDataService => sysDataService;
        /// <summary>
        /// COM clients see this event through IImageEvents, which is named in ComSourceInterfaces
        /// on the class.
        /// </summary>
        public event EventHandler<ImageProcessEventArgs> ImageProcessingStatus
        {
            add
            {
                imageProcessingStatus += value;
            }
            remove
            {
                imageProcessingStatus -= value;
            }
        }
        /// <summary>
        /// COM clients see this event through ITemplateEvents, which is named in
        /// ComSourceInterfaces on the class.
        /// </summary>
        public event EventHandler<TemplateTransferEventArgs> TemplateTransferStatus
        {
            add
            {
                templateTransferStatus += value;
            }
            remove
            {
                templateTransferStatus -= value;
            }
        }

        public int Id => id;
        /// <summary>
        /// The ecu id associated with the image service.
        /// </summary>
        public int ECUId
        {
            get => ecuId;
            set
            {
                ecuId = value;
            }
        }
        /// <summary>
        /// Creates a new image for the selected ecu. Currently this method can only
        /// be called once for a given imageId.
        /// </summary>
        /// <param name="imageFilePath">path to image destination</param>
        /// <param name="ToolInstance">Tool instance calling the method.</param>
        /// <returns>Result of the image creation attempt,including summary stats if successful</returns>
        public ImageCreationResult CreateImage(string imageFilePath, string ToolInstance) => xmlImageBuilder.BuildImage(ecuId, imageFilePath, ToolInstance);
        /// <summary>
        /// Writes the template from the file path. This method blocks until the template
        /// has been written successfully or has failed.
        /// </summary>
        /// <param name="templateFilePath">Full template file path</param>
        /// <returns>Result of the transfer attempt</returns>
        public TemplateTransferResult TransferTemplateToECU(string templateFilePath, PasswordsStruct ECMServicesAPIPasswords, out IParameterGroup unwrittenParameterIds)
        {
            templateService.ECUId = ecuId;
            return templateService.TransferTemplateToECU(templateFilePath, ECMServicesAPIPasswords, out unwrittenParameterIds);
        }
        /// <summary>
        /// Allows a client to cancel image creation. If this method is called the ImageCreationResult
        /// from CreateImage will contain a state of ImageCreationResult.Canceled.
        /// </summary>
        public void CancelImageCreation()
        {
            xmlImageBuilder.CancelImageCreation();
        }
        #region Event Methods

        /// <summary>
        /// Status handler for image building; it matches the signature of the ImageProcessingStatus
        /// event.
        /// </summary>
        private void ecuData_imageProcessingStatus(object sender, ImageProcessEventArgs e)
        {
            imageProcessingStatus?.Invoke(this, e);
        }
        /// <summary>
        /// Status handler for template writing; it matches the signature of the
        /// TemplateTransferStatus event.
        /// </summary>
        private void ecuData_templateTransferStatus(object sender, TemplateTransferEventArgs e)
        {
            templateTransferStatus?.Invoke(this, e);
        }
        #endregion
    }
}
