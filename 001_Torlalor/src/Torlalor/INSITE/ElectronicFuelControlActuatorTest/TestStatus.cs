/*
 * Status codes with explicit values; the sequence has gaps, so casting an arbitrary integer can
 * produce a value with no named member.
 */
#nullable enable
namespace Torlalor.INSITE.ElectronicFuelControlActuatorTest;

public enum TestStatus
{
    NotRunning = 0,
    Running = 1,
    CoolantTemperatureLow = 2,
    FuelSystemFault = 3,
    ClutchSwitch = 4,
    VehicleSpeedHigh = 5,
    Aftertreatment = 6,
    EngineProtection = 7,
    BrakeSwitch = 8,
    Acceleration = 9,
    LeakageHigh = 10, // 0x0000000A
    PressureStability = 11, // 0x0000000B
    SelfPumping = 12, // 0x0000000C
    EngineSpeedLow = 13, // 0x0000000D
    /// <summary>
    /// No member has value 14, so the numbering goes from 13 to 15.
    /// </summary>
    OtherTestRunning = 15, // 0x0000000F
    EngineSpeedHigh = 16, // 0x00000010
    PTOConnection = 17, // 0x00000011
    ParkingBrake = 18, // 0x00000012
    GearEngaged = 19, // 0x00000013
    EngineBrake = 20, // 0x00000014
    TestPassed = 21, // 0x00000015
    TestFailed = 22, // 0x00000016
    /// <summary>
    /// Values 23 to 26 are unassigned before TestNotConverged.
    /// </summary>
    TestNotConverged = 27, // 0x0000001B
    /// <summary>
    /// 255 is the largest value one byte can hold.
    /// </summary>
    Unknown = 255, // 0x000000FF
}
