using Torlalor.INSITE.Kernel.CommunicationServicesPreGTIS45;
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
            this.iclDependencyChecker = DependencyCheckerLibrary.OpenChecker(this.connectionId, true, true); 
            // Not checked for null; IsWritable uses it directly.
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
            // Always the reader given at construction.
            get
            {
                return parameterReader;
            }

            // Assignments are ignored, so the reader cannot be replaced after construction.
            set
            {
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
            // Argument order differs from this method's: the checker takes the parameter id first,
            // then the source address, then 0.
            return iclDependencyChecker.IsReadBlocked(parameterId, sourceAddress, 0);
        }

        /// <summary>
        /// Checks if a parameter has Read protocol block
        /// </summary>
        /// <param name="parameterId">ParameterID from ParamDefinition for which value needs to be read.</param>
        /// <param name="actualSourceAddress">This is set to SA in the sense that the SA where parameter is available</param>
        /// <returns>True if read is blocked, false otherwise</returns>
        public bool IsReadBlocked(int parameterId, out int actualSourceAddress)
        {
            // -1 leaves the source address open; the checker returns the one where the parameter
            // is available.
            return iclDependencyChecker.IsReadBlocked(parameterId, -1, 0, out actualSourceAddress);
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
            return iclDependencyChecker.IsWriteBlocked(parameterId, sourceAddress, 0);
        }

        /// <summary>
        /// Is the param writable
        /// </summary>
        /// <param name="sourceAddress">The SourceAddress</param>
        /// <param name="parameterId">the ParameterID</param>
        /// <returns>Whether param writable or not</returns>
        public bool IsWritable(int sourceAddress, int parameterId)
        {
            // The protocol and valueRequired outputs are discarded; only the writable flag is
            // returned.
            DataLogTableConfiguration.Protocol port;
            bool valueRequired;
            // The source address is not passed, so the answer is the same for every source.
            return parameterReader.IsWritable(parameterId, out port, out valueRequired);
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
            return iclDependencyChecker.GetUpperLimit(parameterId, sourceAddress, 0);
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
            return iclDependencyChecker.GetLowerLimit(parameterId, sourceAddress, 0);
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
                // The protocol is fixed for every call here.
                List<ICLDependencyDefinition> iclDependencyDefinitions = iclDependencyChecker.CheckDependencies(parameterId, sourceAddress, 0, Protocol.LonWorksOverVnIm);

                // A null result from the checker is passed on as null, not as an empty list.
                if (iclDependencyDefinitions != null)
                {
                    // OfType drops any entry that is not an IDependencyDefinition.
                    return iclDependencyDefinitions.OfType<IDependencyDefinition>().ToList();
                }

                return null;
            }
            catch (InSiteLocalizedException ex)
            {
                // Error 100000012: The specified parameter does not exist in 'CheckDependencies'.
                // Log the error but don't propegate the error up.
                if(ex.loc.ID == 100000012 || ex.loc.ID == 268440758)
                {
                    // Only these two error ids mean the parameter does not exist; they are logged
                    // at verbose level and reported as no dependencies.
                    InSiteLocalizedException he = new InSiteLocalizedException(ECMCommunication.Error_Code_Too_Long, MessageType.Verbose, this.GetType().FullName);

                    // Log a verbose message in the log that parameter does not exist.
                    Logger.Verbose(he.Message);
                    // Every other localized error is rethrown unchanged.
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
                // Parameter ids come first and the source address second, unlike this method's own
                // parameters.
                return this.iclDependencyChecker.CheckGroupDependencies(parameterIds, sourceAddress, 0);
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

            // The checker may still reject the value, and that result is returned as is.
            return iclDependencyChecker.SetDesiredValue(parameterId, sourceAddress, 0, desiredValue, Protocol.LonWorksOverVnIm);
        }

        /// <summary>
        /// Returns the desired value for the given parameter.
        /// </summary>
        /// <param name="sourceAddress">Parameter's source address.</param>
        /// <param name="parameterId">ID of the parameter.</param>
        /// <returns>The desired value.</returns>
        public T GetDesiredValue<T>(int sourceAddress, int parameterId)
        {
            // The checker is asked for typeof(T), but the result is still cast, and a null cast to
            // a value type throws.
            return (T)iclDependencyChecker.GetDesiredValue(parameterId, sourceAddress, 0, typeof(T), Protocol.LonWorksOverVnIm);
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
            return iclDependencyChecker.HasDesiredValue(parameterId, sourceAddress, 0);
        }

        /// <summary>
        /// Returns whether of not a parameter's value can be cleared.
        /// </summary>
        /// <param name="sourceAddress">Parameter's source address.</param>
        /// <param name="parameterId">ID of the parameter.</param>
        /// <returns>True if clear successful, false otherwise.</returns>
        public bool ClearDesiredValue(int sourceAddress, int parameterId)
        {
            // Whether the clear succeeds is decided by the checker; its result is returned
            // unchanged.
            return iclDependencyChecker.ClearDesiredValue(parameterId, sourceAddress, 0);
        }

        #endregion
    }
}
