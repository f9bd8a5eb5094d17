using System;

namespace Torlalor.JALNOTEC.AFTSCRMaintenance
{
    /// <summary>
    /// Enum for the Feature Statuses
    /// </summary>
    public enum FeatureStatus
    {
        /// <summary>
        /// Feature not active
        /// </summary>
        Inactive = 0,

        /// <summary>
        /// Not allowed due to the engine being on and running
        /// </summary>
        ProhibitedEngineRunning = 8,

        /// <summary>
        /// Aftertreatment Intake NOx Sensor Replacement is complete
        /// </summary>

        AFTIntakeNOxSensorReplacementComplete = 10,

        /// <summary>
        /// Aftertreatment Dosing Unit Replacement is complete
        /// </summary>
        AFTDosingUnitReplacementComplete = 11,

        /// <summary>
        /// SCR Catalyst Replacement is complete 
        /// </summary> 
        SCRCatalystReplacementComplete = 12,

        /// <summary>
        /// Aftertreatment Outlet NOx Sensor Replaceement is complete
        /// </summary> 
        AFTOutletNOxSensorReplacementComplete = 13,

        /// <summary>
        /// SCR Component is already replaced(Can't repeat the same procedure as last time if feature is rerun)
        /// </summary>
        ProhibitedSameComponentReplace = 14,

        /// <summary>
        /// The status could not be checked (no answer from the ECM); no value the ECM reports
        /// </summary>
        NotAttemptedFault = -1,
    }

    /// <summary>
    /// Enum for the ReplacementType Feature 
    /// </summary>
    public enum ReplacementType
    {
        /// <summary>
        /// Default State, no selection is made 
        /// </summary>
        None = 0,
        /// <summary>
        /// SCR Catalyst Replacement was selected
        /// </summary>
        SCRCatalystReplacement = 5,
        /// <summary>
        /// Aftertreatment Dosing Unit Replacement was slected
        /// </summary>
        AftertreatmentDosingUnitReplacement = 6,
        /// <summary>
        /// Aftertreatment Outlet NOx Sensor Replacement was selected
        /// </summary>
        AftertreatmentOutletNoxSensorReplacement = 7,
        /// <summary>
        /// Aftertreatment Intake NOx Sensor Replacement was selected
        /// </summary>
        AftertreatmentIntakeNoxSensorReplacement = 8,
        /// <summary>
        /// Replace all was selected: a system reset (SYS_RESET) instead of an AFT RCM reset
        /// </summary>
        ReplaceAll = 1,
        /// <summary>
        /// The INSITE page's second replacement option; the AFT RCM reset takes a component's
        /// number and the code names none for it: the first component's
        /// </summary>
        ReplaceNeverAttained = SCRCatalystReplacement,
        /// <summary>
        /// The INSITE page's third replacement option; the AFT RCM reset takes a component's
        /// number and the code names none for it: the second component's
        /// </summary>
        ReplaceGenericName = AftertreatmentDosingUnitReplacement,
    }


    /// <summary>
    /// Enum for the Feature Error Statuses
    /// </summary>
    public enum FeatureError
    {
        /// <summary>
        /// No Errors
        /// </summary>
        None = 0,
        /// <summary>
        /// Failed to Enforce the Parameter Procedure Data. (Read Parameter)
        /// </summary>
        FailedToReadParameterData = 48000,


        /// <summary>
        /// Failed to Enforce the Feature Status Enum  (Read Parameter)
        /// </summary>
        FailedToReadFeatureStatusEnum = 48001,

        /// <summary>
        /// No error: the INSITE page's name of None
        /// </summary>
        NoError = None,
        /// <summary>
        /// The ECM could not be reached
        /// </summary>
        ECMCommunicationError = 1,
        /// <summary>
        /// The ECM answered with an error
        /// </summary>
        ECMResponseError = 2,
        /// <summary>
        /// The CSS response was an error
        /// </summary>
        ECMCommunicationErrorCSS = 3,
        /// <summary>
        /// The EGR response was an error
        /// </summary>
        ECMCommunicationErrorEGR = 4,
        /// <summary>
        /// The urea (DEF) response was an error
        /// </summary>
        ECMCommunicationErrorUREA = 5,
        /// <summary>
        /// The DEF type is not compatible
        /// </summary>
        ECMCommunicationErrorDEF = 6,
    }
}
