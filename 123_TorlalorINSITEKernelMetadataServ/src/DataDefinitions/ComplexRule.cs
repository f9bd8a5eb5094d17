using System;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;

namespace Torlalor.INSITE.Kernel.MetadataServices.DataDefinitions
{
    /// <summary>
    /// Represents a parameter access complex rule.
    /// </summary>
    internal class ComplexRule : ParameterRule, IComplexRule
    {
        #region Internal Objects
        /// <summary>
        /// Rule.
        /// </summary>
        private string _rule;

        /// <summary>
        /// Type of rule.
        /// </summary>
        private RuleType _ruleType;
        #endregion

        #region Constructors

        /// <summary>
        /// Creates new instance of ComplexRule class.
        /// </summary>
        /// <param name="accessType">Access type of the complex rule.</param>
        /// <param name="rule">Actual rule.</param>
        /// <param name="ruleType">Type of rule.</param>
        /// <param name="dependencyParameterId">Dependency parameter id.</param>
        /// <remarks>This constructor is used for dependent access as string rule does not have dependecies.</remarks>
        public ComplexRule(AccessType accessType, string rule, RuleType ruleType, int dependencyParameterId)
            : base(accessType, dependencyParameterId)
        {
            // The rule text and type are stored as given, with no checks. A null or empty rule is
            // kept unchanged.
            _rule = rule;
            _ruleType = ruleType;
        }
        #endregion

        #region IComplexRule Members

        /// <summary>
        /// Actual rule of the complex type.
        /// </summary>
        public string Rule
        {
            get { return _rule; }
            // The setter is internal, so only this assembly can rewrite the rule after
            // construction.
            internal set { _rule = value; }
        }

        /// <summary>
        /// The type of complex rule.
        /// Returns how to use the rule
        /// </summary>
        public RuleType RuleType
        {
            get { return _ruleType; }
            internal set { _ruleType = value; }
        }

        /// <summary>
        /// Parameter rule type.
        /// </summary>
        public override ParameterRuleType ParameterRuleType
        {
            // This is always Complex, so callers can use it to tell this rule apart from other
            // ParameterRule kinds without a type test.
            get { return ParameterRuleType.Complex; }
        }
        #endregion
    }
}
