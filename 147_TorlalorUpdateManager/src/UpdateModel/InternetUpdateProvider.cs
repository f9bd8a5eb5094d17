/*
 * Downloads definition and product XML files through the native library, decrypts them, caches the
 * text per path and verifies each XML signature before returning or parsing it. Every override
 * that reads a file calls DefinitionsFileDecryptAndValidate. That method derives proxy settings
 * from CommunicationProvider and serves text from a static cache when the request allows it.
 * Otherwise it downloads with up to three attempts, and in both cases it then validates. Parsed
 * results come from UpdateDefinitionsXmlParser or ProductDefinitionsXMLParser, and ProcessUpdate
 * marks updates for deletion after install and points them at the local download directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using Torlalor.UpdateManager.Errors;
using Torlalor.UpdateManager.UpdateModel.Xml;
using Torlalor.UpdateManager.Utilities;
using Torlalor.UpdateManager.Unmanaged;
using Torlalor.UpdateManager.Localization;

namespace Torlalor.UpdateManager.UpdateModel
{
    /// <summary>
    /// This class acts as a <see cref="UpdateProvider"/> that gets updates from the Internet.
    /// </summary>
    internal sealed class InternetUpdateProvider : UpdateProvider
    {
        /// <summary>
        /// Decrypted XML text keyed by the exact path string passed in. It is static, so every
        /// instance in the process shares it. It is written after each successful download but read
        /// only when the request sets UseCachedData, and cached text is still signature-checked on
        /// every call.
        /// </summary>
        private static Dictionary<string, string> _xmlCache = new Dictionary<string, string>();
        /// <summary>
        /// Handle from LoadLibrary for the decryption DLL; reassigned on each call that does not
        /// hit the cache.
        /// </summary>
        private static IntPtr _libraryHandle;

        /// <summary>
		/// Initializes a new instance of the <see cref="InternetUpdateProvider"/> class.
		/// </summary>
		/// <param name="request">The <see cref="UpdateRequest"/> to send to this provider</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public InternetUpdateProvider(UpdateRequest request)
            : base(request)
        {
        }

        #region UpdateProvider Overrides

        /// <summary>
		/// Gets the available updates
		/// </summary>
		/// <returns>The list <see cref="UpdateXmlDefinition"/> for the available updates</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal override List<UpdateXmlDefinition> GetDefinitions()
        {
            Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage("Begin InternetUpdateProvider.GetDefinitions()"));

            // The top-level URL comes from the base class, and the null product name routes any
            // failure to the definitions-level errors.
            string xmlString = DefinitionsFileDecryptAndValidate(UpdateProvider.GetUpdateDefinitionsUrl(), null);

            Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage("Completed GetDefinitionsXml"));

            return UpdateDefinitionsXmlParser.GetUpdateDefinitions(xmlString);
        }

        /// <summary>
		/// Gets the available updates
		/// </summary>
        /// <param name="url"> ProductUploadInfoURL</param>
		/// <param name="productName">Name of the product</param>
		/// <returns>The list <see cref="ProductXmlDefinition"/> for the updates</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal override List<ProductXmlDefinition> GetDefinitions(string url, string productName)
        {
            Logger.DefaultInstance.TryLog(this
				, LogMessages.GetLogMessage("Begin InternetUpdateProvider.GetProductDefinitions()"));

            string xmlString = DefinitionsFileDecryptAndValidate(url, productName);

            Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage("Completed GetProductDefinitionXml"));

            return ProductDefinitionsXMLParser.GetProductDefinitions(xmlString);
        }

        /// <summary>
        /// Gets the update for the Provides Scenario
        /// </summary>
        /// <param name="xmlDefinition">The <see cref="ProductXmlDefinition"/> of the update</param>
        /// <returns>The <see cref="Update"/> information for the update file</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal override string GetXmlFileContents(ProductXmlDefinition xmlDefinition)
        {
            // The definition's Location is used directly as the download path, and the validated
            // text is returned unparsed.
            return DefinitionsFileDecryptAndValidate(xmlDefinition.Location, xmlDefinition.ProductName);
        }

        /// <summary>
		/// Processes an update
		/// </summary>
		/// <param name="update">The <see cref="Update"/> to process</param>
		/// <param name="xmlDefinition">The <see cref="UpdateXmlDefinition"/> for the update</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal override void ProcessUpdate(Update update, UpdateXmlDefinition xmlDefinition)
        {
            // Downloaded files are local copies and are marked for removal after install, unlike
            // the CD provider, which leaves files on the disc.
            update.DeleteAfterInstall = true;

            if (update is ExecutableUpdate)
            {
                // Executable updates get a subfolder named by the update's hash code, so a hash of
                // 12345 gives DownloadDirectory + "12345\". All other updates share the download
                // directory itself.
                update.LocalDirectory = UpdateManagerConstants.DownloadDirectory + update.GetHashCode() + @"\";
            }
            else
            {
                update.LocalDirectory = UpdateManagerConstants.DownloadDirectory;
            }
        }

        /// <summary>
		/// Get Defintion code Information
		/// </summary>
		/// <param name="url">The Uri of the site to get information from</param>
		/// <param name="productName">ProductName</param>
        /// <param name="defCode">DefinitionCode</param>
        /// <param name="expiryDate">expiryDate</param>
        /// <param name="status">Status</param>
		/// <returns>true if the defintioncode found else false</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal override bool GetDefinitonCodeInfo(string url, string productName, string defCode, out string expiryDate, out string status)
        {
            expiryDate = string.Empty;
            status = string.Empty;

            Logger.DefaultInstance.TryLog(this
                , LogMessages.GetLogMessage("Begin InternetUpdateProvider.GetProductDefinitions()"));

            // The product XML is fetched or taken from the cache on every call. The parser then
            // searches it for defCode and sets expiryDate and status.
            string xmlString = DefinitionsFileDecryptAndValidate(url, productName);

            Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage("Completed GetProductDefinitionXml"));


            return ProductDefinitionsXMLParser.GetDefinitonCodeInfo(xmlString, defCode, out expiryDate, out status);
        }

        /// <summary>
        /// Get Defintion code Information
        /// </summary>
        /// <param name="url">The Uri of the site to get information from</param>
        /// <param name="productName">ProductName</param>
        /// <param name="defCodeInfoList">List of DefinitonCodes</param>
        /// <returns>List of DefinitionCode information</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal override List<DefCodeInfo> GetDefinitionCodesInfo(string url, string productName, List<DefCodeInfo> defCodeInfoList)
        {
            string expiryDate = string.Empty;
            string status = string.Empty;

            Logger.DefaultInstance.TryLog(this
                , LogMessages.GetLogMessage("Begin InternetUpdateProvider.GetProductDefinitions()"));

            string xmlString = DefinitionsFileDecryptAndValidate(url, productName);

            Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage("Completed GetProductDefinitionXml"));

            // The list must be non-null. Entries are updated in place and the same list is
            // returned. The loop stops at the first entry the parser finds, so later entries keep
            // their values even if they would match.
            foreach (DefCodeInfo defcodeInfo in defCodeInfoList)
            {
                // These preloaded values are overwritten through the parser's out arguments before
                // they are used.
                expiryDate = defcodeInfo.ExpiryDate;
                status = defcodeInfo.Status;

                if (ProductDefinitionsXMLParser.GetDefinitonCodeInfo(xmlString, defcodeInfo.DefCode, out expiryDate, out status))
                {
                    // Only the matching entry receives the product name and the parser's values.
                    defcodeInfo.ProductName = productName;
                    defcodeInfo.ExpiryDate = expiryDate;
                    defcodeInfo.Status = status;
                    break;
                }
            }

            return defCodeInfoList;
        }

        #endregion

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void LoadDecryptionLibrary()
        {
            _libraryHandle = DllImports.LoadLibrary(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86), @"UpdateManager\UpdateManagerApi.dll"));
        }

        /// <summary>
        /// Utility function for reading a file from the internet
        /// </summary>
        /// <param name="definitionsFilePath">The absolute URL to access the desired file via the http protocol</param>
        /// <param name="productName">Name of the product</param>
        /// <returns>The contents of the file</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string DefinitionsFileDecryptAndValidate(string definitionsFilePath, string productName)
        {
            string xmlString = null;
            string extension = string.Empty;
            string tempFilePath = string.Empty;
            string decrytedFile = string.Empty;
            string proxyAddress = string.Empty;
            string username = string.Empty;
            string password = string.Empty;
            int port = 0;
            bool useDefault = false;

            // Only SystemDefaults asks the native download to use the system proxy; NoProxy,
            // ManualSettings and any other mode pass false.
            switch (CommunicationProvider.ProxyMode)
            {
                case ProxyMode.NoProxy:
                    useDefault = false;
                    break;
                case ProxyMode.SystemDefaults:
                    useDefault = true;
                    break;

                case ProxyMode.ManualSettings:
                default:
                    useDefault = false;
                    break;
            }

            // Proxy address, port and credentials are read for every mode other than NoProxy,
            // including SystemDefaults.
            if (CommunicationProvider.ProxyMode != ProxyMode.NoProxy)
            {
                proxyAddress = CommunicationProvider.Proxy.Address;
                port = CommunicationProvider.Proxy.Port;
                username = CommunicationProvider.Proxy.Username;
                // A password is passed only when a user name is configured. Otherwise the user
                // name becomes an empty string and the password stays empty.
                if (username != null)
                {
                    // The stored password goes through Cryption.Crypt before it is handed to the
                    // download call.
                    password = Cryption.Crypt(CommunicationProvider.Proxy.Password, 15);
                }
                else
                {
                    username = string.Empty;
                }
            }

            // A cache hit skips the library load, the download and the cache write, but still
            // reaches the signature check below.
            if (_request.UseCachedData && _xmlCache.ContainsKey(definitionsFilePath))
            {
                xmlString = _xmlCache[definitionsFilePath];
            }
            else
            {

                try
                {
                    LoadDecryptionLibrary();

                    #region Internet file acccess

                    // Created up front so that the final failed attempt has an exception to throw.
                    WebException lastException = new WebException();

                    try
                    {
                        //try 3 times before errorholder give wrong uploadinfo.xml file present message
                        for (int tryCount = 1; tryCount <= 3; tryCount++)
                        {
                            // Each attempt downloads to a temp path chosen by the native call, and
                            // a missing file there marks the attempt for retry. For example, if
                            // attempt 1 yields no file, it is logged. If attempt 2 then yields a
                            // file, its text is read and the loop breaks. Had attempts 1 to 3 all
                            // failed, the third would throw lastException.
                            bool tryRetry = false;

                            DllImports.FileDownload(definitionsFilePath.Trim(), out tempFilePath, proxyAddress, port, username, password, useDefault);

                            //further decryption again
                            if (File.Exists(tempFilePath))
                            {
                                // The text kept is read from tempFilePath after FileDecrypt
                                // returns, which replaces the out value; the temp file is deleted
                                // once it has been read.
                                DllImports.FileDecrypt(tempFilePath, out xmlString);
                                StreamReader sr = File.OpenText(tempFilePath);
                                xmlString = sr.ReadToEnd();
                                sr.Close();
                                File.Delete(tempFilePath);
                            }
                            else
                            {
                                tryRetry = true;
                                Logger.DefaultInstance.TryLog(null, LogMessages.GetLogMessage("Error occurred while decrypting library.UploadInfo.xml file not downloaded and tryCount is ") + tryCount);
                                if (tryCount == 3)
                                {
                                    throw lastException;
                                }
                            }

                            if (!tryRetry)
                            {
                                break;
                            }
                        }
                    }
                    finally
                    {
                        // The temp path is cleared whether the attempts succeed or throw.
                        tempFilePath = string.Empty;
                    }

                    #endregion
                }
                catch (ErrorException x)
                {
                    // When the product name is null or contained in Strings.UpdateManagerName, an
                    // ErrorException propagates unchanged. The WebException thrown after the third
                    // failed attempt is not an ErrorException, so it bypasses this handler
                    // entirely.
                    if (productName == null || Strings.UpdateManagerName.Contains(productName))
                    {
                        throw;
                    }

                    // For other products, these three error numbers become ProductServerNotFound
                    // with the product name in Data, and any other error number is rethrown as is.
                    if (x.ErrorNumber == 3010 || x.ErrorNumber == 3024 || x.ErrorNumber == 3026)
                    {
                        Logger.DefaultInstance.Log(this, LogMessages.GetLogMessage("Error occurred while calling productserversapicontrol API"));
                        Logger.DefaultInstance.Log(this, x);
                        throw new ErrorException(ModelErrors.ProductServerNotFound)
                        {
                            Data = {
							    [UpdateManagerConstants.ProductNameKey] = productName
						    }
                        };
                    }
                    else
                    {
                        throw;
                    }
                }

                // Reached only when the download loop ended without throwing; the entry for this
                // path is added or overwritten.
                _xmlCache[definitionsFilePath] = xmlString;
            }

            string fileName = null;
            string[] tempSubString = definitionsFilePath.Split(new char[] { '/' });
            // The file name is the segment after the last '/'. For example,
            // "a/b/definitionsfordocumentation.xml" gives "definitionsfordocumentation.xml", the
            // only name exempt from signature checks. A path without '/' is compared whole.
            fileName = tempSubString[tempSubString.Length - 1];
            if (fileName != "definitionsfordocumentation.xml")
            {
                Logger.DefaultInstance.TryLog(null, "Validate routine executes only for " + fileName + " file");
                if (!XmlSignatureValidator.VerifyXMLSignature(xmlString, productName))
                {
                    Logger.DefaultInstance.Log(this, LogMessages.GetLogMessage("missing XML Signature"));
                    // A null product name, or a name contained in Strings.UpdateManagerName, gives
                    // the definitions-level error. Any other product gets the product error with
                    // its name attached.
                    if (productName == null || Strings.UpdateManagerName.Contains(productName))
                    {
                        throw new ErrorException(ModelErrors.DefinitionXMLSignatureValidationFailed);
                    }
                    else
                    {
                        throw new ErrorException(ModelErrors.XMLSignatureValidationFailed)
                        {
                            Data = {
							    [UpdateManagerConstants.ProductNameKey] = productName
						    }
                        };
                    }
                }
            }

            return xmlString;
        }
    }
}
