using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
	/// <summary>Provides access to functional use definitions (usage map definitions).</summary>
	/// <remarks>
	///   <note>
	///     Files containing single-use header information must be loaded in order
	///     for this method to behave correctly. These files may be loaded using the
	///     LoadEcmProgramInformation method.
	///   </note>
	/// </remarks>
	[ComVisible(true)]
	[Guid("76C70855-A387-4C59-B02A-BB27C9A3DC16")]
	public interface IUsageDefinitions
	{
		/// <summary>Gets a collection of usage definitions for a specified ECM program detect type.</summary>
		/// <param name="ecuType">Specifies the detect type.</param>
		/// <returns>
		///   Collection of available usage definitions. 
		///   <para>
		///     NOTE: Each call to this method will return a new collection of usage
		///     definitions with each usage definition containing a usage, parameter,
		///     and audit set.
		///   </para>
		/// </returns>
		/// <exception cref="T:ECMServicesException">ECM program specified is not loaded.</exception>
		IUsageDefinition GetUsageDefinition(int ecuType, int usageId);
        /// <summary>
        /// Variant that also takes a connection and an ECU, so the result can depend on the
        /// connected ECU. connectionId is a long here, not an int as elsewhere.
        /// </summary>
        IUsageDefinition GetUsageDefinition2(long connectionId, int ecuType, int usageId, int ecuId);

        /// <summary>Gets a collection of all usages defined for an ECM program.</summary>
		/// <param name="ecuType">Specifies the detect type (ex. 201 for ECM2010).</param>
		/// <returns>
		///   Returns an IList that contains all available usages (for example, Stop
		///   Engine). If the specified controller doesn't have any usages defined,
		///   the method returns null.
		/// </returns>
		/// <exception cref="T:ECMServicesException">The specified usage is not valid for this ECM program.</exception>
		/// <exception cref="T:ECMServicesException">ECM program specified is not loaded.</exception>
		IList<int> GetUsages(int ecuType);

		/// <summary>Checks if the specified ECM program has the specified usage defined.</summary>
		/// <param name="ecuType">Specifies the detect type of the ECM program.</param>
		/// <param name="usageId">Specifies the usage to test for (for example CAN_Stop_Engine_or_Payload_Stop ID).</param>
		/// <returns>
		///   Returns true if the specified usage is contained within map files
		///   loaded for the ECM program; otherwise false.
		/// </returns>
		/// <exception cref="T:ECMServicesException">ECM program specified is not loaded.</exception>
		/// <exception cref="T:ECMServicesException">The specified usage is not valid for this ECM program.</exception>
		bool IsUsagePresent(int ecuType, int usageId);

		/// <summary>Returns a list of usages for which the parameter is used.</summary>
		/// <param name="ecuType">Specifies the detect type.</param>
		/// <param name="parameterId">Specifies the parameter whose usage list is retrieved.</param>
		/// <returns>
		///   Returns 0 or more usages associated with the specified parameter in a
		///   IList format. Returns false if the parameter is not in any usage
		///   map-file or if the parameter is a monitoring parameter.
		/// </returns>
		/// <exception cref="T:ECMServicesException">ECM program specified is not loaded.</exception>
		/// <exception cref="T:ECMServicesException">The specified parameter is not valid for this ECM program.</exception>
		IList<int> GetUsagesForParameter(int ecuType, int parameterId);

		/// <summary>Returns a value that indicates if the selected usage contains the specified usage map file parameter.</summary>
		/// <param name="ecuType">Specifies the detect type.</param>
		/// <param name="usageId">
		///   Identifies which usage to check, such as CAN_Stop_Engine_or_Payload_Stop ID.
		/// </param>
		/// <param name="parameterId">Specifies the parameter to test.</param>
		/// <returns>
		///   Returns true if the selected usage contains the specified parameter;
		///   otherwise false.
		/// </returns>
		/// <exception cref="T:ECMServicesException">
		///   Parameter you selected is not valid for this controller type, or this file does not support hex ID or undefined parameters.
		/// </exception>
		/// <exception cref="T:ECMServicesException">ECM program specified is not loaded.</exception>
		/// <exception cref="T:ECMServicesException">The selected usage is not valid for this ECM program.</exception>
		bool ParameterHasUsage(int ecuType, int usageId, int parameterId);

		/// <summary>Gets a value that indicates if the selected usage contains the specified parameter.</summary>
		/// <param name="detectType">Specifies the detect type.</param>
		/// <param name="usageId">
		///   Identifies which usage map to check such as CAN_Stop_Engine_or_Payload_Stop ID.
		/// </param>
		/// <param name="parameterId">Specifies the parameter to test.</param>
		/// <returns>Returns a value that indicates if the selected parameter uses the selected usage.</returns>
		bool ParameterHasUsageFromDetectType(int detectType, int usageId, int parameterId);
	}
}
