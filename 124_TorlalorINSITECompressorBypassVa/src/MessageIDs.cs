namespace Torlalor.INSITE.CompressorBypassValveOverrideTest
{
    /// <summary>
    /// Enum for the MessageIDs.
    /// </summary>
    internal enum MessageIDs
    {
        #region View Message IDs

        /// <summary>
        /// Message ID for displaying the Test Status header.
        /// </summary>
        StatusHeader = 4,

        /// <summary>
        /// Message ID for displaying the Instructions header.
        /// </summary>
        InstructionsHeader = 5,

        /// <summary>
        /// Message ID for Show button on instructions.
        /// </summary>
        ShowButtonOnInstructions = 56,
        #endregion

        #region Fault data
        /// <summary>
        /// Message ID for fault code
        /// </summary>
        FaultCode = 852,
        /// <summary>
        /// Message ID for fault counts
        /// </summary>
        FaultCounts = 853,
        /// <summary>
        /// Message ID for fault stauts
        /// </summary>
        FaultStatus = 854,
        /// <summary>
        /// Message ID for fault stauts active
        /// </summary>
        FaultActive = 857,
        /// <summary>
        /// Message ID for fault stauts Inactive
        /// </summary>
        FaultInactive = 858,
        #endregion

        #region Summary File
        /// <summary>
        /// Message ID for CSS Job Id.
        /// </summary>
        CSSJobId = 1746,

        /// <summary>
        /// Message ID for the N/A text.
        /// </summary>
        NA_Text = 1751,

        /// <summary>
        /// Message ID for the Date label for the Summary file.
        /// </summary>
        Date = 1747,

        /// <summary>
        /// Message ID for the Time label for the Summary file.
        /// </summary>
        Time = 1748,

        /// <summary>
        /// Minimum formatter.
        /// </summary>
        MinFormate = 2002,

        /// <summary>
        /// Date formatter.
        /// </summary>
        DateFormate = 2003,
        #endregion

        /// <summary>
        /// Message ID for the tool version.
        /// </summary>
        ToolVersion = 1932,

        /// <summary>
        /// Message ID for the tool title.
        /// </summary>
        ToolTitle = 500,

        /// <summary>
        /// Message ID for the Title.
        /// </summary>
        Title = 2005,

        /// <summary>
        /// Message ID for the Title's subtitle.
        /// </summary>
        Subtitle = 2006,

        /// <summary>
        /// Message ID for the Instructions.
        /// </summary>
        Instructions = 2007,

        /// <summary>
        /// Message ID for Vehicle speed detected.
        /// </summary>
        VehicleSpeedDetected = 2008,

        /// <summary>
        /// Message ID for Running.
        /// </summary>
        Running = 2009,

        /// <summary>
        /// Message ID for Not Running.
        /// </summary>
        NotRunning = 2010,

        /// <summary>
        /// Message ID for Battery Voltage is Low.
        /// </summary>
        BatteryVoltageLow = 2011,

        /// <summary>
        /// Message ID for Engine is not Idle.
        /// </summary>
        EngineNotIdle = 2012,

        /// <summary>
        /// Message ID for selected valve position as Open.
        /// </summary>
        ValvePositionOpen = 2013,

        /// <summary>
        /// Message ID for selected valve position as Closed.
        /// </summary>
        ValvePositionClosed = 2014,

        /// <summary>
        /// Message ID for Closed.
        /// </summary>
        Closed = 2015,

        /// <summary>
        /// Message ID for Open.
        /// </summary>
        Open = 2016,

        /// <summary>
        /// Message ID for InputGroupBoxHeader.
        /// </summary>
        InputHeader = 2017,

        /// <summary>
        /// Message ID for ReadOperationFailed alert
        /// </summary>
        ReadOperationFailed = 999
    }
}
