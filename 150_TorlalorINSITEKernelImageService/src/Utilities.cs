/*
 * Gzip-compresses a file in place, or decompresses a gzip file into memory, using GZipStream and
 * whole-file byte arrays.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.IO.Compression;
using Microsoft.CSharp.RuntimeBinder;
using System.Runtime.CompilerServices;

namespace Torlalor.INSITE.Kernel.ImageServicesPreGTIS45
{
    /// <summary>
    /// This represents the Utilities class
    /// </summary>
    internal abstract class Utilities
    {
        /// <summary>
        /// This method compresses (gzip) the file from a given file path (in place)
        /// </summary>
        public static void CompressFile(string filePath)
        {
            // The whole file is read first, so the same path can be overwritten with the
            // compressed bytes at the end.
            byte[] data = File.ReadAllBytes(filePath);

            byte[] compressedData = new byte[0];

            using (MemoryStream inputStream = new MemoryStream(data))
            {
                using (MemoryStream outputStream = new MemoryStream())
                {
                    using (GZipStream compressionStream = new GZipStream(outputStream, CompressionMode.Compress))
                    {
                        while (inputStream.Position < inputStream.Length)
                        {
                            int b = inputStream.ReadByte();
                            if (b != -1)
                            {
                                compressionStream.WriteByte((byte)b);
                            }
                        }
                    }

                    // ToArray runs after the GZipStream block ends, because disposing GZipStream
                    // writes the remaining compressed data and the gzip footer into outputStream;
                    // read earlier, the output would be incomplete.
                    compressedData = outputStream.ToArray();
                }
            }

            File.WriteAllBytes(filePath, compressedData);
        }

        /// <summary>
        /// This method extracts (gzip) a file with the given file path
        /// </summary>
        public static Stream ExtractFile(string filePath)
        {
            byte[] data = File.ReadAllBytes(filePath);

            byte[] decompressedData;

            using (MemoryStream outputStream = new MemoryStream())
            {
                using (var dataStream = new MemoryStream(data))
                {
                    using (GZipStream compressionStream = new GZipStream(dataStream, CompressionMode.Decompress))
                    {
                        compressionStream.CopyTo(outputStream);
                    }
                }

                decompressedData = outputStream.ToArray();
            }

            // The file on disk is left unchanged. The returned stream starts at position 0 and
            // holds all the decompressed bytes, and the caller disposes it.
            return new MemoryStream(decompressedData);
        }
    }
}
