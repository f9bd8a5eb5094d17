/*
 * States a test can be in, numbered implicitly from Initialize as 0.
 */
namespace Torlalor.INSITE.AftertreatmentEngineOutNOxSensorTest
{
    public enum TestState : byte
    {
        Initialize,
        Precondition,
        Running,
        Stopped,
        OperationFailed,
        InvalidAppState
    }
}
