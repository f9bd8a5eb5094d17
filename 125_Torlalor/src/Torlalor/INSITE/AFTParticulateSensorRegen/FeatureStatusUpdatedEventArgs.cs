namespace Torlalor.INSITE.AFTParticulateSensorRegen;

using System;
using System.Runtime.CompilerServices;

/// <summary>
/// Provides data for the FeatureStatusUpdated event.
/// </summary>
public class FeatureStatusUpdatedEventArgs : EventArgs
{
    /// <summary>
    /// Backing field for Status; the constructor always assigns it through the property setter.
    /// </summary>
    private ParticulateSensorRegenStatus status;

    /// <summary>
    /// The status of the particulate sensor regen.
    /// </summary>
    public ParticulateSensorRegenStatus Status
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return status;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            status = value;
        }
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="T:Torlalor.INSITE.AFTParticulateSensorRegen.FeatureStatusUpdatedEventArgs" /> class.
    /// </summary>
    /// <param name="status">Status of the particulate sensor regen.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public FeatureStatusUpdatedEventArgs(ParticulateSensorRegenStatus status)
    {
        // Goes through the setter rather than the field, so any logic later added to the setter
        // also runs at construction.
        Status = status;
    }
}
