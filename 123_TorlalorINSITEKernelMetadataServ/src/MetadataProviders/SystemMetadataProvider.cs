/*
 * Serves system, product, ECU and smart-device lookups by passing each call unchanged to the
 * DatabaseMetadataProvider given at construction and returning its result as is. No method here
 * filters, converts or checks arguments, so null or unknown ids behave exactly as the database
 * provider handles them.
 */
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.MessageLogger;
using System.Collections.Generic;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;

namespace Torlalor.INSITE.Kernel.MetadataServices.MetadataProviders
{
#pragma warning disable CS0618 // Type or member is obsolete

    /// <summary>
    /// Each query method forwards in one line, so whatever the interface promises depends on the
    /// database provider's behaviour.
    /// </summary>
    class SystemMetadataProvider : ISystemInformationProvider
    {
        private readonly DatabaseMetadataProvider _databaseMetadataProvider;
        private readonly List<ISystemInformation> _cachedSystemInformations = new List<ISystemInformation>();
        private readonly Dictionary<int, ISmartDeviceInformation> _cachedSmartDeviceInfo = new Dictionary<int, ISmartDeviceInformation>();

        public SystemMetadataProvider(DatabaseMetadataProvider databaseMetadataProvider)
        {
            _databaseMetadataProvider = databaseMetadataProvider;
        }

        public ISystemInformation GetSystemInformation(int systemType)
        {
            return _databaseMetadataProvider.GetSystemInformation(systemType);
        }

        public IList<ISystemInformation> GetSystemInformationByProductId(string productId, string ecuId)
        {
            return _databaseMetadataProvider.GetSystemInformationByProductId(productId, ecuId);
        }

        public IList<ISystemInformation> GetSystemInformationByECUId(string ecuId)
        {
            // The one-argument overload returns every matching system as a list.
            return _databaseMetadataProvider.GetSystemInformationByECUId(ecuId);
        }

        /// <summary>
        /// Adding a secondary product id narrows the lookup to a single system instead of a list.
        /// </summary>
        public ISystemInformation GetSystemInformationByECUId(string primaryECUId, string secondaryProductId)
        {
            return _databaseMetadataProvider.GetSystemInformationByECUId(primaryECUId, secondaryProductId);
        }

        public ISystemInformation GetSystemInformationByProductId(string productId, string ecuId, string secondaryECUId)
        {
            // Adding a secondary ECU id turns the list-returning product lookup into one that
            // yields a single system.
            return _databaseMetadataProvider.GetSystemInformationByProductId(productId, ecuId, secondaryECUId);
        }

        public IList<string> GetPrimaryProductIds()
        {
            return _databaseMetadataProvider.GetPrimaryProductIds();
        }

        public IList<string> GetPrimaryECUIds()
        {
            return _databaseMetadataProvider.GetPrimaryECUIds();
        }

        public bool IsSupportedSmartDevice(int sourceAddress)
        {
            // Takes the same source-address key as GetSmartDeviceInformation, so callers can check
            // support before asking for details.
            return _databaseMetadataProvider.IsSupportedSmartDevice(sourceAddress);
        }

        public ISmartDeviceInformation GetSmartDeviceInformation(int sourceAddress)
        {
            return _databaseMetadataProvider.GetSmartDeviceInformation(sourceAddress);
        }
    }
}
