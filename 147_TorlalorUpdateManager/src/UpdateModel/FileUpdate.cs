using System;
using System.IO;

namespace Torlalor.UpdateManager.UpdateModel
{
    /// <summary>An update that is installed by copying its primary file to its destination.</summary>
    [Serializable]
    public class FileUpdate : Update
    {
        public FileUpdate()
        {
            DestinationFileName = string.Empty;
        }

        public FileUpdate(Update template)
            : base(template)
        {
            FileUpdate file = template as FileUpdate;
            DestinationFileName = file == null ? string.Empty : file.DestinationFileName;
        }

        /// <summary>The full name the primary file is copied to.</summary>
        public string DestinationFileName { get; set; }

        /// <summary>Copies the primary file from the local directory to the destination, replacing it.</summary>
        public override UpdateResult Install(out int returnCode)
        {
            string destinationFolder = Path.GetDirectoryName(DestinationFileName);
            if (!string.IsNullOrEmpty(destinationFolder))
            {
                Directory.CreateDirectory(destinationFolder);
            }
            if (File.Exists(DestinationFileName))
            {
                File.SetAttributes(DestinationFileName, File.GetAttributes(DestinationFileName) & ~FileAttributes.ReadOnly);
            }
            File.Copy(Path.Combine(LocalDirectory, PrimaryFile.FileName), DestinationFileName, true);
            returnCode = 0;
            return UpdateResult.Success;
        }
    }
}
