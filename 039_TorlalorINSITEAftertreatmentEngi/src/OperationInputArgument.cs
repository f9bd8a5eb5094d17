/*
 * Start and Stop take the implicit byte values 0 and 1.
 */
namespace Torlalor.INSITE.AftertreatmentEngineOutNOxSensorTest
{
    internal enum OperationInputArgument : byte
    {
        Start,
        Stop
    }
}
