using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>Provides the functionality for an object that contains a collection of parameters.</summary>
    [ComVisible(true)]
    [Guid("85F2F6D6-FDCA-432B-9055-24F5675574BE")]
    public interface IGroup : IList<IParameter>
    {
        /// <summary>Gets the number of parameter objects that are contained in the collection.</summary>
        int Count { get; }

        /// <overloads>Gets the parameter from the collection.</overloads>
        /// <summary>Gets the parameter from the collection at the specified index.</summary>
        /// <param name="index">Index of the parameter to retrieve from collection.</param>
        /// <returns>Returns the IParameter object at the specified index in collection.</returns>
        new IParameter this[int index] { get; }

        /// <summary>
        /// Status of the last operation on this group. Check it after a read, because a returned
        /// group does not by itself show whether every parameter was read.
        /// </summary>
        ECMServicesErrorCodes LastStatus { get; }
    }
}
