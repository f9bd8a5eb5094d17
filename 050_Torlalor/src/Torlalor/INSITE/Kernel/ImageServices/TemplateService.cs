using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

using Torlalor.INSITE.Kernel.MetadataServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.MessageLogger;
using Torlalor.INSITE.Kernel.MetadataServices.XmlSchemas;
using Torlalor.INSITE.Kernel.ImageServicesPreGTIS45;

namespace Torlalor.INSITE.Kernel.ImageServices
{
    class TemplateService
    {
        #region Private Fields

        private IConnection m_connection;
        private IDataService m_dataService;
        private ISystemDataService m_sysDataService;
        private int m_iEcuId;
        protected Dictionary<int, Torlalor.INSITE.Kernel.ECMServicesAPI.IEnumeration> _enumDefinitions;
        private Dictionary<int, List<FeatureExclusiveParameterinfo>> m_featureExclusiveParameters;
        private Dictionary<int, int> m_transferedGrpId;
        private Dictionary<int, int> m_lockedGrpId;
        private bool m_isPasswordNotGranted = false;
        protected IMetadataServices _metadataServices;
        private EventHandler<TemplateTransferEventArgs> m_templateTransferStatus;

        #endregion

        #region Public Events

        public event EventHandler<TemplateTransferEventArgs> TemplateTransferStatus
        {
            add { m_templateTransferStatus += value; }
            remove { m_templateTransferStatus -= value; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initialize TemplateService.
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="dataService"></param>
        /// <param name="sysDataService"></param>
        /// <param name="metadataServices"></param>
        public TemplateService(IConnection connection, IDataService dataService, ISystemDataService sysDataService, IMetadataServices metadataServices)
        {
            m_connection = connection;
            m_dataService = dataService;
            m_sysDataService = sysDataService;
            _metadataServices = metadataServices;
        }


        #endregion

        #region Public Properties

        public int ECUId
        {
            get { return m_iEcuId; }
            set { m_iEcuId = value; }
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// This method will transfer template to ECU
        /// </summary>
        /// <param name="templateFilePath"></param>
        /// <param name="Passwords"></param>
        /// <param name="unwrittenParameterIds"></param>
        /// <returns></returns>
        public TemplateTransferResult TransferTemplateToECU(string templateFilePath, PasswordsStruct Passwords, out IParameterGroup unwrittenParameterIds)
        {
            IParameterValueGroup oParameterValues = null;
            IParameterValueGroup oPWValues = null;
            XmlTextReader coTemplateReader = null;
            // The out parameter is set before anything can throw, so it has a defined value on
            // every return path.
            unwrittenParameterIds = null;
            TemplateTransferResult coTemTransferResult = TemplateTransferResult.None;
            try
            {
                // Read the password from the templet and transfer to ECU
                // get template content, and transfer to ECU
                coTemplateReader = new XmlTextReader(ImageServicesPreGTIS45.Utilities.ExtractFile(templateFilePath));
                // Resolving external entities is turned off so a template file cannot pull in
                // outside DTDs or entity content while it is being read.
                coTemplateReader.XmlResolver = null;

                //Transfer the template XML reader content.
                coTemTransferResult = TransferTemplateXmlToECU(ref coTemplateReader, Passwords, out oParameterValues, out oPWValues);

                //Management has requested that we return a list of un-written parameter IDs as well as the success/failure.
                //null check for oParameterValues
                if (oParameterValues != null)
                    unwrittenParameterIds = oParameterValues.ParameterGroups;

                return coTemTransferResult;
            }
            catch(Exception coException)
            {
                // Rethrowing the caught exception object resets its stack trace to this line, so
                // callers see the origin as this method.
                throw coException;
            }
            finally
            {
                // The unlock runs in its own try block so a failed unlock never masks the transfer
                // result or an exception already in flight, and the reader below is still closed.
                try
                {
                    UnlockECU();
                }
                catch
                {
                    //Ignore exceptions when trying to unlock the ECU
                }
                // The reader stays null if extraction or construction threw, so it is checked
                // before closing; closing is skipped when it is already closed.
                if (coTemplateReader != null && coTemplateReader.ReadState != ReadState.Closed)
                    coTemplateReader.Close();
            }
        }

        private IParameterGroup MapParameterValueToMetadata(IGroup rParameterGroup, IParameterValueGroup rParameterValueGroup, out IParameterValueGroup oFailedParameterValues)
        {
            oFailedParameterValues = null;
            return null;
        }

        /// <summary>
        /// Transfer template to ecu. Each feature and sub-feature of the template is a group: its
        /// setting (V) is written to the parameter that enables it (EnableId), then its parameter
        /// values, each as the template holds it (the value the ECU gives, as in an image). A group
        /// of a feature the ECU does not have is not applicable and is left out with all it holds;
        /// a group whose setting was not written, or whose parent group was not, is locked and its
        /// values are not written.
        /// </summary>
        /// <param name="xtr">template xml reader</param>
        /// <param name="Passwords">Structure for Passwords</param>
        /// <param name="unwrittenParameterValues">returns list of parameters, which ia failed to transfer to ecu</param>
        /// <returns></returns>
        private TemplateTransferResult TransferTemplateXmlToECU(ref System.Xml.XmlTextReader xtr, PasswordsStruct Passwords, out IParameterValueGroup unwrittenParameterValues, out IParameterValueGroup unwrittenPasswordValues)
        {
            unwrittenParameterValues = null;
            unwrittenPasswordValues = null;

            xtr.MoveToContent();
            if (xtr.NodeType != XmlNodeType.Element || xtr.Name != "Template")
            {
                return TemplateTransferResult.TemplateLoadFailure;
            }

            IParameterValueGroup failedParameterValues = new DataServices.ParameterValueGroup();
            IParameterValueGroup failedPasswordValues = new DataServices.ParameterValueGroup();
            _enumDefinitions = new Dictionary<int, Torlalor.INSITE.Kernel.ECMServicesAPI.IEnumeration>();
            m_transferedGrpId = new Dictionary<int, int>();
            m_lockedGrpId = new Dictionary<int, int>();
            m_featureExclusiveParameters = new Dictionary<int, List<FeatureExclusiveParameterinfo>>();
            m_isPasswordNotGranted = !ApplyPasswordsToECU();
            ((IECUDataService)m_dataService).ECUId = m_iEcuId;
            SetECUFeatureMappings();
            SrvTemplateTransferStatus(ECMServicesAPI.TemplateTransferStatus.InProgress, m_iEcuId);

            // The groups open at the reader's position, innermost last.
            Stack<int> openGroups = new Stack<int>();
            while (xtr.Read())
            {
                if (xtr.NodeType == XmlNodeType.EndElement && (xtr.Name == Image.TemplateConstants.Feature || xtr.Name == Image.TemplateConstants.SubFeature))
                {
                    openGroups.Pop();
                }
                else if (xtr.NodeType == XmlNodeType.Element && (xtr.Name == Image.TemplateConstants.Feature || xtr.Name == Image.TemplateConstants.SubFeature))
                {
                    int groupId = Int32.Parse(xtr.GetAttribute("ID"));
                    string setting = xtr.GetAttribute("V");
                    if (!_metadataServices.FeatureDefinitions.IsFeatureSupported(EcuType, groupId))
                    {
                        SetNAForParameterFeatureMapping(groupId, setting);
                        SetContainerNA(xtr);
                        continue;
                    }
                    if (!m_featureExclusiveParameters.ContainsKey(groupId))
                    {
                        SetECUFeatureMappings();
                    }

                    // A group starts locked under its parent and is unlocked once its setting is written.
                    m_lockedGrpId[groupId] = openGroups.Count > 0 ? openGroups.Peek() : 0;
                    if (!xtr.IsEmptyElement)
                    {
                        openGroups.Push(groupId);
                    }
                    ApplyGroupValuesToECU(groupId, setting, xtr.GetAttribute(Image.TemplateConstants.EnableId), Passwords, ref failedParameterValues, ref failedPasswordValues);
                }
                else if (xtr.NodeType == XmlNodeType.Element && xtr.Name == Image.TemplateConstants.Parameter)
                {
                    int parameterId = Int32.Parse(xtr.GetAttribute("ID"));
                    string value = xtr.GetAttribute("V");
                    bool notApplicable = m_featureExclusiveParameters.Values.Any(infos => infos.Any(info => info.ParameterId == parameterId && info.IsExclusive && info.IsNotApplicable));
                    if (notApplicable)
                    {
                        continue;
                    }
                    if (openGroups.Count > 0 && m_lockedGrpId.ContainsKey(openGroups.Peek()))
                    {
                        failedParameterValues[parameterId] = value;
                        continue;
                    }
                    try
                    {
                        m_dataService.WriteParameter(parameterId, (object)value, true, true);
                    }
                    catch (ECMServicesException exception)
                    {
                        Logger.Log(MessageType.Diagnostic, "Template value " + value + " of parameter " + parameterId + " not written: " + exception.Message);
                        failedParameterValues[parameterId] = value;
                    }
                }
            }

            if (failedParameterValues.Count > 0)
            {
                unwrittenParameterValues = failedParameterValues;
            }
            if (failedPasswordValues.Count > 0)
            {
                unwrittenPasswordValues = failedPasswordValues;
            }
            SrvTemplateTransferStatus(failedParameterValues.Count == 0 && failedPasswordValues.Count == 0 ? ECMServicesAPI.TemplateTransferStatus.Succeeded : ECMServicesAPI.TemplateTransferStatus.Failed, m_iEcuId);
            return m_isPasswordNotGranted ? TemplateTransferResult.TemplateNotWriteable : TemplateTransferResult.Success;
        }

        /// <summary>
        /// Tells the listeners the transfer's status; the event's number is the module's id.
        /// </summary>
        private void SrvTemplateTransferStatus(ECMServicesAPI.TemplateTransferStatus eTransferStatus, int iModuleID)
        {
            m_templateTransferStatus?.Invoke(this, new TemplateTransferEventArgs(eTransferStatus, iModuleID));
        }

        /// <summary>
        /// Writes the group's setting to the parameter that enables the group, when its parent
        /// group was written and the setting is one the parameter takes; the group is unlocked
        /// then. Otherwise the setting goes to the failed values (the password values, when the
        /// passwords were not granted) and the group stays locked.
        /// </summary>
        private void ApplyGroupValuesToECU(int iGroupID, string sFilterID, string sParameterID, PasswordsStruct Passwords, ref IParameterValueGroup rParameterValueTransferFailed, ref IParameterValueGroup rPasswordValueTransferFailed)
        {
            int parameterId = Int32.Parse(sParameterID);
            if (!CheckRelationShip(iGroupID))
            {
                rParameterValueTransferFailed[parameterId] = sFilterID;
                return;
            }
            if (m_isPasswordNotGranted)
            {
                rPasswordValueTransferFailed[parameterId] = sFilterID;
                return;
            }

            IParameterDefinition definition = _metadataServices.ParameterDefinitions.GetParameterDefinition(EcuType, parameterId);
            if (FilterIdentifierToParameterValue(iGroupID, definition != null ? definition.EnumerationId : 0, sFilterID) == EnumerationValueType.NotSupported)
            {
                rParameterValueTransferFailed[parameterId] = sFilterID;
                return;
            }

            try
            {
                m_dataService.WriteParameter(parameterId, (object)sFilterID, true, true);
                m_transferedGrpId[iGroupID] = m_lockedGrpId[iGroupID];
                m_lockedGrpId.Remove(iGroupID);
            }
            catch (ECMServicesException exception)
            {
                Logger.Log(MessageType.Diagnostic, "Template group " + iGroupID + " not applied: " + exception.Message);
                rParameterValueTransferFailed[parameterId] = sFilterID;
            }
        }

        /// <summary>
        /// Whether the setting is a value of the enumeration: NotApplicable when the group's enable
        /// parameter has no fixed enumeration (the setting is then not filtered).
        /// </summary>
        private EnumerationValueType FilterIdentifierToParameterValue(int iGroupId, int iEnumerationId, string rSetting)
        {
            Torlalor.INSITE.Kernel.ECMServicesAPI.IEnumeration enumeration;
            if (!_enumDefinitions.TryGetValue(iEnumerationId, out enumeration))
            {
                enumeration = iEnumerationId != 0 ? _metadataServices.Enumerations.GetEnumeration(iEnumerationId, m_connection.ConnectionId, m_iEcuId) : null;
                _enumDefinitions[iEnumerationId] = enumeration;
            }
            if (enumeration == null || enumeration.IsDynamic)
            {
                return EnumerationValueType.NotApplicable;
            }
            if (enumeration.GetRawValue(rSetting) == -1)
            {
                Logger.Log(MessageType.Diagnostic, "Template group " + iGroupId + ": " + rSetting + " is no value of enumeration " + iEnumerationId);
                return EnumerationValueType.NotSupported;
            }
            return EnumerationValueType.Supported;
        }

        /// <summary>
        /// The passwords struct carries no passwords and the data services have no password
        /// request, so there is nothing to apply: the transfer is granted.
        /// </summary>
        private bool ApplyPasswordsToECU()
        {
            
            return true;
        }

        /// <summary>
        /// Maps each feature of the ECU that the metadata gives, and that is not mapped yet, to its
        /// parameters, and marks the parameters that each feature has alone.
        /// </summary>
        private void SetECUFeatureMappings()
        {
            foreach (int featureId in _metadataServices.FeatureDefinitions.GetFeaturesForECU(EcuType))
            {
                IFeatureDefinition feature = _metadataServices.FeatureDefinitions.GetFeatureDefinition(EcuType, featureId);
                if (feature != null && !m_featureExclusiveParameters.ContainsKey(featureId))
                {
                    m_featureExclusiveParameters[featureId] = feature.Parameters.Select(parameterId => new FeatureExclusiveParameterinfo { FeatureId = featureId, ParameterId = parameterId }).ToList();
                }
            }
            foreach (List<FeatureExclusiveParameterinfo> infos in m_featureExclusiveParameters.Values)
            {
                for (int i = 0; i < infos.Count; i++)
                {
                    FeatureExclusiveParameterinfo info = infos[i];
                    SetFeatureMapping(ref info);
                }
            }
        }

        /// <summary>
        /// A group can be applied when its parent group was (a feature has none).
        /// </summary>
        private bool CheckRelationShip(int groupId)
        {
            int parentGroupId = m_lockedGrpId[groupId];
            return parentGroupId == 0 || m_transferedGrpId.ContainsKey(parentGroupId);
        }

        /// <summary>
        /// ApplyPasswordsToECU opens no access, so there is none to close.
        /// </summary>
        private void UnlockECU()
        {            
        }

        /// <summary>
        /// The parameter is exclusive to its feature when no other feature of the ECU has it.
        /// </summary>
        private void SetFeatureMapping(ref FeatureExclusiveParameterinfo featureExclusiveParameterinfo)
        {
            FeatureExclusiveParameterinfo info = featureExclusiveParameterinfo;
            info.IsExclusive = !m_featureExclusiveParameters.Any(feature => feature.Key != info.FeatureId && feature.Value.Any(other => other.ParameterId == info.ParameterId));
        }

        /// <summary>
        /// The feature does not apply to the ECU: the parameters exclusive to it are not written.
        /// </summary>
        private void SetNAForParameterFeatureMapping(int GroupId, string sFeatureIdentifier)
        {
            Logger.Log(MessageType.Diagnostic, "Template feature " + GroupId + " (" + sFeatureIdentifier + ") does not apply to the ECU.");
            List<FeatureExclusiveParameterinfo> infos;
            if (m_featureExclusiveParameters.TryGetValue(GroupId, out infos))
            {
                foreach (FeatureExclusiveParameterinfo info in infos)
                {
                    info.IsNotApplicable = true;
                }
            }
        }

        /// <summary>
        /// Leaves out the container at the reader's position with all it holds: each feature and
        /// sub-feature in it does not apply either. The reader ends on the container's end.
        /// </summary>
        private void SetContainerNA(System.Xml.XmlReader oXmlReader)
        {
            if (oXmlReader.IsEmptyElement)
            {
                return;
            }
            using (XmlReader container = oXmlReader.ReadSubtree())
            {
                container.Read();
                while (container.Read())
                {
                    if (container.NodeType == XmlNodeType.Element && (container.Name == Image.TemplateConstants.Feature || container.Name == Image.TemplateConstants.SubFeature))
                    {
                        SetNAForParameterFeatureMapping(Int32.Parse(container.GetAttribute("ID")), container.GetAttribute("V"));
                    }
                }
            }
        }

        /// <summary>
        /// The type of the ECU the template is transferred to.
        /// </summary>
        private int EcuType
        {
            get { return m_connection.Systems[0].GetECU(m_iEcuId).ECUType; }
        }
        #endregion
    }
}
