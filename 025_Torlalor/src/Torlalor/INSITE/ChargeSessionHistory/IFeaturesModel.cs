namespace Torlalor.INSITE.ChargeSessionHistory {
    using System;
    using Torlalor.INSITE.Kernel.ECMServicesAPI;

    /// <summary>
    /// The charge session history model: reads the ECM's log arrays; read failures come as
    /// ErrorOccurred, not as exceptions.
    /// </summary>
    public interface IFeaturesModel {
        event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        /// <summary>
        /// The log array as the ECM gives it; null when it cannot be read.
        /// </summary>
        IArray InternalReadLogArray(int parameterID);

        /// <summary>
        /// Must be called before a read when the model is not a page's helper.
        /// </summary>
        void SetKernel(string registryPath, object kernel, string connectionId, int moduleId);
    }
}
