using System;


using System.Runtime.InteropServices;


using System.Collections.Generic;


using System.Drawing;

using System.IO;




using System.Xml.Serialization;



namespace Torlalor.Insite.AddIns.FeaturesAndParameters

{
    #region Enumeration



    /// <summary>
    /// Numbering starts at 1, so default(ConnectionStatus) is 0, which names no member and can
    /// stand for "no status reported yet".
    /// </summary>
    public enum ConnectionStatus

    {

        ConnectionSuccessful = 1,

        ECMRomBooted,

        ECMSeeded,

        ECMFootprinted,

        CommunicationRestored

    }



    public enum ConnectionType

    {

        /// <summary>

        /// Connection type none-fake connection

        /// </summary>

        None = 0,

        /// <summary>

        /// Connection type Simulator

        /// </summary>

        Simulator = 1,

        /// <summary>

        /// Connection type Image

        /// </summary>

        Image = 2,

        /// <summary>

        /// Connection type Physical

        /// </summary>

        Physical = 3,

        /// <summary>

        /// Connection type PCLJ1939

        /// </summary>

        PCLJ1939 = 4,

        /// <summary>

        /// Connection type PCLUDS

        /// </summary>

        PCLUDS = 5

    };



    public enum ContextMenuItem

    {

        Find,

        SendTo,

        SendToECM,

        SendToPrinter,

        Expand,

        Collapse,

        RestoreOriginalValue,

        RestoreAllOriginalValues,

        Refresh,

        RefreshAll,

        RefreshSelectedECM,

        RefreshSelectedECMForHeader,

        RefreshSelectedItem,

        Limits,

        ExpandAll,

        CollapseAll,

        AutoSizeColumn,

        AutoSizeAllColumns

    }



    public enum ContextMenuType

    {

        GridContextMenu,

        GridHeaderContextMenu

    }



    /// <summary>
    /// None is 0, so the default value means no password level. The GHG members follow the
    /// IFnPModel availability checks of the same names.
    /// </summary>
    public enum ECMPasswordType

    {

        None,

        Master,

        Adjustment,

        Reset,

        OEM,

        OEM2,

        GHGIDLESHUTDOWN,

        GHGVEHICLESPEEDLIMITER,

        GHGPOWERTRAIN,

        GHGLOWIDLE

    }



    public enum EngineType

    {

        None,

        Automotive,

        Industrial

    }



    /// <summary>
    /// Members are spread across unrelated numbers, so this enum cannot be treated as a contiguous
    /// range or used as an index.
    /// </summary>
    public enum FeatureId

    {

        /// <summary>
        /// All is the negative sentinel -1, which keeps it apart from every real feature id listed
        /// here.
        /// </summary>
        All = -1,

        OtherSmartDevices = 10001,

        SystemIDAndDataplate = 3429,

        /// <summary>
        /// This member is written in hex: 0x38 is 56 in decimal.
        /// </summary>
        SystemIDAndDataplateCore1 = 0x38

    }



    public enum FieldName

    {

        ParameterId,

        MinValue,

        MaxValue,

        DisplayName,

        DisplayValue,

        OriginalValue,

        DesireValue,

        Unit,

        EditType

    }



    public enum FindDialogButtons

    {

        /// <summary>
        /// Next is pinned to 1 and Cancel follows as 2, so a zero or default value matches neither
        /// button.
        /// </summary>
        Next = 1,

        Cancel

    }



    /// <summary>
    /// Values are implicit and zero-based (0 to 3). Inserting or reordering members changes the
    /// number of every member after it.
    /// </summary>
    public enum GridColIndex

    {

        SystemModuleCol,

        ECMValueCol,

        UnitCol,

        OriginalValueCol

    }



    /// <summary>
    /// Values run from 0 (system) to 4 (parameter) in declaration order, so the order of the
    /// members is the nesting depth.
    /// </summary>
    public enum GridOutlineLevel

    {

        SystemOutlineLevel,

        ModuleOutlineLevel,

        FeatureOutlineLevel,

        SubFeatureOutlineLevel,

        ParameterOutlineLevel

    }



    public enum IconState

    {

        DefaultUnselected,

        DefaultSelected,

        LockedUnselected,

        LockedSelected

    }



    /// <summary>
    /// Min and Max take the implicit values 0 and 1. These are the same numbers used by
    /// TooltipDependencyType.MinValue and MaxValue, but not by LimitParameterType.
    /// </summary>
    public enum Limit

    {

        Min,

        Max

    }



    /// <summary>
    /// This enum is offset by one from Limit because None takes 0. Casting between the two shifts
    /// the meaning: (LimitParameterType)Limit.Min is 0, which is None, not Min.
    /// </summary>
    public enum LimitParameterType

    {

        None = 0,

        Min = 1,

        Max = 2

    }



    public enum LimitsTooltipType

    {

        None,

        MinLimit,

        MaxLimit

    }



    public enum LoggerOption

    {

        /// <summary>
        /// These values are not powers of two, so they cannot be combined as flags: LogToDebugger |
        /// LogToFile gives 1 | 2 = 3, which reads back as LogToConsole.
        /// </summary>
        None = 0,

        LogToDebugger = 1,

        LogToFile,

        LogToConsole

    }



    public enum LogCategory

    {

        None = 0,

        FnPAddIn,

        ECMDataReader,

        WriteDataHelper,

        FeatureExclusivityTooltip,

        LimitsTooltip,

        LockStateTooltip,

        StaticTooltip,

        TooltipDataReader,

        TooltipExpressionParser,

        TooltipProvider,

        FnPModel,

        FnPPresenter,

        FnPPrintPresenter,

        FnPTextPrintView,

        FnPToolPrintView,

        FnPViewControl,

        LimitsDialog,

    }



    /// <summary>
    /// Values are explicit from 0 to 3, so they can be compared with numbers read elsewhere without
    /// depending on declaration order.
    /// </summary>
    public enum GTISStateValue

    {

        None = 0,

        StateGTISReadDiagnosticAccess = 1,

        StateGTISDependentReadWrite = 2,

        StateGTISDependentFullReadWrite = 3

    }



    public enum NodeState

    {

        UnSelected = 0,

        Selected = 1

    }



    /// <summary>
    /// None is 0, so an unset PrintFormat selects neither text nor tool output.
    /// </summary>
    public enum PrintFormat

    {

        None = 0,

        Text = 1,

        Tool = 2,

    }



    /// <summary>
    /// Each member is given an explicit value from 0 to 4, so reordering the declarations does not
    /// change the numbers.
    /// </summary>
    public enum PropertyDescriptor

    {

        Picture = 0,

        Value = 1,

        OutlineLevel = 2,

        Combolist = 3,

        FontBold = 4

    }



    /// <summary>
    /// Unknown is pinned to 0, so an uninitialized RowType reads as Unknown. The other members
    /// follow as 1 to 5.
    /// </summary>
    public enum RowType

    {

        Unknown = 0,

        System,

        Market,

        Feature,

        SubFeature,

        Parameter

    }



    /// <summary>
    /// Values are implicit, running from Basic = 0 to ProPlus = 8. Any comparison or stored integer
    /// depends on this declaration order.
    /// </summary>
    public enum SecurityLevel

    {

        Basic,

        OBDRSGR,

        OBD,

        RSGR,

        RSGRPlus,

        Lite,

        IndustrialPro,

        Pro,

        ProPlus

    }



    public enum TooltipActiveState

    {

        None,

        Persistent,

        /// <summary>
        /// The member name is spelled ActiveHove. Any text matched by name must use that spelling.
        /// </summary>
        ActiveHove

    }



    /// <summary>
    /// MinValue and MaxValue are given explicitly as 0 and 1, so they keep those values even if
    /// members are reordered.
    /// </summary>
    public enum TooltipDependencyType

    {

        MinValue = 0,

        MaxValue = 1,

        ReadOrWriteBlocked = 2

    }



    public enum TooltipQueryType

    {

        None = 0,

        LimitsTooltipQuery = 1,

        LockstateTooltipQuery = 2,

        InvalidvalueTooltipQuery = 3

    }



    /// <summary>
    /// The members run in order from no connection to populated grid, with values 0 to 2.
    /// </summary>
    public enum UIState

    {

        NoConnection,

        Connected,

        Populated

    }



    /// <summary>
    /// WithinLimit is 0, so a default ValidateLimit means no bound was exceeded.
    /// </summary>
    public enum ValidateLimit

    {

        WithinLimit,

        MinLimitExceeded,

        MaxLimitExceeded

    }

    #endregion



    #region Structure

    /// <summary>
    /// This is a struct whose only field is a reference. Copies share the same dictionary, and a
    /// default instance holds null there, so readers must check for null first.
    /// </summary>
    public struct FeatureExclusiveTooltipInfo

    {

        public Dictionary<string, string> FEPararmeterMap;

    }

   #endregion

}



namespace Torlalor.Insite.AddIns.FeaturesAndParameters.Interfaces

{

    #region Interface Definition

    public interface IDataReader

    {

        /// <summary>

        /// Gets or Sets the FnPDataObject.

        /// </summary>

        Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.IFeaturesAndParametersDataOM FnpDataOM { get; set; }



        #region Methods



        /// <summary>

        /// Gets the list of parameters on which the passed parameter is dependant.

        /// </summary>

        /// <param name="parameterId">The parameter ID.</param>

        /// <returns>The list of parameters on which the passed parameter is dependant.</returns>

        List<string> GetDependantParameterList(string parameterId, string moduleId);



        /// <summary>

        /// Calls the GetDetectType method of the InterfacingService.

        /// </summary>

        /// <returns>The detect type from InterfacingService.</returns>

        int GetDetectType();



        /// <summary>

        /// Gets the display value for the passed parameter from the DataOM.

        /// </summary>

        /// <param name="parameterId">The parameter ID.</param>

        /// <param name="moduleId">The module ID.</param>

        /// <returns>The display value for the passed parameter.</returns>

        string GetDisplayValueForTooltip(string parameterId, string moduleId);



        /// <summary>

        /// Determines the enumeration id for the passed parameter Id and detect type based on template.

        /// </summary>

        /// <param name="parameterId">The unique parameter id integer.</param>

        /// <param name="detectType">The detect type.</param>

        /// <returns>The enumeration id of the passed parameter.</returns>

        int GetEnumerationId(int parameterId, int detectType);



        /// <summary>

        /// Gets the localized string for the specific string id.

        /// </summary>

        /// <param name="stringId">The string id.</param>

        /// <returns>the localized string for the specific string id.</returns>

        string GetLocalizedString(int stringId);



        /// <summary>

        /// Gets the minimum or maximum limit of the parameter based on the passed type.

        /// </summary>

        /// <param name="limitParameterType">The type specifies whether the parameter is minimum or maximum limit of a parameter</param>

        /// <param name="parameterId">The parameter ID</param>

        /// <returns>The minimum or maximum limit of a parameter.</returns>

        string GetMinMaxLimitDependantParameterInfo(LimitParameterType limitParameterType, string parameterId, string moduleId);



        /// <summary>

        /// Gets the formatted parameter to be consumed by InterfacingService.

        /// </summary>

        /// <param name="moduleId">Containes the module ID.</param>

        /// <param name="parameterId">Containes the paremter ID.</param>

        /// <returns>formatted parameter.</returns>

        string GetParameterFullName(int moduleId, string parameterId);



        /// <summary>

        /// This methods is used to get parameter name using ECM or Tool value.

        /// </summary>

        /// <param name="parameterId">The parameter id.</param>

        /// <param name="detectType">The ECM type.</param>

        /// <returns>the parameter name for the specified ECM/Tool.</returns>

        string GetParameterName(string parameterId, int detectType);



        /// <summary>

        /// This method returns localized parameter name for given parameter and module

        /// </summary>

        /// <param name="parameterId">The parameter id.</param>

        /// <param name="moduleId">The module id.</param>

        /// <returns>The localized parameter name for the given parameter for given module</returns>

        string GetParameterName(string parameterId, string moduleId);



        /// <summary>

        /// Gets the value of the passed parameter.

        /// </summary>

        /// <param name="parameterId">The parameter ID.</param>

        /// <param name="moduleId">The module ID.</param>

        /// <returns>The value of the parameter.</returns>

        string GetParameterValue(string parameterId, string moduleId);



        /// <summary>

        /// Gets the raw value from data om for the given parameter

        /// </summary>

        /// <param name="parameterId">The parameter ID.</param>

        /// <returns>raw value from DiagnosticValue</returns>

        string GetRawValue(string parameterId, string moduleId);



        /// <summary>

        /// Gets the raw value from the display value of the passed parameter. This is used while sending the

        /// request to ECM to write the value.

        /// </summary>

        /// <param name="parameterId">The parameter ID for which raw value is required.</param>

        /// <param name="displayValue">The display value of the parameter.</param>

        /// <param name="moduleId"> The module ID for which raw value is required</param>

        /// <returns>The raw value of the passed parameter.</returns>

        object GetRawValueFromDisplayValue(string parameterId, string displayValue, string moduleId);



        /// <summary>

        /// Returns the parameter value for the passed parameter ID.

        /// </summary>

        /// <param name="parameterId">The parameter for which value is required.</param>

        /// <returns>The value of the parameter.</returns>

        string GetSystemParameterValue(int parameterId);



        /// <summary>

        /// Checks if the parameter is supported by checking the result object returned by calling GetEnumerationId of the

        /// InterfacingService

        /// </summary>

        /// <param name="parameterId">The parameter ID.</param>

        /// <returns>True if the parameter is supported; else false.</returns>

        bool IsTokenSupported(int parameterId);



        /// <summary>

        /// Gets the decimal Precission for the passed parameter ID.

        /// </summary>

        /// <param name="parameterId">The parameter ID.</param>

        /// <param name="moduleType">The module type.</param>

        /// <returns>Decimal Precission for the parameter.</returns>

        int GetDecimalPrecission(int parameterId, int moduleType);



        /// <summary>

        /// Sets the Connection ID of the selected Connection.

        /// </summary>

        /// <param name="connID">The Connection ID of the Current Connection.</param>

        void SetConnectionID(string connID);



        #endregion

    }

    #endregion

}



namespace Torlalor.Insite.AddIns.FeaturesAndParameters.Model

{

    #region Interfaces



    /// <summary>
    /// The model surface exposes COM interop types from ECMSERVICESAPILib, so the interface is
    /// marked non-CLS-compliant and the numeric-type interop warning is suppressed rather than the
    /// signatures changed.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Interoperability", "CA1601:Do not use builtin numeric types on com or ComVisible signatures", MessageId = "2")]

    [CLSCompliant(false)]

    public interface IFnPModel

    {

        /// <summary>

        /// Gets the Data Reader which is responsible for interacting with the ECM.

        /// </summary>

        Torlalor.Insite.AddIns.FeaturesAndParameters.Interfaces.IDataReader DataReader { get; }



        /// <summary>

        /// Gets the Kernel Object.

        /// </summary>

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "object", Justification = "Since Kernel is a COM interface.")]

        object Kernel { get; }



        #region Methods

       /// <summary>

        /// Deletes the elements in the DataOM.

        /// </summary>

        void ClearDataOM();



        /// <summary>

        /// Retrieves the instance of the Context sensitive help provider.

        /// </summary>

        /// <returns>returns the context sensitive help provider object.</returns>

        Torlalor.INSITE.CNL.Help.IContextSensitiveHelpProvider GetContextSensitiveHelpProvider();



        /// <summary>

        /// Gets the communication lock object.

        /// </summary>

        /// <returns>Returns CommunicationsLock object reference.</returns>

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Interoperability", "CA1601:Do not use builtin numeric types on com or ComVisible signatures", MessageId = "System.UInt32")]

        [CLSCompliant(false)]

        ECMSERVICESAPILib.ICommunicationsLock GetCommunicationLock();



        /// <summary>

        /// Returns the current connection type.

        /// </summary>

        /// <param name="connectionId">Current connection ID.</param>

        /// <returns>Current Connection Type.</returns>

        Torlalor.Insite.AddIns.FeaturesAndParameters.ConnectionType GetConnectionType(string connectionId);



        /// <summary>

        /// Returns the current password level.

        /// </summary>

        /// <returns>Returns current password level.</returns>

        ECMPasswordType GetCurrentPasswordLevel();



        /// <summary>

        /// Returns current tool security level.

        /// </summary>

        /// <returns>Returns currentToolSecurityLevel.</returns>

        string GetCurrentToolLevel();



        /// <summary>

        /// retrieves the current engine type.

        /// </summary>

        /// <returns>Returns EngineType.</returns>

        Torlalor.Insite.AddIns.FeaturesAndParameters.EngineType GetEngineType();



        /// <summary>

        /// Retrieves the DataOM instance. DataOM is containing the data that is used to populated the GUI.

        /// </summary>

        /// <returns>Returns DataOM object reference.</returns>

        Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.IFeaturesAndParametersDataOM GetFnPDataObject();



        /// <summary>

        /// Gets the precission value based on the element type

        /// </summary>

        /// <param name="element">The element for which the precission is required. Since FnPElement is an abstract class all the concrete

        /// class implementing the abstract class is accepted.</param>

        /// <returns>The precission value of the element.</returns>

        float GetPrecission(Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Interfaces.IFnPElement element, int moduleType);



        /// <summary>

        /// Checks whether the User has Read/Write Access and returns respective bool values.

        /// </summary>

        /// <returns>If the user has valid Rights</returns>

        bool HasUserRights();



        /// <summary>

        /// Initializes the latest instance of the class for the passed kernel instance.

        /// </summary>

        /// <param name="kernel">Kernel instance.</param>

        void Initialize(object kernel, object shell);



        /// <summary>

        /// loads the passed template file in the current session. Used when the F&amp;P Add-In is launched from ToolBox or TemplateEditor.

        /// </summary>

        /// <param name="kernel">The kernel instance.</param>

        /// <param name="templateFilePath"> The full path to the template file.</param>

        void Initialize(object kernel, object shell, string templateFilePath);



        /// <summary>

        /// Check whether Engine is in Idle State and returns respective bool values.

        /// </summary>

        /// <returns>True: If the Engine is in Idle State, False: If the engine is not in Idle State</returns>

        bool IsEngineIdle();



        /// <summary>

        /// Checks whether security/Password is available or not.

        /// </summary>

        /// <returns>Boolean value that tells whether Security is available or not.</returns>

        bool IsOEMAvailable();



        /// <summary>

        /// Checks whether security/Password is available or not.

        /// </summary>

        /// <returns>Boolean value that tells whether Security is available or not.</returns>

        bool IsOEM2Available();



        /// <summary>

        /// Checks whether security/Password is available or not.

        /// </summary>

        /// <returns>Boolean value that tells whether Security is available or not.</returns>

        bool IsGHGIdleShutdownAvailable();



        /// <summary>

        /// Checks whether security/Password is available or not.

        /// </summary>

        /// <returns>Boolean value that tells whether Security is available or not.</returns>

        bool IsGHGVehicleSpeedLimiterAvailable();



        /// <summary>

        /// Checks whether security/Password is available or not.

        /// </summary>

        /// <returns>Boolean value that tells whether Security is available or not.</returns>

        bool IsGHGPowertrainAvailable();



        /// <summary>

        /// Checks whether security/Password is available or not.

        /// </summary>

        /// <returns>Boolean value that tells whether Security is available or not.</returns>

        bool IsGHGLowIdleAvailable();



        /// <summary>

        /// Creates and prepares an instance of the DataOM with the mementos received from the Shell.

        /// </summary>

        /// <param name="value">Contains the mementos that is required to load the DataOM instance.</param>

        void PrepareFnPDataObject(object value);



        /// <summary>

        /// Creates and prepares an instance of the DataOM with the mementos received from the Shell.

        /// </summary>

        /// <param name="kernel">The kernel</param>

        /// <param name="connectionId">Current connectionID</param>

        /// <param name="moduleID">Current ModuleID</param>

        /// <param name="featureID">Current FeatureID</param>

        void PrepareFnPPrintDataObject(object kernel, string connectionId, int moduleID, int featureID);



        /// <summary>

        /// To load the Values from the ECM

        /// </summary>

        void PrepareTemplateEditorDataObject(object value);



        /// <summary>

        /// Refreshes the DataOm instance.

        /// </summary>

        /// <param name="readFromECM">If True the values will be refreshed from ECM; else refreshed with the existing values.</param>

        void RefreshDataOM(bool readFromECM);



        /// <summary>

        /// Refreshed the passed module in the DataOM.

        /// </summary>

        /// <param name="selectedModuleId">The module to be refreshed.</param>

        /// <param name="readFromECM">If True the values will be refreshed from ECM; else refreshed with the existing values.</param>

        void RefreshModule(int selectedModuleId, bool readFromECM);



        /// <summary>

        /// Used to write values to ECM.

        /// </summary>

        /// <param name="moduleIdMap"> Contains moduleID and the parameter values to be written for that module.</param>

        /// <returns>Returns the module ID map with the list of parameter for which write operation failed.</returns>

        Dictionary<int,List<string>> SendToECM(System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<string, object>> moduleIdMap);



        /// <summary>

        /// whethter to Save or Save As and the new template name.

        /// </summary>

        /// <param name="bSaveAs">Flag contains whether to Save or Save As.</param>

        /// <param name="newTemplateName">The new template name.</param>

        void TemplateSaveOrSaveAs(Dictionary<int, Dictionary<string, object>> moduleIdMap, bool bSaveAs, string newTemplateName);



        /// <summary>
        /// This member has no XML doc, unlike the methods around it.
        /// </summary>
        void ShowKeyOffMessage();

        #endregion



        #region Properties



        /// <summary>

        /// Gets the Tooltip provider.

        /// </summary>

        Torlalor.Insite.AddIns.FeaturesAndParameters.Model.Tooltip.ITooltipProvider TooltipProvider { get; }



        #endregion



        /// <summary>
        /// These members sit outside the Methods and Properties regions, but they are still part of
        /// the contract every implementation must provide.
        /// </summary>
        int GetParentModuleId();

        int GetModuleId(int index);

        bool IsConnectionLost();

        /// <summary>
        /// This has the same signature as IDataReader.GetDecimalPrecission, so the model can pass
        /// calls straight through to its DataReader.
        /// </summary>
        int GetDecimalPrecission(int parameterId, int moduleType);

        /// <summary>
        /// The moduleID argument is a string here, while GetModuleId and RefreshModule use int, so
        /// callers must convert between the two forms.
        /// </summary>
        object GetRawValueFromDisplayValue(string parameterId, string displayValue, string moduleID);

        Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Interfaces.IFnPElement GetParentFeatureElement(Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Interfaces.IFnPElement element);

        /// <summary>
        /// This returns the rules that failed. The list can be passed to
        /// ITooltipProvider.ProvideInvalidValueTooltip(element, failedRules).
        /// </summary>
        List<string> CheckFnPRules(Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Interfaces.IFnPElement element);



        /// <summary>
        /// Despite the "Is" prefix, this property holds a string, not a bool.
        /// </summary>
        string IsGTISParameterValue { get; set; }

        string GetLocalizedString(int stringId);

        int GetEnumerationId(int parameterId, int moduleType);

        int GetDetectType();

        /// <summary>
        /// This takes integer ids, while the IDataReader lookups take string module ids.
        /// </summary>
        bool CheckReadBlock(int parameterId, int moduleId);

    }



    /// <summary>

    /// Event listener interface for FnPModel events

    /// </summary>

    public interface IModelEventListener

    {

        /// <summary>
        /// This is the listener side of IModelEventPublisher.FeatureDataAvailable. The signature
        /// matches EventHandler, so it can be subscribed directly.
        /// </summary>
        void OnFeatureDataAvailable(object sender, System.EventArgs e);



        /// <summary>
        /// This pairs with IModelEventPublisher.ErrorInFnPModel and takes a plain EventArgs.
        /// </summary>
        void OnErrorInFnPModel(object sender, System.EventArgs e);

    }



    /// <summary>

    /// Event publisher interface for FnPModel events

    /// </summary>

    public interface IModelEventPublisher

    {

        /// <summary>
        /// Both events use plain EventHandler, so listeners get only the sender and no payload.
        /// </summary>
        event EventHandler FeatureDataAvailable;

        event EventHandler ErrorInFnPModel;

    }



    #endregion

}



namespace Torlalor.Insite.AddIns.FeaturesAndParameters.Model.Tooltip

{

    /// <summary>
    /// Each method returns tooltip text built from the info passed in. The limits overload also
    /// takes the ValidateLimit result, so the text can state which bound was crossed.
    /// </summary>
    public interface ITooltipProvider

    {

        string ProvideFeatureExclusiveTooltip(FeatureExclusiveTooltipInfo tooltipInfo);



        string ProvideLimitsTooltip(LimitsTooltipInfo tooltipInfo, Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Interfaces.IFnPElement element, ValidateLimit limit);



        string ProvideLockStateTooltip(LockStateTooltipInfo tooltipInfo, Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Interfaces.IFnPElement element);



        string ProvideInvalidValueTooltip(Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Interfaces.IFnPElement element);



        /// <summary>
        /// This overload receives the failing rule list, such as the one from
        /// IFnPModel.CheckFnPRules. The single-argument overload gets no rule list.
        /// </summary>
        string ProvideInvalidValueTooltip(Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Interfaces.IFnPElement element, List<string> failedRules);

    }

}



namespace Torlalor.Insite.AddIns.FeaturesAndParameters.Presenter

{

    /// <summary>
    /// The method names are prefixed with the publisher interface name so they can sit beside other
    /// handlers in one class. Each matches an event on IPresenterEventPublisher.
    /// </summary>
    public interface IPresenterEventListener

    {

        void IPresenterEventPublisher_MenuBarStateRefreshRequested(object sender, EventArgs e);



        void IPresenterEventPublisher_ToolBarStateRefreshRequested(object sender, EventArgs e);

    }



    public interface IPresenterEventPublisher

    {

        event EventHandler ToolBarStateRefreshRequested;



        event EventHandler MenuBarStateRefreshRequested;

    }

}



namespace Torlalor.Insite.AddIns.FeaturesAndParameters.View

{

    public interface IFnPPrintView

    {

        /// <summary>
        /// This takes both a CSV file path and a data stream. Ownership of the stream is not stated
        /// here.
        /// </summary>
        void PerformTextPrinting(string csvFilePath, Stream printData);

    }



    /// <summary>
    /// Each handler mirrors an event of the same name on IViewEventPublisher. The exception is
    /// OnFnPViewLoaded, which pairs with ViewLoaded.
    /// </summary>
    public interface IViewEventListener

    {

        void OnAfterCollapse(object sender, C1.Win.C1FlexGrid.RowColEventArgs e);



        void OnAfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e);



        void OnAfterRowColChange(object sender, C1.Win.C1FlexGrid.RangeEventArgs e);



        void OnBeforeCollapse(object sender, C1.Win.C1FlexGrid.RowColEventArgs e);



        void OnBeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e);



        void OnFnPViewLoaded(object sender, EventArgs e);



        void OnMouseEnter(object sender, EventArgs e);



        /// <summary>
        /// KeyPressEdit carries the FlexGrid edit arguments rather than the plain Windows Forms
        /// key-press arguments.
        /// </summary>
        void OnGridKeyPressEdit(object sender, C1.Win.C1FlexGrid.KeyPressEditEventArgs e);



        void OnKeyDown(object sender, System.Windows.Forms.KeyEventArgs e);



        void OnKeyUp(object sender, System.Windows.Forms.KeyEventArgs e);



        void OnMouseDown(object sender, System.Windows.Forms.MouseEventArgs e);



        void OnMouseMove(object sender, System.Windows.Forms.MouseEventArgs e);



        void OnStartEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e);



        /// <summary>
        /// ValidateEditEventArgs lets the handler reject the edit before the value is committed to
        /// the cell.
        /// </summary>
        void OnValidateEdit(object sender, C1.Win.C1FlexGrid.ValidateEditEventArgs e);

    }



    /// <summary>
    /// The event names match the FlexGrid and Control events, so the view can forward its grid's
    /// events through this interface.
    /// </summary>
    public interface IViewEventPublisher

    {

        event C1.Win.C1FlexGrid.RowColEventHandler AfterCollapse;



        event C1.Win.C1FlexGrid.RowColEventHandler AfterEdit;



        event C1.Win.C1FlexGrid.RangeEventHandler AfterRowColChange;



        event C1.Win.C1FlexGrid.RowColEventHandler BeforeCollapse;



        event C1.Win.C1FlexGrid.RowColEventHandler BeforeEdit;



        /// <summary>
        /// This is the only event here whose name differs from its listener method
        /// (OnFnPViewLoaded).
        /// </summary>
        event EventHandler ViewLoaded;



        event EventHandler MouseEnter;



        event C1.Win.C1FlexGrid.KeyPressEditEventHandler KeyPressEdit;



        event System.Windows.Forms.KeyEventHandler KeyDown;



        event System.Windows.Forms.KeyEventHandler KeyUp;



        event System.Windows.Forms.MouseEventHandler MouseDown;



        event System.Windows.Forms.MouseEventHandler MouseMove;



        event C1.Win.C1FlexGrid.RowColEventHandler StartEdit;



        event C1.Win.C1FlexGrid.ValidateEditEventHandler ValidateEdit;

    }

}
