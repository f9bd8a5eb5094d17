/*
 * Implements the model behind the features-and-parameters add-in, which callers reach through
 * IFnPModel and IModelEventPublisher. Initialize stores the kernel and shell. Most connection
 * queries then cast the kernel to IConnections and answer from it: connection type, password
 * level, idle state, customer GTIS level flags and the communications lock. They fall back to a
 * default when the kernel is missing or is not IConnections. PrepareFnPDataObject builds the
 * features data object model from that kernel, shares it through Helper.DataOM and raises
 * FeatureDataAvailable or ErrorInFnPModel, so Initialize has to run first. Template saves and
 * sends to the ECM go through an ISendToECM created per call, and template saves can ask the user
 * through Windows message boxes first.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Windows.Forms;

using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.RequirementID;

using ECMSERVICESAPILib;
using INFOSERVICEAPILib;

using Torlalor.INSITE.MessageLogger;
using Torlalor.Insite.AddIns.FeaturesAndParameters.Interfaces;
using Torlalor.Insite.AddIns.FeaturesAndParameters.Model.Tooltip;

using Torlalor.INSITE.CNL.Logging;
using Torlalor.INSITE.CNL.Exceptions;
using Torlalor.INSITE.CNL.Security;
using Torlalor.INSITE.CNL.Localization;

using Torlalor.INSITE.CNL.Factory.ClientDataOM.Interfaces;
using Torlalor.INSITE.CNL.Factory.ClientDataOM;
using Torlalor.INSITE.CNL.Factory;

using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Interfaces;
using Torlalor.INSITE.Kernel.ECMServicesAPI.Interfaces;
// Both interface namespaces above declare an IDataReader; the model's is the add-in's.
using IDataReader = Torlalor.Insite.AddIns.FeaturesAndParameters.Interfaces.IDataReader;
// The message logger declares a MessageBox too; the model shows the Windows one.
using MessageBox = System.Windows.Forms.MessageBox;


namespace Torlalor.Insite.AddIns.FeaturesAndParameters.Model {
    /// <summary>
    /// Built with only the tool security context; the kernel arrives later through Initialize.
    /// Nearly every member is an explicit interface implementation, so it can only be called
    /// through an IFnPModel or IModelEventPublisher reference.
    /// </summary>
    public sealed class FnPModel : IFnPModel, IModelEventPublisher {

        private static FnPModel singleton = null;
        private IDataReader mDataReader = null;
        /// <summary>
        /// Backing delegate for IModelEventPublisher.FeatureDataAvailable; PrepareFnPDataObject
        /// raises it only after the model is built and populated without an exception.
        /// </summary>
        private event EventHandler onFeatureDataAvailable = null;
        /// <summary>
        /// Backing delegate for IModelEventPublisher.ErrorInFnPModel; PrepareFnPDataObject raises
        /// it in place of FeatureDataAvailable when building or populating throws.
        /// </summary>
        private event EventHandler onErrorInFnPModel = null;

        /// <summary>
        /// Null until PrepareFnPDataObject succeeds, and set back to null by a failed build and by
        /// RefreshDataOM, so whatever GetFnPDataObject returns may be null.
        /// </summary>
        private IFeaturesAndParametersDataOM dataOMFnP = null;

        // The current ECM connection
        private object kernel = null;
        private object shell = null;

        private string isGTISParameterValue;
        /// <summary>
        /// Set by the constructor. GetCurrentToolLevel returns an empty name when it is null, and
        /// HasUserRights reads its ToolCannotWriteToHardware flag.
        /// </summary>
        ToolSecurity securityContext;
        private ITooltipProvider tooltipProvider = null;
        /// <summary>
        /// Read by GetModuleId, which takes a module identifier from a position only when the entry
        /// there equals the module expected at that position.
        /// </summary>
        private List<int> FnPFeaturesList = new List<int>();

        private object writeValue = null;

        public const int _tistokenGTIS46 = 1010662;
        /// <summary>
        /// Set by TemplateSaveOrSaveAs to the requested name before that name is formatted into the
        /// overwrite prompts.
        /// </summary>
        private string templateName;

        /// <summary>
        /// Nothing else is set up here. Until Initialize supplies a kernel, every kernel-based
        /// query returns its default: null lock, ConnectionType.None, no password level, idle, no
        /// OEM or GHG flags.
        /// </summary>
        public FnPModel(ToolSecurity toolSecurity)
        {
            this.securityContext = toolSecurity;
        }
        /// <summary>
        /// Data Reader
        /// </summary>
        IDataReader IFnPModel.DataReader
        {
            get { return mDataReader; }
        }

        public string IsGTISParameterValue
        {
            get
            {
                return isGTISParameterValue;
            }
            set
            {
                isGTISParameterValue = value;
            }
        }
        /// <summary>
        /// This method clears any existing FNP data in the data model.
        /// </summary>
        void IFnPModel.ClearDataOM()
        {
            // The guard makes clearing a no-op before any build, after a failed build and after
            // RefreshDataOM, when no model is held.
            if (dataOMFnP != null)
            {
                dataOMFnP.ClearFeatures();
            }
        }

        Torlalor.INSITE.CNL.Help.IContextSensitiveHelpProvider IFnPModel.GetContextSensitiveHelpProvider()
        {
            return null;
        }

        ICommunicationsLock IFnPModel.GetCommunicationLock()
        {
            // The as-cast yields null both when kernel is null and when it does not implement
            // IConnections, so in either case callers get a null lock and must check for it.
            if ((kernel as IConnections) != null)
            {
                IConnections connectionContext = kernel as IConnections;

                return connectionContext.CommunicationsLock;
            }
            else
            {
                return null;
            }
        }

        ConnectionType IFnPModel.GetConnectionType(string connectionId)
        {
            if (kernel as IConnections != null)
            {
                IConnections connectionContext = kernel as IConnections;
                // connectionId must be a ConnectionsEnum member name or a numeric string.
                // Otherwise Enum.Parse throws.
                ConnectionsEnum connectionsEnum = (ConnectionsEnum)Enum.Parse(typeof(ConnectionsEnum), connectionId);
                ConnectionTypesEnum connTypesEnum = connectionContext.GetConnectionType((ConnectionsEnum)connectionsEnum);
                // The cast maps by underlying number, not by name, so ConnectionType has to use
                // the same values as ConnectionTypesEnum for the result to mean the same
                // connection type.
                return (ConnectionType)connTypesEnum;
            }
            else
            {
                // None is no connection.
                return ConnectionType.None;
            }
        }

        ECMPasswordType IFnPModel.GetCurrentPasswordLevel()
        {
            // None is no password level.
            ECMPasswordType passwordLevel = ECMPasswordType.None;

            if (kernel as IConnections != null)
            {
                IConnections connectionContext = kernel as IConnections;

                // The level comes from PC_PasswordLevel when ConnectionType equals 3 and from
                // PasswordLevel for every other value; both pass through
                // Helper.ConvertToECMPasswordLevel.
                if (connectionContext.ConnectionType == 3)
                {
                    passwordLevel = Helper.ConvertToECMPasswordLevel(connectionContext.PC_PasswordLevel);
                }
                else
                {
                    passwordLevel = Helper.ConvertToECMPasswordLevel(connectionContext.PasswordLevel);
                }
            }

            return passwordLevel;
        }

        string IFnPModel.GetCurrentToolLevel()
        {
            string toolLevelName = "";

            if (securityContext != null)
            {
                toolLevelName = securityContext.SecurityLevelName;
            }

            return toolLevelName;
        }

        EngineType IFnPModel.GetEngineType()
        {
            // Reports the engine type converted from EngineTypes.ILE_EDC7 on every call, whatever
            // kernel or connection is current.
            return Helper.ConvertToEngineType(EngineTypes.ILE_EDC7);
        }

        IFeaturesAndParametersDataOM IFnPModel.GetFnPDataObject()
        {
            return dataOMFnP;
        }

        private bool CheckForGTISToken(int moduleID, int selectedId)
        {
            return true;
        }

        float IFnPModel.GetPrecission(IFnPElement element, int moduleType)
        {
            return 0;
        }

        bool IFnPModel.HasUserRights()
        {
            // Write rights are the inverse of ToolCannotWriteToHardware, so a tool barred from
            // writing to hardware reports no user rights.
            return !securityContext.ToolCannotWriteToHardware;
        }

        bool IFnPModel.IsEngineIdle()
        {
            if (kernel as IConnections != null)
            {
                IConnections connectionContext = kernel as IConnections;
                // The idle state is only read when ConnectionType equals 3. Every other connection
                // type, and a kernel that is not IConnections, falls through and reports the
                // engine as idle.
                if (connectionContext.ConnectionType == 3)
                {
                    // The product comm link is cast to IFdu, and the value is read from the
                    // "ECM_IdleState" item of the "Manage PC" resource. A link that is not an IFdu
                    // throws InvalidCastException here.
                    IFdu fduApiObj = (IFdu)connectionContext.ProductCommLink;
                    Resource resource = fduApiObj.Resources["Manage PC"];
                    InfoItem idleInfoItem = resource.Items["ECM_IdleState"];
                    // The value has to come back as a boxed double or the unboxing cast throws.
                    // Truncating to uint means 0.7 becomes 0 and counts as idle, while 1.0 reports
                    // not idle.
                    double engineMode = (double)idleInfoItem.GetValue();
                    if ((uint)engineMode != 0)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        bool IFnPModel.IsOEMAvailable()
        {
            bool isOEMLevelAvailable = false;

            if (kernel != null)
            {
                // A null kernel and a kernel that is not IConnections both leave the flag false.
                IConnections connectionContext = kernel as IConnections;

                if (connectionContext != null)
                {
                    // The current connection is converted with Convert.ToInt32 and cast to
                    // ConnectionsEnum to get the customer information for that connection. The
                    // next five methods repeat this lookup and differ only in which GTISLevels
                    // flag they return.
                    OEMCustomer customerInfo = connectionContext.GetCustomerInformation((ConnectionsEnum)Convert.ToInt32(connectionContext.CurrentConnection));
                    isOEMLevelAvailable = customerInfo.GTISLevels.IsOEMLevelPresent;
                }
            }

            return isOEMLevelAvailable;
        }

        bool IFnPModel.IsOEM2Available()
        {
            bool isOEM2LevelAvailable = false;

            if (kernel != null)
            {
                IConnections connectionContext = kernel as IConnections;

                if (connectionContext != null)
                {
                    OEMCustomer customerInfo = connectionContext.GetCustomerInformation((ConnectionsEnum)Convert.ToInt32(connectionContext.CurrentConnection));
                    // Same customer lookup as IsOEMAvailable, but only the OEM2 level flag is
                    // read.
                    isOEM2LevelAvailable = customerInfo.GTISLevels.IsOEM2LevelPresent;
                }
            }

            return isOEM2LevelAvailable;
        }

        bool IFnPModel.IsGHGIdleShutdownAvailable()
        {
            bool isGHGIdleShutdownAvailable = false;

            if (kernel != null)
            {
                IConnections connectionContext = kernel as IConnections;

                if (connectionContext != null)
                {
                    OEMCustomer customerInfo = connectionContext.GetCustomerInformation((ConnectionsEnum)Convert.ToInt32(connectionContext.CurrentConnection));
                    // Same lookup; the answer is the GHG idle shutdown flag of the current
                    // connection's GTIS levels.
                    isGHGIdleShutdownAvailable = customerInfo.GTISLevels.GHGIdleShutdown;
                }
            }

            return isGHGIdleShutdownAvailable;
        }

        bool IFnPModel.IsGHGVehicleSpeedLimiterAvailable()
        {
            bool isGHGVehicleSpeedLimiterAvailable = false;

            if (kernel != null)
            {
                IConnections connectionContext = kernel as IConnections;

                if (connectionContext != null)
                {
                    OEMCustomer customerInfo = connectionContext.GetCustomerInformation((ConnectionsEnum)Convert.ToInt32(connectionContext.CurrentConnection));
                    // Same lookup; the answer is the GHG vehicle speed limiter flag.
                    isGHGVehicleSpeedLimiterAvailable = customerInfo.GTISLevels.GHGVehicleSpeedLimiter;
                }
            }

            return isGHGVehicleSpeedLimiterAvailable;
        }

        bool IFnPModel.IsGHGPowertrainAvailable()
        {
            bool isGHGPowertrainAvailable = false;

            if (kernel != null)
            {
                IConnections connectionContext = kernel as IConnections;

                if (connectionContext != null)
                {
                    OEMCustomer customerInfo = connectionContext.GetCustomerInformation((ConnectionsEnum)Convert.ToInt32(connectionContext.CurrentConnection));
                    // Same lookup; the answer is the GHG powertrain flag.
                    isGHGPowertrainAvailable = customerInfo.GTISLevels.GHGPowertrain;
                }
            }

            return isGHGPowertrainAvailable;
        }

        bool IFnPModel.IsGHGLowIdleAvailable()
        {
            bool isGHGLowIdleAvailable = false;

            if (kernel != null)
            {
                IConnections connectionContext = kernel as IConnections;

                if (connectionContext != null)
                {
                    OEMCustomer customerInfo = connectionContext.GetCustomerInformation((ConnectionsEnum)Convert.ToInt32(connectionContext.CurrentConnection));
                    // Same lookup; the answer is the GHG low idle flag.
                    isGHGLowIdleAvailable = customerInfo.GTISLevels.GHGLowIdle;
                }
            }

            return isGHGLowIdleAvailable;
        }

        /// <summary>
        /// This method is called to pass parameter data that may be needed
        /// to prepare the FNP DataOM.
        /// </summary>
        /// <param name="value"></param>
        void IFnPModel.PrepareFnPDataObject(object value)
        {
            // value is the connection id: the data object model is built from the kernel's
            // metadata and data services with all the features of its modules.
            try
            {
                dataOMFnP = new FeaturesAndParametersDataOM(kernel, Convert.ToString(value));
                dataOMFnP.PopulateData(Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Enums.FeatureIdentifier.All);
                // Helper.DataOM is assigned only after PopulateData returns, so when construction
                // or population throws, Helper keeps whatever model it held before this call.
                Helper.DataOM = dataOMFnP;
            }
            catch (Exception)
            {
                // Any exception discards the partial model, raises ErrorInFnPModel and returns
                // without rethrowing. FeatureDataAvailable therefore fires only for a fully
                // populated model, and callers learn of failures only through the event.
                dataOMFnP = null;
                onErrorInFnPModel?.Invoke(this, EventArgs.Empty);
                return;
            }
            // The null-conditional invoke skips raising when no handler is subscribed.
            onFeatureDataAvailable?.Invoke(this, EventArgs.Empty);
        }

        void IFnPModel.PrepareTemplateEditorDataObject(object value) { }

        void IFnPModel.PrepareFnPPrintDataObject(object kernel, string connectionId, int moduleID, int featureID) { }


        /// <summary>
        /// This method discards the current FNP DataOM.
        /// </summary>
        void IFnPModel.RefreshDataOM(bool readFromECM)
        {
            // Dropping the reference makes GetFnPDataObject return null until PrepareFnPDataObject
            // runs again. Helper.DataOM still refers to the previous model.
            dataOMFnP = null;
        }

        void IFnPModel.RefreshModule(int selectedModuleID, bool readFromECM)
        {
        }

        void IFnPModel.TemplateSaveOrSaveAs(Dictionary<int, Dictionary<string, object>> moduleIdMap, bool bSaveAs, string newTemplateName)
        {
            templateName = newTemplateName;
            ISendToECM sendtoECM = SendToECMFactory.CreateInstance();

            // A lookup result equal to its own key counts as the template not existing. For the
            // name "Idle", a result of exactly "Info_TemplateDoesNotExists_Idle" sends the values
            // after the rule check with no prompt.
            if (AddInLocalizer.GetString(string.Concat("Info_TemplateDoesNotExists_", newTemplateName).ToString()) == "Info_TemplateDoesNotExists_" + newTemplateName)
            {
                sendtoECM.CheckRulesAndSend(moduleIdMap);
            }
            else
            {
                // For an existing name the user is asked first. On Yes the user is warned, then
                // the rules are checked and the values sent; on No nothing is sent.
                if (MessageBox.Show(StringUtil.GetString("Info_TemplateExists", templateName), "Information", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // The template name is formatted into the localized overwrite warning, which
                    // is shown before CheckRulesAndSend runs.
                    string message = string.Format(StringUtil.GetString("Template_OverWriteWarning"), templateName);
                    MessageBox.Show(message, "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    sendtoECM.CheckRulesAndSend(moduleIdMap);
                }
            }
        }

        Dictionary<int, List<string>> IFnPModel.SendToECM(Dictionary<int, Dictionary<string, object>> moduleIdMap)
        {
            ISendToECM sendtoECM = SendToECMFactory.CreateInstance();
            // Unlike TemplateSaveOrSaveAs, no dialogs are shown; the warnings come back keyed by
            // module id exactly as SendAndRetrieveWarnings produced them.
            Dictionary<int, List<string>> moduleWarningMap = sendtoECM.SendAndRetrieveWarnings(moduleIdMap);
            return moduleWarningMap;
        }

        void IFnPModel.ShowKeyOffMessage()
        {
            // The localized tool name is formatted into the key-off message, so the dialog names
            // the features-and-parameters tool.
            string message = StringUtil.GetString("KeyOffMsg", AddInLocalizer.GetString("Tools_FeaturesAndParameters"));
            string caption = StringUtil.GetString("InformationStr");
            MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        ITooltipProvider IFnPModel.TooltipProvider
        {
            get { return tooltipProvider; }
        }

        void IFnPModel.Initialize(object kernel, object shell)
        {
            // This overload has to run before PrepareFnPDataObject and the kernel-based queries.
            // Calling it again replaces the connection those queries consult, but does not rebuild
            // an existing data model.
            this.kernel = kernel;
            this.shell = shell;
        }

        void IFnPModel.Initialize(Object kernel, Object shell, String templateFilePath)
        {
        }

        int IFnPModel.GetParentModuleId()
        {
            int parentModuleId = 0;
            return parentModuleId;
        }

        /// <summary>
        /// Index 1 to 3 yields the ECM, transmission or aftertreatment id where FnPFeaturesList
        /// holds that module at the index. Every other index, one the list does not hold, and any
        /// mismatch, yields the ECM id.
        /// </summary>
        int IFnPModel.GetModuleId(int index)
        {
            int moduleId = (int)Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Enums.FeatureIdentifier.ECM;

            // Indices at or beyond Count return ECM before the list is indexed, which keeps the
            // indexer from throwing. Negative indices pass this check but reach the default case
            // without a list read.
            if (index >= this.FnPFeaturesList.Count)
            {
                return moduleId;
            }

            switch (index)
            {
                case 1:
                    {
                        // moduleId already holds ECM, so index 1 yields ECM whether or not the
                        // entry matches.
                        if (this.FnPFeaturesList[index] == (int)Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Enums.FeatureIdentifier.ECM)
                            moduleId = (int)Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Enums.FeatureIdentifier.ECM;
                        break;
                    }
                case 2:
                    {
                        // For example, a list holding Transmission at position 2 yields
                        // Transmission for index 2; any other value there leaves ECM.
                        if (this.FnPFeaturesList[index] == (int)Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Enums.FeatureIdentifier.Transmission)
                            moduleId = (int)Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Enums.FeatureIdentifier.Transmission;
                        break;
                    }
                case 3:
                    {
                        if (this.FnPFeaturesList[index] == (int)Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Enums.FeatureIdentifier.Aftertreatment)
                            moduleId = (int)Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Enums.FeatureIdentifier.Aftertreatment;
                        break;
                    }
                default:
                    {
                        moduleId = (int)Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Enums.FeatureIdentifier.ECM;
                        break;
                    }
            }

            return moduleId;
        }

        object IFnPModel.Kernel
        {
            get { return this.kernel; }
        }


        bool IFnPModel.IsConnectionLost()
        {
            bool connLost = false;

            if (kernel as IConnections != null)
            {
                IConnections connectionContext = kernel as IConnections;

                // Reports lost when isConnectionAlive returns false. Without an IConnections
                // kernel it reports not lost; with one, CommunicationsLock is dereferenced and
                // must not be null.
                connLost = !connectionContext.CommunicationsLock.isConnectionAlive();
            }

            return connLost;
        }

        int IFnPModel.GetDecimalPrecission(int parameterId, int moduleType)
        {
            return 0;
        }

        object IFnPModel.GetRawValueFromDisplayValue(string parameterId, string displayValue, string moduleID)
        {
            return null;
        }

        IFnPElement IFnPModel.GetParentFeatureElement(IFnPElement element)
        {
            IFnPElement parentElement = null;
            return parentElement;
        }

        List<string> IFnPModel.CheckFnPRules(IFnPElement element)
        {
            List<string> ruleCheckMessages = null;

            return ruleCheckMessages;
        }

        string IFnPModel.GetLocalizedString(int stringId)
        {
            return null;
        }

        int IFnPModel.GetEnumerationId(int parameterId, int moduleType)
        {
            return 0;
        }
        int IFnPModel.GetDetectType() 
        {
            return 0;
        }

        event EventHandler IModelEventPublisher.FeatureDataAvailable
        {
            // The accessors forward to the private delegates, so handlers added through
            // IModelEventPublisher are the ones PrepareFnPDataObject raises.
            add { onFeatureDataAvailable += value; }
            remove { onFeatureDataAvailable -= value; }
        }

        event EventHandler IModelEventPublisher.ErrorInFnPModel
        {
            add { onErrorInFnPModel += value; }
            remove { onErrorInFnPModel -= value; }
        }

        List<string> VerifyParameterData(int tableId, Dictionary<string, object> tableIdMap)
        {
            // Collects localized warnings for combinations of parameters within one table. Table
            // ids other than 5 and 42 return an empty list, and several warnings can pile up in
            // the order of the checks.
            List<string> warningMessageStringList = new List<string>();

            // Check the parameters in the Limiting List as well
            switch (tableId)
            {
                case 5: // CommandedThrottle
                    {
                        IGTISRequirementID idMapResource = Resources.GetGTISRequirementIDResource();
                        // The requirement id resource turns the numeric ids into the map keys.
                        // Every key read in this method has to be present in tableIdMap, or the
                        // indexer throws KeyNotFoundException.
                        int commandedMinimum = (int)Helper.ConvertFnPDatatoRawValue(tableIdMap[idMapResource.IDtoString(0xA080400F)] as IFnPElement);
                        int commandedMaximum = (int)Helper.ConvertFnPDatatoRawValue(tableIdMap[idMapResource.IDtoString(0xA080400E)] as IFnPElement);
                        // Only the first cell of each limiting matrix is checked, and each raw
                        // value is truncated to int.
                        int limitedMaximum = (int)Helper.ConvertFnPDatatoRawValue(((IFnPDoubleMatrix)tableIdMap["LimThrottlePctMaxValue"] as IFnPDoubleMatrix)[0][0]);
                        int limitedRPM = (int)Helper.ConvertFnPDatatoRawValue(((IFnPDoubleMatrix)tableIdMap["LimThrottlePctMaxRPM"] as IFnPDoubleMatrix)[0][0]);

                        // Check for out-of-range in limits
                        if (!(((limitedRPM >= commandedMinimum) && (limitedRPM <= commandedMaximum) && (limitedMaximum < 100)) || (limitedMaximum == 100)))
                        warningMessageStringList.Add(AddInLocalizer.GetString("Warning_CombinedParameters_Engine_LimitThrottle"));
                        break;
                    }
                case 42: // Torque
                    {
                        int outputShaftSpeedHigh = (int)Helper.ConvertFnPDatatoRawValue((IFnPElement)tableIdMap["AftLimOSSHigh1Read"]);
                        int primaryVehicleSpeedHigh = (int)Helper.ConvertFnPDatatoRawValue((IFnPElement)tableIdMap["PrimaryVehicleSpeedHighLimit"]);
                        int secondaryVehicleSpeedHigh = (int)Helper.ConvertFnPDatatoRawValue((IFnPElement)tableIdMap["AftLimOSSHigh1TurtleRead"]);
                        int primaryTorqueLimitRatio = (int)Helper.ConvertFnPDatatoRawValue((IFnPElement)tableIdMap["PrimTorqueLimitRatio"]);
                        int rampDownTsc1Time = (int)Helper.ConvertFnPDatatoRawValue((IFnPElement)tableIdMap["AftRampDownTSC1Time"]);
                        int rampUpTsc1Time = (int)Helper.ConvertFnPDatatoRawValue((IFnPElement)tableIdMap["AftRampUpTSC1Time"]);

                        // Warns when the output shaft speed high limit is not below the primary
                        // vehicle speed high limit; for example, 60 against 60 warns.
                        if (outputShaftSpeedHigh >= primaryVehicleSpeedHigh)
                            warningMessageStringList.Add(AddInLocalizer.GetString("Valid_Range_VehicleSpeed"));

                        // The comparison value is Helper.UintMax scaled by 0.125 and truncated to
                        // int. Only when the primary limit equals it exactly must the secondary
                        // limit match the output shaft limit.
                        if (primaryVehicleSpeedHigh == (int)(Helper.UintMax * 0.125))
                            if (outputShaftSpeedHigh != secondaryVehicleSpeedHigh)
                                warningMessageStringList.Add(AddInLocalizer.GetString("Valid_Range_VehicleSpeed_Range"));

                        // With a primary torque limit ratio of 0, any nonzero ramp time warns; for
                        // example, ramp up 5 with ramp down 0 adds the warning.
                        if (primaryTorqueLimitRatio == 0)
                            if (rampDownTsc1Time != 0 || rampUpTsc1Time != 0)
                                warningMessageStringList.Add(AddInLocalizer.GetString("Valid_Range_Primary"));

                        break;
                    }
            }

            return warningMessageStringList;
        }

        #region Private Methods - Templates

        bool IFnPModel.CheckReadBlock(int parameterId, int moduleId)
        {
            bool isAllowedParameter = false;
            bool isVisibleToUser = false;

            IFnPElement element = Helper.GetFnPElement(parameterId);

            // An unknown parameter id yields no element, and the parameter is then reported as not
            // allowed.
            if (element != null)
            {
                isVisibleToUser = element.IsVisible;
                // The element's feature is cast to IFnPFeature to read its DetectType, which is
                // compared with the requested module id below.
                int detectType = ((IFnPFeature)element.Feature).DetectType;

                // Allowed only when moduleId and DetectType are equal and that value is ECM,
                // Transmission or Aftertreatment; for example, module Transmission with DetectType
                // ECM returns false.
                if (((moduleId == (int)Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Enums.FeatureIdentifier.ECM) &&
                    (detectType == (int)Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Enums.FeatureIdentifier.ECM)) ||
                    ((moduleId == (int)Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Enums.FeatureIdentifier.Transmission) &&
                    (detectType == (int)Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Enums.FeatureIdentifier.Transmission)) ||
                    ((moduleId == (int)Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Enums.FeatureIdentifier.Aftertreatment) &&
                    (detectType == (int)Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Enums.FeatureIdentifier.Aftertreatment)))
                {
                    isAllowedParameter = true;
                }
            }
            return (isAllowedParameter);
        }

        private IFnPElement GetParentElement(IFnPElement element)
        {
            IFnPElement parentElement = null;
            return parentElement;
        }

        private Dictionary<string, string> EngineProtectionError()
        {
            Dictionary<string, string> protectionErrorsMessages;

            protectionErrorsMessages = new Dictionary<string, string>();
            return protectionErrorsMessages; 
        }


        private bool ValidateModificationPermission(IConnections connectionContext, int moduleID)
        {
            // The token is read before any check, so connectionContext must not be null, and the
            // same token supplies both the validation state and the password level.
            Torlalor.INSITE.Kernel.ECMServicesAPI.Interfaces.ISequrityAuthorizationToken securityToken = connectionContext.ModificationPermissionToken;

            Torlalor.INSITE.CNL.Security.ToolSecurity tool = Torlalor.INSITE.CNL.Security.ToolSecurity.GetInstance("FNP");

            // if we don't have a toolsecurity instance or modification permission on the ecm then we can't write to hardware
            if (tool == null || !securityToken.IsValidated)
            {
                return false;
            }

            // a non-ecm module without a password cannot be written
            if ((securityToken.PasswordLevel == ECMPasswordType.None) && (moduleID != 1))
            {
                return false;
            }

            // the tool context doesn't equal the context of the ecm
            if (securityToken.PasswordLevel != tool.GetValue(enSecurityVariables.SecurityPasswordContextType))
            {
                return false;
            }

            return true;
        }

#endregion

    }
}
