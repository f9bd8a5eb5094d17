/*
 * Declares the server-side model contract. A caller passes a registry path, kernel, connection id
 * and module id through SetKernel and starts monitoring with BeginMonitoring. Results and failures
 * come back through the MonitorUpdated and ErrorOccurred events.
 */
namespace Torlalor.INSITE.HighSulphurFuelHistory
{
    using System;
    using System.Collections.Generic;
    using global::Torlalor.INSITE.CNL.Errors;

    using Torlalor.INSITE.CNL.SpecialFeatures;
    using Torlalor.INSITE.Kernel.ECMServicesAPI;

    /// <summary>
    /// This is the interface for the Select High Sulphur Fuel History model server side.
    /// </summary>
    public interface IFeaturesModel
    {
        event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        void BeginMonitoring();

        ParameterDisplayInfo GetParameterDisplayInfo(string parameterId);

        ICollection<FeatureLogParameters> InternalReadAFTHighSulphurFuelActiveParmArray();

        bool IsParametersReadableInCal();

        void SetKernel(string registryPath, object kernel, string bstrConnetionId, int ModuleID);

        /// <summary>
        /// Each tuple pairs a parameter's display info with a string, giving a list of monitored
        /// entries ready for printing.
        /// </summary>
        List<Tuple<ParameterDisplayInfo, string>> GetMonitorDataForPrint();
    }
}
