using System;
using System.Collections.Generic;
using System.IO;
using Torlalor.UpdateManager.Errors;
using Torlalor.UpdateManager.Utilities;
using Xceed.FileSystem;
using Xceed.Zip;
using System.Diagnostics;

namespace Torlalor.UpdateManager.UpdateModel
{
	/// <summary>
	/// Encapsulated the attributes related to a Torlalor Update.
	/// </summary>
    [Serializable]
    public partial class Update
    {
        /// <summary>
        /// Indicates if the Update directory should be deleted after the installation.
        /// </summary>
        public bool DeleteAfterInstall { get; set; }

        /// <summary>
        /// Indicates the Update description.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Indicates if the update has a fresh installation.
        /// </summary>
        public bool IsFreshInstallationSupported { get; set; }

        /// <summary>
        /// Indicates if the update is a prerequisite update.
        /// </summary>
        public bool IsPrerequisite { get; set; }

        /// <summary>
        /// Indicates if a system restart is needed at update's completion.
        /// </summary>
        public bool RestartRequired { get; set; }

        /// <summary>
        /// Indicates the Update name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Product ID of the update.
        /// </summary>
        public string ProductId { get; set; }

        /// <summary>
        /// Update ID.
        /// </summary>
        public string UpdateId { get; set; }

        /// <summary>
        /// Used to know what UpdateType the update belongs to.
        /// </summary>
        public ProductTypes Product { get; set; }

        /// <summary>
        ///  Used to know what was the result of the update.
        /// </summary>
        public UpdateResult UpdateResult { get; set; }

        /// <summary>
        /// Used to know what was the result of download action.
        /// </summary>
        public DownloadResult DownloadResult { get; set; }

        /// <summary>
        /// Used for updates that need to be installed in any specic order.
        /// </summary>
        public UpdateType Type { get; set; }

        /// <summary>
        /// Tegita Product Version required by the update.        
        /// </summary>
        public string TargetProductVersion { get; set; }

        /// <summary>
        /// Dependant product version required by the update.        
        /// </summary>
        public string DependantVersion { get; set; }

        /// <summary>
        /// Dependant Product Path
        /// </summary>
        public string DependantProductPath { get; set; }

        /// <summary>
        /// Indicates the current Tegita version.
        /// </summary>
        public string CurrentProductVersion { get; set; }

        /// <summary>
        /// Indicates the Tegita sub version.
        /// </summary>
        public string ProductSubVersion { get; set; }

        /// <summary>
        /// Update's Latest version.
        /// </summary>
        public string LatestVersion { get; set; }

        /// <summary>
        /// Lowest version supported by the update.
        /// </summary>
        public string LowestSupportedVersion { get; set; }

        /// <summary>
        /// Primary file of the update.
        /// </summary>
        public FileInformation PrimaryFile { get; set; }

        /// <summary>
        /// Other files on the update.
        /// </summary>
        public List<FileInformation> Files { get; set; }

        /// <summary>
        /// Relative path of the local files on the component to download.
        /// </summary>
        public string RelativeFilePath { get; set; }

        /// <summary>
        /// List of prerequisites that have to be downloaded and installed before this update.
        /// </summary>
        public List<Update> Prerequisites { get; set; }

        /// <summary>
        /// List of Prerequisite UpdateIds.
        /// </summary>
        public List<string> PrerequisitesId { get; set; }

        /// <summary>
        /// List of Prerequisite Versions specified in update.xml.
        /// </summary>
        public List<string> PrerequisitesVersion { get; set; }

        /// <summary>
        /// Version specified in update.xml.
        /// </summary>
        public string UpdateVersion { get; set; }

        /// <summary>
        /// Sum of the sizes of all the local files on this Update.
        /// </summary>
        public long Size
        {
            get
            {
                long totalSize = 0;
                foreach (FileInformation fileInfo in Files)
                {
                    totalSize += fileInfo.Size;
                }
                return totalSize;
            }
        }

        /// <summary>
        /// Directory to where the update will be downloaded.
        /// </summary>
        public string LocalDirectory { get; set; }

        /// <summary>
        /// To identify push updates
        /// </summary>
        public bool PushUpdate { get; set; }

        /// <summary>
        /// To get the push information
        /// </summary>
        public PushInformation PushInformation { get; set; }

        /// <summary>
        /// UpdateLocation
        /// </summary>
        public UpdateLocation UpdateLocation { get; set; }

        /// <summary>
        /// IsOnNetworkDrive
        /// </summary>
        public bool IsOnNetworkDrive { get; set; }

        /// <summary>
        /// IsInstallForAllUsers
        /// </summary>
        public bool IsInstallForAllUsers { get; set; }

        /// <summary>
        /// IsOSCompatible
        /// </summary>
        public bool IsOSCompatible { get; set; }

        /// <summary>
        /// Version to be installed if select version is true
        /// </summary>
        public string VersionToBeInstalled { get; set; }

        /// <summary>
        /// Constructor 
        /// </summary>
        public Update()
        {
            // Initialize all the variables            
            Product = ProductTypes.NONE;
            ProductId = string.Empty;
            UpdateId = string.Empty;
            TargetProductVersion = string.Empty;
            DependantVersion = string.Empty;
            LatestVersion = string.Empty;
            CurrentProductVersion = string.Empty;
            ProductSubVersion = string.Empty;
            Name = string.Empty;
            IsFreshInstallationSupported = false;
            IsPrerequisite = false;
            RestartRequired = false;
            Description = string.Empty;
            DownloadResult = DownloadResult.NotStarted;
            Type = UpdateType.DummyType;
            LocalDirectory = string.Empty;
            DeleteAfterInstall = true;
            PrimaryFile = null;
            RelativeFilePath = string.Empty;
            Files = new List<FileInformation>();
            Prerequisites = new List<Update>();
            PrerequisitesId = new List<string>();
            PrerequisitesVersion = new List<string>();
            UpdateVersion = string.Empty;
            PushUpdate = false;
            PushInformation = null;
            UpdateLocation = UpdateLocation.Internet;
            IsOnNetworkDrive = false;
            IsInstallForAllUsers = true;
            IsOSCompatible = true;
            VersionToBeInstalled = string.Empty;
            LowestSupportedVersion = string.Empty;
        }

        /// <summary>
        /// Copy Constructor 
        /// </summary>
        public Update(Update template)
        {
            if (template != null)
            {
                this.Product = template.Product;
                ProductId = template.ProductId;
                UpdateId = template.UpdateId;
                TargetProductVersion = template.TargetProductVersion;
                DependantVersion = template.DependantVersion;
                LowestSupportedVersion = template.LowestSupportedVersion;
                LatestVersion = template.LatestVersion;
                DependantProductPath = template.DependantProductPath;
                CurrentProductVersion = template.CurrentProductVersion;
                ProductSubVersion = template.ProductSubVersion;
                Name = template.Name;
                IsFreshInstallationSupported = template.IsFreshInstallationSupported;
                IsPrerequisite = template.IsPrerequisite;
                RestartRequired = template.RestartRequired;
                Description = template.Description;
                DownloadResult = template.DownloadResult;
                Type = template.Type;
                LocalDirectory = template.LocalDirectory;
                DeleteAfterInstall = template.DeleteAfterInstall;
                PrimaryFile = template.PrimaryFile;
                RelativeFilePath = template.RelativeFilePath;
                Files = new List<FileInformation>(template.Files);
                Prerequisites = new List<Update>(template.Prerequisites);
                PrerequisitesId = new List<string>(template.PrerequisitesId);
                PrerequisitesVersion = new List<string>(template.PrerequisitesVersion);
                UpdateVersion = template.UpdateVersion;
                PushUpdate = template.PushUpdate;
                UpdateLocation = template.UpdateLocation;
                IsOnNetworkDrive = template.IsOnNetworkDrive;
                IsInstallForAllUsers = template.IsInstallForAllUsers;
                IsOSCompatible = template.IsOSCompatible;
                VersionToBeInstalled = template.VersionToBeInstalled;
                if (template.PushInformation == null)
                {
                    PushInformation = null;
                }
                else
                {
                    PushInformation = new PushInformation(template.PushInformation);
                }
            }
        }

        /// <summary>
        /// Method called when the update is going to be installed
        /// </summary>
        public virtual void OnInstalling()
        {
            foreach (FileInformation fileInfo in Files)
            {
                ZipFileInformation fi = fileInfo as ZipFileInformation;
                if (fi != null)
                {
                    if (!string.IsNullOrEmpty(UpdateManagerConstants.XceedZipLicenseKey))
                    {
                        Xceed.Zip.Licenser.LicenseKey = Utilities.Cryption.Crypt(UpdateManagerConstants.XceedZipLicenseKey, 13);
                        ZipArchive zipHandler = new ZipArchive(new DiskFile(LocalDirectory + fi.FileName));
                        //Delete existing extracted Files.
                        foreach (AbstractFolder folder in zipHandler.GetFolders(true))
                        {
                            string fullFolderName = LocalDirectory + folder.FullName;
                            if (Directory.Exists(fullFolderName))
                            {
                                Directory.Delete(fullFolderName, true);
                            }
                        }
                        foreach (AbstractFile folder in zipHandler.GetFiles(true))
                        {
                            string fullFilename = LocalDirectory + folder.FullName;
                            if (File.Exists(fullFilename))
                            {
                                File.Delete(fullFilename);
                            }
                        }
                        //Extract Zip Files
                        UnzipDownloadedFile(fi);
                    }
                }
            }
        }

        /// <summary>
        /// Method called after the update has been installed
        /// </summary>
        public virtual void OnInstalled()
        {
            if (DeleteAfterInstall)
            {
                // Installed Successfully or digital signature is invalid , which will result DeviceInstaller.exe in the same folder,due to which all the files are not deleted in this directory.
                if (UpdateResult.Success == this.UpdateResult || UpdateResult.DigitalSignatureInvalid == this.UpdateResult)
                {
                    // Delete all release files, including Zip file.
                    foreach (FileInformation fileInfo in Files)
                    {
                        if (File.Exists(LocalDirectory + fileInfo.FileName))
                        {
                            try
                            {
                                // If the file has been marked readonly, clear this bit so it can be deleted.
                                FileInfo fileProperties = new FileInfo(LocalDirectory + fileInfo.FileName);
                                if ((fileProperties.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                                {
                                    fileProperties.Attributes = fileProperties.Attributes & ~FileAttributes.ReadOnly;
                                }

                                Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage("Deleting local file: ") + LocalDirectory + fileInfo.FileName);
                                File.Delete(LocalDirectory + fileInfo.FileName);
                                //Sleep for a while to ensure all locked files are released.
                                System.Threading.Thread.Sleep(500);
                            }
                            catch (Exception ex)
                            {
                                if (ex is IOException || ex is ArgumentException || ex is DirectoryNotFoundException || ex is NotSupportedException || ex is UnauthorizedAccessException || ex is PathTooLongException)
                                {
                                    Logger.DefaultInstance.TryLog(this, ex);
                                    // Ignore exception
                                }
                                else
                                {
                                    throw;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This function is used to check if the target product version of the update section of the Update.xml is compatible with the current installed product version.
        /// </summary>
        /// <param name="targetProductVersion"></param>
        /// <param name="installedProductVersion"></param>
        /// <returns></returns>
        public bool TargetProductUpdateApplies(string targetProductVersion, string installedProductVersion)
        {
            // targetProductVersion contains  combination of product versions separated by comma
            // ** will be used as wildcard to denote any version.
            // * will be used to denote set of versions like 2.1.* 2.1.*****.*
            // Version range is separated by a '-' dash as like 2.0.0 - 2.1.0

            //For Example Folder  targetProductVersion1[] will contain   "3.1.13805.235 - 3.1.13805.234 , 3.1.14130.292"
            //and target targetProductVersion2[] will contain   "3.1.13805.*"
            //Now installedversion (i.e same as the version of the product(Tegita)) in the device may be tegita version "3.1.14130.292" or "3.1.13805.2**"
            //Function Should be Returning true in both the cases
            bool productUpdateApplies = false;
            if (targetProductVersion.Length == 0)
            {
                productUpdateApplies = true;
            }
            else if (Array.Exists(targetProductVersion.Split(','), v => v.Trim() == installedProductVersion))
            {
                productUpdateApplies = true;
            }
            else
            {
                //Split the version by comma ,
                string[] targetProductVersions = targetProductVersion.Split(',');

                foreach (string version in targetProductVersions)
                {
                    if (version.Contains("-")) //Range is specified in targetProductVersion attribute
                    {
                        string[] versionRange = version.Split('-');

                        string lowerVersionRange = versionRange[0];
                        string higherVersionRange = versionRange[1];
                        lowerVersionRange = lowerVersionRange.Replace("*", "0");
                        while (higherVersionRange.Contains("**"))
                            higherVersionRange = higherVersionRange.Replace("**", "*");
                        higherVersionRange = higherVersionRange.Replace("*", Int32.MaxValue.ToString());
                        try
                        {
                            Version lowerVersion = new Version(lowerVersionRange);
                            Version higherVersion = new Version(higherVersionRange);
                            Version installedVersion = new Version(installedProductVersion);

                            if (installedVersion >= lowerVersion && installedVersion <= higherVersion)
                            {
                                productUpdateApplies = true;
                                break;
                            }
                            else
                            {
                                productUpdateApplies = false;
                            }
                        }
                        catch (FormatException)
                        {
                            productUpdateApplies = false;
                        }
                    }
                    else if (version.Contains("*"))//Wildcard with Start chars is specified in targetProductVersion attribute
                    {
                        char[] seperator = { '.' };
                        // check if the versions with different major,minor or release are compatible with the installed version
                        string[] requiredVersions = version.Split(seperator);
                        string[] installedVersions = installedProductVersion.Split(seperator);

                        for (int i = 0; i < installedVersions.Length && i < requiredVersions.Length; i++)
                        {
                            if (requiredVersions[i] == "*")
                            {
                                productUpdateApplies = true;
                                break;
                            }
                            else if (installedVersions[i] == requiredVersions[i])
                            {
                                productUpdateApplies = true;
                            }
                            else
                            {
                                productUpdateApplies = false;
                                break;
                            }
                        }
                        if (productUpdateApplies)
                            break;
                    }
                }
            }
            return productUpdateApplies;
        }

        /// <summary>
        /// This function is used to check if the target product version of the update section of the Update.xml is compatible with the current installed product version.
        /// </summary>
        /// <param name="dependantVersion"></param>
        /// <param name="DependantProductpath"></param>
        /// <returns></returns>
        public bool DependantVersionUpdateApplies(string dependantVersion, string DependantProductpath)
        {
            // targetProductVersion contains  combination of product versions separated by comma
            // ** will be used as wildcard to denote any version.
            // * will be used to denote set of versions like 2.1.* 2.1.*****.*
            // Version range is separated by a '-' dash as like 2.0.0 - 2.1.0

            //For Example Folder  targetProductVersion1[] will contain   "3.1.13805.235 - 3.1.13805.234 , 3.1.14130.292"
            //and target targetProductVersion2[] will contain   "3.1.13805.*"
            //Now installedversion (i.e same as the version of the product(Tegita)) in the device may be tegita version "3.1.14130.292" or "3.1.13805.2**"
            //Function Should be Returning true in both the cases.
            bool productUpdateApplies = false;
            string installedVersion = isinstalled(DependantProductpath);
            if (installedVersion.Length == 0)
            {
                productUpdateApplies = false;
            }
            else if (Array.Exists(dependantVersion.Split(','), v => v.Trim() == installedVersion))
            {
                productUpdateApplies = true;
            }
            else
            {
                //Split the version by comma ,
                string[] dependantProductVersions = dependantVersion.Split(',');

                foreach (string version in dependantProductVersions)
                {
                    if (version.Contains("-")) //Range is specified in targetProductVersion attribute
                    {
                        string[] versionRange = version.Split('-');

                        string lowerVersionRange = versionRange[0];
                        string higherVersionRange = versionRange[1];
                        lowerVersionRange = lowerVersionRange.Replace("*", "0");
                        while (higherVersionRange.Contains("**"))
                            higherVersionRange = higherVersionRange.Replace("**", "*");
                        higherVersionRange = higherVersionRange.Replace("*", Int32.MaxValue.ToString());
                        try
                        {
                            Version lowerVersion = new Version(lowerVersionRange);
                            Version higherVersion = new Version(higherVersionRange);
                            Version installedversion = new Version(installedVersion);

                            if (installedversion >= lowerVersion && installedversion <= higherVersion)
                            {
                                productUpdateApplies = true;
                                break;
                            }
                            else
                            {
                                productUpdateApplies = false;
                            }
                        }
                        catch (FormatException)
                        {
                            productUpdateApplies = false;
                        }
                    }
                    else if (version.Contains("*"))//Wildcard with Start chars is specified in targetProductVersion attribute
                    {
                        char[] seperator = { '.' };
                        // check if the versions with different major,minor or release are compatible with the installed version
                        string[] dependantVersions = version.Split(seperator);
                        string[] installedVersions = installedVersion.Split(seperator);

                        for (int i = 0; i < installedVersions.Length && i < dependantVersions.Length; i++)
                        {
                            if (dependantVersions[i] == "*")
                            {
                                productUpdateApplies = true;
                                break;
                            }
                            else if (installedVersions[i] == dependantVersions[i])
                            {
                                productUpdateApplies = true;
                            }
                            else
                            {
                                productUpdateApplies = false;
                                break;
                            }
                        }
                        if (productUpdateApplies)
                            break;
                    }
                }
            }
            return productUpdateApplies;
        }

        /// <summary>
        /// This function is used to check if the product path file is exist or not. This return the product vesrion is file exist.
        /// </summary>
        /// <param name="productpath"></param>
        /// <returns></returns>
        public string isinstalled(string productpath)
        {
            string installedVersion = string.Empty;
            if (System.IO.File.Exists(productpath))
            {
                FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(productpath);
                if (fvi.ProductVersion.Contains("("))
                {
                    installedVersion = fvi.ProductVersion.Substring(0, fvi.ProductVersion.IndexOf(' '));
                }
                else
                {
                    installedVersion = fvi.ProductVersion;
                }
            }
            return installedVersion;
        }

        /// <summary>
        /// Unzip downloaded file
        /// </summary>
        /// <param name="zipFileInfo"></param>
        private void UnzipDownloadedFile(ZipFileInformation zipFileInfo)
        {
            string zipPassword = string.Empty;

            if (!string.IsNullOrEmpty(zipFileInfo.ZipPassword))
            {
                zipPassword = Utilities.Cryption.Crypt(zipFileInfo.ZipPassword, 15);
            }
            string zipFile = LocalDirectory + zipFileInfo.FileName;
            string outputFolder = LocalDirectory;
            Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage("UnZipping ") + zipFile + LogMessages.GetLogMessage(" at ") + outputFolder);
            ZipUtils.UnZipReturnTypes returnType = ZipUtils.Unzip(zipFile, outputFolder, zipPassword);
            if (returnType == ZipUtils.UnZipReturnTypes.Success)
            {
                Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage("File is Extracted"));
            }
            else if (returnType == ZipUtils.UnZipReturnTypes.LongPath)
            {
                throw new ErrorException(UpdateManagerErrors.ErrorLongPathDuringInstall, returnType.ToString());
            }
            else
            {
                throw new ExecutionNotCompleted("Unhandled Type");
            }

            // Update Primary File to newly extracted one.
            if (zipFileInfo.IsPrimary)
            {
                PrimaryFile.FileName = zipFileInfo.ZipPrimaryFileName;
            }
        }

        /// <summary>
        /// Compares the current Update instance with the specified Update.
        /// In particular this implementation ignores several members as 
        /// they can vary from Tegita to Tegita, component version to 
        /// component version, etc. and these members include:
        /// RelativeFilePath, DownloadResult and UpdateResult.
        /// </summary>
        /// <param name="obj">Update to compare with.</param>
        /// <returns>true if the update represents the same update than
        /// the current instance; false otherwise.</returns>
        public override bool Equals(object obj)
        {
            if (obj == this)//Only reference type We can use this.
                return true;

            if (obj is Update == false)
                return false;

            Update tmp = obj as Update;
            if ((tmp.DeleteAfterInstall == this.DeleteAfterInstall)
                && (tmp.Description == this.Description)
                && (tmp.IsFreshInstallationSupported == this.IsFreshInstallationSupported)
                && (tmp.RestartRequired == this.RestartRequired)
                && (tmp.Name == this.Name)
                && (tmp.Product == this.Product)
                && (tmp.ProductId == this.ProductId)
                && (tmp.ProductSubVersion == this.ProductSubVersion)
                && (tmp.TargetProductVersion == this.TargetProductVersion)
                && (tmp.DependantVersion == this.DependantVersion)
                && (tmp.LatestVersion == this.LatestVersion)
                && (tmp.DependantProductPath == this.DependantProductPath)
                && (tmp.CurrentProductVersion == this.CurrentProductVersion)
                && (tmp.LowestSupportedVersion == this.LowestSupportedVersion)
                && (tmp.Type == this.Type)
                && (tmp.LocalDirectory == this.LocalDirectory)
                && (tmp.PushUpdate == this.PushUpdate)
                && (tmp.UpdateLocation == this.UpdateLocation)
                && (tmp.IsOnNetworkDrive == this.IsOnNetworkDrive)
                && (tmp.IsInstallForAllUsers == this.IsInstallForAllUsers)
                && (tmp.IsOSCompatible == this.IsOSCompatible)
                && (tmp.VersionToBeInstalled == this.VersionToBeInstalled)
                && (tmp.Files.Count == this.Files.Count)
                && ((tmp.PushInformation == null && this.PushInformation == null) || (tmp.PushInformation != null && tmp.PushInformation.Equals(this.PushInformation)))
                )
            {
                bool same = true;
                foreach (FileInformation tmpFileInfo in this.Files)
                {
                    bool match = false;
                    foreach (FileInformation thisFileInfo in tmp.Files)
                    {
                        if (thisFileInfo.MD5Hash != null)
                        {
                            if (
                                (tmpFileInfo.MD5Hash == thisFileInfo.MD5Hash)
                                && (tmpFileInfo.Size == thisFileInfo.Size)
                                && (tmpFileInfo.Location == thisFileInfo.Location)
                                )
                            {
                                match = true;
                            }
                        }
                        else if (thisFileInfo.SHA1Hash != null)
                        {
                            if (
                                (tmpFileInfo.SHA1Hash == thisFileInfo.SHA1Hash)
                                && (tmpFileInfo.Size == thisFileInfo.Size)
                                && (tmpFileInfo.Location == thisFileInfo.Location)
                                )
                            {
                                match = true;
                            }
                        }
                        else if (thisFileInfo.SHA2Hash != null)
                        {
                            if (
                                (tmpFileInfo.SHA2Hash == thisFileInfo.SHA2Hash)
                                && (tmpFileInfo.Size == thisFileInfo.Size)
                                && (tmpFileInfo.Location == thisFileInfo.Location)
                                )
                            {
                                match = true;
                            }
                        }
                    }
                    if (!match)
                    {
                        same = false;
                    }
                }
                return same;
            }
            return false;
        }

        /// <summary>
        /// Gets a hash code for the current Update.
        /// </summary>
        /// <returns>the hash code</returns>
        public override int GetHashCode()
        {
            int code = this.Description.GetHashCode();
            if (PrimaryFile != null)
                code += PrimaryFile.Size.GetHashCode();
            if ((PrimaryFile != null) && (PrimaryFile.MD5Hash != null))
                code += PrimaryFile.MD5Hash.GetHashCode();
            else if ((PrimaryFile != null) && (PrimaryFile.SHA1Hash != null))
                code += PrimaryFile.SHA1Hash.GetHashCode();
            else if ((PrimaryFile != null) && (PrimaryFile.SHA2Hash != null))
                code += PrimaryFile.SHA2Hash.GetHashCode();
            return code;
        }
    }
}
