using System.Linq;

namespace Torlalor.INSITE.SingleBankCutoutTest
{
    /// <summary>
    /// Parameter values received as user inputs from the GUI to invoke the start or the stop of the test.
    /// </summary>
    public struct OperationInputArguments
    {
        /// <summary>
        /// A default-initialized struct leaves this at 0, which names no defined bank.
        /// </summary>
        public BankSelectedForCutout targetBank;
        /// <summary>
        /// Defaults to Start, because Start has the value 0.
        /// </summary>
        public TestCommandState testState;
    }
}
