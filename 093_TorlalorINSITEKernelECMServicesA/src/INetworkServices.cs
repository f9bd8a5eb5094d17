using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
	/// <summary>Provides access to network activity on a datalink that contains ECM modules and sensors.</summary>
	[ComVisible(true)]
	[Guid("A8BA7346-D86F-44BF-822B-72DC32D59786")]
	public interface INetworkServices
	{
		/// <summary>Gets a collection of  all of the ECMs data information that can be detected from the network.</summary>
		/// <param name="detectionConfiguration">
		///   Configuration object used to automatically detect ECM modules and
		///   sensors. 
		///   <para>
		///     Can be either an IProDLConnectionConfiguration or
		///     an IOBD2ConnectionConfiguration object.
		///   </para>
		/// </param>
		/// <param name="connectionId">
		///   1: INSITE connection 
		///   <para>2: TIS connection</para>
		///   <para>200: OfflineClient 3: MLS connection</para>
		///   <para>4: iXPR Mgr</para>
		///   <para>5: Claros</para>
		/// </param>
		/// <returns>
		///   Returns an ISystemsIList of systems that are found on the network.
		/// </returns>
		ISystems Detect(IConnectionConfiguration detectionConfiguration, int connectionId);
	}
}
