using System;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.FAT
{
    /// <summary>
    /// Interface for FAT Service.
    /// </summary>
    public interface IJSONConfigFileExecuter
    {
        /// <summary>
        /// Runs the test sequences configured for the product and the ESN passed in.
        /// </summary>
        void ExecuteTestSequences(string ProductId,string esn);

        /// <summary>
        /// The FATStatusUpdated event.
        /// </summary>
        event EventHandler<FATStatusUpdatedEventArgs> StatusUpdated;

        /// <summary>
        /// The FATConnectionLoss event.
        /// </summary>
        event EventHandler<FATCommunicationLossEventArgs> ConnectionLoss;

        /// <summary>
        /// The PercentageUpdated event.
        /// </summary>
        event EventHandler<FATPercentageUpdatedEventArgs> PercentageUpdated;

        /// <summary>
        /// The StopTest event.
        /// </summary>
        event EventHandler<FATTestCompletedEventArgs> StopTest;

        /// <summary>
        /// The AbortTest event.
        /// </summary>
        event EventHandler AbortTest;

        /// <summary>
        /// The ParsingFailure event handler.
        /// </summary>
        event EventHandler ParsingFailed;

        /// <summary>
        /// The TestCompleted event handler.
        /// </summary>
        event EventHandler<FATTestCompletedEventArgs> TestCompleted;

        /// <summary>
        /// User Action on Stop Button
        /// </summary>
        bool IsStopButtonClicked { set; }
        /// <summary>
        /// Releases the executer when the add-in unloads.
        /// </summary>
        void Unload();
    }
}
