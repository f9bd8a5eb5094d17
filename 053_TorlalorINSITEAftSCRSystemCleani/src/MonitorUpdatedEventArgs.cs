/*
 * The payload of TestModel's MonitorUpdated event: a monitored parameter's token and its display
 * value, both fixed at construction.
 */
using System;

namespace Torlalor.INSITE.AftSCRSystemCleaningTest
{
    /// <summary>
    /// Carries a monitored parameter's new display value.
    /// </summary>
    public class MonitorUpdatedEventArgs : EventArgs
    {
        public MonitorUpdatedEventArgs(string parameterId, string value)
        {
            this.ParameterId = parameterId;
            this.Value = value;
        }

        /// <summary>
        /// TestPresenter looks this token up in the supported list to find the grid row, and
        /// ignores tokens that are not in the list.
        /// </summary>
        public string ParameterId { get; private set; }

        public string Value { get; private set; }
    }
}
