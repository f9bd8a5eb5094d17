using System;
using ECMSERVICESAPILib;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using System.Runtime.InteropServices;

namespace ECMServicesAdapter.DataServicesAdapters {
    /// <summary>
    /// COM adapter exposing an IGroup through the legacy IGroupOld interface.
    /// </summary>
    [ComVisible(true)]
	[Guid("1ADC6D56-AE73-4717-87A3-26DBE0CFB0C9")]
	[ProgId("ECMServices.Group.1")]
	[ClassInterface(ClassInterfaceType.None)]
    public class GroupAdapter : IGroupOld {
		private static int initialized;
		private IGroup adaptee;
		private int status;
		private ParametersAdapter parameters;

		/// <summary>
		/// Runs once per AppDomain, before first use of the type.
		/// </summary>
		static GroupAdapter() {
			initialized = 1;
		}

		public GroupAdapter(IGroup adaptee) {
			this.adaptee = adaptee;
		}

		#region IGroup Members

		public string ID {
			get { return null; }
		}

		public IParameters Parameters {
			get { return null; }
		}

		/// <summary>
		/// Always zero, whatever the adaptee's state.
		/// </summary>
		public int Status {
			get {
				return 0;
			}
		}
		#endregion
    }
}
