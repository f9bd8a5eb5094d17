using System.Collections.Generic;
using System.Runtime.InteropServices;
using ECMSERVICESAPILib;

namespace ECMServicesAdapter.ImageServicesAdapters
{
    /// <summary>
    /// The kernel's image services for legacy clients, as IImageServicesOld.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class ImageServicesAdapter : IImageServicesOld
    {
        private Torlalor.INSITE.Kernel.ECMServicesAPI.IImageServices adaptee;
        private Dictionary<string, ImageServiceAdapter> imageServices = new Dictionary<string, ImageServiceAdapter>();

        public ImageServicesAdapter(Torlalor.INSITE.Kernel.ECMServicesAPI.IImageServices adaptee)
        {
            this.adaptee = adaptee;
        }

        public int Count
        {
            get { return imageServices.Count; }
        }

        /// <summary>
        /// Adds a kernel image service on the connection (its id as a string).
        /// </summary>
        public IImageServiceOld Add(string connectionID)
        {
            ImageServiceAdapter imageService = new ImageServiceAdapter(adaptee.Add(int.Parse(connectionID)));
            imageServices[imageService.ID] = imageService;
            return imageService;
        }

        public void Remove(string imageServiceID)
        {
            if (imageServices.Remove(imageServiceID))
            {
                adaptee.Remove(int.Parse(imageServiceID));
            }
        }

        /// <summary>
        /// The kernel has no offline image data reader, so this reads null.
        /// </summary>
        public IOfflineImageDataReader OfflineImageDataReader
        {
            get { return null; }
        }
    }
}
