using Torlalor.INSITE.Kernel.ECMServicesAPI;
using CILCompressionUtilitiesLib;

using System.Collections.Generic;
using System.Xml.Serialization;

namespace Torlalor.INSITE.Kernel.INSITEImageReader
{
    public class INSITEImageReader : IINSITEImageReader
    {
        /// <summary>
        /// Created once on first use of the type, and the private constructor keeps this the only
        /// instance.
        /// </summary>
        private static INSITEImageReader _theImageReader = new INSITEImageReader();
        /// <summary>
        /// Both maps are keyed by filename with the default string comparer, so names differing
        /// only in case are separate entries.
        /// </summary>
        private Dictionary<string, IINSITEImage> _imagesByFilename;
        private Dictionary<string, int> _imageDetectTypeByFilename;
        private ICICompression _iciCompression;

        public static IINSITEImageReader ImageReader => null;

        public static void SetConfigFilePath(string configFilePath)
        {
        }

        private INSITEImageReader()
        {
            _imagesByFilename = new Dictionary<string, IINSITEImage>();
            _imageDetectTypeByFilename = new Dictionary<string, int>();
            _iciCompression = new CICompressionLib() as ICICompression;
        }

        public IINSITEImage OpenImage(string imageFilename)
        {
            return null;
        }

        public void CloseImage(string imageFilename)
        {
        }

        public int GetDetectType(string imageFilename)
        {
            return 0;
        }
    }
}
