using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
	/// <summary>Provides the functionality for building groups.</summary>
	/// <remarks>
	///   <para>
	///     A group is just a collection of parameters and ECMServicesAPI contains two
	///     types of groups:
	///   </para>
	///   <list type="bullet">
	///     <item>
	///       <description>
	///         <b>IParameterGroup:</b> This type of group contains a collection of
	///         parameters and can be used to read parameter information from an ECM or data
	///         file. These groups must contain only fixed parameters with such as bits,
	///         integers (decimals, binary, &amp; hex), byte arrays, Date/Time parameters, and
	///         String parameters. These groups cannot contain variable length parameters
	///         which include arrays, blocks, structures, dynamic parameters, and null
	///         parameters. One cannot write parameter information, from an
	///         IParameterGroup, to an ECM or data file.
	///       </description>
	///     </item>
	///     <item>
	///       <description>
	///         <b>IParameterValueGroup:</b> This type of group contains a collection of
	///         ParameterIds and their corresponding values and can be used to either write
	///         to an ECM or read from an ECM. IParameterValueGroups only contain the data
	///         of the parameter and do not contain parameter definition information. NOTE:
	///         IParameterValueGroups may also contain variable length parameters.
	///         [Supported in 8.0 and later ECM programs]
	///       </description>
	///     </item>
	///   </list>
	///   <para>For example:</para>
	///   <para>Example 1: Read fixed parameters from an ECM and data file:</para>
	///   <code>
	/// IGroupBuilder groupBuilder = ECMServices.GroupBuilder();  
	/// 
	/// // Adding an enumeration set to an ECM parameter group using collection initializer
	/// IParameterGroup enumerationGroup = groupBuilder.CreateParameterGroup() {
	/// 	ParameterDefinitions.GetEnumerations(2550),
	/// };
	/// 
	/// // Adding a single parameter to an ECM parameter group using collection initializer
	/// IParameterGroup alarmMutedpgroup = groupBuilder.CreateParameterGroup() { 
	/// 	ParameterDefinitions.GetParameterId("Alarm_Muted")
	/// };
	/// 
	/// // Adding a list of parameters to an ECM parameter group using constructor
	/// IList&lt;int&gt; paramlist = new List&lt;int&gt;() 
	/// 	{ 
	/// 		ParameterDefinitions.GetParameterId("Pump_Fuel_Press_Initial"),
	/// 		ParameterDefinitions.GetParameterId("Pump_Fuel_Press_Initial") 
	/// 	};
	/// IParameterGroup initialFuelPress = groupBuilder.CreateParameterGroup(paramlist);
	/// 
	/// // Adding a single parameter to an ECM parameter group
	/// IParameterGroup testParamgroup = groupBuilder.CreateParameterGroup(); 
	/// testParamgroup.Add(283);
	/// 
	/// // Read group of parameters from ECM.
	/// IGroup ecmData = ecuDataService.Read(enumerationGroup);
	/// 
	/// // Read group of parameters from data file.
	/// IGroup dataFileData = datafileService.Read(initialFuelPress);
	///</code>
	///   <para>Example 2: Read parameters and arrays from a Datafile:</para>
	///   <code>
	/// IParameterServices parameterServices = kernel.get_ParameterServices();
	/// 
	/// // Open a data set
	/// IConnection connection = parameterServices.OpenDataFile(path, 2112);
	/// 
	/// IGroupBuilder groupBuilder = kernel.get_GroupBuilder();
	/// int[] temperatureArray = kernel.get_ParameterDefinitions().GetArray("Electronic_Component_Temperature_Error_Counters");
	/// 
	/// IParameterGroup parameterGroup = groupBuilder.CreateParameterGroup(
	///         0, 1, -1, 2835, 6157, 6158, ..., 6750 
	/// );
	///             
	/// IParameterGroup arrayGroup = groupBuilder.CreateParameterGroup(temperatureArray);
	///             
	/// IGroup group1 = connection.DataService.Read(parameterGroup);
	/// IGroup group2 = connection.DataService.Read(arrayGroup);
	///</code>
	///   <para>Example 3: Write variable length parameters:</para>
	///   <code>
	/// IGroupBuilder groupBuilder = kernel.get_GroupBuilder();
	/// IParameterGroup dataLinkGroup = kernel.get_ParameterDefinitions().GetJ1939DataLink();
	/// 
	/// dataLinkGroup.Add(kernel.get_ParameterDefinitions().GetParameterId("Unit_Number"));
	///             
	/// IParameterValueGroup valuesToWrite = groupBuilder.CreateParameterValueGroup();
	///             
	/// foreach(int parameterID in dataLinkGroup) 
	/// {
	/// 	valuesToWrite[parameterID] = connection.DataService.Read(parameterID).Value;
	/// }
	///             
	/// connection.DataService.Write(valuesToWrite);
	///</code>
	///   <para>
	///     Example 4: Read &amp; write an IParameterValueGroup (also valid for
	///     IParameterGroup):
	///   </para>
	///   <code>
	/// IGroupBuilder groupBuilder = kernel.get_GroupBuilder();
	/// IParameterGroup vehicleInformationGroup = kernel.get_ParameterDefinitions().GetVehicleInformation();
	/// 
	/// IParameterValueGroup valuesToWrite = groupBuilder.CreateParameterValueGroup();
	///             
	/// foreach(int parameterID in vehicleInformationGroup) 
	/// {
	/// 	valuesToWrite[parameterID] = connection.DataService.Read(parameterID).Value;
	/// }
	///             
	/// connection.DataService.Write(valuesToWrite);
	///</code>
	/// </remarks>
	[ComVisible(true)]
	[Guid("0529E8CA-3FEA-458D-92FC-EFD7F0F141A0")]
	public interface IGroupBuilder
	{
		/// <summary>Creates an empty IParameterGroup.</summary>
		/// <returns>
		///   Returns an empty IParameterGroup.
		/// </returns>
		IParameterGroup CreateParameterGroup();

		/// <summary>Creates an IParameterGroup from the specified parameter IDs.</summary>
		/// <param name="paramCollection">
		///   Specifies an IEnumerable of type Int that contains the parameter IDs to be
		///   added to the new IParameterGroup.
		/// </param>
		/// <returns>
		///   Returns an IParameterGroup containing all elements of paramCollection.
		/// </returns>
		IParameterGroup CreateParameterGroup(IEnumerable<int> paramCollection);

		/// <summary>Creates an IParameterValueGroup.</summary>
		/// <returns>Returns an IParameterValueGroup.</returns>
		IParameterValueGroup CreateParameterValueGroup();

		/// <summary>Creates an IParameterValueGroup.</summary>
		/// <param name="paramCollection">
		///   Specifies an IEnumerable of type KeyValuePair containing a ParameterId as the
		///   Key and its associated Value.
		/// </param>
		/// <returns>
		///   Returns an IParameterValueGroup containing all elements of paramCollection.
		/// </returns>
		IParameterValueGroup CreateParameterValueGroup(IDictionary<int, object> paramCollection);
	}
}
