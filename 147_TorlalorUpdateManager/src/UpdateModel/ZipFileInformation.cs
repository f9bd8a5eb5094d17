using System;

namespace Torlalor.UpdateManager.UpdateModel
{
    /// <summary>A file of an update that is a zip archive, unpacked into the local directory before installing.</summary>
    [Serializable]
    public class ZipFileInformation : FileInformation
    {
        /// <summary>The archive's password, XOR-encoded (Cryption, seed 15); empty for none.</summary>
        public string ZipPassword { get; set; }

        /// <summary>Whether the archive holds the update's primary file.</summary>
        public bool IsPrimary { get; set; }

        /// <summary>The name of the primary file inside the archive.</summary>
        public string ZipPrimaryFileName { get; set; }
    }
}
