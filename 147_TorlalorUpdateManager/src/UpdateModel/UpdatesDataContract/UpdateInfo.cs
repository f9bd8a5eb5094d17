using System;

namespace Torlalor.UpdateManager.UpdateModel.UpdatesDataContract
{
    /// <summary>One installation record of the JSON installation log (JSONWriter).</summary>
    [Serializable]
    public class UpdateInfo
    {
        public string UpdateName { get; set; }

        public string ProductName { get; set; }

        public string ProductVersion { get; set; }

        /// <summary>1 when the download succeeded, else 0.</summary>
        public byte DownloadStatus { get; set; }

        /// <summary>0 failed, 1 succeeded, 2 not applicable (download failed).</summary>
        public byte InstallationStatus { get; set; }

        /// <summary>Manual, Auto or Push.</summary>
        public string InstallationType { get; set; }

        /// <summary>Date and time of the installation, "date|time".</summary>
        public string UpdateDate { get; set; }

        /// <summary>Where the update came from.</summary>
        public string Source { get; set; }
    }
}
