using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;
using System;
using System.Collections.Generic;
using System.Linq;
using Torlalor.INSITE.Kernel.DataServicesPreGTIS45.DataDefinitions;

namespace Torlalor.INSITE.Kernel.DataServicesPreGTIS45
{
    /// <summary>
    /// Class to evaluate a parameter's read dependency for a given connection and ECU.
    /// </summary>
    internal class DependencyEvaluator
    {
        /// <summary>
        /// Stored at construction but never read by any member shown here; ValidateForMinMaxValue
        /// uses the parameter's own DependencyConnectionId instead.
        /// </summary>
        private int m_connectionId;

        /// <summary>
        /// ParameterReader to use for reading in PTL in order to know how to evaluate the dependency.
        /// </summary>
        private IDependencyEvaluator m_depDefProvider;

        /// <summary>
        /// Constructor for the DependencyEvaluator class.
        /// </summary>
        /// <param name="connectionId">Connection Id</param>
        /// <param name="depDefProvider">Provider to use for reading in PTL in order to know how to evaluate the dependency.</param>
        public DependencyEvaluator(int connectionId, IDependencyEvaluator depDefProvider)
        {
            // Stored as passed; no check is made on the id.
            m_connectionId = connectionId;
            // Every public member but the read checks dereferences this provider, so a null
            // provider fails on first use rather than here.
            m_depDefProvider = depDefProvider;
        }

        /// <summary>
        /// This function determines whether or not the parameter is readable
        /// </summary>
        /// <param name="parameterId">Parameter ID</param>
        /// <param name="actualSourceAddress">This is set to SA in the sense that the SA where parameter is available</param>
        /// <returns>Boolean indicating the readability of a parameter</returns>
        public bool IsReadBlocked(int parameterId, out int actualSourceAddress)
        {
            // Assigned before the try because an out parameter must be set on every path,
            // including the catch that returns false.
            actualSourceAddress = -1;

            // Any exception from the provider is swallowed and the parameter is reported as not
            // blocked, so a failing lookup lets the read go ahead.
            try
            {
                return m_depDefProvider.IsReadBlocked(parameterId, out actualSourceAddress);
            }
            catch
            {
                // On failure actualSourceAddress is left at -1, which callers such as
                // ValidateForMinMaxValue then pass on as a source address.
                return false;
            }
        }

        /// <summary>
        /// This function determines whether or not the parameter is readable
        /// </summary>
        /// <param name="sourceAddress">Source Address</param>
        /// <param name="parameterId">Parameter ID</param>
        /// <returns>Boolean indicating the readability of a parameter</returns>
        public bool IsReadBlocked(int sourceAddress, int parameterId)
        {
            // As with the other overload, a provider failure is treated as not blocked rather than
            // propagated.
            try
            {
                return m_depDefProvider.IsReadBlocked(sourceAddress, parameterId);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// This function determines whether or not the parameter is writable
        /// </summary>
        /// <param name="sourceAddress">Source Address</param>
        /// <param name="parameterId">Parameter ID</param>
        /// <returns>Boolean indicating the writability of a parameter</returns>
        public bool IsWriteBlocked(int sourceAddress, int parameterId)
        {
            // MR 5356. Dependencies data is not getting imported in memory for CM ECMs being passed
            //          11/7/16
            // **********************************************************************
#if PREGTIS45_LEFT_OUT // Configuration Manager ECMs (ECMServicesUtils) exist in no part
            if (ECMServicesUtils.IsConfigurationManagerECM(sourceAddress))
            {
                // Changed SA to 0 for Configuration Manager ECMs.
                // SA will always be 0 for these types of ECMs.
                sourceAddress = 0;
            }
#endif
            // **********************************************************************

            return m_depDefProvider.IsWriteBlocked(sourceAddress, parameterId);
        }

        /// <summary>
        /// Gets writable status of the parameter
        /// </summary>
        /// <param name="sourceAddress">Source address for the parameter</param>
        /// <param name="parameterId">Parameter ID for which to check writable status</param>
        /// <returns>Boolean indicating whether the parameter is writable</returns>
        public bool IsWritable(int sourceAddress, int parameterId)
        {
            // MR 5356. Dependencies data is not getting imported in memory for CM ECMs being passed
            //          11/7/16
            // **********************************************************************
#if PREGTIS45_LEFT_OUT // Configuration Manager ECMs (ECMServicesUtils) exist in no part
            if (ECMServicesUtils.IsConfigurationManagerECM(sourceAddress))
            {
                // Changed SA to 0 for Configuration Manager ECMs.
                // SA will always be 0 for these types of ECMs.
                sourceAddress = 0;
            }
#endif
            // **********************************************************************

#if PREGTIS45_LEFT_OUT // a reader of parameters with write formats and dependency parameters exists in no part
            IParameter param = m_depDefProvider.Reader.ReadParameter(sourceAddress, parameterId);

            // A parameter counts as writable only when it has write format entries and at least
            // one dependency parameter is found for it; either one missing gives false.
            if (param != null &&
                !string.IsNullOrEmpty(param.WriteFormatEntries))
                // 15 January 2020 - Writable when writable low,high
                // (only a low limit or a high limit) is not supported here.
            {
                // Hardcoding the protocol to Lonworks for now. When we completely remove GTIS 4.5
                // then we will have to make the preparse calculations go away

                // 27 April 2018
                // FUDGE
                // The Lonworks only change in the next line is a fudge FIX and needs to be revisited
                // with a better understanding of how DPLant and this memory are working together to
                // pull out dependencies from the Dependency.xml files
                IList<Torlalor.INSITE.Kernel.ECMServicesAPI.IParameter> paramArr = m_depDefProvider.Reader.ReadDependencyParameters(sourceAddress, param, DataLogTableConfiguration.Protocol.LonWorksOverEthernet);

                // A null list and an empty list are treated the same: not writable.
                if (paramArr != null && paramArr.Count > 0)
                {
                    return true;
                }
            }

            return false;
#else
            // The provider knows whether the module takes writes of the parameter.
            return m_depDefProvider.IsWritable(sourceAddress, parameterId);
#endif
        }


        /// <summary>
        /// Gets the upper limit for parameter if any
        /// </summary>
        /// <param name="sourceAddress">Source address for which to check dependency</param>
        /// <param name="parameterId">Parameter ID for which to get upper limit</param>
        /// <param name="limitParameterID">Upper limit parameter if exists</param>
        /// <returns>Upper limit parameter if exists</returns>
        public string GetUpperLimit(int sourceAddress, int parameterId, out int limitParameterID)
        {
            // Stays null when the provider has no upper limit, and callers treat null or empty as
            // no limit.
            string retStrVal = null;
            // Zero means no limit parameter was found; it is only overwritten when a limit value
            // exists.
            limitParameterID = 0;

            // MR 5356. Dependencies data is not getting imported in memory for CM ECMs being passed
            //          11/7/16
            // **********************************************************************
#if PREGTIS45_LEFT_OUT // Configuration Manager ECMs (ECMServicesUtils) exist in no part
            if (ECMServicesUtils.IsConfigurationManagerECM(sourceAddress))
            {
                // Changed SA to 0 for Configuration Manager ECMs.
                // SA will always be 0 for these types of ECMs.
                sourceAddress = 0;
            }
#endif
            // **********************************************************************

            IParameterValue retVal = m_depDefProvider.GetUpperLimit(sourceAddress, parameterId);

            // Only the value text is returned here; a pre-GTIS4.5 limit has one form, so
            // GetUpperLimitRawValue returns the same text from the same lookup.
            if (retVal != null)
            {
                retStrVal = retVal.ValueAs<string>();
                limitParameterID = retVal.ParameterAs<int>();
            }

            return retStrVal;
        }

        /// <summary>
        /// Gets the raw value of the upper limit for parameter if any
        /// </summary>
        /// <param name="sourceAddress">Source address for which to check dependency</param>
        /// <param name="parameterId">Parameter ID for which to get upper limit</param>
        /// <param name="limitParameterID">Upper limit parameter if exists</param>
        /// <returns>Upper limit parameter if exists</returns>
        public string GetUpperLimitRawValue(int sourceAddress, int parameterId, out int limitParameterID)
        {
            // Same lookup as GetUpperLimit, meant for the raw string (the same text for a
            // pre-GTIS4.5 limit).
            String retStrVal = null;
            limitParameterID = 0;

            // MR 5356. Dependencies data is not getting imported in memory for CM ECMs being passed
            //          11/7/16
            // **********************************************************************
#if PREGTIS45_LEFT_OUT // Configuration Manager ECMs (ECMServicesUtils) exist in no part
            if (ECMServicesUtils.IsConfigurationManagerECM(sourceAddress))
            {
                // Changed SA to 0 for Configuration Manager ECMs.
                // SA will always be 0 for these types of ECMs.
                sourceAddress = 0;
            }
#endif
            // **********************************************************************

            IParameterValue retVal = m_depDefProvider.GetUpperLimit(sourceAddress, parameterId);

            // When no limit exists the out id stays 0 and the result is null.
            if (retVal != null)
            {
                retStrVal = retVal.ValueAs<string>();
                limitParameterID = retVal.ParameterAs<int>();
            }

            return retStrVal;
        }

        /// <summary>
        /// Gets the lower limit for parameter if any
        /// </summary>
        /// <param name="sourceAddress">Source address for which to check dependency</param>
        /// <param name="parameterId">Parameter ID for which to get lower limit</param>
        /// <param name="limitParameterID">Lower limit parameter if exists</param>
        /// <returns>Lower limit parameter if exists</returns>
        public string GetLowerLimit(int sourceAddress, int parameterId, out int limitParameterID)
        {
            // Stays null when the provider reports no lower limit.
            string retStrVal = null;
            limitParameterID = 0;

            // MR 5356. Dependencies data is not getting imported in memory for CM ECMs being passed
            //          11/7/16
            // **********************************************************************
#if PREGTIS45_LEFT_OUT // Configuration Manager ECMs (ECMServicesUtils) exist in no part
            if (ECMServicesUtils.IsConfigurationManagerECM(sourceAddress))
            {
                // Changed SA to 0 for Configuration Manager ECMs.
                // SA will always be 0 for these types of ECMs.
                sourceAddress = 0;
            }
#endif
            // **********************************************************************

            IParameterValue retVal = m_depDefProvider.GetLowerLimit(sourceAddress, parameterId);

            // Only the value text is returned; a pre-GTIS4.5 limit has one form, so
            // GetLowerLimitRawValue gives the same text from the same lookup.
            if (retVal != null)
            {
                retStrVal = retVal.ValueAs<string>();
                limitParameterID = retVal.ParameterAs<int>();
            }

            return retStrVal;
        }

        /// <summary>
        /// Gets the raw value of the lower limit for parameter if any
        /// </summary>
        /// <param name="sourceAddress">Source address for which to check dependency</param>
        /// <param name="parameterId">Parameter ID for which to get lower limit</param>
        /// <param name="limitParameterID">Lower limit parameter if exists</param>
        /// <returns>Lower limit parameter if exists</returns>
        public string GetLowerLimitRawValue(int sourceAddress, int parameterId, out int limitParameterID)
        {
            // Same lookup as GetLowerLimit, meant for the raw string (the same text here).
            string retStrVal = null;
            limitParameterID = 0;

            // MR 5356. Dependencies data is not getting imported in memory for CM ECMs being passed
            //          11/7/16
            // **********************************************************************
#if PREGTIS45_LEFT_OUT // Configuration Manager ECMs (ECMServicesUtils) exist in no part
            if (ECMServicesUtils.IsConfigurationManagerECM(sourceAddress))
            {
                // Changed SA to 0 for Configuration Manager ECMs.
                // SA will always be 0 for these types of ECMs.
                sourceAddress = 0;
            }
#endif
            // **********************************************************************

            IParameterValue retVal = m_depDefProvider.GetLowerLimit(sourceAddress, parameterId);
            // When no limit exists the out id stays 0 and the result is null.
            if (retVal != null)
            {
                retStrVal = retVal.ValueAs<string>();
                limitParameterID = retVal.ParameterAs<int>();
            }

            return retStrVal;
        }

#if PREGTIS45_LEFT_OUT // system values of limits (ECMServicesUtils.GetSystemValue), dependency connections and guarded conversions exist in no part
        /// <summary>
        /// Validate parameter value against Min/Max
        /// </summary>
        /// <param name="parameter">Parameter that is being written</param>
        /// <param name="desiredValue">value that we may want to write</param>
        /// <returns>returns null for success else returns string with the min or max value to avoid in summary messages</returns>
        public string ValidateForMinMaxValue(DataDefinitions.Parameter parameter, string desiredValue)
        {
            // Filled by the read-block lookup below; stays -1 if the provider throws or finds no
            // source.
            int SourceAddress = -1;
            // The blocked result is ignored; the call is made only to learn the source address
            // where the parameter is available.
            IsReadBlocked(parameter.ParameterID, out SourceAddress);
            int connectionId = parameter.ReadDefinitions.DependencyConnectionId;

            // Limits are checked only when the parameter's dependency connection id is judged
            // valid; otherwise any value passes.
            if (!ECUDataReader.IsDependencyConknectionInValid(connectionId))
            {
                // Zero is passed so the system value lookup does not depend on a particular
                // connection.
                int conId = 0;   // has to be zero pass only when we dont care about the connection Id
                int systemValueParameterID;
                bool success;

                // The limit string is expected as "id,value", for example "1234,50": the first
                // field is resolved as a system value and the second is the fallback.
                string lowerLimit = GetLowerLimit(SourceAddress, parameter.ParameterID, out systemValueParameterID);
                if (!string.IsNullOrEmpty(lowerLimit))
                {
                    string[] values = lowerLimit.Split(',');
                    // A limit with no comma (a single field) is skipped entirely, so no lower
                    // bound is applied.
                    if (values.Length > 1)
                    {
                        String minval = ECMServicesUtils.GetSystemValue(conId, SourceAddress, systemValueParameterID, values[0], false);
                        if (minval == null)
                        {
                            // Falls back to the literal value after the comma when the system
                            // value cannot be resolved.
                            minval = values[1];
                        }

                        // 01/16/2018 Fix for INS-9222

                        double val = ParameterValue.GuardedConvertToDouble(minval, out success);
                        // A limit that is not numeric cannot be compared, so no lower bound is
                        // applied and the upper limit is still checked.
                        if (!success)
                        {
                            val = double.MinValue;    // value is not number number cannot be validated
                        }

                        // A non-numeric desired value, such as text, is accepted without checking
                        // either limit.
                        double valToCompare = ParameterValue.GuardedConvertToDouble(desiredValue, out success);
                        if (!success)
                        {
                            return null;    // desired value is a text. Again do not have anything to validate
                        }

                        // Equal to the limit passes; for a lower limit of 50, a value of 49.9
                        // returns "50" and 50 is accepted.
                        if (valToCompare < val)
                        {
                            // The limit itself is returned so the caller can show it in the
                            // message.
                            return minval;
                        }


                    }
                }

                // Reached only when the lower limit passed or was absent; the same out id is
                // reused for the upper limit.
                string upperLimit = GetUpperLimit(SourceAddress, parameter.ParameterID, out systemValueParameterID);
                if (!string.IsNullOrEmpty(upperLimit))
                {
                    // Same "id,value" layout as the lower limit; a single field is ignored.
                    string[] values = upperLimit.Split(',');
                    if (values.Length > 1)
                    {
                        string maxval = ECMServicesUtils.GetSystemValue(conId, SourceAddress, systemValueParameterID, values[0], false);
                        if (maxval == null)
                        {
                            // Falls back to the literal value after the comma when the system
                            // value is null.
                            maxval = values[1];
                        }

                        // 01/16/2018 Fix for INS-9222

                        double val = ParameterValue.GuardedConvertToDouble(maxval, out success);
                        // Non-numeric upper limit: the value is accepted unchecked.
                        if (!success)
                        {
                            return null;    // value is not number number cannot be validated
                        }

                        // The desired value is converted again here because the lower limit branch
                        // may not have run.
                        double valToCompare = ParameterValue.GuardedConvertToDouble(desiredValue, out success);
                        if (!success)
                        {
                            return null;    // desired value is a text. Again do not have anything to validate
                        }

                        // Equal to the limit passes; only values strictly above it are rejected.
                        if (valToCompare > val)
                        {
                            return maxval;
                        }
                    }
                }


            }

            // Null means no limit was violated, including when limits are missing or not numeric.
            return null;
        }

#endif

        /// <summary>
        /// Check Dependencies for the given parameterId and sourceAddress
        /// </summary>
        /// <param name="parameterId">Parameter ID</param>
        /// <param name="sourceAddress">Source Address</param>
        /// <returns>Dependencies list if exists</returns>
        public IList<IDependencyDefinition> CheckDependencies(int parameterId, int sourceAddress)
        {
            // NOTE: The dependency must be read not the one passed in
            IList<IDependencyDefinition> depDefList = null;

            // MR 5356. Dependencies data is not getting imported in memory for CM ECMs being passed
            //          11/7/16
            // **********************************************************************
#if PREGTIS45_LEFT_OUT // Configuration Manager ECMs (ECMServicesUtils) exist in no part
            if (ECMServicesUtils.IsConfigurationManagerECM(sourceAddress))
            {
                // Changed SA to 0 for Configuration Manager ECMs.
                // SA will always be 0 for these types of ECMs.
                sourceAddress = 0;
            }
#endif
            // **********************************************************************

            try
            {
#if PREGTIS45_LEFT_OUT // a reader of parameters with dependency lists and minimum values exists in no part
                // The parameter is looked up again from the reader so its stored dependency list
                // is used, not one passed in.
                IParameter parameter = m_depDefProvider.Reader.ReadParameter(sourceAddress, parameterId);

                // A parameter with no dependencies gives a null result rather than an empty list.
                if (parameter != null && parameter.Dependency != null)
                {
                    foreach (string dependency in parameter.Dependency)
                    {
                        // Null entries in the dependency list are skipped.
                        if (dependency == null)
                        {
                            continue;
                        }

                        int conId;
                        // The connection id parsed out of the dependency entry is not used here.
                        int depId = ParameterValue.GetDependencyId(dependency.Trim(), out conId);
                        // Only positive ids are treated as real dependencies; zero or negative
                        // results from parsing are dropped.
                        if (depId > 0)
                        {
                            // A dependency that cannot be read at the same source address is
                            // silently left out.
                            IParameter depParam = m_depDefProvider.Reader.ReadParameter(sourceAddress, depId);

                            if (depParam != null)
                            {
                                // The dependency's minimum value is used as the value it must be
                                // set to.
                                string desiredValue = depParam.MinValue();

                                // Created lazily so that a parameter with no resolvable
                                // dependencies still returns null.
                                if (depDefList == null)
                                {
                                    depDefList = new List<IDependencyDefinition>();
                                }

                                // Duplicate dependency entries in the list give duplicate
                                // definitions; nothing removes them.
                                depDefList.Add(new DependencyDefinition(depId, desiredValue, ECMServicesDepActionCode.ModificationRequired));
                            }
                        }
                    }
                }

#else
                // The provider reads the dependencies the module's present values do not meet.
                depDefList = m_depDefProvider.CheckDependencies(parameterId, sourceAddress);
#endif

                // Null means no dependencies; a non-null list always has at least one entry.
                return depDefList;
            }
            catch
            {
                // Any failure during the lookup is reported as no dependencies.
                return null;
            }
        }

        /// <summary>
        /// Check group read dependencies for the given source address and parameter group
        /// </summary>
        /// <param name="sourceAddress">The source address</param>
        /// <param name="parameterIds">The list of parameter Ids</param>
        /// <returns>Group dependencies list if exists</returns>
        public IList<int> CheckGroupReadDependencies(int sourceAddress, ref IList<int> parameterIds)
        {
            // MR 5356. Dependencies data is not getting imported in memory for CM ECMs being passed
            //          11/7/16
            // **********************************************************************
#if PREGTIS45_LEFT_OUT // Configuration Manager ECMs (ECMServicesUtils) exist in no part
            if (ECMServicesUtils.IsConfigurationManagerECM(sourceAddress))
            {
                // Changed SA to 0 for Configuration Manager ECMs.
                // SA will always be 0 for these types of ECMs.
                sourceAddress = 0;
            }
#endif
            // **********************************************************************

            return parameterIds.Intersect(m_depDefProvider.CheckGroupReadDependencies(sourceAddress, ref parameterIds)).ToList();
        }
    }
}
