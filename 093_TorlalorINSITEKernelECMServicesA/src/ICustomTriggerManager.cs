/*
 * Sets up custom triggers. Each add method compares a parameter on an ECU with either another
 * parameter or a fixed value and returns an int id, which GetTrigger and RemoveTrigger then take.
 */
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>Sets up the custom triggers of a monitor service.</summary>
    [ComVisible(true)]
    public interface ICustomTriggerManager
    {
        int AddTriggerWithParameterCheck(int parameterId, int ECUId, CustomTriggerOperator triggerOperator, int operandParameterId);

        int AddTriggerWithValueCheck(int parameterId, int ECUId, CustomTriggerOperator triggerOperator, object operandValue);

        ICustomTrigger GetTrigger(int triggerId);

        ICustomTriggers GetTriggersForParameter(int parameterId, int ECUId);

        void RemoveTrigger(int triggerId);
    }
}
