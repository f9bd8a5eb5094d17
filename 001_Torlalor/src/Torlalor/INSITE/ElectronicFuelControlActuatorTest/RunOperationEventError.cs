/*
 * Public enum telling a failed start apart from a failed read.
 */
#nullable enable
namespace Torlalor.INSITE.ElectronicFuelControlActuatorTest;

public enum RunOperationEventError
{
    StartOperationFailed,
    ReadOperationFailed,
}
