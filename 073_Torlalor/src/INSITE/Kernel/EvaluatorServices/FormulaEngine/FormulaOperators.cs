/*
 * Maps each operator token to the node class that implements it, its precedence and its arity, in
 * a static table built once before first use. A parser can ask IsOperator whether a token is an
 * operator, compare tokens with GetPrecedence, and get a fresh node for a token from
 * CreateOperatorHandler, which builds it by reflection through a parameterless constructor.
 * Lookups are case-sensitive, so "AND" is not an operator.
 */
using System;
using System.Collections.Generic;

namespace Torlalor.INSITE.Kernel.EvaluatorServices.FormulaEngine
{
    abstract class FormulaOperators
    {
        static Dictionary<string, OperatorDescriptor> _operatorDescriptors;

        static FormulaOperators()
        {
            _operatorDescriptors = new Dictionary<string, OperatorDescriptor>();
            // Higher precedence binds tighter: * and / before + and -, these before the
            // comparisons, the comparisons before "and", and "and" before "or".
            _operatorDescriptors.Add("+", new OperatorDescriptor("+", typeof(FormulaOperatorAdd), 2, 2));
            _operatorDescriptors.Add("-", new OperatorDescriptor("-", typeof(FormulaOperatorMinus), 2, 2));
            _operatorDescriptors.Add("*", new OperatorDescriptor("*", typeof(FormulaOperatorMultiply), 3, 2));
            _operatorDescriptors.Add("/", new OperatorDescriptor("/", typeof(FormulaOperatorDivide), 3, 2));
            _operatorDescriptors.Add("(", new OperatorDescriptor("(", typeof(FormulaOperatorParens), 2, 2));
            _operatorDescriptors.Add(")", new OperatorDescriptor(")", typeof(FormulaOperatorParens), 2, 2));
            _operatorDescriptors.Add(">", new OperatorDescriptor(">", typeof(FormulaOperatorGreaterThan), 1, 2));
            _operatorDescriptors.Add(">=", new OperatorDescriptor(">=", typeof(FormulaOperatorGreaterThanOrEqual), 1, 2));
            _operatorDescriptors.Add("<", new OperatorDescriptor("<", typeof(FormulaOperatorLessThan), 1, 2));
            _operatorDescriptors.Add("<=", new OperatorDescriptor("<=", typeof(FormulaOperatorLessThanOrEqual), 1, 2));
            _operatorDescriptors.Add("=", new OperatorDescriptor("=", typeof(FormulaOperatorEquals), 1, 2));
            _operatorDescriptors.Add("<>", new OperatorDescriptor("<>", typeof(FormulaOperatorNotEqual), 1, 2));
            _operatorDescriptors.Add("and", new OperatorDescriptor("and", typeof(FormulaOperatorLogicalAnd), 0, 2));
            // "or" at -1 ranks below every other entry.
            _operatorDescriptors.Add("or", new OperatorDescriptor("or", typeof(FormulaOperatorLogicalOr), -1, 2));
        }

        public static bool IsOperator(string item)
        {
            // Returns false for unknown tokens rather than throwing, unlike the two methods below.
            return _operatorDescriptors.ContainsKey(item) && (null != _operatorDescriptors[item]);
        }

        public static FormulaOperator CreateOperatorHandler(string oper)
        {
            OperatorDescriptor od = _operatorDescriptors[oper];
            // Builds a new instance on each call; an unknown token throws KeyNotFoundException,
            // and a type without a parameterless constructor makes GetConstructor return null, so
            // Invoke fails.
            object handler = od.ResultType.GetConstructor(System.Type.EmptyTypes).Invoke(null);
            // Yields null if the registered type is not a FormulaOperator.
            return handler as FormulaOperator;
        }

        public static int GetPrecedence(string oper)
        {
            // Unknown tokens throw KeyNotFoundException, so check IsOperator first.
            return _operatorDescriptors[oper].Precedence;
        }

        private class OperatorDescriptor
        {
            public readonly object Symbol;
            public readonly System.Type ResultType;
            public readonly int Precedence;
            public readonly int Arity;

            public OperatorDescriptor(string s, System.Type t, int p, int n)
            {
                Symbol = s;
                ResultType = t;
                Precedence = p;
                Arity = n;
            }
        }
    }
}
