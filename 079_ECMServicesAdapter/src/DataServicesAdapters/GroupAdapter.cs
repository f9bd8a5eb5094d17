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

		/// <summary>
		/// The parameters of the group as read, taken once.
		/// </summary>
		public IParameters Parameters {
			get {
				if (parameters == null) {
					parameters = new ParametersAdapter();
					foreach (IParameter parameter in adaptee) {
						parameters.Add(new ParameterAdapter(parameter));
					}
				}
				return parameters;
			}
		}

		/// <summary>
		/// The kernel's status of the last group read or write (an ECMServicesErrorCodes value).
		/// </summary>
		public int Status {
			get {
				return (int)adaptee.LastStatus;
			}
		}
		#endregion
    }
}
