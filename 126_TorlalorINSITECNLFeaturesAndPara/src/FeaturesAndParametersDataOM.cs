using Torlalor.INSITE.CNL.Common;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Classes;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Constants;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Enums;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Interfaces;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Structures;
using Torlalor.INSITE.Kernel;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
using Torlalor.INSITE.Kernel.MetadataServices.MetadataProviders;
using Torlalor.INSITE.MessageLogger;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml;

namespace Torlalor.INSITE.CNL.FeaturesAndParametersDataOM
{
    /// <summary>
    /// this class will hold all features and parameters data
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), Guid("1C2A5015-1B63-4A95-A733-4834FD4262A6"), ProgId("Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.1"), ComVisible(true), CLSCompliant(false)]
    public class FeaturesAndParametersDataOM : DisposableObject, IFeaturesAndParametersDataOM
    {
        #region Fields

        /// <summary>
        /// The module id that is being used
        /// </summary>
        private int m_moduleId = 0;

        /// <summary>
        /// Index of the module that is being used
        /// </summary>
        private int m_moduleIndex = 0;

        /// <summary>
        /// Report query
        /// </summary>
        private string m_reportQuery = null;

        /// <summary>
        /// m_dProg
        /// </summary>
        private Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Classes.GroupReadHelper m_dProg = new GroupReadHelper();

        /// <summary>
        /// Reader of the kernel's metadata database, which holds the features, their sub-features
        /// and their parameters.
        /// </summary>
        private DatabaseReader m_databaseConnector = null;

        /// <summary>
        /// The features of an ECU, the sub-features of a feature and the parameters of a sub-feature.
        /// </summary>
        private const string FeaturesQuery = "SELECT Id, Name, Type FROM Features WHERE EcuId = ? ORDER BY Id";
        private const string FeatureQuery = "SELECT Id, Name, Type FROM Features WHERE Id = ?";
        private const string SubFeaturesQuery = "SELECT Id, Name FROM SubFeatures WHERE ParentFeatureId = ? ORDER BY Id";
        private const string SubFeatureParametersQuery = "SELECT Parameters.ParameterKey, Parameters.Name FROM SubFeatureParameters INNER JOIN Parameters ON SubFeatureParameters.ParameterId = Parameters.Id WHERE SubFeatureParameters.SubFeaturesId = ? ORDER BY Parameters.ParameterKey";

        /// <summary>
        /// Dictonary of Feature To list of FeatureExclusivityInfo
        /// </summary>
        private Dictionary<int, List<FeatureExclusivityInfo>> m_supportedFeatureInfoDict = new Dictionary<int, List<FeatureExclusivityInfo>>();

        /// <summary>
        /// Metadata services
        /// </summary>
        private IMetadataServices m_metadataServices = null;

        /// <summary>
        /// m_ecmServices
        /// </summary>
        private IECMServices m_ecmServices = null;

        /// <summary>
        /// m_featureId
        /// </summary>
        private FeatureIdentifier m_featureId = FeatureIdentifier.All;

        /// <summary>
        /// m_versionNumber
        /// </summary>
        private string m_versionNumber = string.Empty;

        /// <summary>
        /// kernel
        /// </summary>
        private object m_kernel = null;

        private Helper.Interfaces.IDataReader jpoDpService = null;

        /// <summary>
        /// Otherd dlls (for now Valve CCL) can use this connectionID to do communication
        /// </summary>
        private InfoProviderManager infoProviderManager = null;

        private IModules m_modules = null;

        private IModules m_Smarts;

        private EcmConfiguration.DataLogger m_logger = null;

        /// <summary>
        /// Map Id
        /// </summary>
        private MapId m_mapId = 0;

        private string m_systemName = string.Empty;

        //will indicate whether it is INSITE session or template editor session
        private bool TemplateEditorMode = false;

        //will represent the filepath
        private string m_templateFilePath = string.Empty;

        #endregion Fields

        #region Interfaces
        #region IFeaturesAndParametersDataOM Members

        /// <summary>
        /// Populate the complete data to the Feature and parameter properties
        /// </summary>
        public void Populate()
        {
            // A new read helper is created on each populate so no group read state carries over
            // from an earlier run.
            this.m_dProg = new GroupReadHelper();
            this.PopulateModulesInfo();
        }

        /// <summary>
        /// will set active module id
        /// </summary>
        /// <param name="moduleId"></param>
        public void SetActiveModuleId(int moduleId)
        {
            this.SetModuleBasedOnMapId(moduleId);
        }
        #endregion IFeaturesAndParametersDataOM Members
        #endregion Interfaces


        #region [Private Methods]
        private void SetModuleBasedOnMapId(int moduleId)
        {
            // Later reads and refreshes act on this module; its index is the one in Modules.
            this.m_moduleId = moduleId;
            for (int index = 0; this.m_modules != null && index < this.m_modules.Count; index++)
            {
                if (this.m_modules[index].Id == moduleId)
                {
                    this.m_moduleIndex = index;
                }
            }
            if (this.jpoDpService != null)
            {
                this.jpoDpService.SetActiveModule(moduleId);
            }
        }

        private void AddMSpecificFeatures()
        {
        }

        private void PopulateModulesInfo()
        {
            // The modules are the ECUs of the connection; their features come with
            // AssociateFeaturesWithSubFeatures.
            this.m_modules = new Modules();
            foreach (ModuleInfo moduleInfo in this.GetModulesInformation())
            {
                ModuleInfo info = moduleInfo;
                info.InfoProvider = this.infoProviderManager.GetInfoProvider(info.ModuleId);
                this.m_modules.Add(info);
            }
            this.PopulateSmartDevicesInfo();
        }

        private void PopulateSmartDevicesInfo()
        {
            this.m_Smarts = new Modules();
            foreach (ModuleInfo moduleInfo in this.GetSmartDevicesInformation())
            {
                ModuleInfo info = moduleInfo;
                info.InfoProvider = this.infoProviderManager.GetInfoProvider(info.ModuleId);
                this.m_Smarts.Add(info);
            }
        }

        private FeatureInfo PopulateBasicFeatureInformation(DataRow drow, IModule module)
        {
            int featureId = Convert.ToInt32(drow["Id"]);
            InfoProvider infoProvider = this.infoProviderManager.GetInfoProvider(module.Id);
            List<FeatureExclusivityInfo> exclusivityInfo;
            // A feature whose parameters another parameter makes exclusive is a feature-exclusive one.
            if (this.m_supportedFeatureInfoDict.TryGetValue(featureId, out exclusivityInfo))
            {
                return new FeatureInfo(module, featureId, 0, 0, infoProvider, new ReadOnlyCollection<string>(new List<string>()), FeatureObjectType.FeatureExclusive, exclusivityInfo);
            }
            return new FeatureInfo(module, featureId, 0, 0, infoProvider, new ReadOnlyCollection<string>(new List<string>()), FeatureObjectType.Generic);
        }

        private SubFeatureInfo PopulateSubFeatureInformation(DataRow drow, IFeatureElement parentFeatureElement)
        {
            SubFeatureInfo subFeatureInfo = new SubFeatureInfo(parentFeatureElement, parentFeatureElement.ModuleId, Convert.ToInt32(drow["Id"]), 0, 0,
                this.infoProviderManager.GetInfoProvider(parentFeatureElement.ModuleId), new ReadOnlyCollection<string>(new List<string>()), SubFeatureObjectType.Generic);
            subFeatureInfo.Name = Convert.ToString(drow["Name"]);
            return subFeatureInfo;
        }

        private ParameterInfo PopulateBasicParameterInformation(DataRow drow, IFeatureElement parentFeatureElement)
        {
            int parameterId = Convert.ToInt32(drow["ParameterKey"]);
            // A parameter whose values are an enumeration is shown with its display texts.
            ParameterObjectType objectType = this.jpoDpService.GetEnumerationValue(parameterId.ToString()).Count > 0 ? ParameterObjectType.Enumerable : ParameterObjectType.Generic;
            return new ParameterInfo(parentFeatureElement, parentFeatureElement.ModuleId, parameterId,
                this.infoProviderManager.GetInfoProvider(parentFeatureElement.ModuleId), new ReadOnlyCollection<string>(new List<string>()), objectType);
        }

        private void SetKernelProperties()
        {
            // Throws InvalidCastException if the kernel object does not implement IKernel, and
            // every constructor except the parameterless one reaches this line.
            IKernel kernel = (IKernel)this.m_kernel;
            // The service is cast to the concrete ECMServices type, so any other IECMServices
            // implementation fails here.
            this.m_ecmServices = (Torlalor.INSITE.Kernel.ECMServices.ECMServices)kernel.GetAutomationService(AutomationServices.ecmServices);
            // The features, sub-features and parameters are read from the kernel's metadata database.
            this.m_metadataServices = this.m_ecmServices.MetadataServices;
            this.m_databaseConnector = new DatabaseReader(this.m_metadataServices.GetFileName());
            this.m_logger = new EcmConfiguration.DataLogger();
            // The logger takes its system file path from the kernel, so it has to be created after
            // the kernel is set.
            this.m_logger.GetSystemFilesPath(kernel);
        }

        private void PopulateLogOptions()
        {
        }

        private void SetDataBasedOnMapId(ModuleInfo moduleInfo, bool refresh)
        {
        }

        private void PopulateModuleInfo(IModule module)
        {
            // The module's features are built anew from its ECU's features in the metadata.
            this.SetModuleBasedOnMapId(module.Id);
            ((Module)module).ClearFeatures();
            this.PopulateSupportedFeatures(module.Id);
            foreach (DataRow drow in this.Query(FeaturesQuery, module.Id))
            {
                this.PopulateFeaturesInfo(drow, module);
            }
        }

        private void PopulateFeaturesInfo(DataRow drow, IModule module)
        {
            int featureCode = Convert.ToInt32(drow["Id"]);
            // Only the feature asked for (or every feature) that the ECU supports.
            if ((this.m_featureId != FeatureIdentifier.All && featureCode != (int)this.m_featureId) || !this.IsFeatureSupported(featureCode))
            {
                return;
            }
            IFeature feature = module.Features.Add(this.PopulateBasicFeatureInformation(drow, module));
            this.CheckForSpecificFeaturesEx(feature);
            foreach (DataRow subFeatureRow in this.Query(SubFeaturesQuery, featureCode))
            {
                this.PopulateSubFeaturesInfo(subFeatureRow, feature);
            }
        }

        private void PopulateFeaturesInfo(int featureCode, IModule module)
        {
            foreach (DataRow drow in this.Query(FeatureQuery, featureCode))
            {
                this.PopulateFeaturesInfo(drow, module);
            }
        }

        /// <summary>
        /// The rows a query on the metadata database gives; none when there is no database.
        /// </summary>
        private IEnumerable<DataRow> Query(string query, params object[] values)
        {
            DataSet dataSet = this.m_databaseConnector.GetData(query, values);
            return dataSet == null || dataSet.Tables.Count == 0 ? Enumerable.Empty<DataRow>() : dataSet.Tables[0].Rows.Cast<DataRow>();
        }

        private void CheckForSpecificFeaturesEx(IFeature feature)
        {
        }

        private void PopulateSubFeaturesInfo(DataRow drow, IFeature parentFeature)
        {
            ISubFeature subFeature = parentFeature.SubFeatures.Add(this.PopulateSubFeatureInformation(drow, parentFeature));
            this.PopulateParameterDependenciesInfo(drow, subFeature);
        }

        private void PopulateSubFeatureDependenciesInfo(int subFeatureCode, ISubFeature subFeature)
        {
        }

        private void PopulateSubFeatureParameterDependenciesInfo(DataRow drow, int parameterID, ISubFeature subFeature)
        {
            subFeature.Parameters.Add(this.PopulateBasicParameterInformation(drow, subFeature));
        }

        private void PopulateParameterDependenciesInfo(int parameterID, ISubFeature subFeature)
        {
        }
        //This method will fill ParameterStatusInfoContainer for all the parameters of a subFeature
        private void PopulateParameterDependenciesInfo(DataRow drow, ISubFeature subFeature)
        {
            foreach (DataRow parameterRow in this.Query(SubFeatureParametersQuery, Convert.ToInt32(drow["Id"])))
            {
                this.PopulateSubFeatureParameterDependenciesInfo(parameterRow, Convert.ToInt32(parameterRow["ParameterKey"]), subFeature);
            }
        }

        private bool IsFeatureSupported(int featureCode)
        {
            // The metadata's ECU type of a module is its ECU id.
            return this.m_metadataServices.FeatureDefinitions.IsFeatureSupported(this.m_moduleId, featureCode);
        }

        private void PopulateExecutionLocation()
        {
        }

        private void PopulateWriteParamAttribute()
        {
        }

        private void PopulateSupportedFeatures(int moduleId)
        {
            this.m_supportedFeatureInfoDict = this.jpoDpService.IsFeatureExclusivityFeatureSupported()
                ? this.jpoDpService.GetFeatureExclusivityParameterData()
                : new Dictionary<int, List<FeatureExclusivityInfo>>();
        }

        private void AssociateFeaturesWithSubFeatures()
        {
            if (this.m_modules == null)
            {
                this.PopulateModulesInfo();
            }
            for (int index = 0; index < this.m_modules.Count; index++)
            {
                this.PopulateModuleInfo(this.m_modules[index]);
            }
        }

        private void UpdateVirtualParameterValue()
        {
        }

        private List<ModuleInfo> GetModulesInformation()
        {
            this.m_systemName = this.jpoDpService.SystemName;
            return this.jpoDpService.ReadModuleInfo();
        }

        private List<ModuleInfo> GetSmartDevicesInformation()
        {
            return this.jpoDpService.ReadSmartDeviceInfo();
        }

        private bool CheckSupportInformation(int featureCode)
        {
            return true;
        }
        #endregion [Private Methods]

        public FeaturesAndParametersDataOM(object kernel)
        {
            this.m_kernel = kernel;
            this.SetKernelProperties();
        }

        /// <summary>
        /// Sets Kernel Object
        /// </summary>
        /// <param name="kernel"></param>
        public FeaturesAndParametersDataOM(object kernel, string connectionId)
        {
            this.m_kernel = kernel;
            // An empty connection id skips Initilize, so no info provider is created and Cleanup
            // has nothing to dispose; a null id throws here before the kernel services are read.
            if (connectionId.Length > 0)
            {
                // Runs before SetKernelProperties, so the data reader exists before the ECM
                // services and logger are set up.
                this.Initilize(m_kernel, connectionId);
            }
            this.SetKernelProperties();
            this.PopulateExecutionLocation();
            this.PopulateLogOptions();
        }

        /// <summary>
        /// Sets Kernel Object
        /// </summary>
        /// <param name="kernel"></param>
        public FeaturesAndParametersDataOM(object kernel, string templateFilePath, bool templateEditorMode)
        {
            TemplateEditorMode = templateEditorMode;
            // An empty path leaves m_templateFilePath empty, which later makes
            // PopulateTemplateEditorData turn template editor mode off; a null path throws here.
            if (templateFilePath.Length > 0)
            {
                m_templateFilePath = templateFilePath;
            }
            this.m_kernel = kernel;
            // Kernel services may not be loaded yet in a template session, so this wrapper retries
            // after loading them instead of calling SetKernelProperties directly.
            SetkernalForTempPath();
            this.PopulateExecutionLocation();
        }


        private void SetkernalForTempPath()
        {
            try
            {
                this.SetKernelProperties();
            }
            catch (Exception ex)
            {
                // Only a template editor session recovers from a failed service lookup; otherwise
                // the exception is rethrown to the caller.
                if (TemplateEditorMode)
                {
                    // The logger may not exist yet if the failure happened before it was created,
                    // hence the null-conditional call.
                    m_logger?.Log("SetkernalForTempPath " + ex.Message, MessageType.WRN);
                    IKernel kernel = (IKernel)m_kernel;
                    // Common services are loaded before ECM services, then the lookup is repeated;
                    // a second failure here is not caught and leaves the constructor.
                    kernel.LoadAutomationServices(AutomationServices.Common, null);
                    kernel.LoadAutomationServices(AutomationServices.ecmServices, null);
                    // Creates a fresh logger again, so any logger built before the first failure
                    // is replaced.
                    SetKernelProperties();
                }
                else
                {
                    throw;
                }
            }
        }

        public FeaturesAndParametersDataOM()
        {
        }

        /// <summary>
        /// Object Dispose.      
        /// </summary>
        protected override void CleanUp()
        {
            // The reader exists only when Initilize ran with a non-empty connection id.
            if (jpoDpService != null)
            {
                jpoDpService.UnInitilize();
            }
            if (m_databaseConnector != null)
            {
                m_databaseConnector.Dispose();
            }
        }

        #region Properties
        public FeatureIdentifier FeatureId
        {
            get => m_featureId;
            set => m_featureId = value;
        }

        public IModules Modules => m_modules;
        public IModules SmartDevices => m_Smarts;

        public string SystemName => m_systemName;

        #endregion

        #region Public Methods
        /// <summary>
        /// call this setkernel at the beginning
        /// </summary>
        /// <param name="kernel"></param>
        public void SetKernel(object kernel)
        {
            // The kernel is stored before SetKernelProperties, which reads it from the field.
            this.m_kernel = kernel;
            this.SetKernelProperties();
        }

        public void SetMapId(MapId mapId)
        {
            m_mapId = mapId;
        }

        /// <summary>
        /// Processing raw binary data extracted from the ECM and
        /// placing them into the corresponding structures based on features id;
        /// </summary>
        /// <param name="featureId">Represents the features id to identify the features for which data to beprocessed.</param>
        public void PopulateData(FeatureIdentifier featureId)
        {
            // The feature id is stored first because the steps below build their data for it.
            this.m_featureId = featureId;
            // Resets the version so it is read again for the new feature set.
            this.m_versionNumber = null;
            this.UpdateVirtualParameterValue();  //virtual param gets updated here itself
            // Specific features are added before the association step so that they are linked to
            // their sub-features too.
            this.AddMSpecificFeatures();
            this.AssociateFeaturesWithSubFeatures();
        }

        public void PopulatePrintData(FeatureIdentifier featureId, int moduleID)
        {
            // Only the one module is built, with the feature asked for.
            this.m_featureId = featureId;
            if (this.m_modules == null)
            {
                this.PopulateModulesInfo();
            }
            for (int index = 0; index < this.m_modules.Count; index++)
            {
                if (this.m_modules[index].Id == moduleID)
                {
                    this.PopulateModuleInfo(this.m_modules[index]);
                }
            }
        }

        /// <summary>
        /// Parse Template Data
        /// </summary>
        public void PopulateTemplateEditorData()
        {
            // Without a template file there is nothing to parse, so the session falls back to
            // non-template mode rather than building features.
            if (m_templateFilePath != string.Empty)
            {
                this.AddMSpecificFeatures();
                this.AssociateFeaturesWithSubFeatures();

                // Template data always starts from the first module.
                m_moduleIndex = 0;
                // A map id of zero means none was set through SetMapId, so the modules keep their
                // current map.
                if (m_mapId != 0)
                {
                    IModules pPartial = m_modules;
                    // The cast assumes m_modules is a Modules; a null m_modules or another
                    // implementation fails here.
                    Modules pModulesPartial = (Modules)pPartial;
                    pModulesPartial.MapId = m_mapId;
                }
            }
            else
            {
                TemplateEditorMode = false;
            }
        }

        /// <summary>
        /// Refresh features and parameters data object model.
        /// </summary>
        /// <param name="readFromECM">
        /// Represents Whether to read parameter values from ecm.
        /// True  : Read from ECM and store it in container.
        /// False : Do not read from ECM.
        /// </param>

        public void RefreshDataOM(bool readFromECM)
        {
            // Repopulate whole data to Model.
            this.AssociateFeaturesWithSubFeatures();
        }

        /// <summary>
        /// Used to refresh the FPOM for the selected module(Used for Multiple Module)
        /// </summary>
        /// <param name="selectedModuleID"></param>
        /// <param name="readFromECM"></param>
        public void RefreshModule(int selectedModuleID, bool readFromECM)
        {
            for (int index = 0; this.m_modules != null && index < this.m_modules.Count; index++)
            {
                if (this.m_modules[index].Id == selectedModuleID)
                {
                    this.SetModuleBasedOnMapId(selectedModuleID);
                    this.m_modules[index].RefreshModule(readFromECM);
                    // The module's parameters are read again too (from the ECM when readFromECM is set).
                    foreach (Parameter parameter in ((Module)this.m_modules[index]).ListParameters)
                    {
                        parameter.RefreshElement(false, readFromECM);
                    }
                }
            }
        }

        /// <summary>
        /// Writes the values to the template file: each parameter with the id (and each feature and
        /// sub-feature it enables) takes its value. The template is saved in place, or on save-as
        /// under the new name (beside it unless a full path), which later writes then go to.
        /// </summary>
        void IFeaturesAndParametersDataOM.PerformWriteToTemplate(int moduleId, Dictionary<string, object> templateDataToWrite, bool bSaveAs, string newTemplateName)
        {
            XmlDocument template = new XmlDocument { XmlResolver = null };
            using (Stream templateStream = Kernel.ImageServicesPreGTIS45.Utilities.ExtractFile(m_templateFilePath))
            {
                template.Load(templateStream);
            }
            foreach (XmlElement element in template.GetElementsByTagName("*"))
            {
                string parameterId = element.Name == "Parameter" ? element.GetAttribute("ID") : element.GetAttribute("EnableId");
                if (templateDataToWrite.ContainsKey(parameterId))
                {
                    element.SetAttribute("V", Convert.ToString(templateDataToWrite[parameterId], CultureInfo.InvariantCulture));
                }
            }
            if (bSaveAs)
            {
                m_templateFilePath = Path.Combine(Path.GetDirectoryName(m_templateFilePath), newTemplateName);
            }
            template.Save(m_templateFilePath);
            Kernel.ImageServicesPreGTIS45.Utilities.CompressFile(m_templateFilePath);
        }

        /// <summary>
        /// Saves the template (under the new name on save-as) with no values changed.
        /// </summary>
        void IFeaturesAndParametersDataOM.PerformWriteToTemplateOnSaveAs(int moduleId, bool bSaveAs, string newTemplateName)
        {
            ((IFeaturesAndParametersDataOM)this).PerformWriteToTemplate(moduleId, new Dictionary<string, object>(), bSaveAs, newTemplateName);
        }

        /// <summary>
        /// Writes the new values provided by reading the binary data and converting it into the corresponding data structure.
        /// </summary>
        /// <param name="moduleId">Represents module id for which Inernal Use Only values are to be written</param>
        /// <param name="writeData">Represents Container for writing the data on to ECM</param>
        public ReadOnlyCollection<string> PerformWrite(int moduleId, Dictionary<string, object> writeData)
        {
            // Logged as a warning so that it shows up at the default log level.
            m_logger?.Log("DEVECUWRITE PerformWrite in flow ", MessageType.WRN);
            // A new list for each call keeps errors from earlier writes out of this result.
            List<string> error_ID_list = new List<string>();            // Clear the Error ID list when a new flow is in place
            // Parameter 3352 is the element whose methods check and perform the write; if it is
            // not found, nothing is written and an empty list is returned.
            Parameter fnpElement = FindFnPElement(moduleId, 3352) as Parameter;
            if (fnpElement != null)
            {
                // Check if ECM will enable these parameters
                bool saveErrorList = fnpElement.if_Ecm_Can_Enable_if_ROS_0(writeData, moduleId, null, error_ID_list);
                if (saveErrorList == false)
                {
                    // Write
                    fnpElement.Write(writeData, moduleId, null, error_ID_list);
                }
                // The caller's dictionary is emptied whether or not the write ran, but only when
                // the element is found.
                writeData.Clear();
            }
            // The list is wrapped read-only so callers cannot change the reported error ids.
            var pError_ID_list = new ReadOnlyCollection<string>(error_ID_list);
            return pError_ID_list;
        }

        /// <summary>
        /// CommitSystemIdDataplate
        /// </summary>
        /// <param name="moduleId"></param>
        /// <param name="kernel"></param>
        public void CommitSystemIdDataplate(int moduleId, object kernel)
        {
            // The parameters of the module's system ID and dataplate feature whose desired value
            // was changed are written, and read again from the ECM.
            var changed = new List<Parameter>();
            for (int index = 0; this.m_modules != null && index < this.m_modules.Count; index++)
            {
                foreach (Parameter parameter in ((Module)this.m_modules[index]).ListParameters)
                {
                    if (this.m_modules[index].Id == moduleId && FeatureOf(parameter.Parent).Id == (int)FeatureIdentifier.SystemIDDataPlateGTIS45 && parameter.DesiredValue != parameter.Value)
                    {
                        changed.Add(parameter);
                    }
                }
            }
            this.PerformWrite(moduleId, changed.ToDictionary(parameter => parameter.Id.ToString(CultureInfo.InvariantCulture), parameter => (object)parameter.DesiredValue));
            changed.ForEach(parameter => parameter.RefreshElement(false, true));
        }

        /// <summary>
        /// The feature a feature element belongs to.
        /// </summary>
        private static IFeature FeatureOf(IFeatureElement element)
        {
            return element as IFeature ?? FeatureOf(((ISubFeature)element).ParentFeature);
        }

        /// <summary>
        /// Function To retrieve any ParameterId
        /// </summary>
        /// <param name="moduleId">integer Module Id</param>
        /// <param name="parameterId">integer Parameter Id</param>
        /// <returns>FnpElement if found else null</returns>
        public IFnPElement FindFnPElement(int moduleId, int parameterId)
        {
            for (int index = 0; this.m_modules != null && index < this.m_modules.Count; index++)
            {
                if (this.m_modules[index].Id == moduleId)
                {
                    return this.FindFnPElement(this.m_modules[index], parameterId);
                }
            }
            return null;
        }

        /// <summary>
        /// To Initialize things
        /// </summary>
        /// <param name="kernel">IKernel</param>
        /// <param name="connectionId">connectionId</param>
        public void Initilize(object kernel, string connectionId)
        {
            // The kernel must implement IKernel, or the cast throws before any provider is
            // created.
            infoProviderManager = new InfoProviderManager((IKernel)kernel, connectionId);
            // Provider index 0 is taken to be the data reader; the cast fails if it is some other
            // type.
            jpoDpService = (Helper.Interfaces.IDataReader)infoProviderManager.GetAnInfoProvider(0);
        }

        #endregion Public Methods

        #region Private Functions

        private void ResetDataOM()
        {
            this.m_modules = null;
            this.m_Smarts = null;
            this.m_supportedFeatureInfoDict.Clear();
        }

        private IFnPElement FindFnPElement(IModule mdl, int parameterId)
        {
            for (int index = 0; index < mdl.Features.Count; index++)
            {
                IFnPElement element = this.FindFnPElement(mdl.Features[index], parameterId);
                if (element != null)
                {
                    return element;
                }
            }
            return null;
        }

        private IFnPElement FindFnPElement(IFeature fet, int parameterId)
        {
            for (int index = 0; index < fet.SubFeatures.Count; index++)
            {
                IFnPElement element = this.FindFnPElement(fet.SubFeatures[index], parameterId);
                if (element != null)
                {
                    return element;
                }
            }
            return null;
        }

        private IFnPElement FindFnPElement(ISubFeature subFet, int parameterId)
        {
            // A sub-feature's parameters are searched before its nested sub-features.
            IFnPElement element = this.FindFnPElementInParameters(subFet, parameterId);
            for (int index = 0; element == null && index < subFet.SubFeatures.Count; index++)
            {
                element = this.FindFnPElement(subFet.SubFeatures[index], parameterId);
            }
            return element;
        }

        private IFnPElement FindFnPElementInParameters(ISubFeature subFet, int parameterId)
        {
            for (int index = 0; index < subFet.Parameters.Count; index++)
            {
                if (subFet.Parameters[index].Id == parameterId)
                {
                    return subFet.Parameters[index];
                }
            }
            return null;
        }

        #endregion
    }
}
