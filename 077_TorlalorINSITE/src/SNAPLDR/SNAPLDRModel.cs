namespace Torlalor.INSITE.SNAPLDR
{
    using System.Globalization;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using Torlalor.INSITE.CNL.SpecialFeatures;
    using Torlalor.INSITE.Kernel.ECMServicesAPI;

    /// <summary>
    /// The add-in's model, on the page helper the host gives the kernel, the connection and the
    /// ECU: reads display values and units from the ECM, tells whether the ECM is of detect type
    /// 135 and, for it, closes the other add-ins' pages and drops the production connection.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("80228D1E-519E-4A59-99AB-82C60F856A15")]
    [ProgId("Torlalor.SNAPLDRModel.1")]
    public class SNAPLDRModel : ECMPropertyPageHelper, ISNAPLDRModel
    {
        /// <summary>
        /// The ECU detect type the add-in takes the ECM over for.
        /// </summary>
        internal const int DetectType135 = 135;

        private IECMServices kernel;
        private int connectionId;

        /// <summary>
        /// Constructor; public for COM registration.
        /// </summary>
        public SNAPLDRModel()
        {
        }

        /// <summary>
        /// Keeps the presenter's kernel (the helper's when it hands none) and the connection the
        /// host opened. The shell is the host's: its pages are the application's open forms.
        /// </summary>
        public void Initialize(object kernel, object shell)
        {
            this.kernel = kernel as IECMServices ?? ECMServices;
            connectionId = ConnectionId;
        }

        /// <summary>
        /// Closes every open add-in page but this add-in's own; the host unloads each as it closes.
        /// </summary>
        public void closeALLAddin()
        {
            foreach (ECMPropertyPage page in Application.OpenForms.OfType<ECMPropertyPage>().Where(page => page.Helper != this).ToArray())
            {
                page.Close();
            }
        }

        /// <summary>
        /// Disconnects the production (the host's) connection from the ECM.
        /// </summary>
        public void DisconnectProductionConnection()
        {
            IConnection connection = Connection;
            if (connection != null && connection.IsConnected)
            {
                connection.Disconnect(true);
            }
        }

        public bool CheckConnection()
        {
            IConnection connection = Connection;
            return connection != null && connection.IsConnected;
        }

        public string GetDisplayValue(string tokenId)
        {
            return Services.ReadParameter(int.Parse(tokenId, CultureInfo.InvariantCulture)).DisplayValue;
        }

        public bool IsReadBlocked(int parameterId)
        {
            return Services.IsReadBlocked(parameterId);
        }

        public void SetConnectionId(int connectionId)
        {
            this.connectionId = connectionId;
        }

        /// <summary>
        /// The unit of the token's definition in the metadata, empty where it has none.
        /// </summary>
        public string GetUnitShortName(string tokenId)
        {
            IParameterDefinition definition = kernel.MetadataServices.ParameterDefinitions.GetParameterDefinition(Ecu.ECUType, int.Parse(tokenId, CultureInfo.InvariantCulture));
            return definition == null ? string.Empty : kernel.MetadataServices.GetUnitShortNameInEnglish(definition.UnitId);
        }

        public bool IsDetectType135()
        {
            return Ecu.ECUDetectType == DetectType135;
        }

        private IConnection Connection
        {
            get { return kernel == null ? null : kernel.Connections.Get(connectionId); }
        }

        private IECU Ecu
        {
            get { return Connection.Systems[0].GetECU(ModuleId); }
        }
    }
}
