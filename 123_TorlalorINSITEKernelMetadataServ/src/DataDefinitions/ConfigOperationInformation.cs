using System.Collections.Generic;

namespace Torlalor.INSITE.Kernel.MetadataServices.DataDefinitions
{
    /// <summary>
    /// Represents a configuration operation information.
    /// </summary>
    internal class ConfigOperationInformation : IConfigOperationInformation
    {
        #region Internal Objects
        private int _id;
        private int _auditTrailCode;
        private List<int> _inputParameters;
        private List<int> _outputParameters;
        private List<int> _usedByTISs;
        private List<int> _controlledByTISs;
        private string _name;
        #endregion

        #region Constructors
        /// <summary>
        /// Creates new instance of the ConfigOperationInformation class.
        /// </summary>
        /// <param name="operationId">ID of the operation.</param>
        public ConfigOperationInformation(int operationId)
        {
            // The lists are created here, so none of the collection properties ever return null.
            // Name stays null and AuditTrailCode stays 0 until they are set.
            _id = operationId;
            _inputParameters = new List<int>();
            _outputParameters = new List<int>();
            _usedByTISs = new List<int>();
            _controlledByTISs = new List<int>();
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Adds an input parameter id to the list of ids.
        /// </summary>
        /// <param name="parameterId">The id of input parameter required for this operation.</param>
        public void AddInputParameter(int parameterId)
        {
            // Ids keep the order in which they are added. Duplicates are not rejected, so adding
            // the same id twice lists it twice.
            _inputParameters.Add(parameterId);
        }

        /// <summary>
        /// Adds an output parameter id to the list of ids.
        /// </summary>
        /// <param name="parameterId">The id of output parameter required for this operation.</param>
        public void AddOutputParameter(int parameterId)
        {
            _outputParameters.Add(parameterId);
        }

        /// <summary>
        /// Sets the audit trail code for this configuration operation.
        /// </summary>
        /// <param name="auditTrailCOde">The audit code for this configuration operation.</param>
        public void SetAuditTrailCode(int auditTrailCOde)
        {
            // Each call replaces the previous code. Only the last value set is kept.
            _auditTrailCode = auditTrailCOde;
        }
        #endregion

        #region IConfigOperationInformation Members

        /// <summary>
        /// The list of Parameters that uses this configuration operation.
        /// </summary>
        public IList<int> UsedByTISList
        {
            // This returns the same internal list as UsedByTISs, not a copy. Because the type is
            // IList, callers can add to or remove from it, and that change shows in both
            // properties.
            get { return _usedByTISs; }
        }

        /// <summary>
        /// The list of Parameters being controlled with this configuration operation.
        /// </summary>
        public IList<int> ControlledByTISList
        {
            // This returns the same internal list as ControlledByTISs, with the same write access
            // through IList.
            get { return _controlledByTISs; }
        }

        /// <summary>
        /// Configuration Operation Id.
        /// </summary>
        public int Id
        {
            get { return _id; }
        }

        /// <summary>
        /// Configuration operation name.
        /// </summary>
        public string Name
        {
            get { return _name; }
            internal set { _name = value; }
        }

        /// <summary>
        /// Input parameters required while executing this configuration operation.
        /// </summary>
        public IEnumerable<int> InputParameters
        {
            // The live list is exposed as IEnumerable. A caller that casts it back to a list could
            // change it, and changing it while enumerating throws.
            get { return _inputParameters; }
        }

        /// <summary>
        /// Output parameters required while executing this configuration operation.
        /// </summary>
        public IEnumerable<int> OutputParameters
        {
            get { return _outputParameters; }
        }

        /// <summary>
        /// The list of Parameters that uses this configuration operation.
        /// </summary>
        public IEnumerable<int> UsedByTISs
        {
            get { return _usedByTISs;  }
        }

        /// <summary>
        /// The list of Parameters being controlled with this configuration operation.
        /// </summary>
        public IEnumerable<int> ControlledByTISs
        {
            get { return _controlledByTISs; }
        }

        /// <summary>
        /// The audit trail code for this configuration operation.
        /// </summary>
        public int AuditTrailCode
        {
            get { return _auditTrailCode; }
        }
        #endregion
    }
}
