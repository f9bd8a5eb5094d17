using System;

namespace Torlalor.JALNOTEC.FuelOrTimingSystemTableReset
{
    /// <summary>
    /// Resource String IDs for Table Reset Feature
    /// </summary>
    public enum ResourceStringIDs
    {
        /// <summary>
        /// Invalid Resource String ID
        /// </summary>
        None = 0,
        
        /// <summary>
        /// Title of the Feature
        /// </summary>
        Title,

        /// <summary>
        /// Feature Name
        /// </summary>
        Subtitle,

        /// <summary>
        /// Instructions to perform Table Reset
        /// </summary>
        Instructions,

        /// <summary>
        /// Warning Message to be displayed when any of the monitors goes active
        /// </summary>
        WarningMessage,

        /// <summary>
        /// Message to be displayed when the Table Reset is performed successfully
        /// </summary>
        SuccessfulReset,

        /// <summary>
        /// Message to be displayed when the Engine Speed is detected
        /// </summary>
        EngineSpeedDetected,

        /// <summary>
        /// Message to be displayed when the Vehicle Speed is detected
        /// </summary>
        VehicleSpeedDetected,

        /// <summary>
        /// Message to be displayed when the Process is Active
        /// </summary>
        ProcessActive,

        /// <summary>
        /// Message to be displayed when the Table Reset fails
        /// </summary>
        ResetFailed,

        /// <summary>
        /// String to display when user choose Timing Component from combobox
        /// </summary>
        TimingComponent,

        /// <summary>
        /// String to display when user choose Crank Component from combobox
        /// </summary>
        CrankComponent,

        /// <summary>
        /// String to display when user choose Rail Pressure Sensor from combobox
        /// </summary>
        RailPressureSensor,

        /// <summary>
        /// String to display when user choose Pressure Control Valve from combobox
        /// </summary>
        PressureControlValve,

        /// <summary>
        /// Sring to display when monitor is not active
        /// </summary>
        Inactive,

        /// <summary>
        /// String to display when a monitor is active
        /// </summary>
        Active,

        /// <summary>
        /// String to display the Engine Speed Monitor
        /// </summary>
        EngineSpeed,

        /// <summary>
        /// String to display the Vehicle Speed Monitor
        /// </summary>
        VehicleSpeed,

        /// <summary>
        /// String to display the Component Reset Complete
        /// </summary>
        ComponentResetComplted,

        /// <summary>
        /// To set text of Help Button
        /// </summary>
        HelpButtonText,

        /// <summary>
        /// String to display on Show Button
        /// </summary>
        showButtonText = 23,

        /// <summary>
        /// String to display Instruction Header
        /// </summary>
        instructionTitle = 21,

        /// <summary>
        /// String to display ok button header.
        /// </summary>
        okButtonText = 22,
    }
}
