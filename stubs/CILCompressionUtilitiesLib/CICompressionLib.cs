// Stand-in for the CILCompressionUtilitiesLib COM type library (ICICompression, CICompressionLib),
// whose server is neither in this code nor served. The image reader reads an image file through it
// to the XML text of the image: a file compressed as gzip or zip (first entry) is unpacked, any
// other file is read as it stands. Only the member the reader calls is here.
using System.IO;
using System.IO.Compression;

namespace CILCompressionUtilitiesLib
{
    /// <summary>Reads compressed files.</summary>
    public interface ICICompression
    {
        /// <summary>The text of the file, unpacked when it is compressed.</summary>
        string DecompressToString(string fileName);
    }

    /// <summary>The compression library's class.</summary>
    public class CICompressionLib : ICICompression
    {
        public string DecompressToString(string fileName)
        {
            byte[] data = File.ReadAllBytes(fileName);
            Stream stream = new MemoryStream(data);
            if (data.Length > 1 && data[0] == 0x1F && data[1] == 0x8B)
            {
                stream = new GZipStream(stream, CompressionMode.Decompress);
            }
            else if (data.Length > 3 && data[0] == 'P' && data[1] == 'K' && data[2] == 3 && data[3] == 4)
            {
                MemoryStream entryData = new MemoryStream();
                using (Ionic.Zip.ZipFile zip = Ionic.Zip.ZipFile.Read(stream))
                {
                    zip[0].Extract(entryData);
                }
                entryData.Position = 0;
                stream = entryData;
            }
            using (StreamReader reader = new StreamReader(stream, System.Text.Encoding.UTF8, true))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
