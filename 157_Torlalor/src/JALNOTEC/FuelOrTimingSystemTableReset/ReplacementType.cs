using System;

namespace Torlalor.JALNOTEC.FuelOrTimingSystemTableReset
{
    /// <summary>
    /// Enum to represent the combobox values for the Table Reset View
    /// </summary>
    public enum ReplacementType
    {
        /// <summary>
        /// Indicates that the user has selected Timing Component
        /// </summary>
        TimingComponent,

        /// <summary>
        /// Indicates that the user has selected Crank Component
        /// </summary>
        CrankComponent,

        /// <summary>
        /// Indicates that the user has selected Rail Pressure Sensor
        /// </summary>
        RailPressureSensor,

        /// <summary>
        /// Indicates that the user has selected Pressure Control Valve
        /// </summary>
        PressureControlValve,

        /// <summary>
        /// Indicates that the user has selected wrong replacement type
        /// </summary>
        IncorrectReplacementType,

        /// <summary>
        /// The INSITE page's reset of the fuel system table: the rail pressure sensor or the
        /// pressure control valve was replaced
        /// </summary>
        FuelTable,

        /// <summary>
        /// The INSITE page's reset of the timing system table: the timing or the crank component
        /// was replaced
        /// </summary>
        TimingTable
    }
}
