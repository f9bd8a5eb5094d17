using System;
using System.IO;
using System.Security.Principal;
using Torlalor.UpdateManager.Errors;
using Torlalor.UpdateManager.Localization;
using Torlalor.UpdateManager.Utilities;
using System.Xml;
using System.Security.Cryptography.Xml;
using System.Security.Cryptography;
using System.Runtime.CompilerServices;

namespace Torlalor.UpdateManager.UpdateModel.Xml
{
    /// <summary>
    /// Verifies the signature contained in an update definition xml file.
    /// </summary>
    internal static class XmlSignatureValidator
    {
        /// <summary>
        /// Checks the signature block of the xml contents against the current public key
        /// and the public keys of previous years.
        /// </summary>
        /// <param name="xmlFileContents">The contents of the signed xml file.</param>
        /// <param name="productName">The name of the product the xml file belongs to.</param>
        /// <returns>True if the signature matches one of the known public keys, false otherwise.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool VerifyXMLSignature(string xmlFileContents, string productName)
        {
            if (xmlFileContents == null)
            {
                throw new ArgumentNullException(Constants.NullXmlError);
            }


            StringReader sr = new StringReader(xmlFileContents);
            XmlDocument xmlDoc = new XmlDocument();
            // Whitespace must be kept exactly as signed, since stripping it changes the canonical
            // form and makes a valid signature fail to verify.
            xmlDoc.PreserveWhitespace = true;
            xmlDoc.Load(sr);
            SignedXml signedXml = new SignedXml(xmlDoc);

            // get xml signature block
            XmlNodeList nodeList = xmlDoc.GetElementsByTagName(Constants.XmlSignatureTag);
            // A missing signature throws instead of returning false, so callers can tell an
            // unsigned file from one whose signature did not match.
            if (nodeList.Count <= 0)
            {
                Logger.DefaultInstance.TryLog(null, LogMessages.GetLogMessage(LogMessages.LogEvent.SignatureNotFoundInXml));
                // A null product name, or one contained in the update manager's own name, is
                // treated as the manager's own definition file and gets its own error.
                if (productName == null || Strings.UpdateManagerName.Contains(productName))
                {
                    throw new ErrorException(ModelErrors.DefinitionXmlSignatureNotFound);
                }
                else
                {
                    // The product name goes in Data so the message shown can name the product
                    // whose file was unsigned.
                    var exception = new ErrorException(ModelErrors.XmlSignatureNotFound)
                    {
                        // this just passes the name of the product up so it can be displayed to the user
                        Data =
                        {
                            [UpdateManagerConstants.ProductNameKey] = productName
                        }
                    };
                    throw exception;
                }
            }
            else if (nodeList.Count >= 2)
            {
                // More than one signature block is rejected outright rather than guessing which
                // one to trust.
                Logger.DefaultInstance.TryLog(null, LogMessages.GetLogMessage(LogMessages.LogEvent.MultipleSignaturesFoundInXml));
                sr.Close();
                return false;
            }
            else
            {
                // Only reached with exactly one signature element in the document.
                signedXml.LoadXml((XmlElement)nodeList[0]);
            }

            // create a public key based off the hard-coded public key string data
            RSACryptoServiceProvider PublicKey = new RSACryptoServiceProvider(2048);
            RSACryptoServiceProvider PublicKey2013 = new RSACryptoServiceProvider(2048);
            RSACryptoServiceProvider PublicKey2014 = new RSACryptoServiceProvider(2048);
            RSACryptoServiceProvider PublicKey2015 = new RSACryptoServiceProvider(2048);
            RSACryptoServiceProvider PublicKey2016 = new RSACryptoServiceProvider(2048);
            RSACryptoServiceProvider PublicKey2018 = new RSACryptoServiceProvider(2048);
            RSACryptoServiceProvider PublicKey2020 = new RSACryptoServiceProvider(2048);
            RSACryptoServiceProvider PublicKey2022 = new RSACryptoServiceProvider(2048);
            RSACryptoServiceProvider PublicKey2023 = new RSACryptoServiceProvider(2048);
            RSACryptoServiceProvider PublicKey2024 = new RSACryptoServiceProvider(2048);
            // The same signature is tried against the current key and each earlier key, so files
            // signed with any of them still verify.
            PublicKey.FromXmlString(UpdateManagerConstants.PublicKeyXml);

            // allows for verification backwards compatability with signatures which were signed with previous keys.
            PublicKey2013.FromXmlString(UpdateManagerConstants.PublicKeyXml2013);
            PublicKey2014.FromXmlString(UpdateManagerConstants.PublicKeyXml2014);
            PublicKey2015.FromXmlString(UpdateManagerConstants.PublicKeyXml2015);
            PublicKey2016.FromXmlString(UpdateManagerConstants.PublicKeyXml2016);
            PublicKey2018.FromXmlString(UpdateManagerConstants.PublicKeyXml2018);
            PublicKey2020.FromXmlString(UpdateManagerConstants.PublicKeyXml2020); 
            PublicKey2022.FromXmlString(UpdateManagerConstants.PublicKeyXml2022); 
            PublicKey2023.FromXmlString(UpdateManagerConstants.PublicKeyXml2023);
            PublicKey2024.FromXmlString(UpdateManagerConstants.PublicKeyXml2024);

            // The reference check runs first and short-circuits, so a signature covering only part
            // of the document fails before any key is tried. The key checks also stop at the first
            // match.
            bool result = ReferencesCoverDocument(signedXml, xmlDoc) && (signedXml.CheckSignature(PublicKey) || signedXml.CheckSignature(PublicKey2013)  ||  signedXml.CheckSignature(PublicKey2014) || signedXml.CheckSignature(PublicKey2015) || signedXml.CheckSignature(PublicKey2016) || signedXml.CheckSignature(PublicKey2018) || signedXml.CheckSignature(PublicKey2020) || signedXml.CheckSignature(PublicKey2022) || signedXml.CheckSignature(PublicKey2023) || signedXml.CheckSignature(PublicKey2024));

            PublicKey.Dispose();
            PublicKey2013.Dispose();
            PublicKey2014.Dispose();
            PublicKey2015.Dispose();
            PublicKey2016.Dispose();
            PublicKey2018.Dispose();
            PublicKey2020.Dispose();
            PublicKey2022.Dispose();
            PublicKey2023.Dispose();
            PublicKey2024.Dispose();

            sr.Close();
            return result;
        }

        /// <summary>
        /// Checks that every reference of the signature points at the whole document.
        /// </summary>
        private static bool ReferencesCoverDocument(SignedXml signedXml, XmlDocument xmlDoc)
        {
            // A signature with no references signs nothing in the document and is rejected.
            if (signedXml.SignedInfo == null || signedXml.SignedInfo.References.Count == 0)
            {
                return false;
            }
            foreach (object item in signedXml.SignedInfo.References)
            {
                // Any entry that is not a Reference fails the whole check rather than being
                // skipped.
                Reference reference = item as Reference;
                if (reference == null)
                {
                    return false;
                }
                string uri = reference.Uri;
                // An empty or missing Uri refers to the whole containing document in XML
                // signatures, so it already covers everything.
                if (uri == null || uri.Length == 0)
                {
                    continue;
                }
                // Only a same-document "#id" reference that resolves to the root element is
                // accepted. Any other target would leave part of the file unsigned.
                if (uri[0] != '#' || signedXml.GetIdElement(xmlDoc, uri.Substring(1)) != xmlDoc.DocumentElement)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
