using System;
using System.Collections.Generic;
using Torlalor.INSITE.MessageLogger;
using System.Runtime.InteropServices;
using COLLECTIONLib;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>
    /// Interface for enums passed up to the C++ .NET interfaces
    /// </summary>
    [ComVisible(true)]
    [Guid("00AD3812-BC06-4844-BB63-FAA249FA6CC0")]
    public interface IEnumeration
    {
        /// <summary>
        /// ID of the Enum
        /// </summary>
        int Id { get; }

        /// <summary>
        /// Whether the Enum is defined as dynamic.
        /// </summary>
        bool IsDynamic { get; }

        /// <summary>
        /// Returns enumeration raw values
        /// </summary>
        IList<int> RawValues { get; }

        /// <summary>
        /// Returns enumeration display values
        /// </summary>
        IList<string> DisplayValues { get; }

        /// <summary>
        /// Returns enumeration raw values
        /// </summary>
        BSTRCollection EnumRawValues { get; }

        /// <summary>
        /// Returns enumeration display values
        /// </summary>
        BSTRCollection EnumDisplayValues { get; }

        /// <summary>
        /// Returns the corresponding display value for the specified raw value.
        /// </summary>
        /// <param name="rawValue">Enumeration raw value</param>
        /// <returns>Association display value</returns>
        string GetDisplayValueForEnum(int rawValue);

        /// <summary>
        /// Returns the corresponding raw value for the specified display value.
        /// </summary>
        /// <param name="displayValue">Enumeration display value</param>
        /// <returns>Association raw value. -1 if no raw value is found for the specified
        /// display value</returns>
        int GetRawValue(string displayValue);
    }

}
