/*
 * Immutable event data for a finished monitored read. The parameter id and the success flag are
 * fixed by the constructor, because both setters are private.
 */
using System;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>The read of a monitored parameter (or group) completed.</summary>
    public class MonitorParameterReadCompleteEventArgs : EventArgs
    {
        public MonitorParameterReadCompleteEventArgs(int parameterId, bool isSuccessful)
        {
            ParameterId = parameterId;
            IsSuccessful = isSuccessful;
        }

        public int ParameterId { get; private set; }

        public bool IsSuccessful { get; private set; }
    }
}
