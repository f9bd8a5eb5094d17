/*
 * Declares the COM interop interfaces through which managed code calls an external COM server for
 * enumeration lookup, feature and group definitions, image services and logging. Each interface is
 * bound to its COM counterpart by its Guid, and TypeIdentifier with ComImport lets the runtime
 * treat it as equivalent to types carrying the same identity declared in other assemblies. No
 * logic runs in managed code: the COM object implements every member. Strings cross as BSTRs and
 * object results as COM interface pointers. The objects link together: group definitions hand out
 * write data, image service collections create image services, and many lookups return
 * BSTRCollection lists of IDs.
 */
namespace ECMSERVICESAPILib
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Declaration order sets the vtable slots the runtime calls through, so inserting or
    /// reordering members in any of these interfaces sends later calls to the wrong native method.
    /// DispId values serve late-bound IDispatch callers and must match the server's.
    /// </summary>
    [Guid("79732A1A-10B4-4DA1-AB92-DB5D9F4850B0")]
    [TypeIdentifier()]
    [ComImport()]
    public interface IEnumerationsOld
    {
        
        /// <summary>
        /// The lookup is keyed only by the enumeration's string ID. GetEnumerationEx below narrows
        /// the same lookup by a module number and a connection string.
        /// </summary>
        [DispId(1)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        IEnumerationOld GetEnumeration([In()] [MarshalAs(UnmanagedType.BStr)] string enumerationId);
        
        /// <summary>
        /// ModuleType crosses as a plain 32-bit integer with no enum wrapping, so callers pass the
        /// numeric code directly.
        /// </summary>
        [DispId(2)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        string GetModuleNameFromEnum([In()] [MarshalAs(UnmanagedType.BStr)] string enumerationId, [In()] int ModuleType);

        /// <summary>
        /// connectionID is a string here but an int in the feature hierarchy methods of
        /// IFeatureDefinitionsOld, so the two cannot be passed to each other without conversion.
        /// </summary>
        [DispId(3)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        IEnumerationOld GetEnumerationEx([In()] [MarshalAs(UnmanagedType.BStr)] string enumerationId, [In()] int moduleId, [In()] [MarshalAs(UnmanagedType.BStr)] string connectionID);
    }

    [Guid("C89BD0C7-A802-495F-A570-75E856458BFC")]
    [TypeIdentifier()]
    [ComImport()]
    public interface IFeatureDefinitionOld
    {
        /// <summary>
        /// Only getters are declared, so a feature definition is read-only from managed code. Each
        /// BSTR result is copied into a new managed string.
        /// </summary>
        [DispId(1)]
        string ID
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        [DispId(2)]
        string Name
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Lists the parameter IDs belonging to this feature as a COM string collection, not as a
        /// managed array.
        /// </summary>
        [DispId(3)]
        COLLECTIONLib.BSTRCollection ParameterIDs
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(4)]
        int ModuleType
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
    }

    /// <summary>
    /// Answers feature questions for a given module type. Results are either single definitions,
    /// string-ID collections or yes/no checks.
    /// </summary>
    [Guid("732D42C5-29F2-404D-BCF5-1D601773450E")]
    [TypeIdentifier()]
    [ComImport()]
    public interface IFeatureDefinitionsOld
    {
        
        [DispId(1)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        IFeatureDefinitionOld GetFeatureDefinition([In()] [MarshalAs(UnmanagedType.BStr)] string featureId, int ModuleType);
        
        [DispId(2)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        COLLECTIONLib.BSTRCollection GetFeatures([In()] int ModuleType);
        
        [DispId(3)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        COLLECTIONLib.BSTRCollection GetFeaturesForParameter([In()] int ModuleType, [In()] [MarshalAs(UnmanagedType.BStr)] string ParameterID);
        
        /// <summary>
        /// A bool return in a COM interop interface is marshaled as VARIANT_BOOL by default, which
        /// is what these two checks rely on.
        /// </summary>
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool IsParameterInFeature([In()] int ModuleType, [In()] [MarshalAs(UnmanagedType.BStr)] string featureId, [In()] [MarshalAs(UnmanagedType.BStr)] string ParameterID);
        
        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool IsFeatureSupported([In()] int ModuleType, [In()] [MarshalAs(UnmanagedType.BStr)] string featureId);
        
        /// <summary>
        /// This method and the next have identical parameter lists. Only the method chosen, with
        /// its own DispId and vtable slot, decides which server routine runs, so swapping the calls
        /// compiles silently.
        /// </summary>
        [DispId(6)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        COLLECTIONLib.BSTRCollection GetFeaturesHierarchyForParameter([In()] int ModuleType, [In()] [MarshalAs(UnmanagedType.BStr)] string bstrParameterId, [In()] int connectionID, [In()] int moduleId);
        
        [DispId(7)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        COLLECTIONLib.BSTRCollection GetFeaturesHierarchyForParameterInModule([In()] int ModuleType, [In()] [MarshalAs(UnmanagedType.BStr)] string bstrParameterId, [In()] int connectionID, [In()] int moduleId);

    }

    /// <summary>
    /// Unlike the read-only feature definition, a group is editable. Name has a setter, and Add and
    /// Remove change parameter membership one ID per call.
    /// </summary>
    [Guid("C5801F16-EB56-11D6-AC15-0004AC9669DA")]
    [TypeIdentifier()]
    [ComImport()]
    public interface IGroupDefinition
    {
        [DispId(1)]
        COLLECTIONLib.BSTRCollection ParameterIDs
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(2)]
        string ID
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        [DispId(3)]
        string Name
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Add([In()] [MarshalAs(UnmanagedType.BStr)] string ParameterID);
        
        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Remove([In()] [MarshalAs(UnmanagedType.BStr)] string ParameterID);

        /// <summary>
        /// Gives the write-side view of the group as an IGroupWriteData, which can be queried per
        /// parameter ID.
        /// </summary>
        [DispId(6)]
        IGroupWriteData GroupWriteData
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }

    [Guid("B8A1FD13-71DF-4139-97A6-9C0FFC9577C3")]
    [TypeIdentifier()]
    [ComImport()]
    public interface IGroupDefinitions
    {
        
        /// <summary>
        /// Builds a group from a BSTRCollection and returns its definition. Remove instead takes
        /// the group's string ID, so callers keep the ID from the returned definition to undo the
        /// Add.
        /// </summary>
        [DispId(2)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        IGroupDefinition Add([In()] [MarshalAs(UnmanagedType.Interface)] COLLECTIONLib.BSTRCollection pCollection);
        
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Remove([In()] [MarshalAs(UnmanagedType.BStr)] string groupId);

        /// <summary>
        /// Read-only count of the groups held by this object.
        /// </summary>
        [DispId(4)]
        int Count
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
    }

    /// <summary>
    /// Exposes a group's parameters as an IParameters object, and its state as a raw int Status.
    /// </summary>
    [Guid("32777E94-19B1-4D0D-B1F6-453D83324CE5")]
    [TypeIdentifier()]
    [ComImport()]
    public interface IGroupOld
    {
        
        [DispId(1)]
        string ID
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        [DispId(2)]
        IParameters Parameters
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(3)]
        int Status
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
    }

    [Guid("5AF07523-C337-4B52-B5C8-304B581E5541")]
    [TypeIdentifier()]
    [ComImport()]
    public interface IGroupWriteData
    {
        [DispId(1)]
        COLLECTIONLib.BSTRCollection ParameterIDs
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// Checked per parameter ID; RemoveParameter below also takes a single ID per call.
        /// </summary>
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool HasDesiredValue([In()] [MarshalAs(UnmanagedType.BStr)] string ParameterID);

        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void RemoveParameter([In()] [MarshalAs(UnmanagedType.BStr)] string ParameterID);
    }

    /// <summary>
    /// Represents one image service bound to a module. CurrentModuleID is settable, so which module
    /// later image and template calls target can be changed on the same object.
    /// </summary>
    [Guid("1A424444-B6A0-4144-82AC-7E1E6001F860")]
    [TypeIdentifier()]
    [ComImport()]
    public interface IImageServiceOld
    {
        
        [DispId(1)]
        string ID
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        [DispId(2)]
        string CurrentModuleID
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        [DispId(3)]
        ISystemOld System
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// The outcome comes back as a CreateImageResultsEnum value. Because PreserveSig is not
        /// applied, a failing HRESULT from the server still raises an exception instead of
        /// returning.
        /// </summary>
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        CreateImageResultsEnum CreateImage([In()] [MarshalAs(UnmanagedType.BStr)] string bstrImageFilename, [In()] [MarshalAs(UnmanagedType.BStr)] string bstrToolInstance);
        
        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        CreateImageResultsEnum CreateCSVImage([In()] [MarshalAs(UnmanagedType.BStr)] string bstrWorkOrderHeader, [In()] [MarshalAs(UnmanagedType.BStr)] string ImageInfoHeader, [In()] [MarshalAs(UnmanagedType.BStr)] string bstrCSVImageFilename, [In()] [MarshalAs(UnmanagedType.BStr)] string bstrDelimiter);
        
        [DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void CreateTemplate([In()] [MarshalAs(UnmanagedType.BStr)] string bstrImageFilename, [In()] [MarshalAs(UnmanagedType.BStr)] string bstrTemplateFilename);
        
        /// <summary>
        /// The password struct is marshaled by value. punwrittenParameters is an out parameter, so
        /// nothing is passed in and the caller only reads the collection the server assigns after
        /// the call returns.
        /// </summary>
        [DispId(7)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        TemplateTransferResultsEnum TransferTemplateToModule([In()] [MarshalAs(UnmanagedType.BStr)] string bstrTemplateFilename, [In()] tagPasswordsStruct OEMPasswords, [MarshalAs(UnmanagedType.Interface)] out COLLECTIONLib.BSTRCollection punwrittenParameters);
        
        /// <summary>
        /// All six arguments are BSTR strings, so swapped arguments compile without error. Keep the
        /// order: selected-features XML, work order header, image info header, image path, CSV
        /// path, delimiter.
        /// </summary>
        [DispId(8)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        CreateImageResultsEnum ExportImageToCSV([In()] [MarshalAs(UnmanagedType.BStr)] string bstrSelectedFeaturesXML, [In()] [MarshalAs(UnmanagedType.BStr)] string bstrWorkOrderHeader, [In()] [MarshalAs(UnmanagedType.BStr)] string bstrImageInfoHeader, [In()] [MarshalAs(UnmanagedType.BStr)] string bstrImageFilePath, [In()] [MarshalAs(UnmanagedType.BStr)] string bstrCSVFilePath, [In()] [MarshalAs(UnmanagedType.BStr)] string bstrDelimiter);
        
        /// <summary>
        /// Takes no arguments and acts on this service instance only.
        /// </summary>
        [DispId(9)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void CancelImageCreation();
    }

    /// <summary>
    /// A factory and registry for image services. Add creates a service from a connection string,
    /// while Remove is keyed by an image service ID string, not by the object Add returned.
    /// </summary>
    [Guid("6157E8D4-0839-42E7-9F81-87B6E142304B")]
    [TypeIdentifier()]
    [ComImport()]
    public interface IImageServicesOld
    {
        [DispId(2)]
        int Count
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [DispId(3)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        IImageServiceOld Add([In()] [MarshalAs(UnmanagedType.BStr)] string connectionID);
        
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Remove([In()] [MarshalAs(UnmanagedType.BStr)] string imageServiceID);

        /// <summary>
        /// Read-only property returning a separate reader object, obtained from the collection
        /// rather than from an individual service.
        /// </summary>
        [DispId(5)]
        IOfflineImageDataReader OfflineImageDataReader
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }

    /// <summary>
    /// Log control surface: one transfer between two string locations, a read-write auto-write
    /// frequency, a read-only numeric log ID, and two parameterless write operations.
    /// </summary>
    [Guid("62C4F9B0-92E9-441A-8469-08BD270A42A2")]
    [TypeIdentifier()]
    [ComImport()]
    public interface ILog
    {
        
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void TransferSourceToDestination([In()] [MarshalAs(UnmanagedType.BStr)] string sourceLocation, [In()] [MarshalAs(UnmanagedType.BStr)] string destinationLocation);

        /// <summary>
        /// Both get and set are declared, so managed code can change this integer as well as read
        /// it.
        /// </summary>
        [DispId(2)]
        int AutoWriteFrequency
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }

        [DispId(3)]
        int LogID
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Flush();
        
        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AutoWriteLogFile();
    }
}
