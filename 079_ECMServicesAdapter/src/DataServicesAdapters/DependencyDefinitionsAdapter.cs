using System.Collections.Generic;
using System.Runtime.InteropServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using ECMSERVICESAPILib;

namespace ECMServicesAdapter.DataServicesAdapters {
    /// <summary>
    /// The dependency definitions a dependency check of the kernel's data service gives, for
    /// legacy clients: one for each read and write rule of the parameter.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class DependencyDefinitionsAdapter : IDependencyDefinitions {
        private IList<IDependencyDefinition> adaptee;

        public DependencyDefinitionsAdapter(IList<IDependencyDefinition> adaptee) {
            this.adaptee = adaptee;
        }

        public int Count {
            get { return adaptee.Count; }
        }

        /// <summary>
        /// A definition by its position; null when there is none.
        /// </summary>
        public IDependencyDefinition get_Item(object key) {
            int index = System.Convert.ToInt32(key);
            return index >= 0 && index < adaptee.Count ? adaptee[index] : null;
        }
    }
}
