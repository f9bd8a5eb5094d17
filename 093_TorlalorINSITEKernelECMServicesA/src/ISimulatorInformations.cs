/*
 * Wraps simulator information objects as a COM-visible list whose own Count and indexer
 * declarations are get-only.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
	/// <summary>Provides the collection of SimulatorInformation objects.</summary>
	[ComVisible(true)]
	[Guid("92A9905C-BAE7-4CBE-A54B-D14FD9D23F68")]
	public interface ISimulatorInformations : IList<ISimulatorInformation>
	{
		int Count { get; }

		ISimulatorInformation this[int index] { get; }
	}
}
