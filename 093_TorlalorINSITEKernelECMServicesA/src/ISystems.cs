using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
	/// <summary>Provides a read-only collection of ISystem objects detected from a network.</summary>
	[ComVisible(true)]
	[Guid("EFC987B6-555E-446B-A7C7-D376E77C68E6")]
	public interface ISystems : IList<ISystem>
	{
		/// <summary>Gets the number of ISystem objects contained in the collection.</summary>
		int Count { get; }


		/// <summary>Gets an ISystem object at the specified index.</summary>
		/// <param name="index">Specifies the zero-based index of the ISystem object to retrieve from collection.</param>
		/// <returns>Returns the ISystem object at the specified index in collection.</returns>
		new ISystem this[int index] { get; }
	}
}
