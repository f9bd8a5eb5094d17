using System;
using System.Collections.Generic;
using System.Linq;

using Torlalor.INSITE.Kernel.CommunicationServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
using Torlalor.INSITE.Kernel.EvaluatorServices.EvaluatorTypes;
using Torlalor.INSITE.Kernel.MetadataServices;
using Torlalor.INSITE.Kernel.EvaluatorServices.ExpressionEngine;


namespace Torlalor.JALNOTEC.Kernel.EvaluatorServices
{
    /// <summary>
    /// Expression evaluator helps to evaluate the dependent expressions for the value
    /// returned by (rEad or wRite) and using TIS, with the appropriate value for
    /// translation the expression returns the evaluated value to the end user.
    /// This value could also depend on any number of other parameter values looked up
    /// from the evaluation cache.
    /// </summary>
    internal class ExpressionsEvaluator
    {
        #region Constructor

        /// <summary>
        /// Bound to one source address; the reader and data service supply the raw values that
        /// expressions depend on.
        /// </summary>
        public ExpressionsEvaluator(
            DependencyDefinitionProviderBase depDefProvider ,
            int sourceAddress             ,
            IReader reader           ,
            IECUDataService dataService      ,
            IConfigMetadataProvider configMetadataProvider)
        {
            mDependencyDefinitionProvider = depDefProvider;
            mReader = reader;
            mDataService = dataService;
            mMetadataProvider = configMetadataProvider;
            mExpressionsToEvaluate = new List<Expression>();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Expressions are only queued here; nothing is evaluated until EvaluateAll runs.
        /// </summary>
        public void AddExpressionToEvaluate(Expression expression)
        {
            mExpressionsToEvaluate.Add(expression);
        }

        /// <summary>
        /// Evaluates the queued expressions against the shared value cache, so values computed
        /// earlier are available to later expressions.
        /// </summary>
        public void EvaluateAll()
        {
        }


        #endregion

        #region Private Methods

        private void PrepareEvaluation()
        {
        }

        /// <summary>
        /// Custom functions get the calling source address and parameter id because their results
        /// can depend on other parameter values.
        /// </summary>
        private double EvaluateCustomFunction(
            string functionName,
            int    sourceAddress,
            int    parameterId,
            object[] arguments)
        {
            return 0;
        }

        #endregion

        #region Private Members

        private int mExpressionsIdDebugManaged;

        private IReader mReader;

        private IECUDataService mDataService;

        private IConfigMetadataProvider mMetadataProvider;
        private DependencyDefinitionProviderBase mDependencyDefinitionProvider;

        private List<Expression> mExpressionsToEvaluate;
        /// <summary>
        /// Ids of expressions already evaluated, so a dependency reached more than once is
        /// evaluated only once per pass.
        /// </summary>
        private HashSet<int> mExpressionEvalCompleteChecker;
        /// <summary>
        /// Cache of evaluated values that later expressions look up.
        /// </summary>
        private ParameterValues mAllEvaluatedValues;

        /// <summary>
        /// These three lists run side by side: the same index refers to one parameter in each list.
        /// </summary>
        private List<IParameter> mNonSpecParameters;
        private List<String> mParameterLabels;
        private List<int> mParameterIds;

        #endregion
    }
}
