using Torlalor.JALNOTEC.Kernel.CommunicationServicesPreGTIS45;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;
using Torlalor.INSITE.Kernel.ICLServices;
using System.Collections.Generic;
using System.Linq;
using Torlalor.INSITE.Kernel.Utilities;
using Torlalor.INSITE.MessageLogger;
using Torlalor.INSITE.Kernel.DataServicesPreGTIS45.DataDefinitions;

namespace Torlalor.INSITE.Kernel.DataServicesPreGTIS45
{
    /// <summary>
    /// Class that performs ICL dependency operations.
    /// </summary>
    internal class ICLDependencyDefinitionProvider : IDependencyEvaluator
    {
        #region Private Fields

        /// <summary>
        /// Connection Id
        /// </summary>
        private int connectionId;

        /// <summary>
        /// ICL Dependency Checker that checks dependency
        /// </summary>
        private IICLDependencyChecker iclDependencyChecker;

        /// <summary>
        /// Parameter reader
        /// </summary>
        private IReader parameterReader;
        #endregion

        #region Constructors

        /// <summary>
        /// Constructor for ICL dependency definition provider
        /// </summary>
        /// <param name="connectionId">Connection Identifier</param>
        /// <param name="parameterReader">Parameter reader</param>
        public ICLDependencyDefinitionProvider(int connectionId, IReader parameterReader)
        {
            // Kept so ConnectionId returns the same value the checker was opened with.
            this.connectionId = connectionId;
            // The checker is opened once per provider for this connection and is used by every
            // other member.
            this.iclDependencyChecker = EcuModuleAccess.EcuServices.Instance;
            // Not checked for null.
            this.parameterReader = parameterReader;
        }

        #endregion

        #region IDependencyEvaluator Implementation

        /// <summary>
        /// The Connection Identifier
        /// </summary>
        public int ConnectionId 
        {
            // Read-only; the connection is fixed at construction.
            get
            {
                return connectionId;
            }
        }

        /// <summary>
        /// The parameter Reader
        /// </summary>
        public IReader Reader 
        {
            get
            {
                return parameterReader;
            }

            set
            {
                parameterReader = value;
            }
        }

        /// <summary>
        /// Checks if a parameter has Read protocol block
        /// </summary>
        /// <param name="sourceAddress">Source Address</param>
        /// <param name="parameterId">Parameter ID which is checked for blockage</param>
        /// <returns>True if read is blocked, false otherwise</returns>
        public bool IsReadBlocked(int sourceAddress, int parameterId)
        {
            // The checker takes the module (connection) first, then the source address, then the
            // token (parameter id).
            return iclDependencyChecker.IsReadBlocked(connectionId, sourceAddress, parameterId);
        }

        /// <summary>
        /// Checks if a parameter has Read protocol block
        /// </summary>
        /// <param name="parameterId">ParameterID from ParamDefinition for which value needs to be read.</param>
        /// <param name="actualSourceAddress">This is set to SA in the sense that the SA where parameter is available</param>
        /// <returns>True if read is blocked, false otherwise</returns>
        public bool IsReadBlocked(int parameterId, out int actualSourceAddress)
        {
            // The checker answers for one source; the parameter is looked for at source address 0.
            actualSourceAddress = 0;
            return iclDependencyChecker.IsReadBlocked(connectionId, actualSourceAddress, parameterId);
        }


        /// <summary>
        /// Checks if a parameter has value Write protocol block
        /// </summary>
        /// <param name="sourceAddress">The SourceAddress of the parameter.</param>
        /// <param name="parameterId">ID of the parameter.</param>
        /// <returns>True if write value is blocked, false otherwise</returns>
        public bool IsWriteBlocked(int sourceAddress, int parameterId)
        {
            // Get to know if the parameter has writable or datalog protocol block
            // as there would be only one dependency definition return true if found even one write dependency.
            return iclDependencyChecker.IsWriteBlocked(connectionId, sourceAddress, parameterId);
        }

        /// <summary>
        /// Is the param writable
        /// </summary>
        /// <param name="sourceAddress">The SourceAddress</param>
        /// <param name="parameterId">the ParameterID</param>
        /// <returns>Whether param writable or not</returns>
        public bool IsWritable(int sourceAddress, int parameterId)
        {
            return iclDependencyChecker.IsWritable(connectionId, sourceAddress, parameterId);
        }

        /// <summary>
        /// Gets the upper limit of a given parameter
        /// </summary>
        /// <param name="sourceAddress">Source address for which to get the upper limit</param>
        /// <param name="parameterId">Parameter ID for which to get upper limit</param>
        /// <returns>Upper limit parameter value</returns>
        public IParameterValue GetUpperLimit(int sourceAddress, int parameterId)
        {
            // Null means no upper limit; DependencyEvaluator then returns null with limit id 0.
            return iclDependencyChecker.GetUpperLimit(connectionId, sourceAddress, parameterId);
        }

        /// <summary>
        /// Gets the lower limit of a given parameter
        /// </summary>
        /// <param name="sourceAddress">Source address for which to get the lower limit</param>
        /// <param name="parameterId">Parameter ID for which to get lower limit</param>
        /// <returns>Lower limit parameter value</returns>
        public IParameterValue GetLowerLimit(int sourceAddress, int parameterId)
        {
            // Null means no lower limit.
            return iclDependencyChecker.GetLowerLimit(connectionId, sourceAddress, parameterId);
        }

        /// <summary>
        /// Check Dependencies for the given parameterId and sourceAddress
        /// </summary>
        /// <param name="parameterId">Parameter ID</param>
        /// <param name="sourceAddress">Source Address</param>
        /// <returns>Dependencies list if exists</returns>
        public IList<IDependencyDefinition> CheckDependencies(int parameterId, int sourceAddress)
        {
            try
            {
                IList<IDependencyDefinition> iclDependencyDefinitions = iclDependencyChecker.CheckDependencies(connectionId, sourceAddress, parameterId);

                // A null result from the checker is passed on as null, not as an empty list.
                if (iclDependencyDefinitions != null)
                {
                    // OfType drops any entry that is not an IDependencyDefinition.
                    return iclDependencyDefinitions.OfType<IDependencyDefinition>().ToList();
                }

                return null;
            }
            catch (ECMServicesException ex)
            {
                // InvalidToken: The specified parameter does not exist in 'CheckDependencies'.
                // Log the error but don't propegate the error up.
                if(ex.ErrorCode == ECMServicesErrorCodes.InvalidToken)
                {
                    // Only this error means the parameter does not exist; it is logged and
                    // reported as no dependencies.
                    Logger.Log(MessageType.Diagnostic, this.GetType().FullName + ": " + ex.Message);
                    // Every other error is rethrown unchanged.
                    return null;
                }
                else
                    throw;
            }
            catch
            {
                // Letting all other exceptions continue to flow up.
                throw;
            }
        }

        /// <summary>
        /// Check Group Dependency for the given list of parameters
        /// </summary>
        /// <param name="sourceAddress">The source address</param>
        /// <param name="parameterIds">The list of parameter Ids</param>
        /// <returns>Group dependencies list if exists</returns>
        public IList<int> CheckGroupReadDependencies(int sourceAddress, ref IList<int> parameterIds)
        {
            // The try adds nothing; every exception reaches the caller.
            try
            {
                return this.iclDependencyChecker.CheckGroupReadDependencies(connectionId, sourceAddress, ref parameterIds);
            }
            catch 
            {
                //Let exceptions pass through
                throw;
            }
        }


        /// <summary>
        /// Validates and updates the desired value for a parameter.
        /// </summary>
        /// <param name="sourceAddress">Parameter's source address.</param>
        /// <param name="parameterId">ID of the parameter.</param>
        /// <param name="desiredValue">New desired value.</param>
        /// <returns>True if valid and success, otherwise false.</returns>
        public bool SetDesiredValue<T>(int sourceAddress, int parameterId, T desiredValue)
        {
            // Do not allow this if the pararmeter's value cannot be changed.
            if (IsWriteBlocked(sourceAddress, parameterId))
            {
                // Write blocking is checked here as well, so a caller going through
                // DesiredValueManager checks it twice.
                return false;
            }

            // The checker throws when it rejects the value.
            iclDependencyChecker.SetDesiredValue(connectionId, sourceAddress, parameterId, desiredValue);
            return true;
        }

        /// <summary>
        /// Returns the desired value for the given parameter.
        /// </summary>
        /// <param name="sourceAddress">Parameter's source address.</param>
        /// <param name="parameterId">ID of the parameter.</param>
        /// <returns>The desired value.</returns>
        public T GetDesiredValue<T>(int sourceAddress, int parameterId)
        {
            // The result is cast, and a null cast to a value type throws.
            return (T)iclDependencyChecker.GetDesiredValue(connectionId, sourceAddress, parameterId);
        }

        /// <summary>
        /// Retrieves whether the parameter has a desired value.
        /// </summary>
        /// <param name="sourceAddress">Parameter's source address.</param>
        /// <param name="parameterId">ID of the parameter.</param>
        /// <returns>True if has a desired value.</returns>
        public bool HasDesiredValue(int sourceAddress, int parameterId)
        {
            // True only if a desired value is currently held for this parameter at this source.
            return iclDependencyChecker.HasDesiredValue(connectionId, sourceAddress, parameterId);
        }

        /// <summary>
        /// Returns whether of not a parameter's value can be cleared.
        /// </summary>
        /// <param name="sourceAddress">Parameter's source address.</param>
        /// <param name="parameterId">ID of the parameter.</param>
        /// <returns>True if clear successful, false otherwise.</returns>
        public bool ClearDesiredValue(int sourceAddress, int parameterId)
        {
            // The checker throws when the clear fails.
            iclDependencyChecker.ClearDesiredValue(connectionId, sourceAddress, parameterId);
            return true;
        }

        #endregion
    }
}
