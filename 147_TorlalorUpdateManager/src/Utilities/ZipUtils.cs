/*
 * Extracts every file of a zip archive into a folder with the Xceed Zip library, using the given
 * password for both decryption and encryption and AES through the managed algorithm manager. The
 * result is Success only when the copy finishes. A missing license key or any exception yields
 * Default, and the other enum values are not returned here.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security.AccessControl;
using System.Security.Principal;
using Xceed.FileSystem;
using Xceed.Zip;

namespace Torlalor.UpdateManager.Utilities
{
  public static class ZipUtils
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static ZipUtils.UnZipReturnTypes Unzip(string zipFilePath, string extractPath, string password)
    {
      ZipUtils.UnZipReturnTypes zipReturnTypes = ZipUtils.UnZipReturnTypes.Default;
      try
      {
        // With no license key configured, nothing is attempted and Default is returned without any
        // log entry.
        if (!string.IsNullOrEmpty(UpdateManagerConstants.XceedZipLicenseKey))
        {
          // The stored key is passed through Cryption.Crypt with 13 before it is handed to the
          // library.
          Licenser.LicenseKey = Cryption.Crypt(UpdateManagerConstants.XceedZipLicenseKey, 13);
          DiskFile diskFile = new DiskFile(zipFilePath);
          // A missing zip file is only logged, and extraction is still attempted.
          if (!diskFile.Exists)
            Logger.DefaultInstance.TryLog((object) null, LogMessages.GetLogMessage("Zip file does not exixts."));
          ZipArchive.AesAlgorithmManager = (Xceed.Compression.IAesAlgorithmManager) new AesManagedManager();
          ZipArchive zipArchive = new ZipArchive((AbstractFile) diskFile);
          zipArchive.DefaultDecryptionPassword = password;
          zipArchive.DefaultEncryptionPassword = password;
          DiskFolder diskFolder = new DiskFolder(extractPath);
          Xceed.FileSystem.FileSystemEvents CopyEvents = new Xceed.FileSystem.FileSystemEvents();
          zipArchive.CopyFilesTo(CopyEvents, (object) "*.*", (AbstractFolder) diskFolder, true, true);
          zipReturnTypes = ZipUtils.UnZipReturnTypes.Success;
        }
      }
      catch (Exception ex)
      {
        // Logs a fixed message and then the full exception, both through TryLog, so logging cannot
        // throw from here.
        Logger.DefaultInstance.TryLog((object) null, LogMessages.GetLogMessage("UnZip Exception"));
        Logger.DefaultInstance.TryLog((object) null, ex);
        zipReturnTypes = ZipUtils.UnZipReturnTypes.Default;
      }
      return zipReturnTypes;
    }

    public enum UnZipReturnTypes
    {
      Success,
      UnauthorizedAccess,
      QuickZip,
      LongPath,
      Default,
    }
  }
}
