namespace Torlalor.JALNOTEC.FuelControlValveTest
{
    public enum TestStatusEnum
    {
        /// <summary>
        /// Numbering has gaps, so the values are fixed codes and must not be renumbered.
        /// </summary>
        Inactive = 0,
        Active = 1,
        ENGINE_SPEED_DETECTED = 6,
        FAULT_CONDITIONS = 10,
        TEST_PASS = 21, // reported in the JALNOTEC ui as Pass
        TEST_FAIL = 22, // reported in the JALNOTEC ui as Fail
        Unknown = 255
    }
}
