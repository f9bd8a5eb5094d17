/*
 * Lists, for each check log, the result ids the model reads for it, and finds the localized
 * message that labels a result. TestModel.ReadLog walks one of these arrays and keys each result
 * by its position, so an array's order is the row order of that log. MessageOf links an id back to
 * its label by name alone: it finds the TestTokens integer field that holds the id and returns the
 * MessageIDs member spelled the same way. A token and its message must therefore keep identical
 * names.
 */
namespace Torlalor.INSITE.AirHandlingPerformanceTest
{
    /// <summary>
    /// The results of the four check logs, each in its order with the message that names it.
    /// </summary>
    internal static class LogParameters
    {
        /// <summary>
        /// Rationality check log: the actuators' minimum and maximum positions come first, then
        /// pressure, unresponsive time and spike results.
        /// </summary>
        public static readonly int[] RationalityCheck =
        {
            TestTokens.VGTMinimumPosition,
            TestTokens.VGTMaximumPosition,
            TestTokens.EGRMinimumPosition,
            TestTokens.EGRMaximumPosition,
            TestTokens.IntakeAirThrottleMinimumPosition,
            TestTokens.IntakeAirThrottleMaximumPosition,
            TestTokens.AverageAmbientAirPressureAverage,
            TestTokens.ExhaustPressureMaximumUnresponsiveTime,
            TestTokens.IntakePressureMaximumUnresponsiveTime,
            TestTokens.TurboSpeedMaximumUnresponsiveTime,
            TestTokens.EGRDifferentialPressureSpikeCounts,
        };

        /// <summary>
        /// Boost system check log: four boost charge errors, four exhaust pressure errors, then the
        /// intake restriction.
        /// </summary>
        public static readonly int[] BoostSystemCheck =
        {
            TestTokens.BoostChargeCumulativeError1,
            TestTokens.BoostChargeCumulativeError2,
            TestTokens.BoostChargeCumulativeError3,
            TestTokens.BoostChargeCumulativeError4,
            TestTokens.ExhaustPressureCumulativeError1,
            TestTokens.ExhaustPressureCumulativeError2,
            TestTokens.ExhaustPressureCumulativeError3,
            TestTokens.ExhaustPressureCumulativeError4,
            TestTokens.AverageIntakeRestriction,
        };

        /// <summary>
        /// EGR system check log: 17 rows, with the seven charge errors and seven flow areas each
        /// kept in index order.
        /// </summary>
        public static readonly int[] EGRSystemCheck =
        {
            TestTokens.OpenNormalScalar,
            TestTokens.CloseNormalScalar,
            TestTokens.EGRChargeCumulativeError1,
            TestTokens.EGRChargeCumulativeError2,
            TestTokens.EGRChargeCumulativeError3,
            TestTokens.EGRChargeCumulativeError4,
            TestTokens.EGRChargeCumulativeError5,
            TestTokens.EGRChargeCumulativeError6,
            TestTokens.EGRChargeCumulativeError7,
            TestTokens.EGREffectiveFlowArea1,
            TestTokens.EGREffectiveFlowArea2,
            TestTokens.EGREffectiveFlowArea3,
            TestTokens.EGREffectiveFlowArea4,
            TestTokens.EGREffectiveFlowArea5,
            TestTokens.EGREffectiveFlowArea6,
            TestTokens.EGREffectiveFlowArea7,
            TestTokens.EGRCoolerEffectiveAverage,
        };

        /// <summary>
        /// ExhaustPressurCumulativeError2 is spelled the same as its token and message; renaming
        /// only one of them makes MessageOf return NotAvailable for that row.
        /// </summary>
        public static readonly int[] ExhaustSystemCheck =
        {
            TestTokens.MaximumVGTExhaustPressure,
            TestTokens.MaximumVGTPosition,
            TestTokens.VGTExhaustPressureCumulativeError1,
            TestTokens.VGTExhaustPressureCumulativeError2,
            TestTokens.VGTExhaustPressureCumulativeError3,
            TestTokens.ATPExhaustPressureCumulativeError1,
            TestTokens.ExhaustPressurCumulativeError2,
            TestTokens.ATPExhaustPressureCumulativeError3,
            TestTokens.MaximumEGRDeltaPressure,
            TestTokens.MaximumVGTDeadbandCounts,
            TestTokens.MaximumVGTPositionVariations,
            TestTokens.MaximumExhaustPressureRise,
            TestTokens.MaximumExhaustPressureRisingTime,
            TestTokens.ATPVGTMaximumPosition,
        };

        /// <summary>
        /// The message that names a result: the one of the same name as its token.
        /// </summary>
        public static MessageIDs MessageOf(int parameterId)
        {
            foreach (System.Reflection.FieldInfo field in typeof(TestTokens).GetFields())
            {
                MessageIDs id;
                // The type test comes first because TestTokens also holds string tokens, and
                // casting one of their values to int would throw; the && stops before the cast.
                // For VGTMinimumPosition, the field of that name matches and TryParse yields
                // MessageIDs.VGTMinimumPosition (866).
                if (field.FieldType == typeof(int) && (int)field.GetValue(null) == parameterId && System.Enum.TryParse(field.Name, out id))
                {
                    return id;
                }
            }

            // An id that no int field holds, or whose field name is not a MessageIDs member, gets
            // the NotAvailable text.
            return MessageIDs.NotAvailable;
        }
    }
}
