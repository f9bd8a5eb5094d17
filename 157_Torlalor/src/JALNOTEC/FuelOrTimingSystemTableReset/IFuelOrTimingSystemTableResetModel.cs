using System;
using Torlalor.INSITE.FuelOrTimingSystemTableReset;

namespace Torlalor.JALNOTEC.FuelOrTimingSystemTableReset
{
    /// <summary>
    /// Interface for the Fuel Or Timing System Table Reset Model
    /// </summary>
    public interface IFuelOrTimingSystemTableResetModel
    {
        /// <summary>
        /// Fired anytime there is an unexpected error in the model.
        /// </summary>
        event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

        /// <summary>
        /// Fired anytime reset is failed due to specific errors in ECM
        /// </summary>
        event EventHandler ResetFailed;

        /// <summary>
        /// Fired anytime the monitors are updated.
        /// </summary>
        event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        /// <summary>
        /// Method to perform the Table Reset
        /// </summary>
        /// <param name="type">Type of replacement part</param>
        void PerformReset(ReplacementType type);

        /// <summary>
        /// Checks if IB21 Simulator is connected
        /// </summary>
        /// <returns>Returns false if IB21 Simulator is not connected</returns>
        bool CheckSimulatorConnection();

        /// <summary>
        /// Stops monitoring
        /// </summary>
        void StopMonitoring();

        /// <summary>
        /// Function to show key off message
        /// </summary>
        void ShowKeyOffMessage();

        /// <summary>
        /// Sets Kernel in order to close it later
        /// </summary>
        /// <param name="kernel">Kernel to set</param>
        void SetKernel(object kernel);
    }
}
