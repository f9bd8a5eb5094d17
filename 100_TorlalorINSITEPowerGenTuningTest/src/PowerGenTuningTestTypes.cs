namespace Torlalor.INSITE.PowerGenTuningTest
{
    /// <summary>
    /// The limits a tunable parameter's value must lie within, as the ECM gives them.
    /// </summary>
    public class ParameterLimits
    {
        public ParameterLimits(double minimum, double maximum)
        {
            Minimum = minimum;
            Maximum = maximum;
        }

        public double Minimum { get; private set; }

        public double Maximum { get; private set; }
    }

    /// <summary>
    /// How a tunable parameter is shown: its display name and unit as the metadata gives them.
    /// </summary>
    public class ParameterDisplayInfo
    {
        public ParameterDisplayInfo(string displayName, string unit)
        {
            DisplayName = displayName;
            Unit = unit;
        }

        public string DisplayName { get; private set; }

        public string Unit { get; private set; }
    }

    /// <summary>
    /// The level of a line the logic writes to the log.
    /// </summary>
    public enum LogLevelEnum
    {
        Info,
        Error
    }

    /// <summary>
    /// The ECM's ids of the test. The part names none: they take its range 0x0100nnnn. Tunable
    /// parameter i has its lower limit at LowerLimits[i], its upper limit at UpperLimits[i] and,
    /// where Dependencies[i] is not null, is locked while that parameter reads 0.
    /// </summary>
    public static class PowerGenTuningTestTokens
    {
        public static readonly string[] TunableParameters = { "16777217", "16777218", "16777219", "16777220" };

        public static readonly string[] LowerLimits = { "16777233", "16777234", "16777235", "16777236" };

        public static readonly string[] UpperLimits = { "16777249", "16777250", "16777251", "16777252" };

        /// <summary>
        /// The speed droop (the fourth) depends on the speed droop enable.
        /// </summary>
        public static readonly string[] Dependencies = { null, null, null, "16777221" };

        /// <summary>
        /// 1 when the ECM lets the tool tune it.
        /// </summary>
        public const string TuningEnable = "16777222";

        /// <summary>
        /// The tuning operation, known to the ECM by the test's name; it takes the test state.
        /// </summary>
        public const int OperationId = 16777224;

        public const int TestStateToken = 16788037;

        public const int StartState = 0;

        public const int StopState = 1;
    }
}
