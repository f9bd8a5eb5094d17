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
		/// Holds one DataServiceAdapter per string key; created empty and not filled by the members
		/// shown.
		/// </summary>
		private Dictionary<string, DataServiceAdapter> dataServicesAdapters;
		public DataServicesAdapter(IDataServices adaptee) {
			this.adaptee = adaptee;
			this.dataServicesAdapters = new Dictionary<string, DataServiceAdapter>();
		}

		public ConnectionsAdapter Connections {
			set { }
		}
		#region IDataServices Members
		/// <summary>
		/// Returns null for any connection id, so callers must handle a missing service.
		/// </summary>
		public IDataServiceOld Add(string connectionID) {
            return null;
        }

        public void Remove(string dataServiceID) {
        }

        public IDataServiceOld get_Item(object key) {
            return null;
        }

        /// <summary>
        /// Always zero, even when get_Item is called first.
        /// </summary>
        public int Count {
            get { return 0; }
        }
        #endregion
    }
}
