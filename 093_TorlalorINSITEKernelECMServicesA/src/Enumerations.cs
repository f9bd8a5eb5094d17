/*
 * Defines the enumerations shared across the ECM services API: engine and connection kinds,
 * connection status, error codes, ECU state and hierarchy, and GTIS level. Every member has an
 * explicit number, so the numbers themselves are what callers and COM clients see. All types
 * except ECMState are COM-visible with fixed interface GUIDs. Several enums leave gaps in their
 * numbering or use negative values, so a number cast from outside may have no name.
 */
using System;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>
    /// Cylinder arrangement of the engine.
    /// </summary>
    [ComVisible(true)]
    [Guid("3D9D95C6-B68E-427B-8E5C-55473A1B5257")]
    public enum CCEngineType
    {
        /// <summary>
        /// NA = 0 is the value of any CCEngineType field that has not been set.
        /// </summary>
        NA = 0,
        INLINE = 1,
        TORLALOR_V = 2,
        SAE_J824_V = 3
    };

    /// <summary>
    /// Datalink protocol used by a connection.
    /// </summary>
    [ComVisible(true)]
    [Guid("3B226CAA-BFB1-4222-B70D-AB075A9809BB")]
    public enum ConnectionProtocol
    {
        /// <summary>
        /// The numbers skip 1: J1708 is 2, so casting 1 to ConnectionProtocol gives a value with no
        /// name, and Enum.IsDefined returns false for it.
        /// </summary>
        J1939 = 0,
        J1708 = 2
    };

    /// <summary>
    /// Status of a connection as reported through IConnectionEvents.
    /// </summary>
    [ComVisible(true)]
    [Guid("59AE43FF-556E-416A-9F03-5144189282F3")]
    public enum ConnectionStatus
    {
        /// <summary>
        /// At 0, ConnectionIsValid is also the value of any unset ConnectionStatus, so a default
        /// value cannot be told apart from a real "valid" report.
        /// </summary>
        ConnectionIsValid = 0,
        ConnectionEstablished = 1,
        ConnectionTerminated = 2,
        ConnectionToDatalinkLost = 3,
        ConnectionToECULost = 4,
        ConnectionReestablished = 5,
        ConnectionSuspended = 6,
        ConnectionResumed = 7,
        ECUHasChanged = 8,
        ECUCountHasChanged = 9,
        SnHasChanged = 10,
        Open = 11,
        Closed = 12,
        Reinitialized = 13,
        /// <summary>The path to the ECU is set up (the pre-GTIS4.5 image builder's detect and system type).</summary>
        ConnectionPathEstablished = 14
    };

    /// <summary>
    /// Kind of connection object.
    /// </summary>
    [ComVisible(true)]
    [Guid("B0C88CE8-9849-43AD-8722-5F59F6ECE104")]
    public enum ConnectionType
    {
        /// <summary>
        /// Physical is 0 and Unknown is 12, so an unset ConnectionType reads as Physical, not
        /// Unknown.
        /// </summary>
        Physical = 0,
        Simulator = 1,
        Image = 2,
        J1939 = 3,
        RP1210DotNet = 4,
        RP1210DotNetAdaptive = 5,
        RP1210DotNetSinglePortSharing = 6,
        SerialGTEC = 7,
        SerialST = 8,
        SerialXMITCC = 9,
        TCPIP = 10,
        J1939Passthru = 11,
        Unknown = 12
    };

    /// <summary>
    /// Kind of operand used in a custom trigger.
    /// </summary>
    [ComVisible(true)]
    [Guid("7C10D02F-951C-4617-AAF6-FF12B42AD371")]
    public enum CustomTriggerOperandType
    {
        /// <summary>
        /// Value is 0, so an unset operand type means a literal value rather than a parameter.
        /// </summary>
        Value = 0,
        Parameter = 1
    };

    /// <summary>
    /// Comparison operator used in a custom trigger.
    /// </summary>
    [ComVisible(true)]
    [Guid("321489F1-9B9C-4DFA-A7A1-6DB917A212A9")]
    public enum CustomTriggerOperator
    {
        /// <summary>
        /// Equal is 0 and is the default operator. NotEqual comes last at 5, after the ordered
        /// comparisons 1 to 4.
        /// </summary>
        Equal = 0,
        LessThan = 1,
        LessThanOrEqual = 2,
        GreaterThan = 3,
        GreaterThanOrEqual = 4,
        NotEqual = 5
    };

    /// <summary>
    /// Datalink adapter type.
    /// </summary>
    [ComVisible(true)]
    [Guid("543A1C82-8D8B-4E11-984A-507856386202")]
    public enum DLAType
    {
        /// <summary>
        /// DLAType has no member at 0, so default(DLAType) has no name. The defined values are 1, 4
        /// and 11, with gaps between them.
        /// </summary>
        INLINE_II = 1,
        INLINE = 4,
        RP1210 = 11
    };

    /// <summary>
    /// Error codes reported by ECM Services.
    /// </summary>
    [ComVisible(true)]
    [Guid("C4372447-0791-499D-B237-EF1EC6FD3687")]
    public enum ECMServicesErrorCodes
    {
        /// <summary>
        /// NoError = 0 is the default, so any error code left unset reads as success.
        /// </summary>
        NoError = 0,
        AcquiringChangeLockFailed = 1,
        AddingECUFailed = 2,
        BuildingSystemFailed = 3,
        ChangeLockUnavailable = 4,
        ConnectionAlreadyRemoved = 5,
        ConnectionIsActive = 6,
        ConnectionNotActive = 7,
        DatalinkError = 8,
        DatalinkTimeout = 9,
        DataServiceAlreadyRemoved = 10,
        ExpressionComputationError = 11,
        InvalidConnectionType = 12,
        InvalidMetadataFormat = 13,
        InvalidNonStandardEntityExpression = 14,
        InvalidParameterRule = 15,
        MetadataSourceUnavailable = 16,
        MonitoringIsActive = 17,
        NoDevicesDetected = 18,
        NonStandardEntityNotFound = 19,
        ParameterDependencyBlocked = 20,
        ParameterReadBlocked = 21,
        ParameterWriteBlocked = 22,
        PostActionFailed = 23,
        PreActionFailed = 24,
        ProtocolNotSuportedByECU = 25,
        RequiredLibraryNotFound = 26,
        SaveChangesFailed = 27,
        SettingSessionFailed = 28,
        TypeMismatch = 29,
        UnsupportedConnectionConfiguration = 30,
        ValueOutOfRange = 31,
        ParameterNotWriteable = 32,
        GroupReadCancelled = 33,
        NoImageCreationInProgress = 34,
        InvalidToken = 35,
        ModuleRejected = 36,
        InvalidFileFormat = 37,
        FileNotFound = 38,
        ECMServicesConfigurationFileNotFound = 39,
        CCLServicesNotFound = 40,
        ICLServicesNotFound = 41,
        INSITEImageReaderNotFound = 42,
        PCLServicesNotFound = 43,
        MSGManagerNotFound = 44,
        MSGManagerObjFail = 45,
        CILCompressionUtilitiesLibNotFound = 46,
        CILCompressionUtilitiesLibObjFail = 47,
        XMLRegKeyNotFound = 48,
        XMLLangExtKeyNotFound = 49,
        XMLFileNotFound = 50,
        XMLFileInValid = 51,
        DynamicEnumerationNotFound = 52,
        DynamicEnumerationInvalid = 53,
        MetadataNotFound = 54,
        FnpDatabaseNotFound = 55,
        DatabaseConnectionError = 56,
        PCFGNotExtracted = 57,
        PCFGInvalid = 58,
        InvalidICLDFPath = 59,
        CommunicationLibraryTypeInitError = 60,
        KernaServiceNotFound = 61,
        /// <summary>
        /// The numbering jumps here from 61 to 70, so 62 to 69 have no names.
        /// </summary>
        CommunicationserviceNotFound = 70,
        ConnectionserviceNotFound = 71,
        CustomeevaluatorsNotFound = 72,
        DataservicesNotFound = 73,
        EcmservicesNotFound = 74,
        EcmservicesapiNotFound = 75,
        EcmservicescommontypesNotFound = 76,
        EvaluatorservicesNotFound = 77,
        IclNotFound = 78,
        ImageervicesNotFound = 79,
        MetadataservicesNotFound = 80,
        MonitorservicesNotFound = 81,
        /// <summary>
        /// The numbering jumps from 81 to 84, so 82 and 83 have no names.
        /// </summary>
        DatabaseConnectionFail = 84,
        EcmservicesconfigurationXmlNotFound = 85,
        CcservicesObjFail = 86,
        CommunicationservicesObjFail = 87,
        ConnectionservicesObjFail = 88,
        CustomevaluatorsObjFail = 89,
        DataservicesObjFail = 90,
        EcmservicesObjFail = 91,
        EcmservicesapiObjFail = 92,
        EcmservicescommontypesObjFail = 93,
        EvaluatorservicesObjFail = 94,
        IclservicesObjFail = 95,
        InsiteimagereaderObjFail = 96,
        MetadataservicesObjFail = 97,
        MonitorservicesObjFail = 98,
        PclservicesObjFail = 99,
        ImageServiceObjFail = 100,
        IclObjFail = 101,
        NetworkservicesObjFail = 102,
        SystemConnectorObjFail = 103,
        ECMServicesPreGTISObjFail = 104,
        CommunicationServicesPreGTIS45NotFound = 105,
        ConnectionServicesPreGTIS45NotFound = 106,
        DataServicesPreGTIS45NotFound = 107,
        MetadataServicesPreGTIS45NotFound = 108,
        MonitorServicesPreGTIS45NotFound = 109,
        ImageServicesPreGTIS45NotFound = 110,
        MetadataServicesPreGTIS45ObjFail = 111,
        CommunicationservicesPreGTIS45ObjFail = 112,
        DataServicesPreGTIS45ObjFail = 113,
        ECMServicesCommonTypesPreGTIS45ObjFail = 114,
        ImageServicesPreGTIS45ObjFail = 115,
        MonitorServicesPreGTIS45ObjFail = 116,
        ConnectionServicesPreGTIS45ObjFail = 117,
        /// <summary>
        /// 131072 is 0x20000 (2^17), far outside the small sequential range used by the other
        /// codes.
        /// </summary>
        ErrorFromECU = 131072,
        /// <summary>
        /// This is the only negative code. Enum.GetValues orders members by their value read as
        /// unsigned, so this member comes last there, not in declaration order.
        /// </summary>
        MultipleSystemsDetected = -11541,
        /// <summary>
        /// 1048575 is 0xFFFFF (2^20 − 1).
        /// </summary>
        UnknownError = 1048575,
        /// <summary>Communication with the ECU failed while it was read (the pre-GTIS4.5 image builder).</summary>
        CommFailure = 118,
        /// <summary>
        /// These members are declared after UnknownError, but their values 118 to 120 continue the
        /// sequence that ends at 117. Their place in the source has no effect on their values.
        /// </summary>
        FlashFailure = 119,
        CommProgramReadFailure = 120
    };

    /// <summary>
    /// State of the ECM.
    /// </summary>
    public enum ECMState
    {
        /// <summary>
        /// Unknown is 0. The other states run from 1 to 6 in the order they are declared, so
        /// comparing states as numbers follows this order.
        /// </summary>
        Unknown = 0,
        RomBooted = 1,
        ValidateMemory = 2,
        Seeded = 3,
        Calibrated = 4,
        FootPrinted = 5,
        Runtime = 6
    };

    /// <summary>
    /// Position of an ECU in the ECU hierarchy.
    /// </summary>
    [ComVisible(true)]
    [Guid("BB50D2F3-6C5F-455E-9B91-FDF66EA370BE")]
    public enum ECUHierarchy
    {
        /// <summary>
        /// Unknown = 0 is what an unset ECUHierarchy holds.
        /// </summary>
        Unknown = 0,
        Standalone = 1,
        Parent = 2,
        Child = 3,
        /// <summary>
        /// The enum is not a flags type, so Parent | Child gives 3, which is Child. A combined
        /// position must use ParentAndChild (4) directly.
        /// </summary>
        ParentAndChild = 4
    };

    /// <summary>
    /// Application type of the engine.
    /// </summary>
    [ComVisible(true)]
    [Guid("15358242-945F-4D9F-8F78-886A57997879")]
    public enum EngineType
    {
        /// <summary>
        /// Automotive is 0 and Unknown is -1, so an unset EngineType reads as Automotive, not
        /// Unknown.
        /// </summary>
        Automotive = 0,
        Industrial = 1,
        /// <summary>
        /// The application type is not known.
        /// </summary>
        Unknown = -1
    };

    /// <summary>
    /// GTIS level of an ECU.
    /// </summary>
    [ComVisible(true)]
    [Guid("F3E1DB81-CCEC-454E-BF6B-0CF6800B5231")]
    public enum GTISLevel
    {
        /// <summary>
        /// Unknown is -1 and NonGTIS is 0, so an unset GTISLevel reads as NonGTIS.
        /// </summary>
        Unknown = -1,
        NonGTIS = 0,
        Legacy = 1,
        /// <summary>
        /// The values rise with each level, so a comparison such as level &gt;= GTISLevel.GTIS_45
        /// matches only GTIS_45 and GTIS_46.
        /// </summary>
        GTIS_20 = 2,
        GTIS_38 = 3,
        GTIS_45 = 4,
        GTIS_46 = 5
    };
}
