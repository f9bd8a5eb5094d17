/*
 * Declares COM dispatch callbacks for monitored parameter updates, which arrive either as raw
 * objects or as display strings.
 */
using System;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    [ComVisible(true)]
    [Guid("277C5992-DFFF-43DD-9868-57D719B6D89C")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IMonitorEvents
    {
        /// <summary>
        /// Raw and display updates carry the same ECU, timestamp and trigger fields and differ only
        /// in the value's form.
        /// </summary>
        void OnRawValueUpdated(
            int parameterId,
            int ecuId,
            object value,
            DateTime timestamp,
            TriggerType triggerType,
            int customTriggerId);

        void OnDisplayValueUpdated(
            int parameterId,
            int ecuId,
            string displayValue,
            DateTime timestamp,
            TriggerType triggerType,
            int customTriggerId);
        /// <summary>
        /// Read completion carries only the parameter id and display text, with no ECU or
        /// timestamp.
        /// </summary>
        void  OnReadcompleted(int parameterId, string displayValue);
    }
}
