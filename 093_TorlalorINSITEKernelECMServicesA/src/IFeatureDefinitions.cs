using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
	/// <summary>Provides access to ECM program features.</summary>
	/// <remarks>
	///   <para>A header consists of one or more features chosen by the OEM ECM programmer. There are 32 standard features with 221 different allowed features which  specify the engine using the header, the applications (such as running the engine, logging data, rebuilding the engine) that the engine can exist within, and a range of engine parameter specific features such as high idle governor in place, idle shutdown installed, etc.</para>
	///   <para>NOTE: A distinguishing characteristic is an ECMParameter used exclusively to test if an ECM program has a particular feature. An example of this is the Idle_Shutdown_Present header. By testing this header, you can tell if the Idle Shutdown engine feature parameters are available. INSITE uses the defined features to determine what controls  (e.g. parameter display controls) should be loaded. [Supported in 8.0 and later ECM programs]</para>
	/// </remarks>
	[ComVisible(true)]
	[Guid("299BE3A8-D8EC-4BA8-84D3-AA12DA969650")]
	public interface IFeatureDefinitions
	{
		/// <summary>Returns all features of the specified ECM program.</summary>
		/// <param name="ecuType">Specifies the detect type.</param>
		/// <returns>
		///   Returns an IList that contains all features of the specified ECM program. If the
		///   ECM program doesn't support any features, then the method returns null.
		/// </returns>
		IList<int> GetFeaturesForECU(int ecuType);

		/// <summary>Returns a list of features that use the specified parameter.</summary>
		/// <param name="ecuType">
		///   Specifies the detect type of the ECM program that is reading or writing the
		///   parameter value (e.g. 201 for ECM2010/CM871/CM2120/CM570SE or 203 for
		///   CM850/CM550SE).
		/// </param>
		/// <param name="parameterId">Specifies the parameter of the feature ID list that is retrieved.</param>
		/// <returns>
		///   Returns an IList that contains all header identifiers  where the parameter is used.
		///   If the ECM program doesn't have any header using the parameter, the method returns null.
		/// </returns>
		IList<int> GetFeaturesForParameter(int ecuType, int parameterId);

		/// <summary>Returns a definition of the specified feature.</summary>
		/// <param name="ecuType">
		///   Specifies the detect type of the ECM program containing the feature (e.g. 201
		///   for ECM2010/CM871/CM2120/CM570SE or 203 for CM850/CM550SE).
		/// </param>
		/// <param name="featureId">Specifies the header to retrieve.</param>
		/// <returns>Returns the definition of the specified feature.</returns>
		/// <exception cref="T:ECMServicesException">ECM program specified is not loaded.</exception>
		/// <exception cref="T:ECMServicesException">The specified header is not valid for this ECM program.</exception>
		IFeatureDefinition GetFeatureDefinition(int ecuType, int featureId);

		/// <summary>Checks if the ECM supports the specified feature.</summary>
		/// <param name="ecuType">
		///   Specifies the detect type of the ECM program containing the feature (e.g. 201
		///   for ECM2010/CM871/CM2120/CM570SE or 203 for CM850/CM550SE).
		/// </param>
		/// <param name="featureId">Specifies the header to test for.</param>
		/// <returns>
		///   Returns true if the specified feature is supported; false if the specified
		///   feature is not supported.
		/// </returns>
		/// <exception cref="T:ECMServicesException">ECM program specified is not loaded.</exception>
		/// <exception cref="T:ECMServicesException">The specified header is not valid for this ECM program.</exception>
		bool IsFeatureSupported(int ecuType, int featureId);

		/// <summary>Checks if a parameter is part of a feature.</summary>
		/// <param name="ecuType">
		///   Specifies the detect type of the ECM program that is reading or writing the
		///   parameter value (e.g. 201 for ECM2010/CM871/CM2120/CM570SE or 203 for
		///   CM850/CM550SE).
		/// </param>
		/// <param name="featureId">
		///   Specifies the features that the parameter's ownership will be checked.
		/// </param>
		/// <param name="parameterId">Specifies the parameter whose ownership will be verified.</param>
		/// <returns>Returns true if the parameter is part of the feature.</returns>
		bool IsParameterInFeature(int ecuType, int featureId, int parameterId);

		/// <summary>
		/// Returns names rather than IDs, unlike the other lookups here. It also takes a live
		/// connection, module and data service, so the result can depend on the connected ECU and
		/// not only on the ECM program metadata for ecuType.
		/// </summary>
		IList<string> GetFeaturesHierarchyForParameter(int ecuType, int parameterId, int connectionId, int moduleId, IECUDataService ecuDataService);
	}
}
