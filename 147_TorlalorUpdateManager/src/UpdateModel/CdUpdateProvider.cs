/*
 * Locates update definition files on a CD-ROM drive, decrypts them, checks their XML signatures,
 * and rewrites update file paths so installs run directly from the disc. GetDefinitions() must run
 * first: it scans the drives and stores the matching drive root in _cdRoomDrive. The product-level
 * methods throw InvalidOperationException while that field is still null. Every read goes through
 * DefinitionsFileDecryptAndValidate, which copies the file into the settings folder, decrypts the
 * copy there, reads it back and deletes it before validating. The definition-code queries return
 * empty results for this provider.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using Torlalor.UpdateManager.Errors;
using Torlalor.UpdateManager.UpdateModel.Xml;
using Torlalor.UpdateManager.Utilities;
using Torlalor.UpdateManager.Unmanaged;
using Torlalor.UpdateManager.Localization;

namespace Torlalor.UpdateManager.UpdateModel
{
	/// <summary>
	/// This class acts as a <see cref="UpdateProvider"/> that gets updates from CDs
	/// </summary>
	internal sealed class CdUpdateProvider : UpdateProvider
	{
		#region Member Variables

	    /// <summary>
	    /// Handle returned by LoadLibrary for the native decryption DLL; static, so shared by all
	    /// instances, and overwritten on each LoadDecryptionLibrary call.
	    /// </summary>
	    private static IntPtr _libraryHandle;
	    /// <summary>
	    /// Rooted path of the top-level definitions file, built once from the base class's
	    /// DefinitionsFileName and appended to each candidate drive name during the scan.
	    /// </summary>
	    private static readonly string _updateDefinitionsLocation = "\\" + DefinitionsFileName;
	    /// <summary>
	    /// Root of the CD-ROM drive that held the definitions file. It is set only by
	    /// GetDefinitions() when a match is found, and the product methods check it before building
	    /// paths from it.
	    /// </summary>
	    private string _cdRoomDrive;

		#endregion

		#region Constructors

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public CdUpdateProvider(UpdateRequest request)
			: base(request)
		{
			_cdRoomDrive = null;
		}

		#endregion

		#region UpdateProvider Overrides

		/// <summary>
		/// Gets the available updates
		/// </summary>
		/// <returns>The list <see cref="UpdateXmlDefinition"/> for the available updates</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal override List<UpdateXmlDefinition> GetDefinitions()
		{
			Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage("Begin CdUpdateProvider.GetDefinitions()"));

			bool foundCd = false;

			// Drives are checked in the order GetDrives returns them, and the first CD-ROM drive
			// that is ready and contains the definitions file wins. With two suitable discs
			// inserted, only the earlier drive is used.
			DriveInfo[] allDrives = DriveInfo.GetDrives();
			string uploadInfo = string.Empty;

				foreach (DriveInfo d in allDrives)
                {
                    if (d.DriveType == DriveType.CDRom)
                    {
                        // The path is built before the readiness check, so after the loop it may
                        // name a drive that did not qualify; foundCd, not uploadInfo, decides
                        // whether it is used.
                        uploadInfo = d.Name + @"\" + _updateDefinitionsLocation;
                        if (d.IsReady)
                        {
                            if (File.Exists(uploadInfo))
                            {
                                foundCd = true;
                                // Recording the drive here is what allows later calls to
                                // GetDefinitions(url, productName) and GetXmlFileContents, and
                                // what ProcessUpdate prefixes paths with.
                                _cdRoomDrive = d.Name;
                                break;
                            }
                        }
                    }
                }

			// did we find the CD
			if (foundCd)
			{
				// Passing a null product name makes any signature failure surface as the
				// definitions-level error rather than a product error.
				string xmlString = DefinitionsFileDecryptAndValidate(uploadInfo, null);

				Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage("Completed GetDefinitionsXml"));

				return UpdateDefinitionsXmlParser.GetUpdateDefinitions(xmlString);
			}
			else
			{
				// Thrown when no drive qualified, including when CD drives exist but are not ready
				// or lack the file; _cdRoomDrive keeps its previous value.
				throw new ErrorException(ModelErrors.CDIsNotFound);
			}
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
			Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage("Begin CdUpdateProvider.GetDefinitions()"));
			string xmlString = string.Empty;

			// Enforces the call order: without a prior successful GetDefinitions() there is no
			// disc root to resolve the relative url against.
			if (_cdRoomDrive == null)
			{
				throw new InvalidOperationException(ModelErrors.CDIsNotFound.ToString());
			}

			string productDefinitionFilePath = _cdRoomDrive + @"\" + url;
			if (File.Exists(productDefinitionFilePath))
			{
				xmlString = DefinitionsFileDecryptAndValidate(productDefinitionFilePath, productName);

				Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage("Completed GetProductDefinitionXml"));

				return ProductDefinitionsXMLParser.GetProductDefinitions(xmlString);
			}
			else
			{
				// The product name travels in the exception's Data so the caller can report which
				// product's file is missing.
				throw new ErrorException(ModelErrors.ProductFileNotFound)
				{
					Data = { [UpdateManagerConstants.ProductNameKey] = productName }
				};
			}
		}

		/// <summary>
		/// Gets the update for the Provides Scenario
		/// </summary>
		/// <param name="xmlDefinition">The <see cref="ProductXmlDefinition"/> of the update</param>
		/// <returns>The <see cref="Update"/> information for the update file</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal override string GetXmlFileContents(ProductXmlDefinition xmlDefinition)
		{
			Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage("Begin CdUpdateProvider.GetUpdate()"));
			string xmlFileContents = string.Empty;
		
			if (_cdRoomDrive == null)
			{
				throw new InvalidOperationException(ModelErrors.CDIsNotFound.ToString());
			}
			// The definition's Location is resolved against the disc root, as url is in
			// GetDefinitions(url, productName), and the decrypted text is returned unparsed.
			string productDefinitionFilePath = _cdRoomDrive + @"\" + xmlDefinition.Location;
			if (File.Exists(productDefinitionFilePath))
			{
				string productXmlString = DefinitionsFileDecryptAndValidate(productDefinitionFilePath, xmlDefinition.ProductName);
				Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage("Completed GetXmlFileContents"));
				
				return productXmlString;
			}
			else
			{
			    throw new ErrorException(ModelErrors.ProductFileNotFound)
			    {
			        Data = {
			            [UpdateManagerConstants.ProductNameKey] = xmlDefinition.ProductName
			        }
			    };
			}
		}

		/// <summary>
		/// Processes an update
		/// </summary>
		/// <param name="update">The <see cref="Update"/> to process</param>
		/// <param name="xmlDefinition">The <see cref="UpdateXmlDefinition"/> for the update</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal override void ProcessUpdate(Update update, UpdateXmlDefinition xmlDefinition)
		{
			// not true for CD so don't delete the update
			update.DeleteAfterInstall = false;

			if (update.PrimaryFile != null)
			{
				// Files on the disc are used in place, so LocalDirectory is the primary file's
				// folder on the CD. For example, with Location "pkg/app/setup.exe" the last '/' is
				// at index 7, and Remove(8) keeps "pkg/app/". A location with no separator gives
				// -1 + 1 = 0, so Remove(0) leaves an empty string and LocalDirectory is the drive
				// root plus a backslash.
				update.LocalDirectory = _cdRoomDrive + @"\" +
					update.PrimaryFile.Location.Remove(update.PrimaryFile.Location.LastIndexOfAny(new char[] { '/', '\\' }) + 1);
			}
			
			foreach (FileInformation file in update.Files)
			{
				// Each file location is prefixed with the drive root, so locations are expected to
				// be relative to the disc.
				file.Location = _cdRoomDrive + @"\" + file.Location;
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
			// Reassigning the by-value parameters has no effect for the caller. Only the out
			// values reach it, and the method always reports that no definition code was found.
			url = string.Empty;
			productName =  string.Empty;
			defCode = string.Empty;
			expiryDate = string.Empty;
			status = string.Empty;
			return false;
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
			// Returns null rather than the supplied list.
			defCodeInfoList = null;
			url = string.Empty;
			productName = string.Empty;
			return defCodeInfoList;
		}
		#endregion

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void LoadDecryptionLibrary()
        {
            // The DLL is looked up under a fixed folder in the 32-bit Program Files directory,
            // whatever folder this assembly runs from.
            _libraryHandle = DllImports.LoadLibrary(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86), @"UpdateManager\UpdateManagerApi.dll"));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string DefinitionsFileDecryptAndValidate(string definitionsFilePath, string productName)
        {
            string xmlString = string.Empty;
            string decrytedFile = string.Empty;
            LoadDecryptionLibrary();

            #region API Signed file

            // A leftover copy with the same file name is removed first, so the decrypt step always
            // works on a fresh copy of the source.
            if (File.Exists(Path.Combine(UpdateManagerConstants.SettingsFolder, Path.GetFileName(definitionsFilePath))))
            {
                File.Delete(Path.Combine(UpdateManagerConstants.SettingsFolder, Path.GetFileName(definitionsFilePath)));
            }
            if (File.Exists(definitionsFilePath))
            {
                byte[] textDatatodecrypt = File.ReadAllBytes(definitionsFilePath);
                // Decryption runs on this copy in the settings folder, never on the disc file. If
                // the source is missing, no copy is written and the FileDecrypt result decides the
                // outcome.
                File.WriteAllBytes(Path.Combine(UpdateManagerConstants.SettingsFolder, Path.GetFileName(definitionsFilePath)), textDatatodecrypt);
            }
            int intApiValue;
            intApiValue = DllImports.FileDecrypt(Path.Combine(UpdateManagerConstants.SettingsFolder, Path.GetFileName(definitionsFilePath)), out decrytedFile);
            // Zero from FileDecrypt is the success case. Any other value raises
            // ErrorWhileDecryptingXmlFile without any signature check.
            if (intApiValue == 0)
            {
                // The text kept is the copy's content read after FileDecrypt returns, and it
                // replaces whatever came back through the out parameter.
                StreamReader sr = File.OpenText(Path.Combine(UpdateManagerConstants.SettingsFolder, Path.GetFileName(definitionsFilePath)));
                decrytedFile = sr.ReadToEnd();
                sr.Close();
                File.Delete(Path.Combine(UpdateManagerConstants.SettingsFolder, Path.GetFileName(definitionsFilePath)));
                // Paths ending with this name, matched case-sensitively, skip signature
                // verification.
                if (!definitionsFilePath.EndsWith("definitionsfordocumentation.xml"))
                {
                    if (!XmlSignatureValidator.VerifyXMLSignature(decrytedFile, productName))
                    {
                        Logger.DefaultInstance.Log(this, LogMessages.GetLogMessage("missing XML Signature"));
                        // A null product name, or a name that is a substring of
                        // Strings.UpdateManagerName, gives the definitions-level failure. Any
                        // other product gets the product failure with its name in Data.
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
            }
            else
            {
                throw new ErrorException(ModelErrors.ErrorWhileDecryptingXmlFile);
            }

            #endregion

            xmlString = decrytedFile;

            return xmlString;
        }
    }
}
