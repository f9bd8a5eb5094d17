namespace Torlalor.INSITE.Kernel.EvaluatorServices.FormulaEngine
{
    using System;
    using System.Collections.Generic;
    using System.Text.RegularExpressions;
    using System.Xml.Schema;

    /// <summary>
    /// A formula is parsed into a FormulaElement tree and evaluated. Each named value is fetched
    /// through ValueNeeded once per evaluation and then cached.
    /// </summary>
    public class Formula
    {
        private static readonly string ELEMENT_OPERATOR_MATCH = @"(?<leftOperand>(?:\-?\d+(?:\.\d+)?(?:e\-?\d+)?)|(?:@\$?\w+(?:\.\$?\w+)?)|(?:\(.*\)))\s*(?<operator>\+|\-|\/|\*|\=|\<\=|\<\>|\<|\>\=|\>)?\s*(?<rightOperand>(?:\-?\d+(?:\.\d+)?(?:e\-?\d+)?)|(?:@\$?\w+(?:\.\$?\w+)?)|(?:\(.*\)))";

        /// <summary>
        /// This is static and compiled, so it is shared by every Formula.
        /// </summary>
        private static Regex _parensExpressionMatch = new Regex(ELEMENT_OPERATOR_MATCH, RegexOptions.Compiled);

        public event Func<string, double> ValueNeeded;

        private ValueStore _resultStore = new ValueStore();

        private string _formulaString;

        private FormulaElement _rootElement;

        public string FormulaString
        {
            get { return _formulaString; }
            private set { _formulaString = value; }
        }

        public FormulaElement RootElement
        {
            get { return _rootElement; }
            private set { _rootElement = value; }
        }

        /// <summary>
        /// Formula string should be a function of the form 'expression' '=0|<>0|<0|>0|<=0|>=0'.
        /// So, a formula can return true or false but *not* something like '1+2'. ie, it requires
        /// an expression to test against zero (aka the right side always zero).
        /// </summary>
        public Formula(string formula)
        {
            string parsedFormula = formula;
            // XML-escaped > and < are restored so formulas taken from XML text can parse. Other
            // entities are left untouched.
            parsedFormula = parsedFormula.Replace("&gt;", ">");
            parsedFormula = parsedFormula.Replace("&lt;", "<");
            FormulaString = parsedFormula;
        }

        /// <summary>
        /// Evaluates the formula, asking valueQuery for each named value.
        /// </summary>
        public double GetValue(Func<string, double> valueQuery)
        {
            ValueNeeded = valueQuery;
            return Evaluate();
        }

        public double Evaluate()
        {
            // The string is re-tokenised and the tree rebuilt on every call. RootElement is
            // replaced only after evaluation succeeds.
            var list = GetRepresentedValuesList();
            FormulaElement theEvaluationTree = GenerateFormulaElementTree(list);
            _resultStore = new ValueStore();
            _resultStore.ValueNeeded += this.ValueCatcher;
            double result = theEvaluationTree.Evaluate(_resultStore);
            RootElement = theEvaluationTree;
            return result;
        }

        private double ValueCatcher(string iData)
        {
            // The store asks only for a name it does not hold yet. ValueNeeded must have a
            // subscriber, otherwise this throws.
            double mappedIndexValue = this.ValueNeeded(iData);

            _resultStore.AddValue(iData, mappedIndexValue);

            return mappedIndexValue;
        }

        private List<string> GetRepresentedValuesList()
        {
            List<string> listOfRepresentedValues = new List<string>();

            // listOfString would be "Var@ $var1 .$var2  < 1.22e+000   *   @$var4 .$var4"
            MatchCollection matches = _parensExpressionMatch.Matches(FormulaString);
            foreach (Match item in matches)
            {
                listOfRepresentedValues.Add(item.Value);
            }
            return listOfRepresentedValues;
        }

        private FormulaElement GenerateFormulaElementTree(List<string> listOfRepresentedValues)
        {
            // The tree is built from the whole formula text; a malformed formula throws a
            // FormatException.
            return new FormulaParser().ParseFormula(FormulaString);
        }
    }
}
