using System;

namespace Torlalor.INSITE.SystemMonitors
{
    /// <summary>New values of monitored parameters of one TIS.</summary>
    public class MonitorUpdatedEventArgs : EventArgs
    {
        public MonitorUpdatedEventArgs(int tisId, int[] parameterIds, string[] values)
        {
            TisId = tisId;
            ParameterIds = parameterIds;
            Values = values;
        }

        /// <summary>The TIS the parameters are shown under.</summary>
        public int TisId { get; private set; }

        public int[] ParameterIds { get; private set; }

        /// <summary>The display values, in the order of ParameterIds; null for one not read.</summary>
        public string[] Values { get; private set; }
    }

    /// <summary>A failure the model reports.</summary>
    public class ErrorOccurredEventArgs : EventArgs
    {
        public ErrorOccurredEventArgs(FeatureError error)
        {
            Error = error;
        }

        public FeatureError Error { get; private set; }
    }

    /// <summary>The name and unit a parameter (or a TIS) is shown with.</summary>
    public class ParameterDisplayInfo
    {
        public string DisplayName { get; set; }

        public string DisplayUnits { get; set; }
    }
}
