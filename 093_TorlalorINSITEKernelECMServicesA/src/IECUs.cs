using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>
    /// Collection of IECU object instances"
    /// </summary>
    [ComVisible(true)]
    [Guid("32242F1D-89AB-4A7A-B0DE-A0419BAF1041")]
    public interface IECUs:IList<IECU>
    {
        /// <summary>
        /// Retrieves how many ECUs are available in the ECM library 
        /// </summary>
        new int Count { get; }

        /// <summary>
        /// Retrieves the ECU at the specified index
        /// </summary>
        new IECU this[int index] { get; }
    }

}
