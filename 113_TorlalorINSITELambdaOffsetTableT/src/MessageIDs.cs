/*
 * Declares an assembly-internal enum of 42 message identifiers, each with its own explicit integer
 * from 1 to 42.
 */
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.Framework;
using System;

namespace Torlalor.INSITE.LambdaOffsetTableTest
{
    /// <summary>
    /// Message String Identifier
    /// </summary>
    enum MessageIDs
    {
        /// <summary>
        /// Numbering starts at 1, so no member holds 0, and a default MessageIDs value (0) matches
        /// none of the names.
        /// </summary>
        Title = 1,
        Subtitle = 2,
        Instructions = 3,
        StatusHeader = 4,
        MonitorsHeader = 5,
        InstructionsHeader = 6,
        ShowButton = 7,
        AdjustableParametersHeader = 8,
        IntakeManifoldPressureLabel = 9,
        SupplyGasMethanePercentLabel = 10,
        LambdaOffsetsLabel = 11,
        CoarseButtonText = 12,
        FineButtonText = 13,
        LeanButtonText = 14,
        RichButtonText = 15,
        OriginalValueLabel = 16,
        CurrentValueLabel = 17,
        NewValueLabel = 18,
        RestoreAllOriginalValuesButtonText = 19,
        RestoreMessage = 20,
        ApplyButtonText = 21,
        SaveChangesMessageText = 22,
        ApplyChangesMessageText = 23,
        DisableClosedLoopLambdaButtonText = 24,
        EnableClosedLoopLambdaButtonText = 25,
        EngineStoppedStatusText = 26,
        ECMwriteSuccessStatusext = 27,
        EcmwriteUnsuccessErrorText = 28,
        ClosedLoopLambdaDisabledStatusText = 29,
        ClosedLoopLambdaEnablebledStatusText = 30,
        RestoreSuccessfullStatusText = 31,
        GreaterThanToolTip = 32,
        LessThanToolTip = 33,
        BetweentoolTip = 34,
        ClearContextMenuText = 35,
        restoreOrgvalContextMenu = 36,
        offsetParmToolTip = 37,
        ReduceEngineSpeedMsg = 38,
        TestNotSupportedMsg = 39,
        WriteUnsccessfull = 40,
        WarningInvalidApplication = 41,
        /// <summary>
        /// This is the highest value, and the values run from 1 to 42 with no gaps or repeats. A
        /// member added after this one with no explicit value would get 43, once a comma follows
        /// 42.
        /// </summary>
        ReadOperationFailed = 42
    }

}
