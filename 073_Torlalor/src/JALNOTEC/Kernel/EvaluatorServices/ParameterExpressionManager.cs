using System;
using System.Collections.Generic;

using Torlalor.INSITE.Kernel.MetadataServices;
using Torlalor.INSITE.Kernel.EvaluatorServices.ExpressionEngine;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;


namespace Torlalor.JALNOTEC.Kernel.EvaluatorServices
{
    /// <summary>
    /// This class works with a single parameter and holds three types of
    /// expression rules.
    /// 1) Source Address level expression rules.
    ///    - this is for things such as Associated List Available maps
    ///    - or parameter Available maps
    /// 2) The parameters default value expression rules.
    /// 3) The Complex Rules - such as With Value group or Related group for a
    ///    particular parameter.
    /// </summary>
    internal class ParameterExpressionManager
    {
        #region Constructor

        /// <summary>
        /// One manager per parameter id; its rules are kept apart by access type, complex rule and
        /// simple rule.
        /// </summary>
        public ParameterExpressionManager(int parameterId)
        {
            mParameterId = parameterId;
            mDefaultParameterRules = new Dictionary<AccessType, Expression>();
            mComplexRules = new Dictionary<IComplexRule, Expression>();
            mSourceAddressRules = new Dictionary<ISimpleRule, Expression>();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Only one default expression is kept per access type, so read and write defaults for one
        /// parameter stay separate.
        /// </summary>
        public void AddDefaultRule(int sourceAddress, AccessType accessType, string rule)
        {
            mDefaultParameterRules[accessType] = new Expression(sourceAddress, rule);
        }

        public void AddRule(int sourceAddress, IComplexRule parameterRule)
        {
            mComplexRules[parameterRule] = new Expression(sourceAddress, parameterRule.Rule);
        }

        /// <summary>
        /// The rule text comes with the rule object because the expression is built from the text,
        /// while the rule object is the lookup key.
        /// </summary>
        public void AddRule(int sourceAddress, ISimpleRule parameterRule, String ruleAsString)
        {
            mSourceAddressRules[parameterRule] = new Expression(sourceAddress, ruleAsString);
        }

        public bool HasDefaultRule(AccessType accessType)
        {
            return mDefaultParameterRules.ContainsKey(accessType);
        }

        /// <summary>
        /// Pair with HasDefaultRule for the same access type before relying on the result.
        /// </summary>
        public Expression GetExpression(AccessType accessType)
        {
            return mDefaultParameterRules[accessType];
        }

        public bool HasRule(IComplexRule parameterRule)
        {
            return mComplexRules.ContainsKey(parameterRule);
        }

        public bool HasRule(ISimpleRule parameterRule)
        {
            return mSourceAddressRules.ContainsKey(parameterRule);
        }

        public Expression GetExpression(IComplexRule parameterRule)
        {
            return mComplexRules[parameterRule];
        }

        public Expression GetExpression(ISimpleRule parameterRule)
        {
            return mSourceAddressRules[parameterRule];
        }
        #endregion

        #region Private Members

        private int mParameterId;

        /// <summary>
        /// Keyed by access type: default value rules for reads and writes.
        /// </summary>
        private Dictionary<AccessType, Expression> mDefaultParameterRules;
        /// <summary>
        /// Keyed by the rule object, so a rule must keep its identity and hash to be found again by
        /// HasRule and GetExpression.
        /// </summary>
        private Dictionary<IComplexRule, Expression> mComplexRules;
        /// <summary>
        /// Source address level rules, such as available maps, keyed by the simple rule object.
        /// </summary>
        private Dictionary<ISimpleRule, Expression> mSourceAddressRules;

        #endregion
    }
}
