using System;
using System.Collections.Generic;
using System.Linq;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
using Torlalor.INSITE.Kernel.INSITEImageReader;
using Torlalor.INSITE.Kernel.MetadataServices;

namespace Torlalor.INSITE.Kernel.EvaluatorServices.EvaluatorTypes
{
    /// <summary>
    /// The Standard Dependency Definition Provider.
    /// </summary>
    internal class StandardDependencyDefinitionProvider : DependencyDefinitionProviderBase, IDependencyEvaluator
    {
        /// <summary>
        /// Determines whether [is read blocked] [the specified source address].
        /// </summary>
        /// <param name="sourceAddress">The source address.</param>
        /// <param name="parameterId">The parameter id.</param>
        /// <returns>--</returns>
        public bool IsReadBlocked(int sourceAddress, int parameterId)
        {
            int reserved;
            AccessType accessType = AccessType.Read;
            return this.GetBlockType(sourceAddress, parameterId, accessType, out reserved) != BlockType.None;
        }

        /// <summary>
        /// Determines whether [is read blocked] [the specified parameter id].
        /// </summary>
        /// <param name="parameterId">The parameter id.</param>
        /// <param name="actualSourceAddress">The actual source address.</param>
        /// <returns>
        /// True if read is blocked.
        /// </returns>
        public bool IsReadBlocked(int parameterId, out int actualSourceAddress)
        {
            // Only the read rule is consulted here. The source address argument is ignored by the
            // overload that is called.
            BlockType blockType = this.GetBlockType(default(int), parameterId, out actualSourceAddress);
            return blockType != BlockType.None;
        }

        /// <summary>
        /// Determines whether [is write blocked] [the specified source address].
        /// </summary>
        /// <param name="sourceAddress">The source address.</param>
        /// <param name="parameterId">The parameter id.</param>
        /// <returns>
        ///   <c>true</c> if [is write blocked] [the specified source address]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsWriteBlocked(int sourceAddress, int parameterId)
        {
            int reserved;
            AccessType accessType = AccessType.Write;
            return this.GetBlockType(sourceAddress, parameterId, accessType, out reserved) != BlockType.None;
        }

        /// <summary>
        /// Determines whether [is parameter Get Writable] [the specified source address].
        /// </summary>
        /// <param name="sourceAddress">The source address.</param>
        /// <param name="parameterId">The parameter id.</param>
        /// <returns>
        ///   <c>true</c> if [is parameter writable] [the specified source address]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsWritable(int sourceAddress, int parameterId)
        {
            // A parameter counts as writable exactly when no write block of any kind, including
            // NotDefined, is reported.
            return !this.IsWriteBlocked(sourceAddress, parameterId);
        }

        /// <summary>
        /// Increments the or decrements limits by one.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <param name="minusorplus">The minusorplus flag that determines whether to go minus one or plus one.</param>
        /// <returns>Limit</returns>
        public double IncrementOrDecrementLimitsByOne(IParameter parameter, IncrementOrDecrement minusorplus)
        {
            double result = default(double);
            // The current value must be present; this reads Value without a check.
            double limit = parameter.CurrentValue.Value;
            result = minusorplus == IncrementOrDecrement.Minus ? limit - Math.Pow(10, (-parameter.DisplayPrecision)) : limit + Math.Pow(10, (-parameter.DisplayPrecision));

            // The candidate is the same on every pass, since it depends only on the current value
            // and the precision; the loop only decides whether some limit accepts it.
            foreach (var pv in parameter.Limits)
            {
                // The test-caller entry is not a real bound and takes no part in the alignment
                // check.
                if (pv.Key == DefinedCalPost.Test_Caller)
                {
                    continue;
                }

                if (minusorplus == IncrementOrDecrement.Minus)
                {
                    // Get value minus one
                    result = limit - Math.Pow(10, (-parameter.DisplayPrecision));
                }
                else
                {
                    // Get value plus one
                    result = limit + Math.Pow(10, (-parameter.DisplayPrecision));
                }

                // Only a candidate that lies a whole number of minimum increments from some limit,
                // and that needs no further rounding at the display precision, is returned at
                // once. Both tests use exact floating-point equality, so a step such as 0.1 may
                // fail them through representation error.
                if (Math.Abs(pv.Value - result) % this.finalIncrements[(int)parameter.DataType].FinalParentMinIncrementValue == default(double) && Math.Round(result,  parameter.DisplayPrecision) == result)
                {
                    return result;
                }
            }
            // If no limit accepts the candidate, the value from the last limit examined is still
            // returned, so the step is taken anyway. With no limits, or only the test-caller
            // limit, the stepped candidate is returned.
            return result;
        }

        /// <summary>
        /// Gets the lower limit Iparameter Value.
        /// </summary>
        /// <param name="sourceAddress">The source address.</param>
        /// <param name="parameterId">The parameter id.</param>
        /// <returns>--</returns>
        public IParameterValue GetLowerLimit(int sourceAddress, int parameterId)
        {
            var lowerValue = this.GetLimit(sourceAddress, parameterId, DefinedCalPost.LowerLimit);
            return lowerValue;
        }

        /// <summary>
        /// Gets the upper limit.
        /// </summary>
        /// <param name="sourceAddress">The source address.</param>
        /// <param name="parameterId">The parameter id.</param>
        /// <returns>The upper limit.</returns>
        public IParameterValue GetUpperLimit(int sourceAddress, int parameterId)
        {
            var upperValue = this.GetLimit(sourceAddress, parameterId, DefinedCalPost.UpperLimit);
            return upperValue;
        }

        /// <summary>
        /// Checks the dependencies.
        /// </summary>
        /// <param name="parameterId">The parameter id.</param>
        /// <param name="sourceAddress">The source address.</param>
        /// <returns>The dependency definitions.</returns>
        public IList<IDependencyDefinition> CheckDependencies(int parameterId, int sourceAddress)
        {
            // An empty reference set means that no previously collected dependencies are passed
            // in.
            return this.GetDependencies(sourceAddress, parameterId,
Enumerable.Empty<DependencyInfoReference>());
        }

        /// <summary>
        /// Checks the group read dependencies.
        /// </summary>
        /// <param name="sourceAddress">The source address.</param>
        /// <param name="parameterIds">The parameter ids.</param>
        /// <returns>The blocked parameter ids.</returns>
        public IList<int> CheckGroupReadDependencies(int sourceAddress, ref IList<int> parameterIds)
        {
            // The list is passed by reference, but only its current contents are forwarded; this
            // method never reassigns it.
            return this.GetGroupDependencies(sourceAddress, parameterIds, AccessType.Read);
        }

        /// <summary>
        /// Checks the group write dependencies.
        /// </summary>
        /// <param name="sourceAddress">The source address.</param>
        /// <param name="parameterIds">The parameter ids.</param>
        /// <returns>The blocked parameter ids.</returns>
        public IList<int> CheckGroupWriteDependencies(int sourceAddress, ref IList<int> parameterIds)
        {
            return this.GetGroupDependencies(sourceAddress, parameterIds, AccessType.Write);
        }

        /// <summary>
        /// Gets the type of the block.
        /// </summary>
        /// <param name="sourceAddress">The source address.</param>
        /// <param name="parameterId">The parameter id.</param>
        /// <param name="accessType">Type of the access.</param>
        /// <param name="reservedFor">The reserved for.</param>
        /// <returns>--</returns>
        private BlockType GetBlockType(int sourceAddress, int parameterId, AccessType accessType, out int reservedFor)
        {
            // A missing reference table, or a parameter whose definition does not list the
            // requested access, reports NotDefined. Callers that test for "not None" therefore
            // treat it as blocked.
            if (this.metadataAPI.ReferenceTables == null ||
 !this.metadataAPI.ReferenceTables[this.connectionId].GetParameterDefinition(parameterId).Access.Contains(accessType))
            {
                reservedFor = default(int);
                return BlockType.NotDefined;
            }

            // Note that the ReferenceDataMap may be null so use the MetadataAPI.
            var tisInformation = this.metadataAPI.ReferenceTables[this.connectionId].GetTISInformation(parameterId);
            // The reservation is reported whenever the access is defined, even when no blocking
            // rule applies.
            reservedFor = tisInformation.ReservedFor;

            // Check for ECM Read or Write Blocking
            switch (accessType)
            {
                case AccessType.Read:
                    // For these three scopes the reference table makes the final decision for this
                    // connection. A matching scope alone does not block the parameter.
                    if (
                        tisInformation.ReadBlockedInformation.ecmId == EcmId.ALL_BUT_TOOL ||
                        tisInformation.ReadBlockedInformation.ecmId == EcmId.ALL_EXCEPT_THAT_ECM ||
                        tisInformation.ReadBlockedInformation.ecmId == EcmId.THAT_ECM_ONLY)
                    {
                        if (this.metadataAPI.ReferenceTables[this.connectionId].IsReadBlocked(parameterId, this.connectionId))
                        {
                            return BlockType.Ecm;
                        }
                    }
                    else if (tisInformation.ReadBlockedInformation.ecmId == EcmId.ALL_IN_NETWORK)
                    {
                        return BlockType.EcmNetwork;
                    }
                    break;
                case AccessType.Write:
                    if (
                        tisInformation.WriteBlockedInformation.ecmId == EcmId.ALL_BUT_TOOL ||
                        tisInformation.WriteBlockedInformation.ecmId == EcmId.ALL_EXCEPT_THAT_ECM ||
                        tisInformation.WriteBlockedInformation.ecmId == EcmId.THAT_ECM_ONLY)
                    {
                        if (this.metadataAPI.ReferenceTables[this.connectionId].IsWriteBlocked(parameterId, this.connectionId))
                        {
                            return BlockType.Ecm;
                        }
                    }
                    else if (tisInformation.WriteBlockedInformation.ecmId == EcmId.ALL_IN_NETWORK)
                    {
                        return BlockType.EcmNetwork;
                    }
                    break;
            }

            // Any other scope value means the parameter is not blocked for this access.
            return BlockType.None;
        }

        /// <summary>
        /// Gets the type of the nonstandard block.
        /// </summary>
        /// <param name="sourceAddress">The source address.</param>
        /// <param name="parameterId">The parameter id.</param>
        /// <param name="actualSourceAddress">The actual source address.</param>
        /// <returns>--</returns>
        private BlockType GetBlockType(int sourceAddress, int parameterId, out int actualSourceAddress)
        {
            // This overload only checks read access. Write blocking uses the write-specific method
            // further down.
            if (this.metadataAPI.ReferenceTables == null ||
 !this.metadataAPI.ReferenceTables[this.connectionId].GetParameterDefinition(parameterId).Access.Contains(AccessType.Read))
            {
                actualSourceAddress = default(int);
                return BlockType.NotDefined;
            }

            var tisInformation = this.metadataAPI.ReferenceTables[this.connectionId].GetTISInformation(parameterId);

            // Check for ECM Read Blocking
            switch (tisInformation.ReadBlockedInformation.ecmId)
            {
                case EcmId.ALL_BUT_TOOL:
                case EcmId.ALL_EXCEPT_THAT_ECM:
                case EcmId.THAT_ECM_ONLY:
                    // The address is reported for these scopes even when the reference table
                    // finally lets the read through. However, the fall-through after the switch
                    // overwrites it with zero.
                    actualSourceAddress = tisInformation.ReadBlockedInformation.sourceAddress;
                    if (this.metadataAPI.ReferenceTables[this.connectionId].IsReadBlocked(parameterId, this.connectionId))
                    {
                        return BlockType.Ecm;
                    }

                    break;
                case EcmId.ALL_IN_NETWORK:
                    // For a network-wide block, the returned address is the one recorded in the
                    // read-block rule.
                    actualSourceAddress = tisInformation.ReadBlockedInformation.sourceAddress;
                    return BlockType.EcmNetwork;
                default:
                    // Continue with remaining tests
                    actualSourceAddress = default(int);
                    break;
            }

            // Reaching this point means no block applies, so no source address is reported.
            actualSourceAddress = default(int);
            return BlockType.None;
        }

        /// <summary>
        /// Gets the type of the block for write APIs.
        /// </summary>
        /// <param name="sourceAddress">The source address.</param>
        /// <param name="parameterId">The parameter id.</param>
        /// <param name="actualSourceAddress">The actual source address.</param>
        /// <returns>--</returns>
        private BlockType GetWriteBlockType(int sourceAddress, int parameterId, out int actualSourceAddress)
        {
            // Unlike the read checks, this does not verify that the parameter definition allows
            // write access before looking up its blocking rule.
            if (this.metadataAPI.ReferenceTables == null)
            {
                actualSourceAddress = default(int);
                return BlockType.NotDefined;
            }

            // Check for ECM Write Blocking
            var tisInformation = this.metadataAPI.ReferenceTables[this.connectionId].GetTISInformation(parameterId);
            switch (tisInformation.WriteBlockedInformation.ecmId)
            {
                case EcmId.ALL_BUT_TOOL:
                case EcmId.ALL_EXCEPT_THAT_ECM:
                case EcmId.THAT_ECM_ONLY:
                    actualSourceAddress = tisInformation.WriteBlockedInformation.sourceAddress;
                    if (this.metadataAPI.ReferenceTables[this.connectionId].IsWriteBlocked(parameterId, this.connectionId))
                    {
                        return BlockType.Ecm;
                    }

                    break;
                case EcmId.ALL_IN_NETWORK:
                    actualSourceAddress = tisInformation.WriteBlockedInformation.sourceAddress;
                    return BlockType.EcmNetwork;
                default:
                    // Continue with remaining tests
                    actualSourceAddress = default(int);
                    break;
            }

            // Reaching this point means no block applies, so no source address is reported.
            actualSourceAddress = default(int);
            return BlockType.None;
        }

        /// <summary>
        /// Checks if the parameter needs OIL logic.
        /// </summary>
        /// <param name="parameterId">The parameter ID.</param>
        /// <returns>true if it needs OIL.</returns>
        private bool IsOilEnabledParameter(int parameterId)
        {
            // The set is rebuilt on every call, and only these three ids are recognised.
            var hardcodedOilList = new HashSet<int>();
            hardcodedOilList.Add(322); // Allow soft defeats
            hardcodedOilList.Add(2539); // Engine Rating Auth- Primary
            hardcodedOilList.Add(3278); // Engine Rating Auth- Secondary

            return hardcodedOilList.Contains(parameterId);
        }
    }
}
