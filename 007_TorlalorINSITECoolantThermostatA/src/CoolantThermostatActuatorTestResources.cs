/*
 * Gives explicit integer ids to the test's display strings and to its error codes; all values are
 * set by hand, so reordering members leaves every id unchanged.
 */
using System.Resources;

namespace Torlalor.INSITE.CoolantThermostatActuatorTest
{
    /// <summary>
    /// Enumerations for CoolantThermostatActuatorTest string resources
    /// </summary>
    internal enum CoolantThermostatActuatorTestString : int
    {
        Title = 1990,
        Subtitle = 1991,
        Instructions = 1992,
        /// <summary>
        /// These three headers and button labels use ids 4–6, outside the 1990–2003 block that the
        /// test's own strings use.
        /// </summary>
        StatusHeader = 4,
        InstructionsHeader = 5,
        ShowButton = 6,
        Running = 1993,
        NotRunning = 1994,
        BatteryVoltageLow = 1995,
        EngineSpeedDetected = 1996,
        /// <summary>
        /// TestPass is 1998 but is listed before FaultConditionsDetected at 1997, so listing order
        /// does not follow id order.
        /// </summary>
        TestPass = 1998,
        FaultConditionsDetected = 1997,
        TestResponseFailed = 1999,
        TestOvershootFailed = 2000,
        TestStabilityFailed = 2001,
        MinFormate = 2002,
        DateFormate = 2003,
        NA_Text = 1751,
        Date = 1747,
        ToolVersion = 1932,
        ToolTitle = 500,
        Time = 1748,
        ParameterText = 208,
        ValueText = 211,
        UnitText = 212,
        MonitorText = 213,
        CSSJobID = 1212,

    }

    /// <summary>
    /// Enumerations for CoolantThermostatActuatorTest errors and warnings
    /// </summary>
    public enum CoolantThermostatActuatorTestError : int
    {
        /// <summary>
        /// Error ids begin at 48000, apart from every string id above.
        /// </summary>
        FailedToReadParameterData = 48000,
        FailedToReadTestStatusEnum = 48001,

    }
}
