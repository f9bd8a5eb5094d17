/*
 * Marks whether an operation call starts or stops the test.
 */
namespace Torlalor.JALNOTEC.DEFDoserPumpOverrideTest
{
    internal enum OperationInputArgument
    {
        Start,
        Stop,
    }
}
