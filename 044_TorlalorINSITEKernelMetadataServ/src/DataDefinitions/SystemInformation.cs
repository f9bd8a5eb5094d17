using System.Collections.Generic;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.Kernel.MetadataServicesPreGTIS45.DataDefinitions
{
    /// <summary>
    /// A product of the metadata database (a SYSTEM_INFO row) and the system it belongs to: its
    /// product and ECU are the primary ones, secondary products and ECUs are added by the lookups.
    /// </summary>
    internal class SystemInformation : ISystemInformation
    {
        private bool isSupported;

        private List<string> secondaryProductIds;

        private List<string> secondaryECUIds;

        /// <summary>
        /// A placeholder for a lookup the database has no product for is not supported.
        /// </summary>
        public SystemInformation(bool isSupported)
        {
            this.isSupported = isSupported;
            this.secondaryProductIds = new List<string>();
            this.secondaryECUIds = new List<string>();
        }

        public bool IsSupported
        {
            get { return this.isSupported; }
        }

        public int SystemType { get; set; }

        public string ProductId { get; set; }

        /// <summary>The ECU id (SYSTEM_INFO.IDENTIFICATION_NUMBER).</summary>
        public string ECUId { get; set; }

        public string SystemName { get; set; }

        public string DisplayName { get; set; }

        public string CurrentRating { get; set; }

        public int ProtectLevel { get; set; }

        public int ModuleType { get; set; }

        public string PrimaryProductId
        {
            get { return this.ProductId; }
        }

        public string PrimaryECUId
        {
            get { return this.ECUId; }
        }

        public IList<string> SecondaryProductIds
        {
            get { return this.secondaryProductIds; }
        }

        public IList<string> SecondaryECUIds
        {
            get { return this.secondaryECUIds; }
        }
    }
}
