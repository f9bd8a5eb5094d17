using Torlalor.JALNOTEC.Kernel.CommunicationServicesPreGTIS45;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;
using Torlalor.INSITE.MessageLogger;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Torlalor.INSITE.Kernel.DataServicesPreGTIS45
{
    internal abstract partial class DataReader
    {
        protected IConnection _connection;
        protected IReader _reader;
        protected DependencyEvaluator _dependencyEvaluator;
        protected ParameterFactory _parameterFactory;
        
        public Dictionary<int, IParameterGroup> _nonGroupReadUsageParameters = null;

        /// <summary>
        /// This variable is used to cancel the entire group read i.e. Standard, Protocol specific and Non group read parameters.
        /// This variable is placed in DataReader so as to cancel the entire GroupRead
        /// </summary>
        protected volatile bool _groupReadCancelled = false;

        /// <summary>
        /// This variable helps in cancelling the entire group reading process. It does not help in canceling the standard read when protocol specific read or non standard read is going on.
        /// This flag can be used to cancel Standard read, Protocol Specific read or Non standard read.
        /// </summary>
        protected bool GroupReadCancelled
        {
            get 
            { 
                return _groupReadCancelled; 
            }
            set 
            { 
                _groupReadCancelled = value;
            }
        }

        protected DataReader(IConnection connection, IReader reader,
                    DependencyEvaluator dependencyEvaluator,
            ParameterFactory paramFactory)
        {
            _connection = connection;
            _reader = reader;
            _dependencyEvaluator = dependencyEvaluator;
            _parameterFactory = paramFactory;
        }

        public event Action<int> GroupReadProgressStatus = delegate { };

        public void CancelGroupRead() 
        {
            GroupReadCancelled = true;
        }

        public virtual IParameter ReadParameter(int sourceAddress, int parameterId, bool forceRead)
        {
            IParameterValue param = null;

            Protocol protocol = Protocols.GetProtocol(_connection.ConnectionType);

            lock (_connection)
            {
                param = _reader.GetParameterValue(parameterId, sourceAddress, protocol);
            }

            // Pre-GTIS4.5 values come from the ECU already scaled, so no decimal precision is applied.
            return _parameterFactory.UpdateParameter(sourceAddress, parameterId, 
                                    param, false);
        }

#if PREGTIS45_LEFT_OUT // arrays made by the metadata factory and filled by DataConverter, which exist in no part; each reader reads its own arrays
        public virtual IArray ReadArray(int sourceAddress, int arrayId, bool forceRead)
        {
            IArray array = null;

            lock (_connection)
            {
                IParameterValue paramValue = _reader.ReadArray(sourceAddress, arrayId, forceRead);

                array = DataConverter.ConvertToArray(_connection.ConnectionId, sourceAddress, arrayId, paramValue, _parameterFactory);
            }

            return array;
        }

        public virtual IList<IArray> ReadArrays(int sourceAddress, IList<int> arrayIds, bool forceRead)
        {
            IList<IArray> retVal;

            lock (_connection)
            {
                IList<IParameterValue> arrayValues = _reader.ReadArrays(sourceAddress, arrayIds, forceRead);

                retVal = new IArray[arrayIds.Count];
                for(int i = 0; i < retVal.Count; i++)
                {
                    retVal[i] = DataConverter.ConvertToArray(_connection.ConnectionId, sourceAddress, arrayIds[i], arrayValues[i], _parameterFactory);
                }
            }
            return retVal;
        }
#else
        public abstract IArray ReadArray(int sourceAddress, int arrayId, bool forceRead);

        public abstract IList<IArray> ReadArrays(int sourceAddress, IList<int> arrayIds, bool forceRead);
#endif

#if PREGTIS45_LEFT_OUT // the J1939 PGN group-read framework (sub-group reads, group read contexts, DataModule, Mode06Info, ParameterGroupFactory, CCD parameter ids) exists in no part; each reader reads its own groups
        public virtual IGroup ReadGroup(int sourceAddress, IParameterGroup groupForRead, bool forceRead, bool checkDependency)
        {
#if TESTING
                Logger.Info(MessageCategory.Groups, TSID.PerformanceLog, "DstBegin");
#endif
            Logger.Debug(TSID.Group_Read_Framework_Debug, sourceAddress, groupForRead.GroupId);
            Stopwatch groupReadTime = Stopwatch.StartNew();
            Logger.Info(MessageCategory.Group_Data_Service, TSID.Group_Start_Milliseconds, groupForRead.GroupId,groupReadTime.ElapsedMilliseconds);

            List<SubGroup> subGroups = new List<SubGroup>();
            List<int> nonStandardParameters = new List<int>();
            List<int> nonGroupReadParameters = new List<int>();

            IParameterGroup groupToRead = groupForRead; 
            List<int> unreadParameters = CreateSubGroups(sourceAddress, groupToRead, ref subGroups, ref nonStandardParameters, ref nonGroupReadParameters, checkDependency);

            bool standardGroupRead = _reader.ReadGroup(sourceAddress, (uint)groupToRead.GroupId, subGroups, nonStandardParameters, forceRead);

#if TESTING
            Logger.Info(MessageCategory.Groups, TSID.PerformanceLog, "DstEnd");
#endif

            LogManager.Instance.DebugLogger.Info(TSID.SubGroups_Created_For_SourceAddress, subGroups.Count, sourceAddress, groupForRead.GroupId);

            int groupReadContextId = _reader.GroupReadContextId;

            //This is for the Batch parameter feature. "null" indicates that the property
            //hasn't been written to by the group read framework
            IList<IParameter> batchReadParameters = null;

            foreach (SubGroup subGroup in subGroups)
            {
                if ((standardGroupRead) && (!(this._groupReadCancelled)))
                {
                    #region protocol specific param read
                    if (unreadParameters != null)
                        unreadParameters = this.ReadProtocolSpecificParameters(sourceAddress, subGroup, forceRead, unreadParameters,
                            groupToRead.GroupId,
                            ref batchReadParameters);
                    #endregion

                    #region non standard params read
                    if (unreadParameters != null)
                        unreadParameters = this.ReadNonStandardParameters(sourceAddress, subGroup, forceRead,
                            unreadParameters, groupToRead.GroupId);
                    #endregion
                }
                else
                {
                    UpdateStatusOfFailedParameters(sourceAddress, _reader.GetUnreadParameters().AsEnumerable());
                }
            }
            
            if (!_groupReadCancelled && _reader.InterruptableGroupRead)
            {
                if (_nonGroupReadUsageParameters == null)
                {
                    _nonGroupReadUsageParameters = new Dictionary<int, IParameterGroup>();
                }
                
                // checking for each connectionId and SourceAddress. creating new instance of Data Object here.
                // requires to return Parameter with ConnectionId and SourceAddress and not only ParameterID field, so that
                // we can create ParameterGroup to contain Parameters.
                int[] nonGroupReadUsageParameterId = new int[] { (int)CCDParameterID.AAPGoiActiveSuspectParameterCount,
                (int)CCDParameterID.AAPGoiActiveSuspectParameterList, (int)CCDParameterID.CSEAADRECPInDiagModeBitmapPresentStatusForFailureModeIdentifier05,
                (int)CCDParameterID.CSEAADRECPsInDiagModeBitmapParameterListForFailureModeIdentifier05,(int)CCDParameterID.CSEADEEFMIOCBitReolution007,
                (int)CCDParameterID.CSEADEEMaxNoOfClassPoints,(int)CCDParameterID.CSEADEEMaxNoOfConditions,(int)CCDParameterID.CSEADEEMaximumNumberOfClassPointsForQD,
                (int)CCDParameterID.CSEADEENumberOfClassPoints,(int)CCDParameterID.CSEADEENumberOfClasspointsForQD,(int)CCDParameterID.CSEADEENumberOfConditions,
                (int)CCDParameterID.CSEADEERTAssessmentDurationForQD,(int)CCDParameterID.CSEADEERTAssessmentDurationForQDForQD,
                (int)CCDParameterID.CSEADEERTAssessmentPeriodForQD,(int)CCDParameterID.CSEADEERTAssessmentPeriodForQDForQD,(int)CCDParameterID.CSEADEEStepWishBoneAssessmentOnGoingForQD,
                (int)CCDParameterID.CSEADEEStepWishboneAssessmentCompletedForQD,(int)CCDParameterID.CSEADEEStepWishboneAssessmentOnGoingForQD, 
                (int)J1939DM13ParameterID.UpcomingECU_StartOfSuspendDurationInSeconds, (int)J1939DM13ParameterID.UpcomingECU_NumberOfASAMs, (int)J1939DM13ParameterID.UpcomingECU_SourceAddress
                };

                foreach(int usageParameterId in nonGroupReadUsageParameterId)
                {
                    int groupNumberFound;
                    bool isSkipStartEndSequence;

                    if (ParameterGroupFactory.GetParameterGroupKey(sourceAddress, usageParameterId, true, out groupNumberFound,
                        out isSkipStartEndSequence)) // limiting to one protocol in case of INSITE 7.
                    {
                        int key =groupNumberFound ;

                        if (!_nonGroupReadUsageParameters.ContainsKey(key))
                        {
                            _nonGroupReadUsageParameters.Add(key, _connection.GetExclusiveNewParameterGroup(sourceAddress, key, isSkipStartEndSequence, false));
                            _nonGroupReadUsageParameters[key].Parameters.Add(new Parameter(_connection.ConnectionId, sourceAddress, usageParameterId));
                        }
                        else if (!_nonGroupReadUsageParameters[key].Parameters.Any(co => co.Id.Equals(usageParameterId) && (co.ECMId == (int)_connection.ModuleId.AsInstanceOrSingle().Value)))
                        {
                            _nonGroupReadUsageParameters[key].Parameters.Add(new Parameter(_connection.ConnectionId, sourceAddress, usageParameterId));
                        }
                    }
                }

                this.ReadNonGroupReadUsageParameters(sourceAddress, ref unreadParameters);

            }

            _reader.ClearGroupReadContext(groupReadContextId);

            if (!_groupReadCancelled && unreadParameters != null && unreadParameters.Count > 0)
            {
                UpdateStatusOfFailedParameters(sourceAddress, unreadParameters);
            }
#if TESTING
                Logger.Info(MessageCategory.Groups, TSID.PerformanceLog, "DEnd");
#endif
            groupReadTime.Stop();
            Logger.Info(MessageCategory.Group_Data_Service, TSID.Group_End_Milliseconds, groupForRead.GroupId, groupReadTime.ElapsedMilliseconds);


            //Post process the Batch Read Parameters. The null check indicates that the property is being assigned the Batch responses for the first time.
            if ((batchReadParameters != null) && (batchReadParameters.Count != 0))
                _parameterFactory.ConvertStructureValuesToBatchReadResponseInfo(batchReadParameters);
            return null;
        }

        protected abstract List<int> CreateSubGroups(int sourceAddress, IParameterGroup groupForRead,
            ref List<SubGroup> subGroups,
            ref List<int> nonStandardParameters, ref List<int> nonGroupReadParameters, bool checkDependency);

        protected void AddToSubGroup(int sourceAddress, ref List<SubGroup> subGroups, ref List<int> nonStandardParameters,
            ref Dictionary<int, Dictionary<Protocol, List<object>>> tempGroup, int parameterId)
        {
            IMetadataServices metadata = _parameterFactory.Metadata as IMetadataServices;
            IParameter param = _parameterFactory.BuildFromGroup(_connection.ConnectionId, sourceAddress, parameterId);
            ModuleType moduleType;

            if (param == null)
            {
                LogManager.Instance.DebugLogger.Error(TSID.ECM_Does_Not_Support_Parameter,
                    sourceAddress, parameterId);
                return;
            }

            if (ECMSKUConfiguration.EnableDualECM) 
            {
                if (param.ECMId == 0) 
                {
                    moduleType = (ModuleType)_connection.ModuleId.AsInstanceOrSingle().Value;
                }                
                else 
                {

                   moduleType = (param.ECMId == (int)ModuleType.ACMP) ? ModuleType.ACMP : ModuleType.ACMA;                    
                }
            }
            else 
            {
                moduleType = DataModule.Identifier;
            }

            uint standardGroupNumber;

            // Creating Group to list Protocol Specific Parameters with respective PGNs
            if (metadata.GetParameterProtocolInfo(ref param, out standardGroupNumber, out moduleType, out int mode06PGN))
            {
                foreach (Protocol protocol in Protocols.GetActiveProtocols())
                {
                    uint groupNumber;

                    if (metadata.IsProtocolPGNInfoAvailable(param.Id, protocol.ProtocolIdCode, out groupNumber))
                    {
                        List<object> mode06Data = null;

                        if (protocol.Equals(_connection.Protocol) && (param.Id == (int)CCDParameterID.AAPGoiOffBoardECM))
                        {
                            // ProtocolPGNInfo field of Mode06Info sets with mode06PGN, the respective protocol-specific PGN to process response
                            // Having 100 support, set protocolspecificmode06pgn based on the PGN of the sent request
                            int protocolSpecificMode06PGN = _connection.Protocol.ProtocolSpecificMode06PGN > 0 ? _connection.Protocol.ProtocolSpecificMode06PGN : mode06PGN;

                            mode06Data = new List<object>() { new Mode06Info(param, true, 0, 0, 0, -1, (uint)protocolSpecificMode06PGN) };
                        }

                        if (moduleType == ModuleType.ACMA || (moduleType == ModuleType.Unknown))
                        {
                            AddToSubGroup(ref subGroups, sourceAddress, protocol, standardGroupNumber, param, mode06Data, _connection.GroupReadContext);
                        }
                        else if (moduleType == ModuleType.ACMP)
                        {
                            AddToSubGroup(ref subGroups, sourceAddress, protocol, standardGroupNumber, param, mode06Data, _connection.PeerGroupReadContext);
                        }
                    }
                    else
                    {
                        if (ECMSKUConfiguration.EnableDualECM)
                        {
                            IDataModule module;

                            if (moduleType == ModuleType.ACMA || (moduleType == ModuleType.Unknown))
                            {
                                module = _connection.DataModule;
                            }
                            else
                            {
                                module = _connection.PeerDataModule;
                            }

                           
                            if (param.ECMId != (int)module.Identifier)
                            {
                                string nonstdReadKey = string.Format("CtrlAddr::{0},ParamId::{1},GroupNumber::{2},ProtocolId::{3},ECM::{4}", sourceAddress, param.Id, standardGroupNumber, protocol.ProtocolIdCode, param.ECMId);

                                if (!DataModule.NonStdReadList.ContainsKey(nonstdReadKey))
                                {
                                    DataModule.NonStdReadList.Add(nonstdReadKey, param as Parameter);
                                }
                                else
                                {
                                    string message = "Parameter is already present with PGN " + groupNumber
                                        + "for Protocol Id " + protocol.ProtocolIdCode + " for Controller Address " + sourceAddress + " and here try to replace with other Parameter " + param.GetType().Name;

                                    LogManager.Instance.DebugLogger.Info(TSID.Standard_Group_Read_Internal_Failure, message);
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // ECMid can be 0 and param object can be, moduleType- SA or IN1ECM
                if (param.ECMId == (int)ModuleType.SA || param.ECMId == (int)ModuleType.IN1ECM)
                {
                    AddToSubGroup(ref subGroups, sourceAddress, _connection.Protocol, standardGroupNumber, param, null, _connection.GroupReadContext);
                }
                else
                {
                    if (ECMSKUConfiguration.EnableDualECM) 
                    {
                        if (param.ECMId == (int)ModuleType.ACMP)
                        {
                            AddToSubGroup(ref subGroups, sourceAddress, _connection.Protocol, standardGroupNumber, param, null, _connection.PeerGroupReadContext);
                        }
                        else
                        {
                            CheckAndAddTONonstdParameter(param, ref nonStandardParameters,
                               standardGroupNumber, moduleType, sourceAddress, _connection.ModuleId.AsInstanceOrSingle().Value);
                        }
                    }
                    else 
                    {
                        CheckAndAddTONonstdParameter(param, ref nonStandardParameters,
                                 standardGroupNumber);
                    }
                }
            }
        }

        protected virtual void UpdateStatusOfFailedParameters(int sourceAddress, IEnumerable<object> unreadParameters)
        {
            foreach (object parameter in unreadParameters)
            {
                ReadValue newValue = new ReadValue(ECMServicesErrorCodes.CommunicationsFailure, new ParameterValue()) { Protocols = new Protocol[] { _connection.Protocol} };

                Parameter failParam = parameter as Parameter;

                if (failParam == null)
                {
                    Mode06Info mode06Info = parameter as Mode06Info;

                    if (mode06Info != null)
                    {
                        failParam = mode06Info.DataParameter;
                    }
                }

                if (failParam is NonSpecificParameter)
                {
                    // to set reasons for NonSpecificParameters in group
                    failParam.ReadValue = newValue;
                }
                else if (failParam is EnumParameter)
                {
                    if (failParam.ReadValue.Value == null)
                    {
                        // to set reasons for Enum Parameters in group
                        failParam.ReadValue = newValue;
                    }
                }
                else if (failParam is NumericParameter)
                {
                    if (!((NumericParameter)failParam).HasValue)
                    {
                        // to set reasons for Numeric parameters in group
                        failParam.ReadValue = newValue;
                    }
                }
                else if (failParam is BitParameter)
                {
                    if (!((BitParameter)failParam).HasValue)
                        // to set reasons for Boolean failures in group
                        failParam.ReadValue = newValue;
                }
                else
                {
                    // to set reasons for other parameters in group
                    failParam.ReadValue = newValue;

                }
            }
        }

        protected virtual void UpdateStatusOfFailedParameters(int sourceAddress, IEnumerable<int> unreadParameters)
        {
            foreach (int unreadParameter in unreadParameters)
            {
                IParameter p = _parameterFactory.BuildFromGroup(_connection.ConnectionId, sourceAddress, unreadParameter);
                ReadValue readValue = new ReadValue(ECMServicesErrorCodes.CommunicationsFailure, new ParameterValue()) { Protocols = new Protocol[] { _connection.Protocol} };

                if (p != null)
                {
                    _parameterFactory.ApplyReadValue(p, readValue);
                }
                else
                {
                    LogManager.Instance.DebugLogger.Error(TSID.ECM_Does_Not_Support_Parameter, sourceAddress, unreadParameter);
                }
            }
        }

#else
        public abstract IGroup ReadGroup(int sourceAddress, IParameterGroup groupForRead, bool forceRead, bool checkDependency);
#endif

        protected virtual void FireGroupReadProgressStatus(double percentComplete)
        {
            GroupReadProgressStatus((int)percentComplete);
        }
    }
}
