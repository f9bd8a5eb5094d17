using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using Torlalor.INSITE.Kernel.EvaluatorServices.FormulaEngine;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.Kernel.EvaluatorServices.ExpressionEngine
{
    /// <summary>
    /// Represents a math expression.
    /// </summary>
    public class Expression : IExpressionElement
    {
        // Regular expression that searches for math functions.
        static private readonly string MathFunctionPattern =
            @"(?<FunctionName>(?<LeadingID>([a-z]|[a-z][a-z0-9]|[a-z0-9][a-z])[0-9]*[a-z]*)[ ]*\()";


        /// <summary>
        /// Shared by all instances and built once in the static constructor with
        /// RegexOptions.Compiled.
        /// </summary>
        static private Regex regex;

        private readonly string[] m_expressionSeparators;
        private readonly string[] m_pairSeparators;
        private char m_separatorChar;

        // The address the expression was read from.
        private int m_readAddress;

        // The raw expression text.
        private string m_expression;

        /// <summary>
        /// Represents information about arguments passed to expression evaluation engine.
        /// </summary>
        public struct ArgumentInfo
        {
            /// <value>The name of the function to evaluate.</value>
            public readonly string FunctionName;

            /// <value>The id of the parameter to be expanded as a sequence.</value>
            public readonly int ParameterId;

            /// <value>Other parameters passed to the expression with expansion matched values.</value>
            public readonly object[] OtherArguments;

            /// <summary>
            /// Constructor for the argument info.
            /// </summary>
            /// <param name="functionName">Name of the function to evaluate.</param>
            /// <param name="parameterId">ID of parameter to expand.</param>
            /// <param name="otherParams">Other parameters passed to the evaluator.</param>
            public ArgumentInfo(string functionName, int parameterId, object[] otherParams)
            {
                FunctionName = functionName;
                ParameterId = parameterId;
                OtherArguments = otherParams;
            }
        };


        // The list of subexpression-condition resolvers.
        private List<FormulaConditionPair> m_subExpressions;
        private List<FormulaConditionPair> SubExpressionList
        {
            get { return m_subExpressions; }
            set { m_subExpressions = value; }
        }

        public List<FormulaConditionPair> SubExpressions
        {
            get { return m_subExpressions; }
        }

        private Dictionary<string, ArgumentInfo> dynamicArguments;
        public Dictionary<string, ArgumentInfo> DynamicArguments
        {
            get
            {
                return dynamicArguments;
            }
            private set
            {
                dynamicArguments = value;
            }
        }

        /// <value>
        /// Represents a callback to some evaluator. Here we just pass dynamic arguments and callback.
        /// </value>
        /// <param name="functionName">Name of the function to be evaluated.</param>
        /// <param name="rangeBeg">Range begin to iterate.</param>
        /// <param name="rangeEnd">Range end to iterate.</param>
        /// <param name="otherArgs">Other arguments of the function call, passed as an array of objects.</param>
        /// <returns>Value of evaluated function (calculated on some evaluator).</returns>
        /// <remarks>Method should populate ErrorLog before return if result is not a number.</remarks>
        public event Func<string, int, int, object[], double> ExecuteCallback;

        /// <summary>
        /// This event will be fired whenever the expression needs a variable value.
        /// </summary>
        public event Func<string, double> ValueNeeded;

        /// <summary>
        /// The value produced by the last evaluation.
        /// </summary>
        public object LastEvaluatedValue { get; private set; }

        // The evaluation state.
        private EvaluationState m_evaluationState;
        public EvaluationState State
        {
            get { return m_evaluationState; }
            private set { m_evaluationState = value; }
        }

        // Initializes the math function matcher.
        static Expression()
        {
            // The pattern matches only lowercase letters, so an uppercase function name is not
            // matched unless the input is lowercased first.
            regex = new Regex(MathFunctionPattern, RegexOptions.Compiled);
        }

        /// <summary>
        /// Constructs the Expression.
        /// </summary>
        /// <param name="sourceAddress">Address of the memory region containing the parameter.</param>
        /// <param name="rawExpression">The expression text to parse and evaluate.</param>
        public Expression(int sourceAddress, string rawExpression)
        {
            m_readAddress = sourceAddress;
            m_expression = rawExpression;
        }

        /// <summary>
        /// Evaluates the expression.
        /// </summary>
        /// <returns></returns>
        public object Evaluate()
        {
            // A null or empty expression returns false, not an EvaluationState, so callers must
            // handle both result types.
            if (String.IsNullOrEmpty(m_expression))
            {
                return false;
            }

            FormulaParser formulaParser = new FormulaParser();

            try
            {
                // A fresh state is created on every call, so errors from an earlier evaluation do
                // not carry over.
                m_evaluationState = new EvaluationState(m_readAddress, m_expression);

                m_evaluationState.ProcessedExpression = formulaParser.PreprocessInputFormula(m_expression);

                // Expressions are only parsed once. If we have an empty set of subexpressions, we need to populate it.
                if ((SubExpressions == null) || (SubExpressions.Count <= 0))
                {
                    MessageLog.Instance.WriteMessage(string.Empty);
                    MessageLog.Instance.WriteMessage("Parsing the expression: " + m_expression);

                    // Break the expression into a bunch of IEvaluableExpression objects.
                    m_subExpressions = formulaParser.Parse(m_evaluationState.ProcessedExpression);
                    MessageLog.Instance.WriteMessage("Parsing complete!");

                    // An empty parse result sets the error string, but the loop below runs zero
                    // times and the state is still returned.
                    if (m_subExpressions.Count <= 0)
                    {
                        State.ErrorString = "The formula expression '" + m_expression + "' yielded no items to evaluate!";
                    }
                }

                MessageLog.Instance.WriteMessage(this.ToString());

                // A new store on every call means no variable values are kept between evaluations.
                ValueStore valueStore = new ValueStore();
                if (ValueNeeded != null)
                {
                    valueStore.ValueNeeded += name => ValueNeeded(name);
                }

                // Iterate through the formula.
                foreach (FormulaConditionPair resolver in m_subExpressions)
                {
                    // See if the subexpression applies.
                    if (resolver.AssociatedCondition.Evaluate() != 0)
                    {
                        // Every subformula whose condition is nonzero is evaluated in order, so
                        // when several conditions hold, LastEvaluatedValue keeps the last one's
                        // result.
                        FormulaElement item = resolver.MathEvaluator;
                        m_evaluationState.ProcessedExpression = formulaParser.PreprocessInputFormula(item.SymbolicRepresentation);
                        LastEvaluatedValue = item.Evaluate(valueStore);
                        // The parser's LastError is copied after each subformula; any non-empty
                        // text stops evaluation and returns false.
                        State.ErrorString = formulaParser.LastError;

                        if (State.ErrorString != "")
                        {
                            return false;
                        }

                        // The processed expression ends up as the text of the last subformula that
                        // ran.
                        this.State.ProcessedExpression = item.SymbolicRepresentation;
                    }
                }
            }
            catch (Exception parsingException)
            {
                // The state is null when construction itself threw; it is rebuilt here so the
                // error can be recorded.
                if (m_evaluationState == null)
                {
                    m_evaluationState = new EvaluationState(m_readAddress, m_expression);
                }
                m_evaluationState.ErrorString = "An error occurred while evaluating the expression " +
                   m_expression + " : " + parsingException.Message;
                MessageLog.Instance.WriteMessage(State.ErrorString);
                ErrorLog.addError(State.ErrorString); 
                m_evaluationState.IsFailed = true;

                // Exceptions that map to a service error code are rethrown with that code; all
                // others become a format exception. Both keep the original as the inner exception.
                ECMServicesErrorCodes ecsErr = ErrorLog.ECMServicesError(parsingException);
                if (ecsErr != ECMServicesErrorCodes.NoError)
                {
                    throw new ErrorCodeException(ecsErr, parsingException);
                }

                throw new FunctionInvokationFormatException("An error occurred while evaluating the expression "
                   + m_expression, parsingException);
            }
            // Success returns the EvaluationState, while the early exits return false; the
            // computed number is read from LastEvaluatedValue.
            return m_evaluationState;
        }
    }
}
