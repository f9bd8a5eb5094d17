/*
 * Removes data services by id, tells whether a connection is up, and hands out the definitions:
 * parameter definitions from the parameter factory, the others from the metadata services, or null
 * while none are set.
 */
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.Kernel.DataServicesPreGTIS45
{
    public partial class DataServices
    {
        /// <summary>Drops the ECU data service from the list.</summary>
        private void RemoveECUDataService(int dataServiceId)
        {
            // Every entry with this id is removed, not just the first; an unknown id removes
            // nothing.
            RemoveAll(ds => ds.Id == dataServiceId);
        }

        /// <summary>Drops the system data service from the list.</summary>
        private void RemoveSystemDataService(int dataServiceId)
        {
            // System services are removed from the same collection, by the same id match, as ECU
            // services.
            RemoveAll(ds => ds.Id == dataServiceId);
        }

        /// <summary>True when the connection is known and connected.</summary>
        private bool IsConnected(int connectionId)
        {
            IConnection connection = _connections.Get(connectionId);
            // A null lookup counts as not connected rather than failing.
            return connection != null && connection.IsConnected;
        }

        public IParameterDefinitions GetParameterDefinitions()
        {
            // Comes from the parameter factory, so it does not depend on _metadataServices being
            // set.
            return DataServicesPreGTIS45.ParameterFactory.ParameterDefinitions;
        }

        public IUnitDefinitions GetUnitDefinitions()
        {
            // Each metadata getter returns null while no metadata services are set, so callers
            // must check.
            return _metadataServices == null ? null : _metadataServices.UnitDefinitions;
        }

        public IUsageDefinitions GetUsageDefinitions()
        {
            return _metadataServices == null ? null : _metadataServices.UsageDefinitions;
        }

        public IFeatureDefinitions GetFeatureDefinitions()
        {
            return _metadataServices == null ? null : _metadataServices.FeatureDefinitions;
        }

        public IEnumerations GetEnumerations()
        {
            return _metadataServices == null ? null : _metadataServices.Enumerations;
        }
    }
}
