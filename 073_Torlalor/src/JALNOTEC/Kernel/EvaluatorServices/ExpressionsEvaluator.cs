using System;
using System.Collections.Generic;
using System.Globalization;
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
        /// earlier are available to later expressions: a parameter is read once a pass. Each
        /// expression gives its result in LastEvaluatedValue and State; an expression queued twice
        /// is evaluated once.
        /// </summary>
        public void EvaluateAll()
        {
            PrepareEvaluation();
            foreach (Expression expression in mExpressionsToEvaluate)
            {
                if (!mExpressionEvalCompleteChecker.Add(mExpressionsToEvaluate.IndexOf(expression)))
                {
                    continue;
                }
                expression.ValueNeeded += GetParameterValue;
                try
                {
                    expression.Evaluate();
                }
                finally
                {
                    expression.ValueNeeded -= GetParameterValue;
                }
            }
        }


        #endregion

        #region Private Methods

        /// <summary>
        /// Starts a pass with nothing evaluated and nothing read.
        /// </summary>
        private void PrepareEvaluation()
        {
            mExpressionEvalCompleteChecker = new HashSet<int>();
            mAllEvaluatedValues = new ParameterValues();
            mNonSpecParameters = new List<IParameter>();
            mParameterLabels = new List<String>();
            mParameterIds = new List<int>();
        }

        /// <summary>
        /// The value of the parameter a label names ("@1234" or "@$1234" for an id, else its
        /// configuration name), read through the data service the first time the pass asks for it;
        /// NaN when it cannot be read as a number, which fails the comparisons.
        /// </summary>
        private double GetParameterValue(string label)
        {
            int index = mParameterLabels.IndexOf(label);
            if (index < 0)
            {
                string name = label.TrimStart('@', '$');
                int parameterId;
                if (!int.TryParse(name, out parameterId))
                {
                    parameterId = mMetadataProvider.GetParameterId(name);
                }
                IParameter parameter = mDataService.ReadParameter(parameterId);
                mNonSpecParameters.Add(parameter);
                mParameterLabels.Add(label);
                mParameterIds.Add(parameterId);
                mAllEvaluatedValues.Add(parameter.ParameterValue);
                index = mParameterLabels.Count - 1;
            }
            IParameterValue value = mAllEvaluatedValues[index];
            double number;
            return value.ReadStatus == ECMServicesErrorCodes.NoError &&
                double.TryParse(value.ValueAs<string>(), NumberStyles.Float, CultureInfo.InvariantCulture, out number) ? number : double.NaN;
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
