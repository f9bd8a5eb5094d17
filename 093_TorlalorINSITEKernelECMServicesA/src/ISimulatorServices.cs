using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
	/// <summary>
	/// Provides access to the functionality to manage and support simulation services.
	/// </summary>
	[ComVisible(true)]
	[Guid("21BF8ED5-D108-4C67-BF2C-5724EABB8B8A")]
	public interface ISimulatorServices
	{
		/// <summary>
		/// Creates and adds a simulator services to this connection.
		/// </summary>
		/// <param name="connectionId">
		/// Specifies the module connection.
		/// </param>
		/// <returns>
		/// The newly created simulator service object.
		/// </returns>
		ISimulatorService Add(int connectionId);

		/// <summary>
		/// Creates and adds a new Multilink simulator service to this connection.
		/// </summary>
		/// <param name="connectionId">
		/// Specifies the module connection.
		/// </param>
		/// <returns>
		/// Returns the newly created Multilink simulator service object.
		/// </returns>
		ISimulatorService AddMLSSimulatorService(int connectionId);
	}
}
