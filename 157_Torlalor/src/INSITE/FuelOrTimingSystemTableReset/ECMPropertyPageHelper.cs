using System.Runtime.InteropServices;

namespace Torlalor.INSITE.FuelOrTimingSystemTableReset
{
    /// <summary>
    /// The feature's page helper as the shell hands it to the feature: the common layer's helper,
    /// with the numbers of the parameters the shell injects into the feature, the feature's ECM and
    /// the ConMan worker's connection events.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class ECMPropertyPageHelper : Torlalor.INSITE.CNL.SpecialFeatures.ECMPropertyPageHelper
    {
        /// <summary>
        /// The parameters the shell injects into a feature (SFAPI.GetParameter).
        /// </summary>
        public enum InjectedParameters
        {
            /// <summary>
            /// The feature's string table (an ADDINFACTORYAPILib.Interfaces.IDataService).
            /// </summary>
            StringTableParameter
        }

        private ECM ecm;
        private ConManCommEventsWorker conManCommEventsWorker;

        public ECMPropertyPageHelper()
        {
        }

        /// <summary>
        /// The ECM the feature works on: the connection and ECU the host gave the helper.
        /// </summary>
        public ECM ECM
        {
            get { return ecm ?? (ecm = new ECM(this)); }
        }

        /// <summary>
        /// The ConMan worker's events of the feature's connection: a connection-lost sink registered
        /// with it hears when the connection is lost and restored.
        /// </summary>
        protected ConManCommEventsWorker ConManCommEvents_Worker
        {
            get { return conManCommEventsWorker ?? (conManCommEventsWorker = new ConManCommEventsWorker(this)); }
        }
    }
}
