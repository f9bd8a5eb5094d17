using System;

namespace Torlalor.UpdateManager.UpdateModel
{
    /// <summary>An INSITE data file (FIS, help, manual...) listed in an update (metadata) file.</summary>
    [Serializable]
    public class MetadataFileUpdate : FileUpdate
    {
        public MetadataFileUpdate()
        {
            CreatedDate = DateTime.MinValue;
        }

        /// <summary>The date the file was created; an installed copy at least as new is not replaced.</summary>
        public DateTime CreatedDate { get; set; }
    }
}
