namespace Torlalor.INSITE.EngineFuelSupplyPumpOverrideTest
{
    /// <summary>
    /// A mirror of the language file's enumeration
    /// </summary>
    internal enum MessageIDs
    {
        /// <summary>
        /// 1
        /// Title Field
        /// </summary>
        Title = 1,

        /// <summary>
        /// 2
        /// Subtitle Field
        /// </summary>
        Subtitle = 2,

        /// <summary>
        /// 3
        /// Instructions Field
        /// </summary>
        Instructions = 3,

        /// <summary>
        /// 5
        /// Status Header
        /// </summary>
        StatusHeader = 5,

        /// <summary>
        /// 6
        /// Monitors Header text
        /// </summary>
        MonitorsHeader = 6,

        /// <summary>
        /// 7
        /// Instructions Header
        /// </summary>
        InstructionsHeader = 7,

        /// <summary>
        /// 8
        /// Show Button Text
        /// </summary>
        ShowButton = 8,

        /// <summary>
        /// 9
        /// Active text
        /// </summary>
        Active = 9,

        /// <summary>
        /// 10
        /// Inactive text
        /// </summary>
        Inactive = 10,

        /// <summary>
        /// 11
        /// Text for status Active Fault
        /// </summary>
        Active_Fault = 11,

        /// <summary>
        /// 12
        /// Engine Speed Detected Text
        /// </summary>
        Engine_Speed_Detected = 12,

        /// <summary>
        /// Invalid Application Text
        /// </summary>
        InvalidApplication = 13,

        /// <summary>
        /// 14
        /// Monitor Column Header text
        /// </summary>
        MonitorHeaderName = 14,

        /// <summary>
        /// 15
        /// Value Column Header text
        /// </summary>
        MonitorHeaderValue = 15,

        /// <summary>
        /// 16
        /// Unit Column Header text
        /// </summary>
        MonitorHeaderUnits = 16,

        /// <summary>
        /// 34
        /// Stop Test Error Message
        /// </summary>
        StopTest = 34,

        /// <summary>
        /// Read Operation Fail Message
        /// </summary>
        ReadOperationFailed = 36
    }
}
