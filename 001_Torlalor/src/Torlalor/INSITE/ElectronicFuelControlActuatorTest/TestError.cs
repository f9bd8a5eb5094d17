/*
 * Test error codes; None is 0 and the others have explicit values.
 */
#nullable enable
namespace Torlalor.INSITE.ElectronicFuelControlActuatorTest;

public enum TestError
{
    None,
    FailedToReadParameterData = 48000, // 0x0000BB80
    FailedToReadTestStatusEnum = 48001, // 0x0000BB81
    StopOperationFailed = 15047, // 0x00003AC7
}
