/*
 * Keeps one shared reader that decompresses image files into XML documents and caches the
 * resulting images by filename. OpenImage loads a file only on its first request and records its
 * detect type alongside it. CloseImage closes the image and drops both entries, so the two
 * dictionaries stay keyed by the same filenames. GetDetectType answers from that record and falls
 * back to a fresh load for files that are not open.
 */
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using CILCompressionUtilitiesLib;

using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using Torlalor.INSITE.Kernel.INSITEImageReaderPreGTIS45;

namespace Torlalor.INSITE.Kernel.INSITEImageReader
{
    public class INSITEImageReader : IINSITEImageReader
    {
        /// <summary>
        /// Created when the type initializes; with the constructor private, this is the only
        /// instance, so every caller shares one cache.
        /// </summary>
        private static INSITEImageReader _theImageReader = new INSITEImageReader();
        private Dictionary<string, IINSITEImage> _imagesByFilename;
        private Dictionary<string, int> _imageDetectTypeByFilename;
        private ICICompression _iciCompression;

        public static IINSITEImageReader ImageReader => _theImageReader;

        /// <summary>
        /// Sets the image reader settings file (the settings the images answer pseudo ids from).
        /// </summary>
        public static void SetConfigFilePath(string configFilePath)
        {
            Utility.ConfigFilePath = configFilePath;
        }

        private INSITEImageReader()
        {
            _imagesByFilename = new Dictionary<string, IINSITEImage>();
            _imageDetectTypeByFilename = new Dictionary<string, int>();
            _iciCompression = new CICompressionLib() as ICICompression;
        }

        public IINSITEImage OpenImage(string imageFilename)
        {
            IINSITEImage image;
            if (!_imagesByFilename.TryGetValue(imageFilename, out image))
            {
                image = LoadImage(imageFilename);
                _imagesByFilename[imageFilename] = image;
                // Stored so GetDetectType can answer without touching the image while it stays
                // open.
                _imageDetectTypeByFilename[imageFilename] = image.DetectType;
            }
            return image;
        }

        public void CloseImage(string imageFilename)
        {
            IINSITEImage image;
            // Closing a filename that is not open does nothing.
            if (_imagesByFilename.TryGetValue(imageFilename, out image))
            {
                image.Close();
                _imagesByFilename.Remove(imageFilename);
                _imageDetectTypeByFilename.Remove(imageFilename);
            }
        }

        public int GetDetectType(string imageFilename)
        {
            int detectType;
            if (!_imageDetectTypeByFilename.TryGetValue(imageFilename, out detectType))
            {
                // An unopened file is read and parsed here but added to neither cache, so every
                // such call repeats the decompression.
                detectType = LoadImage(imageFilename).DetectType;
            }
            return detectType;
        }

        /// <summary>
        /// Reads the image file (compressed or plain) to its XML document.
        /// </summary>
        private IINSITEImage LoadImage(string imageFilename)
        {
            XmlDocument imageDoc = new XmlDocument();
            // The decompressed content must be well-formed XML; LoadXml throws otherwise, and
            // OpenImage then caches nothing for that file.
            imageDoc.LoadXml(_iciCompression.DecompressToString(imageFilename));
            return new INSITEImage(imageFilename, imageDoc);
        }
    }
}
