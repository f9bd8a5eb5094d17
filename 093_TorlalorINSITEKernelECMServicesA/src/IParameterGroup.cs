using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
	/// <summary>Provides a read-only collection of parameter IDs that can be read from and written to the ECM.</summary>
	[ComVisible(true)]
	[Guid("CBC04FC4-81AC-4DDB-99C4-90E8DCE5BF98")]
	public interface IParameterGroup : IList<int>
	{
		/// <summary>
		/// Group identifier, separate from the parameter IDs the group holds.
		/// </summary>
		int Id { get; }

		/// <summary>Gets the number of parameter IDs that are contained in the collection.</summary>
		int Count { get; }

		/// <summary>Adds a parameter ID to the collection.</summary>
		/// <param name="parameterId">Specifies the parameter to add to the group.</param>
		void Add(int parameterId);

		/// <summary>Adds each parameter ID to the collection.</summary>
		/// <param name="parameterIds">Specifies one or more parameters to add to the collection.</param>
		void Add(IList<int> parameterIds);

		/// <summary>Removes all parameter IDs from collection.</summary>
		void Clear();

		/// <summary>Determines whether collection contains specified parameter ID.</summary>
		/// <param name="parameterId">Specifies the parameter to find in the collection.</param>
		/// <returns>
		///   Returns true if the specified parameter ID is found in collection; otherwise false.
		/// </returns>
		bool Contains(int parameterId);

		/// <summary>
		///   Removes the parameter, contained in the collection, that has the specified value.
		/// </summary>
		/// <param name="parameterId">Specifies the parameter to remove from the collection.</param>
		/// <returns>
		///   Returns true if the parameter ID was successfully removed from collection, otherwise false.
		///   The method also returns false if the parameter ID was not found in the original collection.
		/// </returns>
		bool Remove(int parameterId);

		/// <summary>
		/// Settable indexer that replaces the parameter ID at a position. It hides the inherited
		/// IList&lt;int&gt; indexer for callers typed as IParameterGroup.
		/// </summary>
		new int this[int index] { get; set; }

		/// <summary>
		/// Removes by position. Remove(int) removes by parameter ID, and both take an int, so pick
		/// the right one.
		/// </summary>
		void RemoveAt(int index);
	}
}
