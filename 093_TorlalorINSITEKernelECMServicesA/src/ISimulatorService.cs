using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
	/// <summary>
	/// Provides access to the functionality for the selected engine simulation.
	/// </summary>
	[ComVisible(true)]
	[Guid("FC8837F9-07CC-429C-98B8-631172683881")]
	public interface ISimulatorService
	{
		/// <summary>
		/// Starts a simulation.
		/// </summary>
		/// <param name="simConfigPath">
		/// Path to the simulation file to use to drive the
		/// SimulatorService.
		/// </param>
		/// <param name="sourceAddress">
		/// Source address of the ECU that is to be simulated
		/// </param>
		/// <exception cref="T:ECMServicesException">
		/// The simulation file specified cannot be found or has invalid
		/// values.
		/// </exception>
		/// <exception cref="T:ECMServicesException">
		/// The simulation file is not appropriate for the Connection.
		/// </exception>
		/// <exception cref="T:ECMServicesException">
		/// ECU not represented by this MultiplexConnection.
		/// </exception>
		void StartSimulation(string simConfigPath, int sourceAddress);
		/// <summary>
		/// Stops a simulation.
		/// </summary>
		void StopSimulation();
	}
}
