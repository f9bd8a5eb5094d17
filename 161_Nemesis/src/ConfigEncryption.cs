using System.IO;
using System.Security.Cryptography;

namespace Nemesis
{
    /// <summary>
    /// Encrypts and decrypts simulator configuration files with the data protection of the
    /// current user (no key is kept here): a file saved by one user opens for that user only.
    /// </summary>
    public class ConfigEncryption
    {
        /// <summary>
        /// Writes the whole input, encrypted, to the output; false when encryption fails.
        /// </summary>
        public bool EncryptFile(Stream input, Stream output)
        {
            try
            {
                if (input.CanSeek)
                {
                    input.Position = 0;
                }
                var plain = new MemoryStream();
                input.CopyTo(plain);
                byte[] encrypted = ProtectedData.Protect(plain.ToArray(), null, DataProtectionScope.CurrentUser);
                output.Write(encrypted, 0, encrypted.Length);
                return true;
            }
            catch (CryptographicException)
            {
                return false;
            }
        }

        /// <summary>
        /// The decrypted content of an encrypted file; throws CryptographicException for a file
        /// that is not one of this user's encrypted files.
        /// </summary>
        public Stream DecryptFile(FileStream input)
        {
            var encrypted = new MemoryStream();
            input.CopyTo(encrypted);
            return new MemoryStream(ProtectedData.Unprotect(encrypted.ToArray(), null, DataProtectionScope.CurrentUser));
        }
    }
}
