using System;
using System.Collections.Generic;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using ECMSERVICESAPILib;
using ECMServicesAdapter.ConnectionServicesAdapters;
using System.Runtime.InteropServices;

namespace ECMServicesAdapter.DataServicesAdapters {
	/// <summary>
	/// COM adapter presenting IDataServices to legacy clients as IDataServicesOld.
	/// </summary>
	[ComVisible(true)]
	[Guid("EDFA0CE0-2AB4-4634-A84C-73D9CFFB5BC8")]
	[ProgId("ECMServices.DataServices.1")]
	[ClassInterface(ClassInterfaceType.None)]
	public class DataServicesAdapter : IDataServicesOld {
		private IDataServices adaptee;
		private ConnectionsAdapter   connections;
		/// <summary>
		/// The data services added here, keyed by their ID.
		/// </summary>
		private Dictionary<string, DataServiceAdapter> dataServicesAdapters;
		public DataServicesAdapter(IDataServices adaptee) {
			this.adaptee = adaptee;
			this.dataServicesAdapters = new Dictionary<string, DataServiceAdapter>();
		}

		/// <summary>
		/// The connections whose adapters the data services added here report as their connection.
		/// </summary>
		public ConnectionsAdapter Connections {
			set { connections = value; }
		}
		#region IDataServices Members
		/// <summary>
		/// Adds a kernel ECU data service on the connection (its id as a string).
		/// </summary>
		public IDataServiceOld Add(string connectionID) {
            DataServiceAdapter dataService = new DataServiceAdapter(adaptee.AddECUDataService(int.Parse(connectionID))) { DataServices = this };
            if (connections != null) {
                dataService.ConnectionAdapter = connections.get_Item(connectionID) as ConnectionAdapter;
            }
            dataServicesAdapters[dataService.ID] = dataService;
            return dataService;
        }

        public void Remove(string dataServiceID) {
            if (dataServicesAdapters.Remove(dataServiceID)) {
                adaptee.Remove(int.Parse(dataServiceID));
            }
        }

        /// <summary>
        /// A data service by its ID (a string) or by its position (a number); null when there is none.
        /// </summary>
        public IDataServiceOld get_Item(object key) {
            DataServiceAdapter dataService = null;
            if (key is string) {
                dataServicesAdapters.TryGetValue((string)key, out dataService);
            }
            else {
                int index = Convert.ToInt32(key);
                if (index >= 0 && index < dataServicesAdapters.Count) {
                    dataService = new List<DataServiceAdapter>(dataServicesAdapters.Values)[index];
                }
            }
            return dataService;
        }

        public int Count {
            get { return dataServicesAdapters.Count; }
        }
        #endregion
    }
}
