namespace Torlalor.JALNOTEC.CylinderBankCutoutTest
{
    internal static class TestConstants
    {
        // Time interval in milliseconds that the ECM is to be polled.
        public const int MonitorUpdateRate = 1000;

        public const int MonitorGridRowIndex = 0;

        /// <summary>
        /// Column positions in the monitor grid, in the order name, value, units.
        /// </summary>
        public const int NameColumnIndex = 0;
        public const int ValueColumnIndex = 1;
        public const int UnitsColumnIndex = 2;

        public const int MonitorGridRowNumber = 1;

        /// <summary>
        /// The status code for a successful read; IsECMConfiguredWithCylinderCutout compares read
        /// results against it.
        /// </summary>
        public const int OperationSuccess = 0;
        public const int InvalidApplicationState = 0xFFFD;

        // Serice API Op Id for Deactivation operation
        public const int OperationIDForThermalManagementDeactivate = 149;

        // Serice API Op Id for Mask operation
        public const int OperationIDForCylinderCutoutMaskOverride = 150;

        // while using service API, the OP takes input parameters as the section provided in service.dat
        // hence the offset is needed to pass the values.
        public const int OffsetForInputArg = 1;
    }
}
