using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
	/// <summary>
	/// Collection of Systems detected via the system detection logic.
	/// </summary>
	[ComVisible(true)]
	[Guid("6B99A0D0-714E-4828-AA78-DA2DC384E120")]
	public  interface IDetectedSystems:IList<ISystem>
	{
		/// <summary>
		/// Retrieves the total number of the systems detected.
		/// </summary>
		new int Count { get; }

		/// <summary>
		/// Retreives the system by its index from the collection.
		/// </summary>
		/// <param name="index">Index of the system</param>
		/// <returns>ISystem object.</returns>
		new ISystem this[int index] { get; }
	}
}
