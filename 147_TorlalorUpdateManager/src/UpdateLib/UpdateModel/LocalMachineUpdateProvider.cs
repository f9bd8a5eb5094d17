/*
 * Reads update data from a folder on this computer. Each of the three readers combines the folder
 * with a relative name and throws a not-found error when no file is there. Otherwise it hands the
 * path to DefinitionsFileDecryptAndValidate, which decrypts a temporary copy through the native
 * library and, except for the documentation definitions file, checks the XML signature.
 * ProcessUpdate turns an update's paths into full paths inside the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Torlalor.UpdateManager.Errors;
using Torlalor.UpdateManager.Localization;
using Torlalor.UpdateManager.Unmanaged;
using Torlalor.UpdateManager.UpdateModel;
using Torlalor.UpdateManager.UpdateModel.Xml;
using Torlalor.UpdateManager.Utilities;

namespace Torlalor.UpdateManager.UpdateLib.UpdateModel
{
    /// <summary>
    /// An <see cref="UpdateProvider"/> that gets updates from a folder on this computer
    /// (<see cref="UpdateRequest.UpdatesPath"/>): the definitions file lies in the folder, and the
    /// locations the definitions give are relative to it.
    /// </summary>
    internal class LocalMachineUpdateProvider : UpdateProvider
    {
        /// <summary>
        /// Static, so it is shared by all instances, and it is set again on each decryption.
        /// </summary>
        private static IntPtr _libraryHandle;
        private readonly string _updatesFolder;

        public LocalMachineUpdateProvider(UpdateRequest request)
            : base(request)
        {
            _updatesFolder = request.UpdatesPath;
        }

        internal override List<UpdateXmlDefinition> GetDefinitions()
        {
            Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage("Begin LocalMachineUpdateProvider.GetDefinitions()"));

            // The main definitions file sits directly in the folder; a missing file fails with
            // FileNotFound and its full path.
            string definitionsFilePath = Path.Combine(_updatesFolder, DefinitionsFileName);
            if (!File.Exists(definitionsFilePath))
            {
                throw new ErrorException(ModelErrors.FileNotFound, definitionsFilePath);
            }

            // A null product name marks the main definitions file, so a failed signature then
            // gives DefinitionXMLSignatureValidationFailed with no product attached.
            string xmlString = DefinitionsFileDecryptAndValidate(definitionsFilePath, null);

            Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage("Completed GetDefinitionsXml"));

            return UpdateDefinitionsXmlParser.GetUpdateDefinitions(xmlString);
        }

        internal override List<ProductXmlDefinition> GetDefinitions(string url, string productName)
        {
            Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage("Begin LocalMachineUpdateProvider.GetProductDefinitions()"));

            // Here url is treated as a path relative to the folder, and the product name travels
            // in the exception's Data under ProductNameKey.
            string productDefinitionFilePath = Path.Combine(_updatesFolder, url);
            if (!File.Exists(productDefinitionFilePath))
            {
                throw new ErrorException(ModelErrors.ProductFileNotFound)
                {
                    Data = { [UpdateManagerConstants.ProductNameKey] = productName }
                };
            }

            string xmlString = DefinitionsFileDecryptAndValidate(productDefinitionFilePath, productName);

            Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage("Completed GetProductDefinitionXml"));

            return ProductDefinitionsXMLParser.GetProductDefinitions(xmlString);
        }

        internal override string GetXmlFileContents(ProductXmlDefinition xmlDefinition)
        {
            // Path.Combine returns Location unchanged when it is rooted, so an absolute location
            // bypasses the folder.
            string updateFilePath = Path.Combine(_updatesFolder, xmlDefinition.Location);
            if (!File.Exists(updateFilePath))
            {
                throw new ErrorException(ModelErrors.ProductFileNotFound)
                {
                    Data = { [UpdateManagerConstants.ProductNameKey] = xmlDefinition.ProductName }
                };
            }

            string xmlString = DefinitionsFileDecryptAndValidate(updateFilePath, xmlDefinition.ProductName);

            Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage("Completed GetXmlFileContents"));

            return xmlString;
        }

        /// <summary>
        /// The files stay in the folder: they are installed from there and not deleted afterwards.
        /// </summary>
        internal override void ProcessUpdate(Update update, UpdateXmlDefinition xmlDefinition)
        {
            update.DeleteAfterInstall = false;

            if (update.PrimaryFile != null)
            {
                // Keeps the primary file's location up to its last slash or backslash. For
                // Product/v2/setup.exe, LastIndexOfAny gives 10 and Remove(11) keeps Product/v2/.
                // A location with no separator gives -1, so Remove(0) leaves nothing and
                // LocalDirectory is the folder itself.
                update.LocalDirectory = Path.Combine(_updatesFolder,
                    update.PrimaryFile.Location.Remove(update.PrimaryFile.Location.LastIndexOfAny(new char[] { '/', '\\' }) + 1));
                // Both separators count, so Product/v2/ gets nothing added, while the bare folder
                // gets a trailing separator.
                if (!update.LocalDirectory.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal)
                    && !update.LocalDirectory.EndsWith("/", StringComparison.Ordinal))
                {
                    update.LocalDirectory += Path.DirectorySeparatorChar;
                }
            }

            foreach (FileInformation file in update.Files)
            {
                file.Location = Path.Combine(_updatesFolder, file.Location);
            }
        }

        /// <summary>Definition codes are looked up on the Internet only.</summary>
        internal override bool GetDefinitonCodeInfo(string url, string productName, string defCode, out string expiryDate, out string status)
        {
            expiryDate = string.Empty;
            status = string.Empty;
            return false;
        }

        /// <summary>Definition codes are looked up on the Internet only.</summary>
        internal override List<DefCodeInfo> GetDefinitionCodesInfo(string url, string productName, List<DefCodeInfo> defCodeInfoList)
        {
            // This returns null, not an empty list, so callers have to test for null.
            return null;
        }

        private static void LoadDecryptionLibrary()
        {
            _libraryHandle = DllImports.LoadLibrary(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86), @"UpdateManager\UpdateManagerApi.dll"));
        }

        /// <summary>
        /// Reads a definitions file through a temporary copy (the decryption works in place), and
        /// checks its signature. A file that cannot be read gives IOExceptionOccurred, one that is
        /// no well-formed XML gives ParserExceptionOccurred; both name the product.
        /// </summary>
        private string DefinitionsFileDecryptAndValidate(string definitionsFilePath, string productName)
        {
            string xmlString;
            LoadDecryptionLibrary();

            // GetTempFileName creates an empty file, so the copy must overwrite it.
            string tempFilePath = Path.GetTempFileName();
            try
            {
                File.Copy(definitionsFilePath, tempFilePath, true);
                if (DllImports.FileDecrypt(tempFilePath, out xmlString) != 0)
                {
                    throw new ErrorException(ModelErrors.ErrorWhileDecryptingXmlFile);
                }
                // The text is taken from the decrypted temporary copy, replacing whatever the
                // native call put in its out parameter.
                xmlString = File.ReadAllText(tempFilePath);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                // Read and access errors are logged, then rethrown as IOExceptionOccurred with the
                // path and the cause. The product name is attached, or an empty name for the main
                // definitions file.
                Logger.DefaultInstance.TryLog(this, ex);
                throw new ErrorException(ModelErrors.IOExceptionOccurred, definitionsFilePath, ex)
                {
                    Data = { [UpdateManagerConstants.ProductNameKey] = productName ?? string.Empty }
                };
            }
            finally
            {
                // This runs on success and on failure, so the decrypted copy does not stay in the
                // temp folder.
                File.Delete(tempFilePath);
            }

            // The comparison is ordinal and case-sensitive: a path ending in
            // definitionsfordocumentation.xml skips the signature check and is returned as read,
            // while one ending in DefinitionsForDocumentation.xml is checked.
            if (!definitionsFilePath.EndsWith("definitionsfordocumentation.xml", StringComparison.Ordinal))
            {
                bool signatureValid;
                try
                {
                    // Text that is not well-formed XML surfaces here as an XmlException and
                    // becomes ParserExceptionOccurred.
                    signatureValid = XmlSignatureValidator.VerifyXMLSignature(xmlString, productName);
                }
                catch (XmlException ex)
                {
                    Logger.DefaultInstance.TryLog(this, ex);
                    throw new ErrorException(ModelErrors.ParserExceptionOccurred, definitionsFilePath, ex)
                    {
                        Data = { [UpdateManagerConstants.ProductNameKey] = productName ?? string.Empty }
                    };
                }

                if (!signatureValid)
                {
                    Logger.DefaultInstance.Log(this, LogMessages.GetLogMessage("missing XML Signature"));
                    // The main definitions file, or a product whose name appears within
                    // UpdateManagerName, reports a definitions signature failure with no product;
                    // any other product's failure carries its name.
                    if (productName == null || Strings.UpdateManagerName.Contains(productName))
                    {
                        throw new ErrorException(ModelErrors.DefinitionXMLSignatureValidationFailed);
                    }
                    throw new ErrorException(ModelErrors.XMLSignatureValidationFailed)
                    {
                        Data = { [UpdateManagerConstants.ProductNameKey] = productName }
                    };
                }
            }

            return xmlString;
        }
    }
}
