/*
 * Renaming a member needs the same change to its resource entry, since the member's name is the
 * key its text is found by.
 */
namespace Torlalor.JALNOTEC.CylinderBankCutoutTest
{
    /// <summary>
    /// The test's texts, each the name of its text in TestResources.resx.
    /// </summary>
    public enum StringTokens
    {
        /// <summary>
        /// NA is the default value, 0, so a StringTokens value never set resolves to it, as do the
        /// status texts for an unknown answer.
        /// </summary>
        NA,
        Title,
        Subtitle,
        Instructions,
        StatusHeader,
        InputGroupBoxName,
        Question,
        AnswerRunTest,
        AnswerQuit,
        PreTestCaution,
        PreTestCautionVerified,
        CutoutHeader,
        DropDownCylinderBank1,
        DropDownCylinderBank2,
        DeactivateConfirmation,
        DeactivateCutOut,
        MaskOverride,
        MonitorsHeader,
        MonitorHeaderParameter,
        MonitorHeaderValue,
        MonitorHeaderUnits,
        MaskOverrideResponse,
        SelectCylinderCutoutBanksAndTest,
        CylinderCutoutTestStatus,
        /// <summary>
        /// CutoutInactive to NoEngineSpeed are the answers the two sub-test status classes map the
        /// ECM's values to.
        /// </summary>
        CutoutInactive,
        CutoutActive,
        ActiveFault,
        MachineIsInGear,
        NoEngineSpeed,
        DeactivatePreparation,
        DeactivateConfirmationRequired,
        SummaryTitle,
        Summary,
        Yes,
        No,
        /// <summary>
        /// From here on the texts name failures; the model raises some of them in a TestError
        /// through its ErrorOccurred event.
        /// </summary>
        CommunicationError,
        CylinderCutoutNotConfigured,
        PreTestCautionNotVerified,
        StartOperationFailed,
        StopOperationFailed,
        FailedToReadParameterData,
        FailedToReadTestStatusEnum,
        UnknownException
    }
}
