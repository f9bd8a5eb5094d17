using System;
using System.Collections.Generic;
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
        /// Transfer template to ecu.
        /// </summary>
        /// <param name="xtr">template xml reader</param>
        /// <param name="Passwords">Structure for Passwords</param>
        /// <param name="unwrittenParameterValues">returns list of parameters, which ia failed to transfer to ecu</param>
        /// <returns></returns>
        private TemplateTransferResult TransferTemplateXmlToECU(ref System.Xml.XmlTextReader xtr, PasswordsStruct Passwords, out IParameterValueGroup unwrittenParameterValues, out IParameterValueGroup unwrittenPasswordValues)
        {
            unwrittenParameterValues = null;
            unwrittenPasswordValues = null;
            return TemplateTransferResult.None;
        }

        private void SrvTemplateTransferStatus(ECMServicesAPI.TemplateTransferStatus eTransferStatus, int iModuleID)
        {

        }


        private void ApplyGroupValuesToECU(int iGroupID, string sFilterID, string sParameterID, PasswordsStruct Passwords, ref IParameterValueGroup rParameterValueTransferFailed, ref IParameterValueGroup rPasswordValueTransferFailed)
        {
        }

        private EnumerationValueType FilterIdentifierToParameterValue(int iGroupId, int iEnumerationId, string rSetting)
        {

            return default;
        }

        private bool ApplyPasswordsToECU()
        {
            
            return true;
        }

        private void SetECUFeatureMappings()
        {
        }


        private bool CheckRelationShip(int groupId)
        {           
            return true;
        }

        private void UnlockECU()
        {            
        }

        private void SetFeatureMapping(ref FeatureExclusiveParameterinfo featureExclusiveParameterinfo)
        {
        }

        private void SetNAForParameterFeatureMapping(int GroupId, string sFeatureIdentifier)
        {

        }

        private void SetContainerNA(System.Xml.XmlReader oXmlReader)
        {
        }
        #endregion
    }
}
