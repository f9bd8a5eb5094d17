#nullable disable

using System.Collections.Generic;
using System.Linq;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;
using Torlalor.INSITE.Kernel.INSITEImageReaderPreGTIS45;
using Torlalor.INSITE.Kernel.ICLServices;
using Torlalor.JALNOTEC.Kernel.CommunicationServicesPreGTIS45;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.Kernel.DataServicesPreGTIS45
{
    /// <summary>
    /// Concrete <see cref="IDependencyEvaluator"/> that evaluates dependencies from an INSITE Image.
    /// </summary>
    internal class ImageDependencyDefinitionProvider : IDependencyEvaluator
    {
        #region Private Fields

        /// <summary>
        /// Never assigned after initialization, so ConnectionId always reports 0 whatever
        /// connection was passed to the constructor.
        /// </summary>
        private readonly int connectionId = 0;        
        private readonly IINSITEImagePreGTIS45 image;
        private readonly IICLMetadataProvider iclMetadataProvider;
        private int _deviceAddr;

        #endregion Private Fields

        #region Constructor

        /// <summary>
        /// Initializes an instance of the <see cref="ImageDependencyDefinitionProvider"/> class for the specified
        /// <paramref name="connection"/>.
        /// </summary>
        /// <param name="connection">The connection for which dependency evaluation is to be performed.</param>
        public ImageDependencyDefinitionProvider(IConnection connection)
        {
            
        }
        #endregion Constructor

        #region IDependencyEvaluator Members

        /// <summary>
        /// Gets the connection id.
        /// </summary>
        public int ConnectionId
        {
            get { return this.connectionId; }
        }

        /// <summary>
        /// Gets or sets the reader.
        /// </summary>
        /// <value>
        /// The reader.
        /// </value>
        public IReader Reader
        {
            // The getter always returns null and the setter discards its value, so a reader
            // assigned here cannot be read back.
            get { return null; }
            set { }
        }

        /// <summary>
        /// Checks if the parameter specified by <paramref name="parameterId"/> on the device
        /// at <paramref name="sourceAddress"/> is read-blocked.
        /// </summary>
        /// <param name="sourceAddress">Source address of the device.</param>
        /// <param name="parameterId">Parameter identifier.</param>
        /// <returns><see langword="true"/> if the parameter is read-blocked; otherwise <see langword="false"/>.</returns>
        public bool IsReadBlocked(int sourceAddress, int parameterId)
        {
            // Every parameter on every address is reported as read-blocked; the arguments are not
            // examined.
            return true;
        }
        /// <summary>
        /// Checks if the parameter specified by <paramref name="parameterId"/> is read-blocked.
        /// </summary>
        /// <param name="parameterId">Parameter identifier.</param>
        /// <param name="actualSourceAddress">Receives the source address of the device.</param>
        /// <returns><see langword="true"/> if the parameter is read-blocked; otherwise <see langword="false"/>.</returns>
        public bool IsReadBlocked(int parameterId, out int actualSourceAddress)
        {
            // -1 is returned as the address for every parameter, so callers receive no real device
            // address from this overload.
            actualSourceAddress = -1;
            return true;
        }
        /// <summary>
        /// Checks if the parameter specified by <paramref name="parameterId"/> on the device
        /// at <paramref name="sourceAddress"/> is write-blocked.
        /// </summary>
        /// <param name="sourceAddress">Source address of the device.</param>
        /// <param name="parameterId">Parameter identifier.</param>
        /// <returns><see langword="true"/> if the parameter is write-blocked; otherwise <see langword="false"/>.</returns>
        public bool IsWriteBlocked(int sourceAddress, int parameterId)
        {
            // Every parameter is reported as write-blocked regardless of address or id.
            return true;
        }

        /// <summary>
        /// Checks if the parameter specified by <paramref name="parameterId"/> on the device
        /// at <paramref name="sourceAddress"/> is writable.
        /// </summary>
        /// <param name="sourceAddress">Source address of the device.</param>
        /// <param name="parameterId">Parameter identifier.</param>
        /// <returns><see langword="true"/> if the parameter is writable; otherwise <see langword="false"/>.</returns>
        /// <remarks>A parameter may be writable even if it is write-blocked.</remarks>
        public bool IsWritable(int sourceAddress, int parameterId)
        {
            // Always true, so each parameter is at once write-blocked and writable, a combination
            // the interface remarks allow.
            return true;
        }

        /// <summary>
        /// Retrieves the lower limit of the parameter value specified by <paramref name="parameterId"/> on the device
        /// at <paramref name="sourceAddress"/>.
        /// </summary>
        /// <param name="sourceAddress">Source address of the device.</param>
        /// <param name="parameterId">Parameter Id.</param>
        /// <returns>The lower limit of the parameter value.</returns>
        public IParameterValue GetLowerLimit(int sourceAddress, int parameterId)
        {
            // No lower limit is available; callers must handle null rather than a value object.
            return null;
        }

        /// <summary>
        /// Retrieves the upper limit of the parameter value specified by <paramref name="parameterId"/> on the device
        /// at <paramref name="sourceAddress"/>.
        /// </summary>
        /// <param name="sourceAddress">Source address of the device.</param>
        /// <param name="parameterId">Parameter Id.</param>
        /// <returns>The upper limit of the parameter value.</returns>
        public IParameterValue GetUpperLimit(int sourceAddress, int parameterId)
        {
            // No upper limit is available; callers must handle null as with the lower limit.
            return null;
        }

        /// <summary>
        /// Gets the dependency definitions that contain the dependent parameters
        /// </summary>
        /// <param name="parameterId">parameter id for which dependent parameters list is required</param>
        /// <param name="sourceAddress">Source address of the device.</param>
        /// <returns>returns the dependency definitions</returns>

        public IList<IDependencyDefinition> CheckDependencies(int parameterId, int sourceAddress)
        {
            // Returns null rather than an empty list, so callers that enumerate the result without
            // a null check will throw.
            return null;
        }

        /// <summary>
        /// Gets a list of read-blocked parameters
        /// when at least one of the specified <paramref name="parameterIds"/> is read-blocked.
        /// </summary>
        /// <param name="sourceAddress">Source address of the device.</param>
        /// <param name="parameterIds">List of parameter identifiers.</param>
        /// <returns>
        /// The list of parameter Ids which are read-blocked.
        /// </returns>
        public IList<int> CheckGroupReadDependencies(int sourceAddress, ref IList<int> parameterIds)
        {
            // Returns null and leaves the ref list unchanged, so callers get neither the
            // read-blocked ids nor a filtered input list.
            return null;
        }

        /// <summary>
        /// Determines whether the specified parameter has a desired value
        /// </summary>
        /// <param name="sourceAddress">Source address of the controller</param>
        /// <param name="parameterId">Parameter Id.</param>
        /// <returns><see langword="true"/> if the parameter value exists else returns <see langword="false"/>.</returns>
        public bool HasDesiredValue(int sourceAddress, int parameterId)
        {
            // Always reports a desired value, even though GetDesiredValue only ever yields
            // default(T).
            return true;
        }

        /// <summary>
        /// Clears the dependency definitions if exists and sets the desired value for specified parameter.
        /// </summary>
        /// <param name="sourceAddress">Source address of the controller.</param>
        /// <param name="parameterId">Parameter Id.</param>
        /// <returns><see langword="true"/> if the specified parameter/address combination does not exist else returns <see langword="false"/>.</returns>
        public bool ClearDesiredValue(int sourceAddress, int parameterId)
        {
            // Reports success without clearing anything; repeated or unknown address and id pairs
            // give the same result.
            return true;
        }

        /// <summary>
        /// Updates the DesiredValue for the parameter in source address
        /// </summary>
        /// <typeparam name="T">Parameter value type</typeparam>
        /// <param name="sourceAddress">Source address of the controller</param>
        /// <param name="parameterId">Parameter Id.</param>
        /// <param name="desiredValue">value of the specified parameter</param>
        /// <returns><see langword="true"/> if the specified parameter/address combination does not exist else returns <see langword="false"/></returns>
        public bool SetDesiredValue<T>(int sourceAddress, int parameterId, T desiredValue)
        {
            // The value is discarded, so a following GetDesiredValue call does not return it.
            return true;
        }

        /// <summary>
        /// Gets the desired value of the specified parameter.
        /// </summary>
        /// <typeparam name="T">The type of the parameter</typeparam>
        /// <param name="sourceAddress">Source address of the device.</param>
        /// <param name="parameterId">Parameter Id.</param>
        /// <returns>The value of the parameter or <see langword="null"/> if the value cannot be retrieved.</returns>
        public T GetDesiredValue<T>(int sourceAddress, int parameterId)
        {
            // For value types this is zero or false rather than the null the summary describes;
            // for reference types it is null.
            return default(T);
        }

        #endregion IDependencyEvaluator Members
    }
}
