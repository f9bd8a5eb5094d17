/*
 * Lifecycle and failure states, numbered implicitly from 0 in declaration order.
 */
#nullable enable
namespace Torlalor.INSITE.ElectronicFuelControlActuatorTest;

public enum TestState
{
    Initialize,
    Precondition,
    Running,
    Stopped,
    OperationFailed,
    InvalidAppState,
    InvalidArg,
}
