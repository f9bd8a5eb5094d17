using System;
using System.Collections.Generic;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.Kernel.ECMServicesCommonTypes
{
    public enum AccessType
    {
        Read, Write, ReadWrite, All
    }

    public enum BlockType
    {
        NotBlocking, Blocking, Undetermined
    }

    public enum IncrementOrDecrement
    {
        Increment, Decrement
    }

    /// <summary>
    /// Chooses the direction of the unit conversion, for a value read from the controller or one
    /// about to be written.
    /// </summary>
    public enum ValueConversionfactor
    {
        ForRead, ForWrite
    }

    public enum Protocol
    {
        Image, 
        J1939, 
        UDS, 
        Simulator,
        CLIP,
        CPP,
        DoD,
        Data2,
        ExtendedPID,
        Invalid,
        CLD,
        KWP2000,
        CAN2_0,
        J1587_Parameters,
        Unknown
    }

    public enum RuleType
    {
        True, False, Lower, Upper, Dynamic
    }
	
    public interface IParameterProperties
    {
        int ParameterId { get; }

        ParameterValueType DataType { get; }

        int Decimal { get; }

        int EnumerationId { get; }

        int DetectType { get; }

        int Precision { get; }

        int Size { get; }

        ParameterDefinitionType DefinitionType { get; }

        /// <summary>
        /// Unit family Id is that of unit in XML
        /// </summary>
        int UnitFamilyId { get; }

        /// <summary>
        /// Unit Id is that of unit in Database
        /// </summary>
        int UnitId { get; }

        bool IsWritable { get; }

        string DisplayFormat { get; }
    }

    /// <summary>
    /// A value may be a single item or hold child values. Use ValueAsCollection or Child for the
    /// children, not ValueAs.
    /// </summary>
    public interface IParameterValue
    {
        T ParameterAs<T>();

        ParameterValueType ValueType { get; }

        T ValueAs<T>();

        IEnumerable<IParameterValue> ValueAsCollection();

        IEnumerable<T> ValueAsCollection<T>();

        int Index { get; }

        int ChildCount { get; }

        IEnumerable<IParameterValue> Child { get; }

        /// <summary>
        /// Read and write results are kept apart, so a value can carry a read outcome and a write
        /// outcome together.
        /// </summary>
        ECMServicesErrorCodes ReadStatus { get; }

        ECMServicesErrorCodes WriteStatus { get; }

        /// <summary>
        /// Use CreateClone to get an independent copy before changing a value that other code also
        /// holds.
        /// </summary>
        IParameterValue CreateClone();

        /// <summary>
        /// The protocol the value was read with.
        /// </summary>
        Protocol Protocol { get; }

        /// <summary>The value as text.</summary>
        string Value { get; }

        /// <summary>The parameter the value belongs to, when it is one (not an id or name).</summary>
        IParameter Parameter { get; }

        /// <summary>The source address of the ECU the value was read from.</summary>
        int SourceAddress { get; }

        /// <summary>When the value was read.</summary>
        DateTime TimeStamp { get; }
    }

    public interface IECMServicesInternal
    {
        object CommunicationServices { get; }
    }

    /// <summary>
    /// Each element describes one controller. Lookups by source address go through
    /// GetECUPropertiesBySourceAddress, not through the list index.
    /// </summary>
    public interface ISystemProperties : IList<IECUProperties>
    {
        int ConnectionId { get; }

        IECUProperties GetECUPropertiesBySourceAddress(int sourceAddress);
    }
}
