/*
 * Declares managed views of COM dispatch interfaces, event delegates and one creatable COM class,
 * so .NET code can call a work-order component and receive its events. Each ComImport interface is
 * a dispinterface: the COM source reaches a managed sink through IDispatch by DispId, so member
 * numbers, not names or order, decide which method runs. The ComVisible(false) delegates copy
 * those event signatures for use as .NET handlers. WorkOrdersWorkerClass has no managed code; the
 * runtime creates the COM object for its Guid and forwards each extern method to it. Every Guid
 * and DispId must match the type library.
 */
namespace WorkOrdersLib {
    /// <summary>
    /// ComImport marks the interface as defined by COM rather than by this assembly. The Guid must
    /// equal the dispinterface IID that the event source advertises, or advising a sink on its
    /// connection point can fail.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.Guid("80DDD7ED-A440-492D-819C-916A39C610E4")]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface _IWorkOrdersUpgradeEvents {
        
        /// <summary>
        /// The source calls this member by DispId 1 and passes two ints by value ([In] only).
        /// Renumbering the DispId breaks dispatch even if the name stays, because the caller
        /// selects the member by number.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1)]
        void ProgressUpdate(
                    [System.Runtime.InteropServices.In()] int percentComplete, 
                    [System.Runtime.InteropServices.In()] int itemsComplete);
        
        /// <summary>
        /// DispId 2 receives a single int by value. Members are dispatched by DispId alone, so
        /// reordering them in this file has no effect at run time.
        /// </summary>
        [System.Runtime.InteropServices.DispId(2)]
        void TaskUpdate([System.Runtime.InteropServices.In()] int conversionTaskType);
    }

    /// <summary>
    /// The delegate copies ProgressUpdate parameter for parameter, so any method that fits the sink
    /// member also fits this delegate. ComVisible(false) keeps it out of any type library exported
    /// from this assembly.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IWorkOrdersUpgradeEvents_ProgressUpdateEventHandler([System.Runtime.InteropServices.In()] int percentComplete, [System.Runtime.InteropServices.In()] int itemsComplete);

    /// <summary>
    /// Follows the same pattern for TaskUpdate: one int passed by value, with the delegate hidden
    /// from COM.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IWorkOrdersUpgradeEvents_TaskUpdateEventHandler([System.Runtime.InteropServices.In()] int conversionTaskType);
    
    /// <summary>
    /// This dispinterface has a single parameterless member. Because it is FDispatchable and
    /// IDispatch-based, the sink is driven only through Invoke, and no vtable layout has to line
    /// up.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.Guid("2B6080B3-4ABE-4843-86B0-2D1DECFFF31D")]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface _IWorkOrdersOptionsPageEvents {
        
        /// <summary>
        /// Carries no arguments, so a handler learns only that the event fired.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1)]
        void AutoWorkOrderModeEnabled();
    }
    
    /// <summary>
    /// The one member of this sink passes a template identifier as a BSTR.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.Guid("DBBC8B68-2C04-4E83-BB7B-2717586BFAE1")]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface _ITemplatesViewEvents {
        
        /// <summary>
        /// MarshalAs BStr converts the incoming BSTR to a managed string for the call. The bar
        /// proxy interface has a member of the same name (DispId 5) that takes no argument, so a
        /// handler for one cannot serve the other.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1)]
        void TransferTemplateRequested([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string templateID);
    }
    
    /// <summary>
    /// The delegate keeps the same BStr marshaling attribute so its signature stays identical to
    /// the sink member.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _ITemplatesViewEvents_TransferTemplateRequestedEventHandler([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string templateID);

    /// <summary>
    /// Ten of the eleven members here take an int workOrderObjectType as their first argument; only
    /// PageSetupRequested takes nothing. Several names repeat on _IWorkOrdersBarEventProxyEvents
    /// under different DispIds, so a sink must implement the interface whose IID it is advised on.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.Guid("35723DA1-41AB-4729-9CC2-D9EE05207A45")]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface _IWorkOrdersBaseViewEvents {

        /// <summary>
        /// Uses DispId 1 and two ints by value. The same name, shape and DispId appear on the bar
        /// proxy interface, so the bar proxy AddRequested delegate also fits a handler for this
        /// member.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1)]
        void AddRequested(
                    [System.Runtime.InteropServices.In()] 
                    int workOrderObjectType, 
                    [System.Runtime.InteropServices.In()] 
                    int imageType);
        
        /// <summary>
        /// DispId 2 here is RemoveRequested, while DispId 2 on the bar proxy interface is
        /// ImportRequested. A sink advised under the wrong IID would therefore receive calls on the
        /// wrong method.
        /// </summary>
        [System.Runtime.InteropServices.DispId(2)]
        void RemoveRequested(
                    [System.Runtime.InteropServices.In()] 
                    int workOrderObjectType);
        
        /// <summary>
        /// ImportRequested is DispId 3 here but DispId 2 on the bar proxy, so equal names do not
        /// mean equal DispIds across these two interfaces.
        /// </summary>
        [System.Runtime.InteropServices.DispId(3)]
        void ImportRequested(
                    [System.Runtime.InteropServices.In()] 
                    int workOrderObjectType);
        
        /// <summary>
        /// ExportRequested is DispId 4 here and DispId 3 on the bar proxy.
        /// </summary>
        [System.Runtime.InteropServices.DispId(4)]
        void ExportRequested(
                    [System.Runtime.InteropServices.In()] 
                    int workOrderObjectType);
        
        /// <summary>
        /// Takes two ints by value. It is DispId 5 here and DispId 4 on the bar proxy, and the
        /// matching delegate shape is the bar proxy's PrintRequested handler.
        /// </summary>
        [System.Runtime.InteropServices.DispId(5)]
        void PrintRequested(
                    [System.Runtime.InteropServices.In()] 
                    int workOrderObjectType, 
                    [System.Runtime.InteropServices.In()] 
                    int printingTaskType);
        
        /// <summary>
        /// The int comes first and is followed by a BSTR, which is converted to a managed string.
        /// Through IDispatch, arguments bind by position, so this order must match the source.
        /// </summary>
        [System.Runtime.InteropServices.DispId(6)]
        void PropertiesRequested(
                    [System.Runtime.InteropServices.In()] 
                    int workOrderObjectType, 
                    [System.Runtime.InteropServices.In()] 
                    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] 
                    string objectID);
        
        /// <summary>
        /// Through IDispatch the flag arrives in a VARIANT and is converted to bool. VT_BOOL is its
        /// native form, with VARIANT_TRUE stored as -1 and VARIANT_FALSE as 0.
        /// </summary>
        [System.Runtime.InteropServices.DispId(7)]
        void SelectionChanged(
                    [System.Runtime.InteropServices.In()] 
                    int workOrderObjectType, 
                    [System.Runtime.InteropServices.In()] 
                    bool multiple);
        
        /// <summary>
        /// Takes no arguments. It is DispId 8 here and DispId 9 on the bar proxy.
        /// </summary>
        [System.Runtime.InteropServices.DispId(8)]
        void PageSetupRequested();
        
        /// <summary>
        /// Has the same one-int shape as ExportRequested but its own DispId (9), so the two arrive
        /// as different methods.
        /// </summary>
        [System.Runtime.InteropServices.DispId(9)]
        void ExportAllRequested([System.Runtime.InteropServices.In()] int workOrderObjectType);
        
        /// <summary>
        /// The DispId (10) and the one-int signature are the same on the bar proxy, so both sinks
        /// receive this request alike.
        /// </summary>
        [System.Runtime.InteropServices.DispId(10)]
        void AnalyzeImageRequested([System.Runtime.InteropServices.In()] int workOrderObjectType);
        
        /// <summary>
        /// The DispId (11) and the signature also match the bar proxy member of the same name.
        /// </summary>
        [System.Runtime.InteropServices.DispId(11)]
        void SendToMailRequested([System.Runtime.InteropServices.In()] int workOrderObjectType);
    }

    /// <summary>
    /// Has the shape of AddRequested on both view sinks: two ints passed by value.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IWorkOrdersBarEventProxyEvents_AddRequestedEventHandler([System.Runtime.InteropServices.In()] int workOrderObjectType, [System.Runtime.InteropServices.In()] int imageType);
    
    /// <summary>
    /// Takes a single int by value. The same shape fits ExportRequested, AnalyzeImageRequested and
    /// SendToMailRequested on either view interface.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IWorkOrdersBarEventProxyEvents_ImportRequestedEventHandler([System.Runtime.InteropServices.In()] int workOrderObjectType);

    /// <summary>
    /// Kept apart from the import delegate despite the identical signature, because C# delegate
    /// types with equal signatures cannot be converted into one another.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IWorkOrdersBarEventProxyEvents_ExportRequestedEventHandler([System.Runtime.InteropServices.In()] int workOrderObjectType);

    /// <summary>
    /// Takes two ints in the same order as PrintRequested on both interfaces.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IWorkOrdersBarEventProxyEvents_PrintRequestedEventHandler([System.Runtime.InteropServices.In()] int workOrderObjectType, [System.Runtime.InteropServices.In()] int printingTaskType);

    /// <summary>
    /// Parameterless, matching bar proxy DispId 5. The templates-view event of the same name takes
    /// a string and needs the _ITemplatesViewEvents delegate instead.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IWorkOrdersBarEventProxyEvents_TransferTemplateRequestedEventHandler();

    /// <summary>
    /// Parameterless handler for DispId 6 on the bar proxy.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IWorkOrdersBarEventProxyEvents_ConvertImageRequestedEventHandler();

    /// <summary>
    /// Parameterless handler for DispId 7 on the bar proxy.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IWorkOrdersBarEventProxyEvents_RefreshRequestedEventHandler();

    /// <summary>
    /// The only bar proxy delegate that carries a string: the int object type plus a path converted
    /// from a BSTR.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IWorkOrdersBarEventProxyEvents_PurgeRequestedEventHandler([System.Runtime.InteropServices.In()] int workOrderObjectType, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string path);

    /// <summary>
    /// Fits PageSetupRequested on either view interface, since that member takes no arguments on
    /// both.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IWorkOrdersBarEventProxyEvents_PageSetupRequestedEventHandler();

    /// <summary>
    /// Takes one int and matches AnalyzeImageRequested, which has DispId 10 on both interfaces.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IWorkOrdersBarEventProxyEvents_AnalyzeImageRequestedEventHandler([System.Runtime.InteropServices.In()] int workOrderObjectType);

    /// <summary>
    /// Takes one int and matches SendToMailRequested, which has DispId 11 on both interfaces.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IWorkOrdersBarEventProxyEvents_SendToMailRequestedEventHandler([System.Runtime.InteropServices.In()] int workOrderObjectType);


    /// <summary>
    /// Shares most member names with _IWorkOrdersBaseViewEvents but numbers many of them
    /// differently. Only Add (1), AnalyzeImage (10) and SendToMail (11) keep the same DispId, so
    /// the two interfaces cannot stand in for each other.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.Guid("37A72D44-CA91-4A24-BB5C-19A1A304A963")]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface _IWorkOrdersBarEventProxyEvents {
        
        /// <summary>
        /// Uses DispId 1 on both view interfaces, with the same two-int signature.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1)]
        void AddRequested(
                    [System.Runtime.InteropServices.In()] 
                    int workOrderObjectType, 
                    [System.Runtime.InteropServices.In()] 
                    int imageType);
        
        /// <summary>
        /// Uses DispId 2 here versus DispId 3 on the base view.
        /// </summary>
        [System.Runtime.InteropServices.DispId(2)]
        void ImportRequested(
                    [System.Runtime.InteropServices.In()] 
                    int workOrderObjectType);
        
        /// <summary>
        /// Uses DispId 3 here versus DispId 4 on the base view.
        /// </summary>
        [System.Runtime.InteropServices.DispId(3)]
        void ExportRequested(
                    [System.Runtime.InteropServices.In()] 
                    int workOrderObjectType);
        
        /// <summary>
        /// Uses DispId 4 here versus DispId 5 on the base view, with the same two ints.
        /// </summary>
        [System.Runtime.InteropServices.DispId(4)]
        void PrintRequested(
                    [System.Runtime.InteropServices.In()] 
                    int workOrderObjectType, 
                    [System.Runtime.InteropServices.In()] 
                    int printingTaskType);
        
        /// <summary>
        /// Unlike the templates-view member of this name, it passes no identifier.
        /// </summary>
        [System.Runtime.InteropServices.DispId(5)]
        void TransferTemplateRequested();
        
        /// <summary>
        /// Parameterless; it has no counterpart among the base view members.
        /// </summary>
        [System.Runtime.InteropServices.DispId(6)]
        void ConvertImageRequested();
        
        /// <summary>
        /// Parameterless; a handler receives no argument describing what to refresh.
        /// </summary>
        [System.Runtime.InteropServices.DispId(7)]
        void RefreshRequested();
        
        /// <summary>
        /// Takes the int first, then a BSTR path converted to a managed string. The two arguments
        /// bind by position.
        /// </summary>
        [System.Runtime.InteropServices.DispId(8)]
        void PurgeRequested(
                    [System.Runtime.InteropServices.In()] 
                    int workOrderObjectType, 
                    [System.Runtime.InteropServices.In()] 
                    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] 
                    string path);
        
        /// <summary>
        /// Uses DispId 9 here and DispId 8 on the base view.
        /// </summary>
        [System.Runtime.InteropServices.DispId(9)]
        void PageSetupRequested();
        
        /// <summary>
        /// Takes one int, with the same DispId and shape as on the base view.
        /// </summary>
        [System.Runtime.InteropServices.DispId(10)]
        void AnalyzeImageRequested([System.Runtime.InteropServices.In()] int workOrderObjectType);
        
        /// <summary>
        /// Takes one int, with the same DispId and shape as on the base view.
        /// </summary>
        [System.Runtime.InteropServices.DispId(11)]
        void SendToMailRequested([System.Runtime.InteropServices.In()] int workOrderObjectType);
    }


    /// <summary>
    /// Three members here pass a single BSTR value. SortOrderChanged passes a string column name
    /// followed by an int order.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.Guid("E14CFA17-BD96-43F9-9468-182394BFDB85")]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface _IWorkOrdersViewEvents {
        
        /// <summary>
        /// The imageCookie arrives as a BSTR and is handed over as a string. This declaration
        /// places no format on it.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1)]
        void ConvertImageToTemplateRequested([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string imageCookie);
        
        /// <summary>
        /// Has the same single-BSTR shape as DispId 1, so the two requests differ only by DispId.
        /// </summary>
        [System.Runtime.InteropServices.DispId(2)]
        void ConnectToImageRequested([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string imageCookie);
        
        /// <summary>
        /// Uses DispId 3 with one BSTR, converted to string for the handler.
        /// </summary>
        [System.Runtime.InteropServices.DispId(3)]
        void MakeWorkOrderActiveRequested([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string workOrderID);
        
        /// <summary>
        /// The string comes first, then the int. IDispatch binds arguments by position, so swapping
        /// them here would mismatch the argument types at Invoke.
        /// </summary>
        [System.Runtime.InteropServices.DispId(4)]
        void SortOrderChanged(
                    [System.Runtime.InteropServices.In()] 
                    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] 
                    string sortColumn, 
                    [System.Runtime.InteropServices.In()] 
                    int sortOrder);
    }
    
    /// <summary>
    /// This delegate matches DispId 1 of _IWorkOrdersViewEvents, including the BStr marshaling
    /// attribute.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IWorkOrdersViewEvents_ConvertImageToTemplateRequestedEventHandler([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string imageCookie);
    
    /// <summary>
    /// Has the same shape as the previous delegate but is a distinct type, so handlers for the two
    /// events are not interchangeable.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IWorkOrdersViewEvents_ConnectToImageRequestedEventHandler([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string imageCookie);
    
    /// <summary>
    /// Takes one BSTR string and matches DispId 3 of the list-view sink.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IWorkOrdersViewEvents_MakeWorkOrderActiveRequestedEventHandler([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string workOrderID);
    
    /// <summary>
    /// Takes a string and then an int, in the same order as SortOrderChanged.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IWorkOrdersViewEvents_SortOrderChangedEventHandler([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sortColumn, [System.Runtime.InteropServices.In()] int sortOrder);
    
    /// <summary>
    /// Because the class is ComImport, "new" creates the COM object with this Guid as its CLSID,
    /// and FCanCreate flags the class as creatable. ClassInterfaceType.None generates no class
    /// interface. ComSourceInterfaces takes a null-separated list of outgoing interface names
    /// ending in a double null. From it the runtime builds the event plumbing for
    /// _IWorkOrdersWorkerEvents_Event.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.Guid("1ECBBE0B-836B-11D4-8A76-00062999E309")]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComSourceInterfaces("WorkOrdersLib._IWorkOrdersWorkerEvents\0\0")]
    public class WorkOrdersWorkerClass : IWorkOrdersWorker, WorkOrdersWorker, _IWorkOrdersWorkerEvents_Event {
        
        /// <summary>
        /// Every method in this class is extern with InternalCall and MethodCodeType.Runtime, so it
        /// has no managed body and the runtime forwards the call to the COM object. The recordset
        /// is passed as its COM interface pointer.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [System.Runtime.InteropServices.DispId(3)]
        public virtual extern void TransferTemplate([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ADODB.Recordset precTemplate);
        
        /// <summary>
        /// Passes a recordset interface pointer and a BSTR in that order. Both are input-only.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [System.Runtime.InteropServices.DispId(4)]
        public virtual extern void CreateImage(
                        [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ADODB.Recordset prsImage, 
                        [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string ModuleID);
        
        /// <summary>
        /// Passes one recordset as a COM interface pointer, input-only.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [System.Runtime.InteropServices.DispId(5)]
        public virtual extern void ConnectToImage([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ADODB.Recordset precImage);
        
        /// <summary>
        /// PreserveSig is not set, so the int comes from the COM method's retval, and a failing
        /// HRESULT is raised as an exception instead of being returned. The callback goes over as
        /// its interface pointer.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [System.Runtime.InteropServices.DispId(7)]
        public virtual extern int RegisterCallBackForPreDisconnect([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ECMSERVICESAPILib.IDisconnectCallbackOld pCallback);
        
        /// <summary>
        /// Takes an int cookie by value, the same type that RegisterCallBackForPreDisconnect
        /// returns.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [System.Runtime.InteropServices.DispId(8)]
        public virtual extern void UnRegisterCallBackForPreDisconnect([System.Runtime.InteropServices.In()] int cookie);
        
        /// <summary>
        /// Returns a bool taken from the COM retval. The licence identifier is passed as a BSTR.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [System.Runtime.InteropServices.DispId(9)]
        public virtual extern bool IsLicenseValid([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrLicID);
        
        /// <summary>
        /// Takes and returns nothing, so any effect happens on the COM side.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [System.Runtime.InteropServices.DispId(10)]
        public virtual extern void cancelImageCreation();
        
        /// <summary>
        /// Passes a single bool by value to the COM object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [System.Runtime.InteropServices.DispId(13)]
        public virtual extern void DoPropogateErrors([System.Runtime.InteropServices.In()] bool bDoPropogateErrors);
        
        /// <summary>
        /// Passes two BSTR inputs, in the order image name and then module identifier.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [System.Runtime.InteropServices.DispId(14)]
        public virtual extern void WOImageCreation(
                        [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrImageName, 
                        [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string ModuleID);
        
        /// <summary>
        /// Hands the COM object a recordset interface pointer. This declaration shows no return
        /// value or out parameter.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [System.Runtime.InteropServices.DispId(15)]
        public virtual extern void SetCurrentRecordset([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ADODB.Recordset prsImage);
        
        /// <summary>
        /// Takes no arguments and returns nothing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [System.Runtime.InteropServices.DispId(16)]
        public virtual extern void UpdateInitialProgressBar();
        
        /// <summary>
        /// The bool is passed by ref, so its value goes in and whatever the COM side writes is
        /// copied back into the caller's variable when the call returns.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [System.Runtime.InteropServices.DispId(17)]
        public virtual extern void UpgradeWorkOrders(ref bool vbIsAlreadyUpgraded);
        
        /// <summary>
        /// Takes no arguments and returns nothing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [System.Runtime.InteropServices.DispId(18)]
        public virtual extern void CancelWorkOrdersUpgrade();
        
        /// <summary>
        /// Passes two BSTR identifiers, work order first and then image.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [System.Runtime.InteropServices.DispId(19)]
        public virtual extern void UpgradeImage(
                        [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrWOID, 
                        [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrImageID);
        
        /// <summary>
        /// Passes a recordset interface pointer and then a BSTR identifier.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [System.Runtime.InteropServices.DispId(20)]
        public virtual extern void UpgradeTemplate(
                        [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ADODB.Recordset prsTemplate, 
                        [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrTemplateID);
        
        /// <summary>
        /// Three out strings: the marshaler turns each BSTR the callee returns into a managed
        /// string. Any initial value the caller holds is not sent.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [System.Runtime.InteropServices.DispId(21)]
        public virtual extern void GetSmartDeviceInfo(
                        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] out string pbstrDeviceName, 
                        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] out string pbstrHardwarePartNo, 
                        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] out string pbstrCalibrationCode);
        
        /// <summary>
        /// Takes no arguments and returns nothing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [System.Runtime.InteropServices.DispId(22)]
        public virtual extern void Initialize();
        
        /// <summary>
        /// Takes no arguments and returns nothing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [System.Runtime.InteropServices.DispId(23)]
        public virtual extern void UnInitialize();
        
        /// <summary>
        /// Takes one BSTR path in and returns two bools through out parameters. The COM side fills
        /// them, and the caller reads them after the call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [System.Runtime.InteropServices.DispId(24)]
        public virtual extern void GetLicenseInformation(
                        [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrImageFilePath, 
                        out bool pvbBasicAvailable, 
                        out bool pvbHigherLicenseAvailable);
        
        /// <summary>
        /// Passes two BSTR inputs and receives one bool through an out parameter.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [System.Runtime.InteropServices.DispId(25)]
        public virtual extern void IsValidLicenseAvailable(
                        [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrProductId, 
                        [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrToolLevel, 
                        out bool bValidLicense);

        /// <summary>
        /// MarshalAs IUnknown passes the object's IUnknown pointer, so any COM object or wrapper
        /// can be supplied.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [System.Runtime.InteropServices.DispId(26)]
        public virtual extern void SetKernel([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object pUnkKernel);

        /// <summary>
        /// Passes one bool by value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [System.Runtime.InteropServices.DispId(28)]
        public virtual extern void SetCssUser([System.Runtime.InteropServices.In()] bool bIsCssUser);

        /// <summary>
        /// The string array is marshaled as a SAFEARRAY whose elements are VT_BSTR, with each
        /// element converted to a BSTR.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [System.Runtime.InteropServices.DispId(29)]
        public virtual extern void FireImageDeleted([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.SafeArray, SafeArraySubType = System.Runtime.InteropServices.VarEnum.VT_BSTR)] string[] bstrImageName);

        /// <summary>
        /// Two out strings come before the input string. Parameters bind by position, so this order
        /// must stay as declared.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [System.Runtime.InteropServices.DispId(30)]
        public virtual extern void CreateCSVHeader(
                        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] out string WOHeaderInfo, 
                        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] out string ImageHeaderInfo, 
                        [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string strImageName);

        /// <summary>
        /// Passes one bool by value and returns nothing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [System.Runtime.InteropServices.DispId(31)]
        public virtual extern void FireDisplayPartialDataExtractionDlg([System.Runtime.InteropServices.In()] bool isWorkorderModeEnabled);

        /// <summary>
        /// Passes a BSTR path in and receives an int through an out parameter.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [System.Runtime.InteropServices.DispId(32)]
        public virtual extern void GetToolID(
                        [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string strImageFilePath, 
                        out int ToolID);

        /// <summary>
        /// Takes no arguments and returns nothing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [System.Runtime.InteropServices.DispId(33)]
        public virtual extern void FireDisplayConnectionIntakeScreen();
    }
    
    /// <summary>
    /// This dispinterface has one parameterless member. As with the others, its Guid must match the
    /// IID the source advertises.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.Guid("AC1FD7CC-0D4C-4147-8105-43E52FBA86F4")]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface _IPreDisconnectHandlerEvents {
        
        /// <summary>
        /// Called through IDispatch with DispId 1 and no arguments.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1)]
        void HandlePreDisconnectRequested();
    }
    
    /// <summary>
    /// Parameterless delegate that matches HandlePreDisconnectRequested, hidden from COM.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IPreDisconnectHandlerEvents_HandlePreDisconnectRequestedEventHandler();
}
