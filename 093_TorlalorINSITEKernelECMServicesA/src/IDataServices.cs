using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
	/// <summary>
	/// Collection of DataService objects.
	/// </summary>
	[ComVisible(true)]
	[Guid("E83D0710-BD16-4FAE-B501-3E464FF7CBF5")]
	public  interface IDataServices:IList<IDataService>
	{
		/// <summary>
		/// Retrieves how many DataService objects are available in this collection.
		/// </summary>
		new int Count { get; }

		/// <summary>
		/// Create ECU Data object with the specified connection Id.
		/// </summary>
		/// <param name="connectionId">Connection Id</param>
		/// <returns>ECU Data service object</returns>
		IECUDataService AddECUDataService(int connectionId);

		/// <summary>
		/// Create System Data object with the specified connection Id.
		/// </summary>
		/// <param name="connectionId">Connection Id</param>
		/// <returns>System Data service object</returns>
		ISystemDataService AddSystemDataService(int connectionId);

		/// <summary>
		/// Remove the specified Data Service object. 
		/// </summary>
		/// <param name="dataServiceId">ID of the DataService object to retrieve</param>
		void Remove(int dataServiceId);

		/// <summary>
		/// Retrieve the Data Service object with the specified ID.
		/// </summary>
		/// <param name="dataServiceId">ID of the Data Service object to retrieve</param>
		/// <returns>IDataServices object</returns>
		IDataService Get(int dataServiceId);

		IParameterDefinitions GetParameterDefinitions();

		IUnitDefinitions GetUnitDefinitions();

		IUsageDefinitions GetUsageDefinitions();

		IFeatureDefinitions GetFeatureDefinitions();

		IEnumerations GetEnumerations();
	}
}
