namespace Torlalor.INSITE.Kernel.MetadataServicesPreGTIS45.MetadataProviders
{
    using System.Collections.Generic;
    using Torlalor.INSITE.Kernel.ECMServicesAPI;
    using Torlalor.INSITE.Kernel.MetadataServicesPreGTIS45.DataDefinitions;

    /// <summary>
    /// Product metadata provider for the system.
    /// </summary>
    internal class SystemMetadataProvider : ISystemInformationProvider
    {
        /// <summary>Database Metadata Provider</summary>
        private DatabaseMetadataProvider databaseMetadataProvider;

        /// <summary>Product Information Collection</summary>
        private List<ISystemInformation> productInformationCollection;

        /// <summary>
        /// Initializes a new instance of the <cref name="SystemMetadataProvider"/> class.
        /// </summary>
        /// <param name="databaseMetadataProvider">The <cref name="DatabaseMetadataProvider"/> for this system.</param>
        public SystemMetadataProvider(DatabaseMetadataProvider databaseMetadataProvider)
        {
            // The provider is stored as given. A null value fails only when the first lookup is
            // made.
            this.databaseMetadataProvider = databaseMetadataProvider;
            this.productInformationCollection = new List<ISystemInformation>();
        }

        /// <summary> 
        /// Retrieves a <cref name="ISystemInformation">product</cref> associated with the given <paramref name="systemType">system type</paramref>.
        /// </summary>
        /// <param name="systemType">The system type for which to get the <cref name="IProductInformation">product</cref>.</param>
        /// <returns>An <cref name="ISystemInformation"/> associated with the requested system type.</returns>
        public ISystemInformation GetSystemInformation(int systemType)
        {
            SystemInformation product;
            List<SystemInformation> products = this.databaseMetadataProvider.GetProductInformation(systemType);
            // Falls back to BaseEngineType only for EngineType requests. Other system types go
            // straight to the empty result below.
            if ((null == products || 0 == products.Count) && SystemTypes.EngineType == systemType)
            {
                // If the requested system type is engine and the database did not have a result for engine (which should never happen)
                // try looking for a result for Base Engine.
                products = this.databaseMetadataProvider.GetProductInformation(SystemTypes.BaseEngineType);
            }

            if (null == products || 0 == products.Count)
            {
                // An empty result yields a placeholder with SystemType NoModule, so this method
                // never returns null.
                product = new SystemInformation(false);
                product.SystemType = SystemTypes.NoModule;
            }
            else if (1 == products.Count)
            {
                product = products[0];
            }
            else
            {
                // When the database returns multiple results for a system type, we're going to try and break the tie
                // using the system type and module type. Some things have to be hard-coded to make it work out.
                product = this.Disambiguate(systemType, products);
            }

            // Every call appends, including placeholders, so repeated lookups of one type add
            // repeated entries.
            this.productInformationCollection.Add(product);
            return product;
        }

        /// <summary>
        /// Gets product information by given product id.
        /// </summary>
        /// <param name="productId">The product id for which product information to be retrieved.</param>
        /// <param name="ecuId">The ECU esn</param>
        /// <returns>The product information for given product id.</returns>
        public ISystemInformation GetSystemInformationByProductId(string productId, string ecuId)
        {
            // Passes null as the secondary ECU id.
            return this.GetSystemInformationByProductId(productId, ecuId, null);
        }

        /// <summary>
        /// Gets product information by given ecu id. If multiple matches found returns null.
        /// </summary>
        /// <param name="ecuId">The ecu id for which product information to be retrieved.</param>
        /// <returns>Product information for given productId.</returns>
        public ISystemInformation GetSystemInformationByECUId(string ecuId)
        {
            // Unlike the two-argument overload, this does not check ecuId for null or empty; the
            // value goes straight to the query.
            return this.databaseMetadataProvider.GetProductInformationByECU(ecuId, null);
        }

        /// <summary>
        /// Gets product information based on ecu id.
        /// </summary>
        /// <param name="primaryECUId">Primary ECU ID whose product information to be retrieved.</param>
        /// <param name="secondaryProductId">Secondary product id.</param>
        /// <returns>Product information for given ecu id.</returns>
        public ISystemInformation GetSystemInformationByECUId(string primaryECUId, string secondaryProductId)
        {
            // A null or empty primary ECU id returns null without touching the database.
            if (false == string.IsNullOrEmpty(primaryECUId))
            {
                return this.databaseMetadataProvider.GetProductInformationByECU(primaryECUId, secondaryProductId);
            }

            return null;
        }

        /// <summary>
        /// Gets product information based on ecu id, product id and secondary ECU id respectively.
        /// </summary>
        /// <param name="productId">Product id whose product information to be retrieved.</param>
        /// <param name="ecuId">Primary ECU id whose product information to be retrieved.</param>
        /// <param name="secondaryECUId">Secondary ECU id whose product information to be retrieved.</param>
        /// <returns>Product information for given ecu id.</returns>
        public ISystemInformation GetSystemInformationByProductId(string productId, string ecuId, string secondaryECUId)
        {
            return this.databaseMetadataProvider.GetProductInformationByProductIdEcuId(productId, ecuId, secondaryECUId);
        }

        /// <summary>
        /// Gets a list of all the primary modules in the database.
        /// </summary>
        /// <returns>List of all Primary Modules</returns>
        public IList<string> GetPrimaryProductIds()
        {
            return this.databaseMetadataProvider.GetPrimaryProductInformation();
        }

        /// <summary>
        /// Gets a list of all the primary module ecus in the database.
        /// </summary>
        /// <returns>List of all Primary ECU ids</returns> 
        public IList<string> GetPrimaryECUIds()
        {
            return this.databaseMetadataProvider.GetPrimaryECUInformation();
        }

        /// <summary>
        /// "Disambiguate" = break a tie between 2 or more products.
        /// </summary>
        /// <param name="systemType">The system type.</param>
        /// <param name="products">The products.</param>
        /// <returns>The disambiguated product.</returns>
        private SystemInformation Disambiguate(int systemType, List<SystemInformation> products)
        {
            // The first product is kept unless a rule below picks another one.
            SystemInformation product = products[0];

            switch (systemType)
            {
                case SystemTypes.AftertreatmentControlModuleType:
                    // The loop does not break, so the last matching product wins. If none match,
                    // products[0] is returned.
                    foreach (var potentialMatch in products)
                    {
                        if (potentialMatch.ProductId == ProductIdTypes.QSmArtec2Acm ||
                            potentialMatch.ProductId == ProductIdTypes.QSk19Ose3Acm)
                        {
                            product = potentialMatch;
                        }
                    }

                    break;

                // For every other system type, ties resolve to the first product returned.
                default:
                    break;
            }

            return product;
        }
    }
}
