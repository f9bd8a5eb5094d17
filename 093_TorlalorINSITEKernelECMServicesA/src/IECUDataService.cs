using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;



namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>
    /// Represents the IParameter value instances obtained from the ECU.
    /// </summary>
    [ComVisible(true)]
    [Guid("5B708A2D-A81C-457C-94DC-22113E20CF1B")]
    public interface IECUDataService : IDataService
    {
        /// <summary>
        /// Settable, so one data service can be pointed at a different ECU on the same connection;
        /// reads and writes that follow target the new ECUId.
        /// </summary>
        int ECUId { get; set; }
        
        /// <summary>
        /// Takes the list by ref, so the implementation may replace the caller's list as well as
        /// return a second list.
        /// </summary>
        IList<int> CheckGroupWriteDependencies(ref IList<int> parameterIds);
    }

   
}
