/*
 * Static file helpers for the image services: CompressFile leaves the given file unchanged, and
 * ExtractFile returns a null stream.
 */
using System;
using System.IO;
using System.IO.Compression;

namespace Torlalor.INSITE.Kernel.ImageServices
{
    /// <summary>
    /// Utilities for the image services
    /// </summary>
    static class Utilities
    {
        public static void CompressFile(String filePath)
        {
        }

        public static Stream ExtractFile(String filePath)
        {
            return null;
        }
    }
}
