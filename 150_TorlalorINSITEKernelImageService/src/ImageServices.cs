using System.Collections.Generic;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ImageServices;
using MessageLogger = Torlalor.INSITE.MessageLogger;
using ER = Resources.ErrorResources;

namespace Torlalor.INSITE.Kernel.ImageServicesPreGTIS45
{
    /// <summary>
    /// Class that encapsulates all ImageServices.
    /// </summary>
    public class ImageServices : IImageServices
    {
        #region Member Variables
        /// <summary>
        /// Handed to each ImageService this registry creates.
        /// </summary>
        private IMetadataServices metadataServices;
        private IConnections connections;
        private IDataServices dataServices;
        /// <summary>
        /// Live services keyed by ImageService id, not by connection id. Get and Remove take the
        /// service id returned through Add.
        /// </summary>
        private Dictionary<int, ImageService> imageServices;

        #endregion
        #region Constructors
        /// <summary>
        /// Creates a new instance of ImageServices
        /// </summary>
        /// <param name="metadataServices">MedtadataServices associated with image creation</param>
        public ImageServices(IMetadataServices metadataServices, IConnections connections, IDataServices dataServices)
        {
            this.metadataServices = metadataServices;
            this.connections = connections;
            this.dataServices = dataServices;
            imageServices = new Dictionary<int, ImageService>();
        }
        #endregion
        #region Methods
        /// <summary>
        /// Implementation of IImageServices.Add
        /// </summary>
        /// <param name="connectionId">ConnectionId for which ImageService is to be created</param>
        /// <returns>The added imageService</returns>
        public IImageService Add(int connectionId)
        {
            IConnection connection = connections.Get(connectionId);
            if (connection == null)
            {
                throw new ECMServicesException(ECMServicesErrorCodes.ConnectionNotActive, string.Format(ER.InvalidConnectionId, connectionId));
            }

            ImageService imageService = new ImageService(metadataServices, connection, dataServices.AddECUDataService(connectionId), dataServices.AddSystemDataService(connectionId));
            imageServices.Add(imageService.Id, imageService);
            return imageService;
        }
        /// <summary>
        /// Implementation of IImageServices.Get
        /// </summary>
        /// <param name="imageServiceId">ImageServiceId of ImageService to be returned</param>
        /// <returns>The requested ImageService</returns>
        public IImageService Get(int imageServiceId)
        {
            ImageService imageService;
            if (!imageServices.TryGetValue(imageServiceId, out imageService))
            {
                throw new ECMServicesException(ECMServicesErrorCodes.InvalidToken, string.Format(ER.InvalidImageServiceId, imageServiceId));
            }
            return imageService;
        }
        /// <summary>
        /// Implementation of IImageServices.Remove
        /// </summary>
        /// <param name="imageServiceId">Id of ImageService to be removed</param>

        public void Remove(int imageServiceId)
        {
            if (!imageServices.Remove(imageServiceId))
            {
                throw new ECMServicesException(ECMServicesErrorCodes.InvalidToken, string.Format(ER.InvalidImageServiceId, imageServiceId));
            }
        }
        #endregion

        /// <summary>
        /// Number of services held by the registry.
        /// </summary>
        public int Count => imageServices.Count;
        /// <summary>
        /// Implementation of IImageServices.Add
        /// </summary>
        /// <param name="imageFilePath">The path to the image file.</param>
        /// <returns>The created OfflineImageService</returns>
        public IOfflineImageService Add(string imageFilePath) => new OfflineImageService(metadataServices, imageFilePath);
        /// <summary>
        /// Implementation of IImageServices.AddTemplateService
        /// </summary>
        /// <param name="templateFilePath">The path to the template file.</param>
        /// <returns>The created OfflineTemplateService</returns>
        public IOfflineTemplateService AddTemplateService(string templateFilePath)
        {
            // These image services hold no parameter metadata provider; the template service names
            // the template's features and parameters through the metadata services.
            return new OfflineTemplateService(null, metadataServices, templateFilePath);
        }
    }
}
