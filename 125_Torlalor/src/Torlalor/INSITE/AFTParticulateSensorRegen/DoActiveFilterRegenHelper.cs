/*
 * Declares the contracts for a particulate sensor regeneration feature: a helper that reports
 * support, checks preconditions and starts the feature, an events interface for status and monitor
 * updates, and the enums these return.
 */
using System;
using System.Windows.Forms;

namespace Torlalor.INSITE.AFTParticulateSensorRegen
{
    public enum FeatureState
    {
        Initialize, 
        Precondition, 
        Running,
        OperationFailed
    } // FeatureState.
    /// <summary>
    /// False is the first member, so it is the default value.
    /// </summary>
    public enum FeatureSupportedStatus
    {
        False,
        True
    } // FeatureSupportedStatus.

    public interface IAFTParticulateSensorRegenEvents
    {
        event EventHandler<FeatureStatusUpdatedEventArgs> FeatureStatusUpdated;
        event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;
    } // IAFTParticulateSensorRegenEvents.

    public interface IAFTParticulateSensorRegenHelper
    {
        FeatureSupportedStatus IsFeatureSupported();
        /// <summary>
        /// The result is one status value, covering activity, specific conditions such as
        /// LowExhaustTemp, or Unknown.
        /// </summary>
        ParticulateSensorRegenStatus CheckPreconditions();
        FeatureState StartFeature(); 
    } // IAFTParticulateSensorRegenHelper.


    public enum ParticulateSensorRegenStatus
    {
        Inactive,
        Active,
        EngineStopped,
        EcmFaults,
        EcmProhibited,
        LowExhaustFlow,
        LowExhaustTemp,
        Unknown
    }
}
