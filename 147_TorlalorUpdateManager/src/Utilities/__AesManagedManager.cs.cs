/*
 * Supplies an AES implementation through IAesAlgorithmManager by building a new
 * AesCryptoServiceProvider on each call.
 */
using System.Security.Cryptography;
using Xceed.Compression;

namespace Torlalor.UpdateManager.Utilities
{
    public class AesManagedManager : IAesAlgorithmManager
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SymmetricAlgorithm CreateAesAlgorithm()
        {
            // Despite the class name, this returns the CryptoServiceProvider variant; the instance
            // is never stored, so the caller owns and disposes it.
            return new System.Security.Cryptography.AesCryptoServiceProvider();
        }
    }
}
