/*
 * Internal enum with two operation inputs: Start (0) and Stop (1).
 */
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer.Common;
using Torlalor.INSITE.CNL.Errors;

namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer
{
    internal enum OperationInputArgument
    {
        Start,
        Stop
    }
}
