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

        /// <summary>
        /// The parameters that make up one wide parameter together with this one (the parameter
        /// alone when it is not part of such a group).
        /// </summary>
        List<int> Get4555ParameterGroup(int parameterId);

        /// <summary>The same group, each member with its position.</summary>
        Dictionary<int, int> Get4555ParameterGroupAsDictionary(int parameterId);

        /// <summary>The properties of these parameters on a connection.</summary>
        Dictionary<int, IParameterProperty> FetchConnectableProperties(List<int> parameterIds, int connectionId);

        IParameterProperty GetParameterProperty(int parameterId);

        /// <summary>The properties of the parameters, by parameter id.</summary>
        IDictionary<int, IParameterProperty> Properties { get; }
    }

   
}
