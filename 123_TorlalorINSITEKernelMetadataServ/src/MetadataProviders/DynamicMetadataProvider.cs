/*
 * Answers per-connection questions about ECMs by looking up the ECM services generator that the
 * shared MetadataProvider holds for a connection id and forwarding the query to it. The private
 * lookup returns null for unknown ids, and each public query turns that into null, false or a
 * default value instead of failing. The connection type checks and the ECM count read the same map
 * directly and catch any exception, so they report false or 0. The protocol helper relies on those
 * checks: simulator connections take their protocol from the generator's detection information,
 * and others take it from the connector's connection list.
 */
using Torlalor.INSITE.Kernel.CommunicationServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
using Torlalor.INSITE.MessageLogger;
using System.Collections.Generic;
using System.Linq;

namespace Torlalor.INSITE.Kernel.MetadataServices.MetadataProviders
{
    internal partial class DynamicMetadataProvider
    {
        readonly IConnector _connector;
        readonly MetadataProvider _metadataProvider;
        readonly Dictionary<int, int> _cachedSmartSensorFlashMessageSFCCheckParameters = new Dictionary<int, int>();

        public DynamicMetadataProvider(IConnector connector, MetadataProvider provider)
        {
            _connector = connector;
            _metadataProvider = provider;
        }

        private void cacheECMServicesMetadata()
        {
        }

        /// <summary>
        /// True when any supported feature, or any sub-feature of one, carries the given GTIS
        /// token; false when the connection has no generator or no feature list comes back.
        /// </summary>
        public bool IsFeatureOrSubFeatureSupported(int connectionId, int ecuId, int gtisTokenId)
        {
            var features = getECMServicesGenerator(connectionId)?.GetSupportedFeatures(ecuId);
            return features != null && features.Any(feature => feature.GTISTokenId == gtisTokenId || feature.SubFeatures.Any(subFeature => subFeature.GTISTokenId == gtisTokenId));
        }

        public IList<int> GetSupportedValuesForEnumeration(int connectionId, int ecuId, int toolOptionsParameterId)
        {
            // Null when the connection has no generator or the generator builds no enumeration for
            // this parameter.
            var enumeration = getECMServicesGenerator(connectionId)?.GenerateEnumerationSupportedValuesList(ecuId, toolOptionsParameterId);
            return enumeration?.GetSupportedValues();
        }

        public T GetRawValue<T>(int connectionId, int ecuId, int parameterId)
        {
            var ecmServicesGenerator = getECMServicesGenerator(connectionId);
            return ecmServicesGenerator != null ? ecmServicesGenerator.GetRawValue<T>(ecuId, parameterId) : default(T);
        }

        public string GetDisplayValue(int connectionId, int ecuId, int parameterId)
        {
            // Reads the raw value typed as a string, so the text is whatever the generator holds
            // for the parameter; null for an unknown connection.
            return getECMServicesGenerator(connectionId)?.GetRawValue<string>(ecuId, parameterId);
        }

        public IList<int> GetSupportedTISIds(int connectionId, int ecuId)
        {
            return getECMServicesGenerator(connectionId)?.GetTISIdentifiers(ecuId);
        }

        public string GetServiceECMMarkettingName(IEnumeration enumeration, int connectionId, int sourceAddress)
        {
            var serviceECMMarketingName = string.Empty;
            // The helper takes the connection and source address first and the enumeration last,
            // unlike this method's own parameter order.
            serviceECMMarketingName = getServiceECMMarketingName(connectionId, sourceAddress, enumeration);
            return serviceECMMarketingName;
        }

        #region Private Methods

        private Protocol getProtocol(int connectionId, int sourceAddress)
        {
            // A non-simulator connection takes the protocol of the first connector connection with
            // this id, and First throws when there is none. A simulator connection starts from
            // Unknown and is resolved below.
            Protocol connectionProtocol = IsSimulatorConnection(connectionId) ? Protocol.Unknown : _connector.Connections.First((Connection connection) => connection.Id == connectionId).Protocol;
            if (IsSimulatorConnection(connectionId))
            {
                var ecmServicesGenerator = getECMServicesGenerator(connectionId);
                if (ecmServicesGenerator != null)
                {
                    // A simulator connection has no connector entry to read, so the protocol is
                    // the one detected for the ECM at this source address.
                    var ecmDetectionInformation = ecmServicesGenerator.BuildECMDetectionInformation(sourceAddress);
                    connectionProtocol = ecmDetectionInformation.ProtocolType;
                }
            }
            return connectionProtocol;
        }

        private ECMServicesGenerator getECMServicesGenerator(int connectionId)
        {
            var connectionECMServices = _metadataProvider.GetConnectionECMServices();
            if (connectionECMServices.ContainsKey(connectionId))
            {
                // The cast throws if the stored service is not an ECMServicesGenerator.
                return (ECMServicesGenerator)connectionECMServices[connectionId];
            }
            return null;
        }

        #endregion

        #region IInformationProvider

        public int GetECMCount(int connectionId)
        {
            int ECMCount = 0;
            try
            {
                // A failed lookup or cast is caught below, so an unknown connection counts as 0
                // ECMs.
                ECMServicesGenerator eCMServicesGenerator = (ECMServicesGenerator)_metadataProvider.GetConnectionECMServices()[connectionId];
                if (eCMServicesGenerator != null)
                {
                    ECMCount = eCMServicesGenerator.ECMCount;
                }
            }
            catch
            {
            }
            return ECMCount;
        }

        public bool IsSimulatorConnection(int connectionId)
        {
            try
            {
                // Uses the same lookup as GetECMCount: a missing entry or a failed cast ends in
                // false rather than an exception.
                ECMServicesGenerator eCMServicesGenerator = (ECMServicesGenerator)_metadataProvider.GetConnectionECMServices()[connectionId];
                if (eCMServicesGenerator != null)
                {
                    return eCMServicesGenerator.ConnectionType == ConnectionType.Simulator;
                }
            }
            catch
            {
            }
            return false;
        }

        public bool IsImageConnection(int connectionId)
        {
            try
            {
                ECMServicesGenerator eCMServicesGenerator = (ECMServicesGenerator)_metadataProvider.GetConnectionECMServices()[connectionId];
                if (eCMServicesGenerator != null)
                {
                    return eCMServicesGenerator.ConnectionType == ConnectionType.Image;
                }
            }
            catch
            {
            }
            return false;
        }

        #endregion

    }
}
