namespace Torlalor.INSITE.Kernel.MetadataServicesPreGTIS45.MetadataProviders
{
    using System;
    using System.Collections.Generic;
    using System.Data.Odbc;
    using System.Globalization;

    using Torlalor.INSITE.Kernel.ECMServicesAPI;
    using Torlalor.INSITE.Kernel.MetadataServicesPreGTIS45.DataDefinitions;

    /// <summary>
    /// Product and system metadata from the metadata database (SYSTEM_INFO and the module tables).
    /// A query that fails is logged by the reader and finds nothing.
    /// </summary>
    internal class DatabaseMetadataProvider
    {
        /// <summary>The IS_PRIMARY value of a system's primary product.</summary>
        private const int Primary = 1;

        private DatabaseReader databaseReader;

        private string databasePath;

        /// <exception cref="Exception">The database cannot be opened.</exception>
        public DatabaseMetadataProvider(string metadataDatabasePath)
        {
            this.databasePath = metadataDatabasePath;
            this.databaseReader = new DatabaseReader(metadataDatabasePath);
        }

        public string DatabasePath
        {
            get { return this.databasePath; }
        }

        /// <summary>
        /// Gets the primary products of a system type.
        /// </summary>
        public List<SystemInformation> GetProductInformation(int systemType)
        {
            List<SystemInformation> products = new List<SystemInformation>();
            using (OdbcDataReader reader = this.databaseReader.ExecuteQuery(MetadataDatabaseQueries.GetProductInfoQueryBySystemType, systemType, Primary))
            {
                while (null != reader && reader.Read())
                {
                    SystemInformation product = new SystemInformation(true);
                    product.SystemType = systemType;
                    product.ProductId = Text(reader[0]);
                    product.CurrentRating = Text(reader[1]);
                    product.SystemName = Text(reader[2]);
                    product.DisplayName = Text(reader[3]);
                    product.ModuleType = Convert.ToInt32(reader[4], CultureInfo.InvariantCulture);
                    products.Add(product);
                }
            }

            return products;
        }

        /// <summary>
        /// Gets the system of an ECU, with the secondary product's ECUs when one is given; null
        /// when the database has no product, or more than one, for the ECU.
        /// </summary>
        public ISystemInformation GetProductInformationByECU(string ecuId, string secondaryProductId)
        {
            List<SystemInformation> rows = this.ReadSystemInformation(secondaryProductId, ecuId);
            List<SystemInformation> primaries = rows.FindAll(row => row.ECUId == ecuId);
            if (1 != primaries.Count)
            {
                return null;
            }

            SystemInformation system = primaries[0];
            SystemInformation primaryProduct = this.ReadPrimaryProducts().Find(product => product.ECUId == ecuId);
            if (null != primaryProduct)
            {
                system.ProductId = primaryProduct.ProductId;
            }

            foreach (SystemInformation secondary in rows.FindAll(row => row.ECUId != ecuId))
            {
                system.SecondaryProductIds.Add(secondaryProductId);
                system.SecondaryECUIds.Add(secondary.ECUId);
            }

            return system;
        }

        /// <summary>
        /// Gets the system of a product or ECU (the ECU's when both are found); null when the
        /// database holds neither.
        /// </summary>
        public ISystemInformation GetProductInformationByProductIdEcuId(string productId, string ecuId, string secondaryECUId)
        {
            List<SystemInformation> rows = this.ReadSystemInformation(productId, ecuId);
            if (0 == rows.Count)
            {
                return null;
            }

            SystemInformation system = rows.Find(row => row.ECUId == ecuId) ?? rows[0];
            system.ProductId = productId;
            if (false == string.IsNullOrEmpty(secondaryECUId))
            {
                system.SecondaryECUIds.Add(secondaryECUId);
            }

            return system;
        }

        /// <summary>
        /// Gets the product ids of all primary products.
        /// </summary>
        public IList<string> GetPrimaryProductInformation()
        {
            return this.ReadPrimaryProducts().ConvertAll(product => product.ProductId);
        }

        /// <summary>
        /// Gets the ECU ids of all primary products.
        /// </summary>
        public IList<string> GetPrimaryECUInformation()
        {
            return this.ReadPrimaryProducts().ConvertAll(product => product.ECUId);
        }

        /// <summary>
        /// Reads the SYSTEM_INFO rows of a product id or an ECU id, ordered by system type.
        /// </summary>
        private List<SystemInformation> ReadSystemInformation(string productId, string ecuId)
        {
            List<SystemInformation> rows = new List<SystemInformation>();
            using (OdbcDataReader reader = this.databaseReader.ExecuteQuery(MetadataDatabaseQueries.GetSystemInformationQuery, productId, ecuId))
            {
                while (null != reader && reader.Read())
                {
                    SystemInformation row = new SystemInformation(true);
                    row.ECUId = Text(reader[0]);
                    row.SystemName = Text(reader[1]);
                    row.DisplayName = Text(reader[2]);
                    row.CurrentRating = Text(reader[3]);
                    row.ProtectLevel = Convert.ToInt32(reader[4], CultureInfo.InvariantCulture);
                    row.SystemType = Convert.ToInt32(reader[5], CultureInfo.InvariantCulture);
                    rows.Add(row);
                }
            }

            return rows;
        }

        /// <summary>
        /// Reads the product id, ECU id and system type of every primary product.
        /// </summary>
        private List<SystemInformation> ReadPrimaryProducts()
        {
            List<SystemInformation> products = new List<SystemInformation>();
            using (OdbcDataReader reader = this.databaseReader.ExecuteQuery(MetadataDatabaseQueries.GetPrimaryProductInformationQuery, Primary))
            {
                while (null != reader && reader.Read())
                {
                    SystemInformation product = new SystemInformation(true);
                    product.ProductId = Text(reader[0]);
                    product.ECUId = Text(reader[1]);
                    product.SystemType = Convert.ToInt32(reader[2], CultureInfo.InvariantCulture);
                    products.Add(product);
                }
            }

            return products;
        }

        private static string Text(object value)
        {
            return DBNull.Value == value ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
