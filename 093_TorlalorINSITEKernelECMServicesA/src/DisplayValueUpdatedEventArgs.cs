/*
 * Carries one monitored reading already formatted for display, with the parameter and ECU it
 * belongs to and its timestamp. The constructor sets every value once, and none can change
 * afterwards.
 */
using System;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>A new value of a monitored parameter in its display form.</summary>
    public class DisplayValueUpdatedEventArgs : EventArgs
    {
        public DisplayValueUpdatedEventArgs(int parameterId, int ecuId, string displayValue, DateTime timestamp)
        {
            ParameterId = parameterId;
            ECUId = ecuId;
            DisplayValue = displayValue;
            Timestamp = timestamp;
        }

        public int ParameterId { get; private set; }

        public int ECUId { get; private set; }

        public string DisplayValue { get; private set; }

        public DateTime Timestamp { get; private set; }
    }
}
