using System.Linq;

namespace Torlalor.JALNOTEC.WastegateControlValveOverrideTest
{
    /// <summary>
    /// to handle the input value given from ui to start and stop operation
    /// </summary>
    internal enum OperationInputArgument : int
    {
        /// <summary>
        /// Start is 0, so default(OperationInputArgument) means Start.
        /// </summary>
        Start = 0,
        Stop = 1
    }
}
