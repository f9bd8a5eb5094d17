using System;
using Torlalor.INSITE.MessageLogger;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
	/// <summary>
	/// This enumerates whether the measurement is "Supported by the keyswitch position",
	/// "Not supported by the keyswitch position" and "Not Applicable".
	/// </summary>
	[ComVisible(true)]
	[Guid("FC434E57-4C67-43DB-A986-12279BA0D2F8")]
	public enum EnumerationValueType
	{
		/// <summary>
		/// Supported by Keyswitch Position
		/// </summary>
		Supported,
		/// <summary>
		/// Not supported by the keyswitch position
		/// </summary>
		NotSupported,
		/// <summary>
        /// Validity is not applicable for the parameter value.
		/// </summary>
		NotApplicable
	};

    /// <summary>
    /// Interface for arrays
    /// </summary>
    [ComVisible(true)]
    [Guid("C3EF3C84-15E3-4E79-951C-C0EC6642F951")]
	public interface IArray : IParameter
    {
        /// <summary>
        /// Array dimension (number of array indices)
        /// </summary>
        int Dimension { get; }

        /// <summary>
        /// Array element type
        /// </summary>
        System.Type ElementType { get; }

        /// <summary>
        /// Total number of elements in this array.
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Get array value as typed value.
        /// </summary>
        /// <typeparam name="T">Expected element type.  System.ArgumentException is thrown if data type mismatch occurs.</typeparam>
        /// <param name="index">Zero-based index of value to return.</param>
        /// <returns>Array element value is returned as a strongly typed value.</returns>
        T ItemAs<T>(int index);

        /// <summary>
        /// Get array value as generic object.
        /// </summary>
        /// <param name="index">Zero-based index of value to return.</param>
        /// <returns>Array element value is returned as a generic object.</returns>
        object Item(int index);

        /// <summary>
        /// Get array element value as string.
        /// </summary>
        /// <param name="index">Zero-based index of value to return.</param>
        /// <returns>Array element value is returned as a string.</returns>
        string ItemDisplayValue(int index);

    }
}
