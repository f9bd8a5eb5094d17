using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
	/// <summary>
	///   Provides a read-only collection of ParameterIds and Values that can be
	///   read from and written to the ECM.
	/// </summary>
	/// <remarks>
	///   This group only contains the actual values for a given ParameterId. It does
	///   not contain information pertaining to the parameter definition. An
	///   IParameterValueGroup is very similar in nature to a
	///   Dictionary&lt;int, object&gt;, however this type of group provides an
	///   implementation for reading and writing variable length parameters while
	///   abstracting away the individual parameter handling.
	/// </remarks>
	[ComVisible(true)]
	[Guid("D1AAC18B-868B-46A0-954A-09DC6FE6422B")]
	public interface IParameterValueGroup : IDictionary<int, object>
	{
		/// <summary>Gets the number of elements contained in the collection.</summary>
		int Count { get; }

		/// <summary>Adds a ParameterId, Value pairing to the collection.</summary>
		/// <param name="parameterId">Specifies the ParameterId to add in to the collection.</param>
		/// <param name="value">Specifies the Value of the ParameterId to add in to the collection.</param>
		void Add(int parameterId, object value);

		/// <summary>Determines whether the collection contains a ParameterId.</summary>
		/// <param name="parameterId">Specifies the ParameterId to look for in the collection.</param>
		/// <returns>
		///   Returns true if the specified ParameterId is found in the collection; otherwise false.
		/// </returns>
		bool ContainsKey(int parameterId);

		/// <summary>Removes the ParameterId, Value pairing with the specified ParameterId from the collection.</summary>
		/// <param name="parameterId">Specifies the ParameterId to remove from the collection.</param>
		/// <returns>
		///   Returns true if the specified ParameterId is successfully removed from the collection; otherwise false.
		/// </returns>
		bool Remove(int parameterId);

		/// <summary>Gets or sets the value of the element with the specified ParameterId.</summary>
		/// <param name="parameterId">Specifies the ParameterId of the element to get or set.</param>
		new object this[int parameterId] { get; set; }

		/// <summary>The ids of the parameters whose values the group holds.</summary>
		IParameterGroup ParameterGroups { get; }

		/// <summary>The group's id (the id of the group of parameters the values are for).</summary>
		int Id { get; }
	}
}
