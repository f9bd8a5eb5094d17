using System;
using System.Collections.Generic;

using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45
{
    /// <summary>
    /// An interface that can be used to give access to the properties of a
    /// parameter.
    /// </summary>
    public interface IParameterProperties
    {
        /// <summary>
        /// Gets the parameter id.
        /// </summary>
        int ParameterId { get; }

        /// <summary>
        /// Gets the data type of the parameter.
        /// </summary>
        ParameterValueType DataType { get; }

        /// <summary>
        /// Gets the decimal location.
        /// </summary>
        int Decimal { get; }

        /// <summary>
        /// Gets the enumeration id.
        /// </summary>
        int EnumerationId { get; }

        /// <summary>
        /// Gets the detect type.
        /// </summary>
        int DetectType { get; }

        /// <summary>
        /// Gets the precision.
        /// </summary>
        int Precision { get; }

        /// <summary>
        /// Gets the record length in bytes.
        /// </summary>
        int Size { get; }

        /// <summary>
        /// Gets the definition type of the parameter.
        /// </summary>
        ParameterDefinitionType DefinitionType { get; }

        /// <summary>
        /// Gets the unit family id.
        /// </summary>
        int UnitFamilyId { get; }

        /// <summary>
        /// Gets the unit id.
        /// </summary>
        int UnitId { get; }

        /// <summary>
        /// Gets a value indicating whether the parameter is writable.
        /// </summary>
        bool IsWritable { get; }
    }

    /// <summary>
    /// An interface that can be used to access the current value
    /// for a parameter.  If the parameter is an element of an array
    /// this interface also has access to the array value.
    /// </summary>
    public interface IParameterValue
    {
        /// <summary>
        /// Converts the given parameter to a strongly typed object.
        /// </summary>
        /// <typeparam name="T">The given type of the parameter object.</typeparam>
        /// <returns>An object of the given type.</returns>
        T ParameterAs<T>();

        /// <summary>
        /// Gets the type of the parameter.
        /// </summary>
        ParameterValueType ValueType { get; }

        /// <summary>
        /// Converts the given value to a strongly typed object.
        /// </summary>
        /// <typeparam name="T">The given type of the value object.</typeparam>
        /// <returns>An object of the given type.</returns>
        T ValueAs<T>();

        /// <summary>
        /// Converts the given value to a collection of strongly typed objects.
        /// </summary>
        /// <typeparam name="T">The given type of the values in the collection.</typeparam>
        /// <returns>An <code>IEnumerable</code> of the given type.</returns>
        IEnumerable<T> ValueAsCollection<T>();

        /// <summary>
        /// Gets the child object index.
        /// </summary>
        int Index { get; }

        /// <summary>
        /// Gets the number of child values.
        /// </summary>
        int ChildCount { get; }

        /// <summary>
        /// Gets a collection of IParameterValue values. These values will be null if
        /// the current parameter is not an array.
        /// </summary>
        IEnumerable<IParameterValue> Child { get; }

        /// <summary>
        /// Gets the read parameter status.
        /// </summary>
        ECMServicesErrorCodes ReadStatus { get; }

        /// <summary>
        /// Gets the write parameter status.
        /// </summary>
        ECMServicesErrorCodes WriteStatus { get; }

        /// <summary>
        /// Creates a deep copy of the parameter value
        /// </summary>
        /// <returns>A deep copy of the parameter value</returns>
        IParameterValue CreateClone();
    }

    /// <summary>
    /// A list of the controllers on one connection, so the usual list rules apply. Items are read
    /// by position or looked up by source address, and the list can be empty.
    /// </summary>
    public interface ISystemProperties : IList<IECUProperties>
    {
        /// <summary>
        /// Identifies the connection that every controller in this list belongs to.
        /// </summary>
        int ConnectionId { get; }

        /// <summary>
        /// Finds a controller by its source address rather than its position in the list. What
        /// comes back when no controller matches depends on the implementing class.
        /// </summary>
        IECUProperties GetECUPropertiesBySourceAddress(int sourceAddress);
    }

    /// <summary>
    /// Allows selective Snapshot reads based on accesstype
    /// </summary>
    public enum AccessType
    {
        /// <summary>
        /// Parameters that are only readable will be read
        /// </summary>
        Read,
        /// <summary>
        /// Parameters that are only writable will be read
        /// </summary>
        Write,
        /// <summary>
        /// Parameters that are readable and writable will be read
        /// </summary>
        ReadWrite,
        /// <summary>
        /// All parameters will be read independent of accesstype
        /// </summary>
        All
    }

    /// <summary>
    /// Tells a value conversion which direction it is for: a value being read or a value about to
    /// be written.
    /// </summary>
    public enum ValueConversionfactor
    {
        ForRead,
        ForWrite
    }

    /// <summary>
    /// The members take the implicit values 0, 1 and 2 in declaration order. An unset field
    /// therefore reads as NotBlocking, not Undetermined, so reordering the members changes what a
    /// default means.
    /// </summary>
    public enum BlockType
    {
        NotBlocking,
        Blocking,
        /// <summary>
        /// The third state, for when neither NotBlocking nor Blocking can be chosen.
        /// </summary>
        Undetermined
    }

    /// <summary>
    /// Direction of a step change, with Increment = 0 and Decrement = 1. Reordering the members
    /// swaps any stored numeric values.
    /// </summary>
    public enum IncrementOrDecrement
    {
        Increment,
        Decrement
    }

    /// <summary>
    /// The kinds of rule that can apply to a setting. Each member's implicit number follows its
    /// position, so new kinds belong at the end.
    /// </summary>
    public enum RuleType
    {
        True,
        False,
        Lower,
        Upper
    }

    /// <summary>
    /// The data protocol used on a connection. Image is 0 and therefore the default value of an
    /// unset field.
    /// </summary>
    public enum Protocol
    {
        Image,
        ICL,
        J1939
    }
}
