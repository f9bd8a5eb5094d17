// The rest of the legacy ECMSERVICESAPILib type library: the interfaces and enums that the adapters
// of this part implement and that neither ECMSERVICESAPILib.cs beside this file nor 038 holds. The
// type library itself is not here, so these carry no type-library GUIDs or dispatch ids; their
// members are the ones the adapters implement.
namespace ECMSERVICESAPILib
{
    using System.Runtime.InteropServices;

    [ComVisible(true)]
    public interface IConnectionsOld
    {
        int ActiveConnectionId { get; }

        IConnectionOld Add(ConnectionTypesEnum type);

        void Remove(string connectionID);

        /// <summary>A connection by its ID (a string) or by its position (a number).</summary>
        IConnectionOld get_Item(object key);

        int Count { get; }
    }

    [ComVisible(true)]
    public interface ISystemsOld
    {
        int Count { get; }

        ISystemOld get_Item(object key);
    }

    [ComVisible(true)]
    public enum LockTypesEnum
    {
        LT_Read,
        LT_Write
    }

    [ComVisible(true)]
    public interface ICommunicationsLock
    {
        bool CanDisconnect();

        bool IsReadLocked { get; }

        bool IsWriteLocked { get; }

        void Lock(IDataServiceOld DataService, LockTypesEnum type, string Owner, string Reason);

        string Owner { get; }

        string Reason { get; }

        void RegisterDisconnectCallback(IDisconnectCallbackOld pCallback, ref int pCookie);

        void Unlock(IDataServiceOld DataService);

        void UnregisterDisconnectCallback(int cookie);
    }

    [ComVisible(true)]
    public interface IDisconnectCallbackOld
    {
        bool AllowDisconnect(int id);

        void HandleDisconnect(int id);
    }

    [ComVisible(true)]
    public interface IModule
    {
        IGroupDefinitions GroupDefinitions { get; }

        int HarnessKeyStatus { get; }

        string ID { get; }

        int ModuleType { get; }

        int DetectType { get; }

        string Name { get; }

        string ServiceECMMarketingName { get; }

        int SourceAddress { get; }

        bool IsConnected { get; }

        string EcmPartNumber { get; }

        int ECMSerialNumber { get; }

        int RunLocation { get; }
    }

    [ComVisible(true)]
    public interface ISmartDevice
    {
        IGroupDefinitions GroupDefinitions { get; }

        string ID { get; }

        string Name { get; }

        int SmartDeviceType { get; }

        int SourceAddress { get; }
    }

    [ComVisible(true)]
    public interface ISmartDevices
    {
        int Count { get; }

        ISmartDevice get_Item(object key);
    }

    /// <summary>The datalink of a connection; no adapter here reads it.</summary>
    [ComVisible(true)]
    public interface IDataLink
    {
    }

    /// <summary>What a dependency check returns; no adapter here builds one.</summary>
    [ComVisible(true)]
    public interface IDependencyDefinitions
    {
    }

    [ComVisible(true)]
    public enum ReadTypesEnum
    {
        NO_READ_TYPE
    }

    [ComVisible(true)]
    public enum WriteTypesEnum
    {
        WRITEDATA
    }

    /// <summary>
    /// Makes parameter objects from values a client already holds.
    /// </summary>
    [ComVisible(true)]
    public interface IECMObjectFactory
    {
        void BuildParameter(string sParamId, int lModuleId, ref object pvtValue, out IParameterOld ppIParam, int lRTCRefTime = -1);
    }

    [ComVisible(true)]
    public interface IParameterOld
    {
        string DisplayValue { get; }

        string ID { get; }

        string MaxDisplayValue { get; }

        string MinDisplayValue { get; }

        string MinRawValueForLimit { get; }

        string MaxRawValueForLimit { get; }

        string Name { get; }

        int MinimumLimitParameterID { get; }

        int MaximumLimitParameterID { get; }

        int ParamReadStatus { get; }

        object RawValue { get; }

        int ReadStatus { get; }

        string UnitsFamilyID { get; }

        int WriteStatus { get; }

        string unitId { get; }
    }

    [ComVisible(true)]
    public interface IParameters
    {
        int Count { get; }

        bool Contains(string parameterId);

        IParameterOld get_Item(object key);
    }

    [ComVisible(true)]
    public interface IParametersCollection
    {
        int Count { get; }

        IParameters get_Item(object key);
    }

    [ComVisible(true)]
    public interface IMonitorServicesOld
    {
        int Add(string connectionID);

        int Count { get; }

        void Remove(int monitorServiceID);

        IMonitorService get_MonitorService(int monitorServiceID);
    }

    [ComVisible(true)]
    public interface IMonitorService
    {
        int Id { get; }

        ILog CreateLog();

        IMonitors Monitors { get; }
    }

    /// <summary>The monitors of a monitor service; no adapter here reads one.</summary>
    [ComVisible(true)]
    public interface IMonitors
    {
    }

    [ComVisible(true)]
    public interface IArrayDefinitionOld
    {
        COLLECTIONLib.BSTRCollection ParameterIDs { get; }

        string ID { get; }

        int ModuleType { get; }

        string Name { get; }
    }

    [ComVisible(true)]
    public interface IArrayDefinitionsOld
    {
        IArrayDefinitionOld GetArrayDefinition(string arrayId, int ModuleType);
    }

    [ComVisible(true)]
    public interface IEnumerationOld
    {
        COLLECTIONLib.BSTRCollection EnumRawValues { get; }

        string ID { get; }

        string Name { get; }

        int StartingIndex { get; }

        COLLECTIONLib.BSTRCollection Values { get; }
    }

    /// <summary>One value of an enumeration; no adapter here builds one.</summary>
    [ComVisible(true)]
    public interface EnumValue
    {
    }

    [ComVisible(true)]
    public interface IEnumerationReader
    {
        void GetValueNameFromEnum(int enumId, int value, out string bstrDisplayValue);

        void GetValueNameFromEnumEx(int enumId, int value, int moduleId, out string bstrDisplayValue);

        void GetValueNameFromEnumEx(int enumId, int value, int moduleId, string connectionID, out string bstrDisplayValue);
    }

    /// <summary>
    /// The value type of a parameter; the values follow the kernel's ParameterValueType.
    /// </summary>
    [ComVisible(true)]
    public enum ParameterTypesEnum
    {
        PARAMETER_TYPE_ARRAY = 0,
        PARAMETER_TYPE_BLOCK = 1,
        PARAMETER_TYPE_ENUMERATION = 2,
        PARAMETER_TYPE_DECIMAL = 3,
        PARAMETER_TYPE_INTEGER = 4,
        PARAMETER_TYPE_STRING = 5,
        PARAMETER_TYPE_STRUCTURE = 6,
        PARAMETER_TYPE_DATETIME = 7
    }

    [ComVisible(true)]
    public interface IParameterDefinitionOld
    {
        int Decimal { get; }

        string ID { get; }

        string Name { get; }

        float Precision { get; }

        string UnitsFamilyID { get; }

        string UnitsFamilyName { get; }

        ParameterTypesEnum ValueType { get; }

        string enumerationId { get; }

        string unitId { get; }

        string DisplayFormat { get; }

        string CurrentUnitID { get; }
    }

    [ComVisible(true)]
    public interface IParameterDefinitionsOld
    {
        IParameterDefinitionOld GetParameterDefinition(string ParameterID, int ModuleType);

        bool IsParameterSupported(int ModuleType, string ParameterID, string arrayId);
    }

    [ComVisible(true)]
    public interface IUnitDefinitionOld
    {
        string ID { get; }

        string LongName { get; }

        string ShortName { get; }
    }

    [ComVisible(true)]
    public interface IUnitDefinitionsOld
    {
        IUnitDefinitionOld GetUnitDefinition(string unitId);

        string get_UnitsFamilyName(string unitFamilyId);
    }

    [ComVisible(true)]
    public interface IUsageDefinitionOld
    {
        string ID { get; }

        int ModuleType { get; }

        string Name { get; }

        COLLECTIONLib.BSTRCollection ParameterIDs { get; }
    }

    [ComVisible(true)]
    public interface IUsageDefinitionsOld
    {
        IUsageDefinitionOld GetUsageDefinition(string usageId, int ModuleType);

        IUsageDefinitionOld GetUsageDefinition2(int connectionID, string usageId, int ModuleType, int ecuId);

        COLLECTIONLib.BSTRCollection GetUsages(int ModuleType);

        COLLECTIONLib.BSTRCollection GetUsagesForParameter(int ModuleType, string ParameterID);

        bool ParameterHasUsage(int ModuleType, string usageId, string ParameterID);

        bool ParameterHasUsageFromDetectType(int detectType, string usageId, string ParameterID);
    }

    /// <summary>The access types of the type library; nothing here backs them.</summary>
    [ComVisible(true)]
    public interface IAccessTypes
    {
    }

    /// <summary>The datalink types of the type library; nothing here backs them.</summary>
    [ComVisible(true)]
    public interface IDataLinkTypes
    {
    }

    /// <summary>The rule types of the type library; nothing here backs them.</summary>
    [ComVisible(true)]
    public interface IRuleTypes
    {
    }

    /// <summary>The host's connection point server; nothing here backs it.</summary>
    [ComVisible(true)]
    public interface IConnectionPointServer
    {
    }

    /// <summary>Reads ECM data from an image file without a connection; nothing here backs it.</summary>
    [ComVisible(true)]
    public interface IOfflineImageDataReader
    {
    }

    /// <summary>The result of an image creation; the values follow the kernel's ImageCreationResult.</summary>
    [ComVisible(true)]
    public enum CreateImageResultsEnum
    {
        Success = 0,
        NoDiskSpace = 1,
        ECUNotInApplication = 2,
        UnknownFailure = 3,
        Cancelled = 4,
        Interrupted = 5
    }

    /// <summary>The result of a template transfer; the values follow the kernel's TemplateTransferResult.</summary>
    [ComVisible(true)]
    public enum TemplateTransferResultsEnum
    {
        Success = 0,
        TemplateNotWriteable = 1,
        ECUNotInApplication = 2,
        TemplateLoadFailure = 3,
        UnknownFailure = 4,
        EngineSpeedDetected = 5,
        Interrupted = 6
    }

    /// <summary>The OEM passwords of a template transfer; like the kernel's PasswordsStruct it has no fields yet.</summary>
    [ComVisible(true)]
    public struct tagPasswordsStruct
    {
    }
}
