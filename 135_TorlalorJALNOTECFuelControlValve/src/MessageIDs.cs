namespace Torlalor.JALNOTEC.FuelControlValveTest
{
    /// <summary>
    /// This enum contains messageIDs that can be viewed in the JalnoTec Messages tab found here <c>Version/Southunit.DIC/strings/messages.xml</c>.
    /// <para>Note: General UI labels and language invariant text (such as file or configuration names) do not have message IDs and do not need to be included in this enum.</para>
    /// </summary>
    internal enum MessageIDs
    {
        /// <summary>
        /// Values are message ids, not display order; ShowButton reuses a lower shared id.
        /// </summary>
        Title = 340,
        Subtitle = 341,
        Instructions = 342,
        StatusHeader = 351,
        MonitorsHeader = 353,
        InstructionsHeader = 352,
        ShowButton = 6,
        ParameterText = 354,
        ValueText = 355,
        UnitText = 356,
        /// <summary>
        /// Member names carry one number while the value is the message id; use the value for
        /// lookups.
        /// </summary>
        MsgId_3112 = 343,
        MsgId_3114 = 344,
        MsgId_3115 = 345,
        MsgId_3117 = 346,
        MsgId_3118 = 347,
        MsgId_3120 = 348,
        MsgId_3121 = 349,
        MsgId_3122 = 350,
        MsgId_3385 = 357,
        MsgId_3386 = 358,
    }
}
