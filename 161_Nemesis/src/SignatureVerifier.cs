using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace Nemesis
{
    /// <summary>
    /// Checks that a file is signed with a given certificate and that the certificate is trusted.
    /// </summary>
    public class SignatureVerifier
    {
        /// <summary>
        /// True when the file's signing certificate is the given one and its chain builds to a
        /// trusted root.
        /// </summary>
        public bool validateCert(X509Certificate2 certificate, string filePath)
        {
            if (certificate == null || string.IsNullOrEmpty(filePath))
            {
                return false;
            }
            try
            {
                X509Certificate signer = X509Certificate.CreateFromSignedFile(filePath);
                if (signer == null || signer.GetCertHashString() != certificate.GetCertHashString())
                {
                    return false;
                }
            }
            catch (CryptographicException)
            {
                return false;
            }
            using (var chain = new X509Chain())
            {
                chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
                return chain.Build(certificate);
            }
        }
    }
}
