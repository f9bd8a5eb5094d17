using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
using Torlalor.INSITE.Kernel.CommunicationServices;
using Torlalor.INSITE.Kernel.MetadataServices;
using Torlalor.INSITE.Kernel.EvaluatorServices;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Collections.Concurrent;
using System.Linq;
using Torlalor.INSITE.MessageLogger;
using Torlalor.INSITE.CCL.UnitOfMeasure;

namespace Torlalor.INSITE.Kernel.DataServices
{
    internal abstract partial class DataReader
    {
        /// <summary>
        /// The two group fields below are rebuilt on every ReadGroup call and read by later steps
        /// of that call, so one instance should run one group read at a time.
        /// </summary>
        protected IConnection _connection;
        protected IReader _reader;
        protected NonStandardEntityEvaluator _nonStandardEntityEvaluator;
        protected DependencyEvaluator _dependencyEvaluator;
        protected ParameterFactory _parameterFactory;
        /// <summary>
        /// Both start null and are set by ReadGroup. UpdateStatusOfFailedParameters reads the first
        /// one, so it needs a prior ReadGroup on this instance.
        /// </summary>
        protected IParameterGroup _readableNonStandardParameters = null;
        protected IParameterGroup _nonGroupReadUsageParameters = null;
        private object _syncLock = new object();

        /// <summary>
        /// ReadGroup passes fresh empty lists on each call. Afterwards it uses
        /// nonStandardParameters, nonGroupReadParameters and readBlockedParams to filter the
        /// readable non-standard set.
        /// </summary>
        protected abstract void CreateSubGroups(int sourceAddress, IParameterGroup groupForRead, ref List<SubGroup> subGroups, ref List<int> nonStandardParameters, ref List<int> nonGroupReadParameters, ref IList<int> readBlockedParams, bool checkDependency);

        protected volatile bool _groupReadCancelled;
        protected bool GroupReadCancelled
        {
            get
            {
                return this._groupReadCancelled;
            }
            set
            {
                // Reads go through the volatile field without the lock; only writes take
                // _syncLock.
                lock (this._syncLock)
                {
                    this._groupReadCancelled = value;
                }
            }
        }

        /// <summary>
        /// Arguments are stored as given. The read methods dereference _connection and _reader
        /// directly.
        /// </summary>
        protected DataReader(IConnection connection, IReader reader, DependencyEvaluator dependencyEvaluator, NonStandardEntityEvaluator nonStandardEntityEvaluator, ParameterFactory paramFactory)
        {
            this._connection = connection;
            this._reader = reader;
            this._dependencyEvaluator = dependencyEvaluator;
            this._nonStandardEntityEvaluator = nonStandardEntityEvaluator;
            this._parameterFactory = paramFactory;
        }

        /// <summary>
        /// The event is fired whenever the status of the group read operation progresses on a by parameter basis.
        /// The status is reported in percentage.
        /// </summary>
        public event Action<int> GroupReadProgressStatus = delegate { };

        /// <summary>
        /// This methods cancels the group read operation. Once this method is called the ongoing group read robs as per the 
        /// current state to de-queue all the requests and fires the complete call back with details of how many paramters were read and how
        /// many read failed.
        /// </summary>
        public void CancelGroupRead()
        {
            // ReadGroup tests this flag before each subgroup read and after a periodic subgroup
            // read throws.
            this.GroupReadCancelled = true;
        }

        public virtual IParameter ReadParameter(int sourceAddress, int parameterId, bool forceRead)
        {
            IParameter parameter = null;
            NonStandardParameter nonStadardParameter = (NonStandardParameter)(this._nonStandardEntityEvaluator.GetEntity(parameterId, sourceAddress, NonStandardEntityUserAction.ReadParameter, (item) => { return item is NonStandardParameter; }));
            //Check for non-standard read
            if ((nonStadardParameter == null) || nonStadardParameter.IsOnlyGroupReadable())
            {
                // Reached when no non-standard entry exists or the entry can only be read as part
                // of a group.
                object readResult = this._reader.ReadParameter(_connection.ConnectionInformation.Port, sourceAddress, parameterId, forceRead, true);
                if (readResult != null)
                {
                    parameter = _parameterFactory.CreateParameter(readResult, _connection.ConnectionInformation.Port, sourceAddress, string.Empty);
                }
                else
                {
                    string paramName = this._parameterFactory.GetParameterNameFromParameterId(parameterId);
                    parameter = this._parameterFactory.CreateEmptyParameter(parameterId, sourceAddress, paramName);
                    // A failed read yields an empty parameter rather than null. Its status comes
                    // from ECMLastError, taken straight after the failed call.
                    parameter.Status = ECMServicesErrorCodes.GetErrorStatus(this._reader.ECMLastError);
                }
            }
            else
            {
                // Non-standard parameters readable on their own are built through
                // CreateNonStandardParameter instead of the reader.
                parameter = this.CreateNonStandardParameter(nonStadardParameter, parameterId, sourceAddress);
            }
            return parameter;
        }

        /// <summary>
        /// Reads a 2D parameter from the device at the specified source address
        /// </summary>
        /// <param name="sourceAddress"></param>
        /// <param name="parameterId"></param>
        /// <param name="forceRead"></param>
        /// <returns></returns>
        public virtual ITable Read2DParameter(int sourceAddress, int parameterId, bool forceRead)
        {
            ITable two2DParameter = null;

            object[,] readResult = this._reader.Read2DParameter(this._connection.ConnectionInformation.Port, sourceAddress, parameterId, forceRead, false);
            if (readResult != null)
            {
                // The cast requires the factory to return an ITable; any other type throws
                // InvalidCastException.
                two2DParameter = (ITable)(this._parameterFactory.Create2DParameter(readResult, this._connection.ConnectionInformation.Port, sourceAddress, string.Empty));
            }
            else
            {
                string parameterName = this._parameterFactory.GetParameterNameFromParameterId(parameterId);
                two2DParameter = (ITable)(this._parameterFactory.CreateEmptyParameter(parameterId, sourceAddress, parameterName));
                two2DParameter.Status = ECMServicesErrorCodes.GetErrorStatus(_reader.ECMLastError);
            }

            return two2DParameter;
        }

        public virtual IArray ReadArray(int sourceAddress, int arrayId, bool forceRead)
        {
            IArray arrayWithDetails = null;

            object arrRetVal = this._reader.ReadArray(this._connection.ConnectionInformation.Port, sourceAddress, arrayId, forceRead);
            if (arrRetVal != null)
            {
                arrayWithDetails = this._parameterFactory.CreateArray(arrRetVal, this._connection.ConnectionInformation.Port, sourceAddress);
            }
            else
            {
                // The empty parameter must implement IArray; otherwise the as cast gives null and
                // setting Status throws NullReferenceException. No name lookup is done, so the
                // name is null.
                arrayWithDetails = this._parameterFactory.CreateEmptyParameter(arrayId, sourceAddress, default(string)) as IArray;
                arrayWithDetails.Status = ECMServicesErrorCodes.GetErrorStatus(this._reader.ECMLastError);
            }

            return arrayWithDetails;
        }

        /// <summary>
        /// Reads the specified Array Parameter from the controller
        /// </summary>
        /// <param name="sourceAddress"></param>
        /// <param name="arrayId"></param>
        /// <param name="forceRead"></param>
        /// <returns>Returns the parameter read from the device if any error occurred during read notifies system with error code</returns>
        public virtual IList<IArray> ReadArrays(int sourceAddress, IList<int> arrayIds, bool forceRead)
        {
            IList<IArray> iarrays = null;
            object[,] readResult = null;
            // Only the reader call is timed; array creation happens outside the metrics scope.
            using (MetricsService.LogElapsedTime("DataReader::ReadArrays() channel.Read() Parameters" + string.Join(" ", arrayIds)
                                                + this._connection.ConnectionInformation.Port, doNotRemoveMetricStr))
                readResult = this._reader.ReadArrays(this._connection.ConnectionInformation.Port, sourceAddress, arrayIds, forceRead);

            // The reader result is passed to CreateArrays as it is, with no check for null.
            iarrays = this._parameterFactory.CreateArrays(readResult, this._connection.ConnectionInformation.Port, sourceAddress);
            return iarrays;
        }

        /// <summary>
        /// Gets the PCL error Code from the exception
        /// </summary>
        /// <param name="ex"></param>
        /// <param name="Parameter">The Parameter for which the exception occured</param>
        /// <returns></returns>
        public int GetPCLErrorCode(Exception ex, object Parameter)
        {
            // The ECM error is logged only when the reader holds one. The exception itself is
            // always logged.
            if (_reader.ECMLastError != ECMServicesErrorCodes.NO_ERROR)
            {
                Messages.ECM_Error(((ECMServicesErrorCodes)(_reader.ECMLastError)).ToString());
            }

            Messages.System_Error(ex);
            // The returned code is the status for the reader's last ECM error.
            return ECMServicesErrorCodes.GetErrorStatus(_reader.ECMLastError);
        }

        public virtual IGroup ReadGroup(int sourceAddress, IParameterGroup groupForRead, bool forceRead, bool checkDependency)
        {
            // Create an empty group for the read results
            IGroup tempResult = this._parameterFactory.CreateGroup();
            this.GroupReadCancelled = false;
            // Identity fields come from the caller's group before any advanced non-standard swap
            // below, so the result keeps the requested ID and name.
            tempResult.Id = groupForRead.Id;
            tempResult.InternalName = groupForRead.InternalName;
            tempResult.ConnectionId = this._connection.ConnectionInformation.Port;
            tempResult.SourceAddress = sourceAddress;
            tempResult.GroupUsageType = groupForRead.GroupUsageType;

            // this variable is useful to find out whether the group even has only one param read failed or not
            bool groupHasFailedParams = false;
            int failedParamName = -1;
            // this variable is useful to find out whether the group read has failed or not
            bool groupHasAnyParamRead = false;

            // Check to see if this is a non-standard group read, if so we will need to determine the
            // parameters for the group differently than a standard group read.
            NonStandardGroup nonStandardGroup;
            if ((nonStandardGroup = (NonStandardGroup)(this._nonStandardEntityEvaluator.GetEntity(groupForRead.Id, sourceAddress, NonStandardEntityUserAction.ReadGroup, (item) => { return item is NonStandardGroup; }))) != null)
            {
                if (nonStandardGroup.IsAdvanced())
                {
                    AdvancedNonStandardGroup advGroup = (AdvancedNonStandardGroup)nonStandardGroup;
                    // From here on every step, including progress counts and subgroup creation,
                    // works on the configured group instead of the one passed in.
                    groupForRead = advGroup.GroupForRead;
                    Messages.VerboseFormat("[NonStandardGroupRead(Advanced)] Retrieved group {0} from configuration for group: {1}",
                                                        groupForRead.BaseSourceId,
                                                        nonStandardGroup.BaseId
                                                        );
                }
            }

            // Non standard group read
            if (nonStandardGroup != null)
            {
                if (nonStandardGroup.IsSubscriptionRequired())
                {
                    // The subscription read runs once per group read, before subgroups are built.
                    ExecutePipeline(new Func<PipelineResult>(() =>
                    {
                        ((NonStandardSubscriptionGroup)nonStandardGroup).ReadSubscription(_nonStandardEntityEvaluator);
                        return new PipelineResult(PipelineResult.State.Success);
                    }));
                }
            }

            //Increase the overall read progress by one as the constructor processes the dependency list for the groups.
            FireGroupReadProgressStatus(1.0 / (((IParameterGroupHelper)groupForRead).Parameters.Count + 3));

            // These lists start empty on every call and are filled only by CreateSubGroups.
            List<SubGroup> subGroups = new List<SubGroup>();
            List<int> nonstd_parameters = new List<int>();
            List<int> nonGroupReadUsageParameters = new List<int>();
            IList<int> ReadBlockedParameters = new List<int>();

            // Create the non-standard summary group needed to read
            // non-readable non-standard parameters.
            this._readableNonStandardParameters = this.Get_AllReadableNonStandardParameters(groupForRead);

            // This must follow Get_AllReadableNonStandardParameters, because the loops after it
            // compare that set against the lists CreateSubGroups fills.
            this.CreateSubGroups(sourceAddress, groupForRead, ref subGroups, ref nonstd_parameters, ref nonGroupReadUsageParameters, ref ReadBlockedParameters, checkDependency);
            //Clean-up, finish off updating the percentage: the dependency step and one step per
            //parameter are done, out of count + 3 steps.
            FireGroupReadProgressStatus((((IParameterGroupHelper)groupForRead).Parameters.Count + 1.0) / (((IParameterGroupHelper)groupForRead).Parameters.Count + 3));

            // Capacity matches the requested parameter count. This group is kept in a field and is
            // not returned to the caller.
            this._nonGroupReadUsageParameters = this._parameterFactory.CreateMandatoryParametersGroup(((IParameterGroupHelper)groupForRead).Parameters.Count);
            this._nonGroupReadUsageParameters.Id = 0;
            this._nonGroupReadUsageParameters.InternalName = "Non_Group_Read_Parameters";

            //Construct a searchable parameter list.
            //Find all non standard NonGroupReadable parameters and try to find them connected to devices.
            foreach (var param in this._readableNonStandardParameters.Parameters)
            {
                // A non-standard parameter joins the non-group-read set only when CreateSubGroups
                // listed it as non-standard and did not also list it as non-group-read or
                // read-blocked.
                if (nonstd_parameters.Contains(param.Id) && !(nonGroupReadUsageParameters.Contains(param.Id) || ReadBlockedParameters.Contains(param.Id)))
                {
                    this._nonGroupReadUsageParameters.AddParameter(param);
                }
            }

            // The catch all parameters below are read during a group read.
            // If >PT sends a catch-all, and the controller does not answer, we need to subscribe to
            // fault faults in order to be able to read the ECM's faults via DM1 and DM2 on demand.
            if (!this._nonGroupReadUsageParameters.Parameters.Exists(p => p.Id == (int)StandardParameter.Total_DM1_DM2_Fault))
            {
                // Read one by one case
                IParameter parameter = ReadParameter(sourceAddress, (int)StandardParameter.Total_DM1_DM2_Fault, true);
            }
            // Subscribe to receive DM2 faults
            if (!this._nonGroupReadUsageParameters.Parameters.Exists(p => p.Id == (int)NonStandardParameter.Fault_DM2))
            {
                // Each catch-all fault parameter is read on its own unless it is already in the
                // non-group-read set, and the returned parameter is discarded. The total and DM2
                // reads force the read; the cached DM1 read below does not.
                IParameter parameter = ReadParameter(sourceAddress, (int)NonStandardParameter.Fault_DM2, true);
            }
            // Subscribe to receive force DM1 fault read
            if (!this._nonGroupReadUsageParameters.Parameters.Exists(p => p.Id == (int)NonStandardParameter.Fault_DM1_Cached))
            {
                IParameter parameter = ReadParameter(sourceAddress, (int)NonStandardParameter.Fault_DM1_Cached, false);
            }

            //After constructing the sub groups, let's inject the nonperiodic, non-readable non-standard parameters.
            //We may not find devices for these parameters, but we will record a u/v status for them.
            foreach (var param in this._readableNonStandardParameters.Parameters)
            {
                // Targets parameters that are not both readable and reported, and not routed
                // elsewhere. A parameter found in no subgroup gets nothing added; one found in
                // several subgroups is marked ad hoc in each.
                if (!(param.IsReadable() && param.IsReported()))
                {
                    if (!nonGroupReadUsageParameters.Contains(param.Id) && !ReadBlockedParameters.Contains(param.Id))
                    {
                        //Find which sub group was this parameter added to, if we can find it, otherwise add this parameter to 0 periodic sub group
                        foreach (var subGrp in subGroups)
                        {
                            if (subGrp.ParameterList.Contains(param.Id))
                            {
                                subGrp.AddAdHocNonStandardParameter(param.Id);
                            }
                        }
                    }
                }
            }

            List<int> unreadParameters = new List<int>();
            // this is the summation of individual subgroup read time out values
            int timeoutValue = 0;
            // Each subgroup adds GroupReadTimeout once, whether it succeeds or throws. The total
            // is stored on the group only on the cancellation path.
            foreach (SubGroup subGroup in subGroups)
            {
                if (this.GroupReadCancelled == true)
                {
                    ((IParameterGroupHelper)groupForRead).Timeout = timeoutValue;
                    return groupForRead;
                }
                IGroup groupResult;
                try
                {
                    // Note: we need subgroup result passed to API CoalesceGroups in successful case and a null group in exceptionz case.
                    List<int> temp = new List<int>();
                    string grp = string.Empty;
                    // Sorting a copy keeps the order of ParameterList, which is what the reader
                    // receives. For IDs 7 and 3 the log shows _3_7.
                    temp = subGroup.ParameterList.ToList();
                    temp.Sort();
                    temp.ForEach(val => grp = grp + "_" + val);
                    Messages.InformationFormat("[Subgroup_Start] Trying to read subgroup for Broadcast periodicity {0} Parameters {1}", subGroup.BroadcastPeriod.ToString(), grp);
                    // The last argument is the requested group's total subgroup count, not the
                    // size of this subgroup.
                    using (MetricsService.LogElapsedTime("DataReader::ReadGroups() channel.Read_group)" + string.Join(" ", subGroup.ParameterList) + this._connection.ConnectionInformation.Port, doNotRemoveMetricStr))
                        groupResult = this._reader.ReadGroup(this._connection.ConnectionInformation.Port, sourceAddress, subGroup.ParameterList, subGroup.BroadcastPeriod, subGroup.Periodic, forceRead, ((IParameterGroupHelper)groupForRead).SubGroups.Count);
                    timeoutValue += this._reader.GroupReadTimeout;
                }
                catch (Exception ex)
                {
                    // Add the failed parameters if any that failed to the read to the unread parameters
                    foreach (var paramId in subGroup.ParameterList)
                    {
                        unreadParameters.Add(paramId);
                    }
                    // Every failed subgroup read also raises the connection's reset counter, which
                    // the cancellation path compares against 2.
                    timeoutValue += this._reader.GroupReadTimeout;

                    // increment default connection reset counter
                    this._connection.DefaultConnectionResetCount += 1;

                    // In a serial communcation system if we have per sourceaddress default connection reset count as more than 2, selects serial write default address every time(NACK)
                    groupForRead.Status = this.GetPCLErrorCode(ex, ((IParameterGroupHelper)groupForRead).Id);

                    // if groupread has cancelled, then perhaps there are some periodics failed, so just return the exception
                    if (this.GroupReadCancelled == true && subGroup.Periodic == true)
                    {
                        ((IParameterGroupHelper)groupForRead).Timeout = timeoutValue;

                        //Deal with non standard parameters conditionally readable case
                        //throw any other exception to the upper
                        if (groupHasAnyParamRead == false)
                        {
                            // After two or more failures on this connection with a COMM_ERROR
                            // status, the default connection is replaced before returning.
                            if (this._connection.DefaultConnectionResetCount >= 2 && ECMServicesErrorCodes.GetErrorStatus(this._reader.ECMLastError) == ECMServicesErrorCodes.COMM_ERROR)
                            {
                                this._connection.DefaultConnection = this._connection.GetProtocol(doNotRemoveMetricStr);
                                Messages.Error(ECMServicesErrorCodes.GetName(ECMServicesErrorCodes.COMM_ERROR));
                            }
                        }
                        // The cancellation path returns the requested group itself, carrying
                        // Status and Timeout. Parameters already collected in tempResult are not
                        // returned.
                        return groupForRead;
                    }

                    // Deal with non standard parameters conditionally readable case
                    // Note: we need subgroup result passed to API CoalesceGroups in successful case and a null group in exceptionz case.
                    groupResult = null;

                    // Not-available and not-authorized errors skip this subgroup and go on with
                    // the next one. Any error not handled by these branches aborts the whole group
                    // read.
                    if (this._reader.ECMLastError.Equals((int)ECMServicesErrorCodes.ResponseServices.SCP_ERR_NOT_AVAILABLE) ||
                      this._reader.ECMLastError.Equals((int)ECMServicesErrorCodes.ResponseServices.SCP_ERR_NOT_AUTHORIZED))
                    {
                        // Handle a PGN read failure resulting from a security exception. Either leave the PGN unread or set its status to 'U'.
                        // We're attempting to retrieve a PGN that we are not allowed to obtain info about; control authority error.
                        Messages.DebugFormat("Conditionally Readable NonStandardParameter {0} - Not Readable (Ctrl Auth Error)", groupForRead.Id);
                        // Add the failed parameters if any that failed to the read to the unread parameters
                        foreach (var paramId in subGroup.ParameterList)
                        {
                            unreadParameters.Add(paramId);
                        }
                        continue;
                    }
                    else if (this._reader.ECMLastError.Equals((int)ECMServicesErrorCodes.CommServices.SCP_ERR_DATA))
                    {
                        // Handle a PGN read failure resulting from a request that has less data bytes than the PGN allows; data association error (bad/unknown index(s)). Set the PGN status to 'V'.
                        // We're trying to retrieve a PGN that is allowed, but the data associated with the PGN is not defined on the current ECM.
                        // Warning: this error is that the data request contains unknown indexes; we can't tell which ones are unknown.
                        Messages.DebugFormat("Conditionally Readable NonStandardParameter {0} - Readable via a different PGN", groupForRead.Id);
                        // Add the failed parameters if any that failed to the read to the unread parameters
                        foreach (var paramId in subGroup.ParameterList)
                        {
                            unreadParameters.Add(paramId);
                        }
                        // A data error marks only a non-standard group as conditionally readable.
                        // A standard group just skips the subgroup.
                        if (nonStandardGroup != null)
                            nonStandardGroup.Status = (int)Torlalor.INSITE.Kernel.ECMServicesAPI.ParameterStatus.Conditionally_Readible;
                        continue;
                    }
                    else if ((this._reader.ECMLastError.Equals((int)ECMServicesErrorCodes.CommServices.COMMON_ERR_RESPONSE_TIMEOUT)) || (this._reader.ECMLastError.Equals((int)ECMServicesErrorCodes.CommServices.NO_RESPONSE_GENERIC)))
                    {
                        // If this is a secured parameter, it may timeout instead. If the status is still undefined, set it to conditionally readable.
                        Messages.DebugFormat("Conditionally Readable NonStandardParameter {0} - Not Readable Timeout. Non-Periodic Group", groupForRead.Id);

                        // Add the failed parameters if any that failed to the read to the unread parameters
                        foreach (var paramId in subGroup.ParameterList)
                        {
                            unreadParameters.Add(paramId);
                        }
                        continue;
                    }
                    else
                    {
                        // Re-throw all other exceptions
                        throw ex;
                    }
                }

                List<int> unreadSubgroupParams = new List<int>();

                // A single-parameter subgroup that returned without throwing but left an error
                // behind is treated as a conditionally readable non-standard parameter. Every
                // readable non-standard ID, not only this one, is then added to the unread list.
                if (subGroup.ParameterList.Count == 1 && this._reader.ECMLastError != (int)ECMServicesErrorCodes.NO_ERROR &&
                    this._readableNonStandardParameters.containsParameter(subGroup.ParameterList[0]))
                {
                    // If this is a secured parameter, it may timeout instead. If the status is still undefined, set it to conditionally readable.
                    Messages.DebugFormat("Changing NonStandardParameter {0} read status from {1} to Conditionally_Readable", subGroup.ParameterList[0], ((IParameterGroupHelper)this._readableNonStandardParameters).GetParameterById(subGroup.ParameterList[0]).Status);
                    ((IParameterGroupHelper)this._readableNonStandardParameters).GetParameterById(subGroup.ParameterList[0]).Status = (int)Torlalor.INSITE.Kernel.ECMServicesAPI.ParameterStatus.Conditionally_Readible;

                    // Add every nonstandard parameter because we don't return a group here. Add to failed parameters. These get added to the failed parameters below.
                    // Non-standard parameters subscribed to do not have a priority assigned.
                    foreach (var paramId in ((IParameterGroupHelper)this._readableNonStandardParameters).Parameters.Select(p => p.Id)) { unreadSubgroupParams.Add(paramId); }
                }

                // unread paramters that got read as part of subgroup failure due to one of the read parameter in subgrp failed to read
                this.CancelRead(sourceAddress, subGroup.ParameterList, ref unreadSubgroupParams);

                // Add the failed parameters if any that failed to the read to the unread parameters
                if (unreadSubgroupParams.Count > 0)
                {
                    // Filled by CancelRead and by the single-parameter check above.
                    foreach (var paramId in unreadSubgroupParams)
                    {
                        unreadParameters.Add(paramId);
                    }
                }

                //if conditionally readable parameters (parameters on the ECU but not on the $PT) fail to be read,
                //we need not fail the entire read
                //we need to correct the parameter read error codes to be able report back success
                //we will read all the parameters om the thesubgroup to figure out the results
                if (this._reader.ECMLastError == ((int)ECMServicesErrorCodes.CommServices.NO_RESPONSE_GENERIC) || this._reader.ECMLastError == ((int)ECMServicesErrorCodes.CommServices.COMMON_ERR_RESPONSE_TIMEOUT))
                {
                    // Runs only when the reader's last error is a timeout or no response after a
                    // read that did not throw. Secured IDs from the fixed list are taken out of
                    // the subgroup. The rest is read again as a group, and each removed ID is then
                    // read on its own and appended to that result.
                    ExecutePipeline(new Func<PipelineResult>(() =>
                    {
                        List<int> nonReadables = new List<int>();
                        foreach (var param in this._readableNonStandardParameters.Parameters)
                        {
                            // Only secured non-standard parameters of this subgroup whose ID is in
                            // the list below are split off. Other secured parameters stay in the
                            // group read.
                            if (subGroup.ParameterList.Contains(param.Id) &&
                                ((NonStandardParameter)param).IsSecured())// has conditional readble status
                            {
                                // Exception for non readable non-standard SP's that are secured
                                // Categorized parameters.
                                if (// Conditionally Readable...Clear Diagnostics Faults group.
                                    param.Id == 64951 ||         // Read_DM22_Clear_Individual_DTC_DSC
                                    param.Id == 64754 ||    // Read_DM22_Clear_Individual_GDID_DSC
                                    param.Id == 64950 ||    // Read_DM22_Clear_Individual_SPN_FMI40_DTC_DSC
                                    param.Id == 64656 ||    // Read_EECU_Parameters-Security Enabled
                                    param.Id == 64710 ||    // Read_DM22_Clear_Individual_SPN_DTC_DSC
                                    param.Id == 64711 ||    // Read_DM22_Clear_Individual_GDID_SPN_DSC

                                    // Conditionally Readable...Flash Programming group.
                                    param.Id == 41905 ||    // Read engine parameters,requires control authorization Configuration Files
                                    param.Id == 41906 ||    // Read engine parameters,requires control authorization Worksheet PR0002
                                    param.Id == 41907 ||    // Read engine parameters,requires control authorization Flash Files

                                    // Conditionally Readable...Diagnostics Operation group.
                                    param.Id == 40501 ||    // J1939-71 TmStmpd Del (Redundant) Clear_Status_Coded_OBD_DM3_SPNs
                                    param.Id == 49921 ||    // Read_DM20_Monitor_Performance_Ration_Details
                                    param.Id == 49953 ||    // Clear_Monitor_Performance_Ratio_Data_DM21
                                    param.Id == 49908 ||    // Read_DM21_Monitor_Performance_Ration_Details
                                    param.Id == 49953 ||    // Clear_Monitor_Performance_Ratio_Data_DM21
                                    param.Id == 62 ||
                                    param.Id == 971 ||      // Disable_Cylinder
                                    param.Id == 44737 ||    // Clear_Fault_From_Catch_All

                                    // Conditionally Readable...Non-priority specific.
                                    param.Id == 49925 ||    // Read_DM22_Clear_Individual_DTC_DSC
                                    param.Id == 49888 ||    // Read_DM7_Command_Test
                                    param.Id == 49952 ||    // Clear_Monitor_Performance_Ratio_Data_DM21
                                    param.Id == 42939 ||    // Read_DM5_Diagnostic_Ready_Status
                                    param.Id == 49919 ||    // J1939-71 Clr Del (Redundant) Test_Result_DM2_Register_OBD_MIDS_all_OBD_Information_Items
                                    param.Id == 65454 ||    // Start_Disable_Engine: SE Opcode
                                    param.Id == 65455 ||    // Start_Enable_Engine: SE Opcode
                                    param.Id == 64950 ||    // Real_Time_Ack
                                    param.Id == 49922)     // Acknowledge_DM11_Clear_Active_DTCs
                                {
                                    nonReadables.Add(param.Id);
                                }
                            }
                        }

                        if (nonReadables.Count > 0)
                        {
                            foreach (var id in nonReadables)
                            {
                                Messages.InformationFormat("Non Readable Non standard Parameter {0}", id);

                                // Both branches only log. The ID is removed either way.
                                if (this._nonStandardEntityEvaluator.IsParameterIndividuallyReadable(id, sourceAddress))
                                {
                                    Messages.Information(">Marking Individually Readable.");
                                }
                                else
                                {
                                    Messages.Information(">Marking Conditionally Readable");
                                }
                                // Removing changes the SubGroup itself, so the ID stays out of its
                                // ParameterList for the rest of this call.
                                subGroup.ParameterList.Remove(id);
                            }
                            groupResult = this._reader.ReadGroup(this._connection.ConnectionInformation.Port, sourceAddress, subGroup.ParameterList, subGroup.BroadcastPeriod, subGroup.Periodic, forceRead, ((IParameterGroupHelper)groupForRead).SubGroups.Count);
                            foreach (var id in nonReadables)
                            {
                                // A null reader result inside ReadParameter becomes an empty
                                // parameter carrying the error status, so each split-off ID still
                                // adds one entry.
                                groupResult.AddParameter(this.ReadParameter(sourceAddress, id, forceRead));
                            }
                        }
                        else
                        {
                            // With no split-off IDs, the unchanged subgroup is simply read again.
                            groupResult = this._reader.ReadGroup(this._connection.ConnectionInformation.Port, sourceAddress, subGroup.ParameterList, subGroup.BroadcastPeriod, subGroup.Periodic, forceRead, ((IParameterGroupHelper)groupForRead).SubGroups.Count);
                        }
                        return new PipelineResult(PipelineResult.State.Success);
                    }));
                }

                // groupResult is always set here, because every exception path above continues,
                // returns or rethrows.
                groupResult.Id = groupForRead.Id;
                // Group read was successful
                for (int j = 0; j < ((IParameterGroupHelper)groupResult).Parameters.Count; j++)
                {
                    //Non standard parameter post processing
                    //Figure out friendly parameter names
                    //This parameter can be retrieved by both its friendly name and non-friendly name,
                    //FMIs need to be updated for DM1/2 parameters
                    //Non standard parameters need a custom decode
                    var rawNonStandardParameter = ((IParameterGroupHelper)groupResult).Parameters[j];
                    // Non-standard parameters are rebuilt through CreateNonStandardParameter,
                    // keeping the value type of the raw parameter.
                    var casted = this._nonStandardEntityEvaluator.GetEntity(rawNonStandardParameter.Id, sourceAddress, NonStandardEntityUserAction.ReadParameter, (item) => { return item is NonStandardParameter; });
                    // Non standard parameter post processing
                    if (casted != null)
                    {
                        // Figure out friendly parameter names
                        // This parameter can be retrieved by both its friendly name and non-friendly name,
                        // FMIs need to be updated for DM1/2 parameters
                        // Non standard parameters need a custom decode
                        if (casted is NonStandardParameter)
                        {
                            ((IParameterGroupHelper)groupResult).Parameters[j] = this.CreateNonStandardParameter((NonStandardParameter)casted, rawNonStandardParameter.Id, sourceAddress, ((IParameterGroupHelper)groupResult).Parameters[j].ValueType);
                        }
                    }
                    // Broadcast status corrections
                    // Setting friendly name and actual name, reading values, overwriting ECU values with configured values if configured for static values
                    if (this._nonStandardEntityEvaluator.HasBeenConfigured(rawNonStandardParameter.Id, sourceAddress))
                    {
                        if (((IParameterGroupHelper)groupResult).Parameters[j] is IBasicParameter)
                        {
                            NonStandardParameter config = (NonStandardParameter)(this._nonStandardEntityEvaluator.GetEntity(rawNonStandardParameter.Id, sourceAddress, NonStandardEntityUserAction.ReadParameter, (item) => { return item is NonStandardParameter; }));
                            var param = (IBasicParameter)((IParameterGroupHelper)groupResult).Parameters[j];
                            // Check the broadcast status
                            param.Logger.CheckBroadcastStatus(param, config, sourceAddress);
                            // Check the metadata
                            param.Logger.CheckForwards(param, config, sourceAddress);
                            // Post Process values, if necesary.
                            if (this._parameterFactory.CommandableTypeHasDecodeFunction(this._nonStandardEntityEvaluator.FormOriginalDataType(config.CommandableType), config.CommandableDecoderFunctionBase))
                            {
                                // Decoding overwrites the values in place and happens before the
                                // unit conversion below.
                                for (int k = 0; k < ((IParameterGroupHelper)groupResult).Parameters[j].Values.Count; k++)
                                {
                                    IValue val = (IValue)((IParameterGroupHelper)groupResult).Parameters[j].Values[k];
                                    val.Value = this._parameterFactory.CommandableTypeDecode(config.CommandableType, val.Value, config.CommandableDecoderFunctionBase);
                                }
                            }
                        }
                    }

                    // make sure that we convert the units to internal representation during the read value as well
                    (((IParameterGroupHelper)groupResult).Parameters[j] as IBasicParameter)?.GetValue()
                    ?.GetAllValuesFromItsDisplayToInternal(((IParameterGroupHelper)groupResult).Parameters[j].Logger.Decoder);
                    // Parameters that are not IBasicParameter skip the unit conversion through the
                    // null-conditional operators but are still added.
                    tempResult.AddParameter(((IParameterGroupHelper)groupResult).Parameters[j]);
                }
            }

            this.UpdateStatusOfFailedParameters(sourceAddress, unreadParameters);

            foreach (var item in ((IParameterGroupHelper)this._readableNonStandardParameters).Parameters)
            {
                // Writes the result parameter back into the caller's group at the same position,
                // so groupForRead holds the read values and keeps the forwarded flag of its
                // readable non-standard entry.
                int loc = ((IParameterGroupHelper)groupForRead).Parameters.IndexOf(item);
                if (loc >= 0)
                {
                    IParameter p = tempResult.GetParameterById(((IParameterGroupHelper)this._readableNonStandardParameters).Parameters[((IParameterGroupHelper)this._readableNonStandardParameters).Parameters.IndexOf(item)].Id);
                    if (p != null)
                    {
                        ((IParameterGroupHelper)groupForRead).Parameters[loc] = p;
                        p.IsForwarded = item.IsForwarded;
                    }
                }
            }

            //Internally we track unread parameters differently than
            //as specified by a Group read. This step transfers our
            //internal parameter statuses to the format as specified by the API
            foreach (NonStandardParameter internalParameter in this._readableNonStandardParameters.Parameters)
            {
                // The foreach casts each element to NonStandardParameter, so any other element
                // type throws InvalidCastException. Unavailable entries get an empty result
                // parameter with the same status.
                if (internalParameter.Status == (int)Torlalor.INSITE.Kernel.ECMServicesAPI.ParameterStatus.Unavailable)
                {
                    string paramname = _parameterFactory.GetParameterNameFromParameterId(internalParameter.Id);
                    IParameter parameterInResult = this._parameterFactory.CreateEmptyParameter(internalParameter.Id, sourceAddress, paramname);
                    parameterInResult.Status = internalParameter.Status;
                    tempResult.AddParameter(parameterInResult);
                }
                else if (internalParameter.Status == (int)Torlalor.INSITE.Kernel.ECMServicesAPI.ParameterStatus.Unreadible)
                {
                    // An Unreadible entry is reported as Conditionally_Readible, both on the
                    // caller's group and on the empty result parameter. Entries with any other
                    // status add nothing here.
                    IParameter source = groupForRead.GetParameterById(internalParameter.Id);
                    source.Status = (int)Torlalor.INSITE.Kernel.ECMServicesAPI.ParameterStatus.Conditionally_Readible;
                    string paramname = _parameterFactory.GetParameterNameFromParameterId(internalParameter.Id);
                    IParameter parameterInResult = this._parameterFactory.CreateEmptyParameter(internalParameter.Id, sourceAddress, paramname);
                    parameterInResult.Status = source.Status;
                    tempResult.AddParameter(parameterInResult);
                }
            }

            if (this._nonStandardEntityEvaluator.IsNonStandardModule(groupForRead.Id, sourceAddress))
            {
                foreach (NonStandardParameter nspParam in this._readableNonStandardParameters.Parameters)
                {
                    foreach (IParameter p in ((IParameterGroupHelper)groupForRead).Parameters)
                    {
                        if (p.Id == nspParam.Id)
                        {
                            // Only for non-standard modules: each requested parameter matching a
                            // readable non-standard ID gets IsBlockReadable from whether it is
                            // individually readable.
                            p.IsBlockReadable = this._nonStandardEntityEvaluator.IsParameterIndividuallyReadable(p.Id, sourceAddress);
                        }
                    }
                }
            }

            // Returns the accumulated result, not groupForRead. groupForRead has been updated in
            // place along the way.
            return tempResult;
        }

        /// <summary>
        /// To add given parameter to subgroups if not already present in subgroup
        /// </summary>
        /// <param name="sourceAddress">Source address of controller</param>
        /// <param name="subGroups">subgroups list</param>
        /// <param name="nonStandardParameters">nonstandard parameters</param>
        /// <param name="tempGroup">periodic group nonstandard parameters</param>
        /// <param name="parameterId">parameter to add to subgroup</param>
        protected void AddToSubGroup(int sourceAddress, ref List<SubGroup> subGroups, ref List<int> nonStandardParameters, ref Dictionary<int, Dictionary<Protocol, List<object>>> tempGroup, int parameterId)
        {
            Dictionary<int, string> ParameterFamilyLookUP = this._connection.GetParameterFamilies();
            string paramFamily = string.Empty;
            // When the ID has no family, TryGetValue sets paramFamily to null, not to the empty
            // string it started with. The null test below then selects SerialPriority.
            ParameterFamilyLookUP.TryGetValue(parameterId, out paramFamily);

            Protocol priority = Protocol.SerialPriority;
            // The checks are ordered. A physical-address connection wins over any family, and a
            // serial family wins over the device-specific J1939 choices. Any combination not
            // matched, such as a VP3 with a DA family, falls through to J1939_da.
            if (this._connection.UsesPhysicalAddress())
                priority = Protocol.SerialPhysical;
            else if (paramFamily == null || this._connection.UsesSerial(paramFamily))
                priority = Protocol.SerialPriority;
            else if ((this._connection.ConnectionDeviceType() == DeviceType.VP3 || this._connection.ConnectionDeviceType() == DeviceType.VP4) && paramFamily == DM1_FAMILY)
                priority = Protocol.J1939;
            else if (this._connection.ConnectionDeviceType() == DeviceType.VP4 && paramFamily == J1939DA_FAMILY)
                priority = Protocol.J1939_da;
            else if (this._connection.ConnectionDeviceType() == DeviceType.VP4 && paramFamily == J1939DAID_FAMILY)
                priority = Protocol.J1939_daid;
            else
                priority = Protocol.J1939_da; // if this is a parameter that is not defined in J1939 default it to J1939 DA if connecting through inline 7 connector. 

            //First of all, this is a non standard parameter that controls the non standard parameter
            //behavior, do not include it in the readable non standard parameters listed
            //Include this in the non_standard_parameters list
            //Include only one instance
            bool notfoundInAnySubGroup = true;
            bool notFoundInNonStandardParameterList = true;
            bool notFoundInNonStandardParameterLookUpList = true;
            // This first pass only records whether any subgroup already holds the ID. The second
            // pass uses that answer as fixed, so adding the ID to one subgroup does not change the
            // test for later subgroups in the same pass.
            foreach (var subgroup in subGroups)
            {
                if (subgroup.ParameterList.Contains(parameterId))
                {
                    notfoundInAnySubGroup = false;
                    break;
                }
            }

            foreach (var subgroup in subGroups)
            {
                if (!subgroup.ParameterList.Contains(parameterId))
                {
                    if (tempGroup.ContainsKey(subgroup.BroadcastPeriod) == false)
                    {
                        Messages.DebugFormat("Subgroup with {0} periodicity", subgroup.BroadcastPeriod);
                    }

                    // Only a subgroup with the ONCE period can count as a priority group, and only
                    // when the parameter's family uses priority. A parameter without a family
                    // entry never qualifies.
                    bool priorityGroup = subgroup.BroadcastPeriod == ((int)BroadcastPeriod.ONCE) && (ParameterFamilyLookUP.Keys.Contains(parameterId) && this._connection.UsesPriority(ParameterFamilyLookUP[parameterId]));
                    if ((notfoundInAnySubGroup && priorityGroup) ||  //add non standard parameters to appropriate priority type subgroup
                        (notfoundInAnySubGroup && subgroup.BroadcastPeriod == ((int)priority))  //add non standard parameters to appropriate subgroup
                        )
                    {
                        subgroup.AddParam(parameterId);
                        if (subgroup.ParameterList.Contains(parameterId))
                        {
                            // The Contains check leaves the subgroup untouched when AddParam did
                            // not take the ID. Otherwise the period is rewritten to the numeric
                            // value of the chosen Protocol, and Periodic follows from it: anything
                            // other than ON_CHANGE, ON_CHANGE_GREATER_THAN_5 or ONCE counts as
                            // periodic.
                            subgroup.BroadcastPeriod = (int)priority;
                            subgroup.BroadcastRequestType = (int)RequestType.StandardRtsRequest;
                            if (subgroup.BroadcastPeriod != (int)BroadcastPeriod.ON_CHANGE && subgroup.BroadcastPeriod != (int)BroadcastPeriod.ON_CHANGE_GREATER_THAN_5 && subgroup.BroadcastPeriod != (int)BroadcastPeriod.ONCE)
                                subgroup.Periodic = true;
                            else
                                subgroup.Periodic = false;
                        }
                        notFoundInNonStandardParameterLookUpList = false;
                    }
                }
                else
                {
                    notFoundInNonStandardParameterList = subgroup.GetParameterLookUp().Exists((par) => par == (SubGroup.ParameterLookUP)parameterId) == false ||
                                                            subgroup.GetParameterLookUp().Count(par => par == (SubGroup.ParameterLookUP)parameterId) < nonStandardParameters.Where(c => c == parameterId).Count();
                }
            }

            if ((notfoundInAnySubGroup && notFoundInNonStandardParameterLookUpList == true))   //add non standard parameters to appropriate subgroup
            {
                Dictionary<Protocol, List<object>> protocolToRequestTypes = null;
                // A failed TryGetValue leaves protocolToRequestTypes null, so the first branch
                // creates the whole period entry. An existing entry without an RTSCTS key gets
                // only that key. Either way the entry ends with a one-item list holding
                // StandardRtsRequest.
                if (false == tempGroup.TryGetValue(((int)priority), out protocolToRequestTypes) || (false == protocolToRequestTypes.TryGetValue(Protocol.RTSCTS, out List<object> list)))
                {
                    List<object> reqTypelist = null;
                    if (protocolToRequestTypes == null)
                    {
                        reqTypelist = new List<object>() { RequestType.StandardRtsRequest };
                        protocolToRequestTypes = new Dictionary<Protocol, List<object>>() { { Protocol.RTSCTS, reqTypelist } };
                        tempGroup.Add(((int)priority), protocolToRequestTypes);
                    }
                    else
                    {
                        reqTypelist = new List<object>() { RequestType.StandardRtsRequest };
                        protocolToRequestTypes.Add(Protocol.RTSCTS, reqTypelist);
                    }
                }
            }

            // A parameter is listed again while it appears fewer times in nonStandardParameters
            // than there are period entries in tempGroup holding an RTSCTS list. Example: two such
            // entries and one earlier listing give 1 < 2, so it is listed a second time if it is
            // in no subgroup; with two listings nothing is added.
            notFoundInNonStandardParameterList = nonStandardParameters.Exists((par) => par == (int)parameterId) == false ||
                                                nonStandardParameters.Count(par => par == (int)parameterId) < tempGroup.Values.Count(i => i.Keys != null && i.Keys.Contains(Protocol.RTSCTS));

            if (notFoundInNonStandardParameterList == true)
            {
                if (notfoundInAnySubGroup)
                {
                    // No tempGroup entry is made for a priority-family parameter resolved to
                    // J1939_da, but the ID is still listed below.
                    if (!(ParameterFamilyLookUP.ContainsKey(parameterId) && this._connection.UsesPriority(ParameterFamilyLookUP[parameterId]) && priority == Protocol.J1939_da))
                    {
                        Dictionary<Protocol, List<object>> protocolToRequestTypes = null;
                        if (false == tempGroup.TryGetValue((int)priority, out protocolToRequestTypes) || (false == protocolToRequestTypes.TryGetValue(Protocol.RTSCTS, out _)))
                        {
                            List<object> reqTypelist = null;

                            if (protocolToRequestTypes == null)
                            {
                                reqTypelist = new List<object>() { RequestType.StandardRtsRequest };
                                protocolToRequestTypes = new Dictionary<Protocol, List<object>>() { { Protocol.RTSCTS, reqTypelist } };
                                tempGroup.Add((int)priority, protocolToRequestTypes);
                            }
                            else
                            {
                                reqTypelist = new List<object>() { RequestType.StandardRtsRequest };
                                protocolToRequestTypes.Add(Protocol.RTSCTS, reqTypelist);
                            }
                        }
                    }
                    // Reached only when the ID is in no subgroup, so an ID already placed in a
                    // subgroup is never listed here.
                    nonStandardParameters.Add(parameterId);
                }
            }
        }

        protected virtual void UpdateStatusOfFailedParameters(int sourceAddress, IEnumerable<object> unreadParameters)
        {
            foreach (var readParam in unreadParameters)
            {
                // IDs not in the readable non-standard set are ignored. This overload unboxes each
                // element with (int), so the elements must be boxed ints.
                var phPara = ((IParameterGroupHelper)_readableNonStandardParameters).GetParameterById((int)readParam);
                if (phPara != null && phPara.Id == (int)NonStandardParameter.Fault_DM1)
                {
                    var nonStandardEntityInfo = ((NonStandardParameter)_nonStandardEntityEvaluator.GetEntity(phPara.Id, sourceAddress, NonStandardEntityUserAction.ReadParameter, (item) => { return item is NonStandardParameter; }));
                    if (nonStandardEntityInfo != null)
                    {
                        // An on-change Fault_DM1 that is tracked by source keeps its status. Every
                        // other matched parameter becomes Unable_to_read.
                        if ((nonStandardEntityInfo.BroadcastTriggerType == BroadcastPeriod.ON_CHANGE || nonStandardEntityInfo.BroadcastTriggerType == BroadcastPeriod.ON_CHANGE_GREATER_THAN_5) &&
                            _parameterFactory.IsParameterTrackedBySource((int)readParam, sourceAddress))
                        {
                            // Do not update status of always tracked parameters which failed to read.
                            continue;
                        }
                    }
                }

                if (phPara != null)
                    phPara.Status = (int)Torlalor.INSITE.Kernel.ECMServicesAPI.ParameterStatus.Unable_to_read;
            }
        }

        /// <summary>
        /// Same rules as the object overload, for int IDs.
        /// </summary>
        protected virtual void UpdateStatusOfFailedParameters(int sourceAddress, IEnumerable<int> unreadParameters)
        {
            foreach (var readParam in unreadParameters)
            {
                var phPara = ((IParameterGroupHelper)_readableNonStandardParameters).GetParameterById((int)readParam);
                if (phPara != null && phPara.Id == (int)NonStandardParameter.Fault_DM1)
                {
                    var nonStandardEntityInfo = ((NonStandardParameter)_nonStandardEntityEvaluator.GetEntity(phPara.Id, sourceAddress, NonStandardEntityUserAction.ReadParameter, (item) => { return item is NonStandardParameter; }));
                    if (nonStandardEntityInfo != null)
                    {
                        if ((nonStandardEntityInfo.BroadcastTriggerType == BroadcastPeriod.ON_CHANGE || nonStandardEntityInfo.BroadcastTriggerType == BroadcastPeriod.ON_CHANGE_GREATER_THAN_5) &&
                            _parameterFactory.IsParameterTrackedBySource((int)readParam, sourceAddress))
                        {
                            // Do not update status of always tracked parameters which failed to read.
                            continue;
                        }
                    }
                }

                if (phPara != null)
                    phPara.Status = (int)Torlalor.INSITE.Kernel.ECMServicesAPI.ParameterStatus.Unable_to_read;
            }
        }

        /// <summary>
        /// The argument is multiplied by 100 and truncated to int before the event fires. 0.257
        /// gives 25; ReadGroup's first call with 12 parameters passes 1.0 / (12 + 3), so the
        /// event receives 6.
        /// </summary>
        protected virtual void FireGroupReadProgressStatus(double percentComplete)
        {
            this.GroupReadProgressStatus((int)(percentComplete * 100));
        }
    }
}
