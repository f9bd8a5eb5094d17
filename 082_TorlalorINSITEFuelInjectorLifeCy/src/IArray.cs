using Torlalor.INSITE.Shared.Types;

namespace Torlalor.INSITE.FuelInjectorLifeCycleMonitor
{
    /// <summary>
    /// The information of a module as read from the ECM: each parameter asked for with its value,
    /// unit and label.
    /// </summary>
    public interface IArray
    {
        /// <summary>
        /// The ECM parameter (command) the module's parameter is read by.
        /// </summary>
        int GetCommand(int param);

        /// <summary>
        /// The value at the index (the order the parameters were asked in), as shown, without a
        /// default: a value the ECM did not give is empty. The index moves on to the next value.
        /// </summary>
        string GetValueWODefault(ref int index);

        /// <summary>
        /// The unit of the parameter and whether the ECM gave its value.
        /// </summary>
        QuantityState GetQuantityState(int param);

        /// <summary>
        /// The parameter's name, as the metadata gives it for the command.
        /// </summary>
        string GetQuantityLabel(int command);
    }
}
