namespace Torlalor.INSITE.Kernel.EvaluatorServices.FormulaEngine
{
    using System;
    using System.Collections.Generic;
    using System.Text.RegularExpressions;
    using System.Xml.Schema;

    /// <summary>
    /// A formula is tokenised by regex, built into a FormulaElement tree and evaluated. Each named
    /// value is fetched through ValueNeeded once per instance and then cached.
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

        public double Evaluate()
        {
            // The string is re-tokenised and the tree rebuilt on every call. RootElement is
            // replaced only after evaluation succeeds.
            var list = GetRepresentedValuesList();
            FormulaElement theEvaluationTree = GenerateFormulaElementTree(list);
            double result = theEvaluationTree.Evaluate();
            RootElement = theEvaluationTree;
            return result;
        }

        private double ValueCatcher(string iData)
        {
            double mappedIndexValue = _resultStore.GetValueWithMappedFormulaIdentifier(iData);

            // if we can't find it in resultStore...?
            if (mappedIndexValue == -1)
            {
                // ValueNeeded must have a subscriber, otherwise this throws.
                mappedIndexValue = this.ValueNeeded(iData);

                _resultStore.Store(iData, mappedIndexValue);
            }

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
            // This instance only registers operators. The tree itself comes from the static
            // Resolve2.
            FormulaElement element = new FormulaElement();
            // The value delegate and operators are registered before Resolve2 runs.
            FormulaElement.SetFormulaValueTranslationDelegate(new FormulaElement.TranslateFormulaValue(this.ValueCatcher));

            List<FormulaOperator> operatorList = new List<FormulaOperator>() {
                    FormulaOperatorAdd.GetInstance(),
                    FormulaOperatorMinus.GetInstance(),
                    FormulaOperatorMultiply.GetInstance(),
                    FormulaOperatorDivide.GetInstance(),
                    FormulaOperatorEquals.GetInstance(),
                    FormulaOperatorLessThan.GetInstance(),
                    FormulaOperatorLessThanOrEqual.GetInstance(),
                    FormulaOperatorNotEqual.GetInstance()
                };

            element.SetFormulaOperatorDelegate(operatorList);

            return FormulaElement.Resolve2(listOfRepresentedValues); 
        }
    }
}
