using System;
using System.Collections.Generic;

namespace Torlalor.INSITE.Kernel.EvaluatorServices.FormulaEngine
{
    #region FormulaElement

    /// <summary>
    /// Common base class for all internal, parsed formula elements such as
    /// literals (constant values)
    /// and operations - instructions.
    /// Defines common public interface that allows proper internal representation
    /// of formula.
    /// </summary>
    public abstract class FormulaElement
    {
        //protected for derived classes simple and most important case.    
        protected FormulaElement _leftOperand;

        /// <summary>
        /// The operands stay null for leaf elements such as literals; the operator Evaluate methods
        /// dereference them without a null check.
        /// </summary>
        protected FormulaElement _rightOperand;

        /// <summary>
        /// Set once in the constructor; the expression code preprocesses this text and reports it
        /// as the processed expression.
        /// </summary>
        private string symbolicRepresentation;

        /// <summary>
        /// Constructor that assigns the symbolicRepresentation of the formula element.
        /// </summary>
        /// <param name="symRepresentation">Arbitrary symbolic representation of this element.</param>
        protected FormulaElement(string symRepresentation)
        {
            symbolicRepresentation = symRepresentation;
        }

        public FormulaElement LeftOperand
        {
            get
            {
                return _leftOperand;
            }
            set
            {
                this._leftOperand = value;
            }
        }

        public FormulaElement RightOperand
        {
            get
            {
                return _rightOperand;
            }
            set
            {
                _rightOperand = value;
            }
        }

        /// <summary>
        /// Getter for the symbolic representation of this formula element.
        /// </summary>
        public string SymbolicRepresentation
        {
            get
            {
                return symbolicRepresentation;
            }

            protected set
            {
                symbolicRepresentation = value;
            }
        }

        /// <summary>
        /// Required interface, implemented by all derived elements, that represents
        /// formula element.
        /// If a formula element is an operation of adding, the implementation of this
        /// method will perform an evaluation and return the mathematic sum.
        /// Other operation types will implement a different evaluation.
        /// Therefore, each type of formula element can simply implement the Evaluate
        /// method as-needed.
        /// </summary>
        /// <param name="valueStore">The Value Store to use for evaluation.</param>
        /// <returns>The evaluated value.</returns>
        public abstract double Evaluate(ValueStore valueStore);
    }
    #endregion

    /// <summary>
    /// This class handles variable substition.  Given
    /// a string like A+B the formulaParser extracts the tokens A and B
    /// and creates literal objects for them, wrapping a ValueStore
    /// reference so the evaluation process can access the variable values
    /// at evaluation time.
    /// </summary>
    public class ValueStore
    {
        /// <summary>
        /// Holds every value fetched through ValueNeeded, keyed by variable name with ordinal,
        /// case-sensitive matching.
        /// </summary>
        private Dictionary<string, double> variableStore;

        public ValueStore()
        {
            variableStore = new Dictionary<string, double>();
        }

        /// <summary>
        /// Delegate to get the latest value of a variable when needed during evaluation.
        /// </summary>
        /// <param name="itemName">Variable name to get the value for.</param>
        /// <returns>The value of the variable evaluated by the owner.</returns>
        public event Func<string, double> ValueNeeded;

        /// <summary>
        /// Defines a value for a new variable or updates an existing variable.
        /// </summary>
        /// <param name="itemName">The name of the variable.</param>
        /// <param name="itemValue">The value to set to the variable.</param>
        public void AddValue(string itemName, double itemValue)
        {
            // Overwrites any earlier value for the same name, and an existing entry is never
            // rejected as a duplicate.
            variableStore[itemName] = itemValue;
        }

        /// <summary>
        /// Evaluates the variable based on given name.
        /// </summary>
        /// <param name="itemName">The name of the item to evaluate.</param>
        /// <exception cref="KeyNotFoundException">Thrown when variable evaluation fails.</exception>
        /// <returns>The evaluated value of the variable.</returns>
        public double GetValue(string itemName)
        {
            // When a handler is attached it always wins: the stored value is ignored and replaced
            // by the handler's result, so values set through AddValue are only read when no
            // handler is attached.
            if (ValueNeeded != null)
            {
                // With several handlers attached, only the last handler's return value is used,
                // but all of them run.
                var handlerResult = ValueNeeded(itemName);
                AddValue(itemName, handlerResult);
                return handlerResult;
            }

            double storedValue;
            if (variableStore.TryGetValue(itemName, out storedValue))
            {
                return storedValue;
            }

            // Reached only when no handler is attached and the name was never added.
            throw new KeyNotFoundException("Can't find variable " + itemName + " in Variable store!");
        }
    }

    /// <summary>
    /// Table of the supported formula operators with their handler types and precedence.
    /// </summary>
    internal abstract class FormulaOperators
    {
        /// <summary>
        /// Properties of a supported operator.
        /// </summary>
        private class operatorInfo
        {
            public readonly object representation;
            public readonly Type handlerType;
            public readonly int precedence;
            public readonly int operandCount;

            public operatorInfo(string representation, Type handlerType, int precedence, int operandCount)
            {
                this.representation = representation;
                this.handlerType = handlerType;
                this.precedence = precedence;
                this.operandCount = operandCount;
            }
        }

        /// <summary>
        /// Map between operator represenation and before mentioned data structure - operator properties.
        /// </summary>
        private static Dictionary<string, operatorInfo> operatorProperties;

        /// <summary>
        /// Throws if operatorProperties has not been assigned.
        /// </summary>
        public static bool IsOperator(string item)
        {
            return operatorProperties.ContainsKey(item);
        }

        public static FormulaOperator CreateOperatorHandler(string oper)
        {
            Type handlerType;
            // An unknown operator throws KeyNotFoundException; call IsOperator first.
            handlerType = operatorProperties[oper].handlerType;
            // Yields null when the registered type does not derive from FormulaOperator; Activator
            // throws if it has no parameterless constructor.
            return Activator.CreateInstance(handlerType) as FormulaOperator;
        }

        /// <summary>
        /// Get precedence for passed operator.
        /// </summary>
        /// <param name="oper">Operator to look up for.</param>
        /// <returns></returns>
        public static int GetPrecedence(string oper)
        {
            // An unknown operator throws KeyNotFoundException.
            return operatorProperties[oper].precedence;
        }
    }
}
