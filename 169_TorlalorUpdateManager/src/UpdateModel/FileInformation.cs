using System;

namespace Torlalor.UpdateManager.UpdateModel
{
    /// <summary>One file of an update: where it is fetched from, its local name, size and hash.</summary>
    [Serializable]
    public class FileInformation
    {
        /// <summary>The address or path the file is fetched from.</summary>
        public string Location { get; set; }

        /// <summary>The file's name in the update's local directory.</summary>
        public string FileName { get; set; }

        public long Size { get; set; }

        public string MD5Hash { get; set; }

        public string SHA1Hash { get; set; }

        public string SHA2Hash { get; set; }
    }
}
