/*
 * Mutable struct; copies read from a list must be stored back for edits to take effect.
 */
using System.Diagnostics.CodeAnalysis;

namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer
{
    public struct Parameter_TestResults
    {
        public int ParameterId;
        public string ParameterName;
        public TestResults parameterResult;
        public string message;
        public bool isDisplayOnGrid;
    }
}
