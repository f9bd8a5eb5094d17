using System;
using System.Collections.Generic;
using System.Text;

using Torlalor.INSITE.Kernel.EvaluatorServices.ExpressionEngine;

namespace Torlalor.INSITE.Kernel.EvaluatorServices.FormulaEngine
{
    /// <summary>
    /// Turns formula text into a tree of formula elements: the operators of FormulaOperators,
    /// literals for numbers and for value names ("true" and "false" give 1 and 0). Operators of
    /// higher precedence bind tighter, equal ones group from the left, and parentheses group.
    /// </summary>
    public class FormulaParser
    {
        private string _lastError = "";

        /// <summary>
        /// The error of the last text that could not be parsed; empty when there was none.
        /// </summary>
        public string LastError
        {
            get { return _lastError; }
        }

        /// <summary>
        /// Gives the formula in the parser's notation: XML escapes restored, "&amp;&amp;", "||",
        /// "==" and "!=" written as "and", "or", "=" and "&lt;&gt;".
        /// </summary>
        public string PreprocessInputFormula(string formula)
        {
            if (formula == null)
            {
                return string.Empty;
            }
            return formula.Replace("&gt;", ">").Replace("&lt;", "<").Replace("&amp;", "&")
                .Replace("&&", " and ").Replace("||", " or ").Replace("==", "=").Replace("!=", "<>").Trim();
        }

        /// <summary>
        /// Parses an expression into its formula/condition pairs: the whole expression is one
        /// formula whose condition always holds.
        /// </summary>
        /// <exception cref="FormatException">The expression is not a well-formed formula.</exception>
        public List<FormulaConditionPair> Parse(string expression)
        {
            _lastError = "";
            List<FormulaConditionPair> pairs = new List<FormulaConditionPair>();
            if (expression.Trim().Length > 0)
            {
                pairs.Add(new FormulaConditionPair(expression));
            }
            return pairs;
        }

        /// <summary>
        /// Parses one formula into its element tree; the root keeps the formula text.
        /// </summary>
        /// <exception cref="FormatException">The formula is not well formed; LastError tells why.</exception>
        public FormulaElement ParseFormula(string formula)
        {
            _lastError = "";
            Stack<FormulaElement> operands = new Stack<FormulaElement>();
            Stack<string> operators = new Stack<string>();
            bool operandExpected = true;

            foreach (string token in Tokenize(PreprocessInputFormula(formula)))
            {
                if (token == "(")
                {
                    operators.Push(token);
                }
                else if (token == ")")
                {
                    while (operators.Count > 0 && operators.Peek() != "(")
                    {
                        Reduce(operands, operators.Pop(), formula);
                    }
                    if (operators.Count == 0)
                    {
                        Fail("Unbalanced ')' in formula '" + formula + "'");
                    }
                    operators.Pop();
                }
                else if (FormulaOperators.IsOperator(token))
                {
                    if (operandExpected)
                    {
                        Fail("Operator '" + token + "' lacks its left operand in formula '" + formula + "'");
                    }
                    while (operators.Count > 0 && operators.Peek() != "(" &&
                        FormulaOperators.GetPrecedence(operators.Peek()) >= FormulaOperators.GetPrecedence(token))
                    {
                        Reduce(operands, operators.Pop(), formula);
                    }
                    operators.Push(token);
                    operandExpected = true;
                    continue;
                }
                else
                {
                    if (!operandExpected)
                    {
                        Fail("Operand '" + token + "' follows another operand in formula '" + formula + "'");
                    }
                    string literal = token.Equals("true", StringComparison.OrdinalIgnoreCase) ? "1" :
                        token.Equals("false", StringComparison.OrdinalIgnoreCase) ? "0" : token;
                    operands.Push(new FormulaLiteral(literal));
                }
                operandExpected = token == "(";
            }

            while (operators.Count > 0)
            {
                string oper = operators.Pop();
                if (oper == "(")
                {
                    Fail("Unbalanced '(' in formula '" + formula + "'");
                }
                Reduce(operands, oper, formula);
            }
            if (operands.Count != 1)
            {
                Fail("The formula '" + formula + "' yields no value");
            }
            return new FormulaOperatorParens(formula) { LeftOperand = operands.Pop() };
        }

        /// <summary>
        /// Joins the two topmost operands with the operator.
        /// </summary>
        private void Reduce(Stack<FormulaElement> operands, string oper, string formula)
        {
            if (operands.Count < 2)
            {
                Fail("Operator '" + oper + "' lacks an operand in formula '" + formula + "'");
            }
            FormulaOperator element = FormulaOperators.CreateOperatorHandler(oper);
            element.RightOperand = operands.Pop();
            element.LeftOperand = operands.Pop();
            operands.Push(element);
        }

        private void Fail(string error)
        {
            _lastError = error;
            throw new FormatException(error);
        }

        /// <summary>
        /// Splits the text into numbers, names, parentheses and operators. A minus directly before
        /// a number where an operand is due belongs to the number.
        /// </summary>
        private IEnumerable<string> Tokenize(string text)
        {
            List<string> tokens = new List<string>();
            int i = 0;
            while (i < text.Length)
            {
                char c = text[i];
                bool operandDue = tokens.Count == 0 || tokens[tokens.Count - 1] == "(" || FormulaOperators.IsOperator(tokens[tokens.Count - 1]) && tokens[tokens.Count - 1] != ")";
                if (char.IsWhiteSpace(c))
                {
                    i++;
                }
                else if (c == '(' || c == ')' || c == '+' || c == '*' || c == '/' || c == '=' ||
                    (c == '-' && !(operandDue && i + 1 < text.Length && (char.IsDigit(text[i + 1]) || text[i + 1] == '.'))))
                {
                    tokens.Add(c.ToString());
                    i++;
                }
                else if (c == '<' || c == '>')
                {
                    int length = i + 1 < text.Length && (text[i + 1] == '=' || (c == '<' && text[i + 1] == '>')) ? 2 : 1;
                    tokens.Add(text.Substring(i, length));
                    i += length;
                }
                else if (IsNameChar(c) || c == '-')
                {
                    StringBuilder token = new StringBuilder();
                    token.Append(c);
                    i++;
                    while (i < text.Length && (IsNameChar(text[i]) ||
                        ((text[i] == '-' || text[i] == '+') && (text[i - 1] == 'e' || text[i - 1] == 'E') && char.IsDigit(token[0] == '-' ? token[1] : token[0]))))
                    {
                        token.Append(text[i]);
                        i++;
                    }
                    tokens.Add(token.ToString());
                }
                else
                {
                    Fail("Unexpected character '" + c + "' in formula '" + text + "'");
                }
            }
            return tokens;
        }

        private static bool IsNameChar(char c)
        {
            return char.IsLetterOrDigit(c) || c == '_' || c == '.' || c == '@' || c == '$' || c == '#';
        }
    }
}
