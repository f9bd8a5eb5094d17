/*
 * Base for parameter rules: it stores the access type and the id of the parameter the rule depends
 * on, both settable within the assembly after construction, while each subclass states its rule
 * type through the abstract ParameterRuleType property.
 */
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;

namespace Torlalor.INSITE.Kernel.MetadataServices.DataDefinitions
{
    internal abstract class ParameterRule : IParameterRule
    {
        #region Fields

        /// <summary>
        /// Available to subclasses; this base class neither sets nor reads it.
        /// </summary>
        protected ParameterRuleType _parameterRuleType;
        private AccessType _accessType;
        private int _dependencyParameterId;

        #endregion Fields

        protected ParameterRule(AccessType accessType, int dependencyParameterId)
        {
            _accessType = accessType;
            _dependencyParameterId = dependencyParameterId;
        }

        #region Interface Methods

        public AccessType AccessType 
        { 
            get { return _accessType; }
            internal set { _accessType = value; }
        }

        public int DependencyParameterId 
        { 
            get { return _dependencyParameterId; }
            internal set { _dependencyParameterId = value; }
        }

        public abstract ParameterRuleType ParameterRuleType { get; }

        #endregion Interface Methods
    }
}
