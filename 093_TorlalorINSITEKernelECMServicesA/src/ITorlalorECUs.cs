using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>
    /// Collection of ECUs communicating to the Navigator"
    /// </summary>
    [ComVisible(true)]
    [Guid("33D3E096-83D8-4B7E-8CDE-1CB6F12B37C2")]
    public interface ITorlalorECUs:IList<ITorlalorECU>
    {
        /// <summary>
        /// Retrieves how many ECUs are available in the ECM library 
        /// </summary>
        new int Count { get; }

        /// <summary>
        /// Returns the ECU at the specified index
        /// </summary>
        new ITorlalorECU this[int index] { get; }

        /// <summary>
        /// Returns count of the QST30 ECUs with Global Master false
        /// </summary>
        int QST30ActualCount { get;}
    }
}
