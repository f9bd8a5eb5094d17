namespace Torlalor.INSITE.AFTParticulateSensorRegen;

using System;
using System.Runtime.CompilerServices;

/// <summary>
/// Provides data for the MonitorUpdated event.
/// </summary>
public class MonitorUpdatedEventArgs : EventArgs
{
    /// <summary>
    /// Both fields are plain strings and the constructor stores them as given, so null or empty
    /// identifiers and values pass through unchecked.
    /// </summary>
    private string parameterId;

    private string monitorValue;

    /// <summary>
    /// The value of the monitor.
    /// </summary>
    public string Value
    {
        [MethodImpl(MethodImplOptions.NoInlining)] get
        {
            return monitorValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)] set
        {
            monitorValue = value;
        }
    }

    /// <summary>
    /// The parameter Id of the monitor warning.
    /// </summary>
    public string ParameterId
    {
        [MethodImpl(MethodImplOptions.NoInlining)] get
        {
            return parameterId;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            parameterId = value;
        }
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="T:Torlalor.INSITE.AFTParticulateSensorRegen.MonitorUpdatedEventArgs" /> class.
    /// </summary>
    /// <param name="parameterId">The parameter name of the updated monitor.</param>
    /// <param name="value">The value of the updated monitor.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public MonitorUpdatedEventArgs(string parameterId, string value)
    {
        // ParameterId is set before Value; neither setter depends on the other, so this order is
        // free to change.
        ParameterId = parameterId;
        Value = value;
    }
}
