using System;
using System.Collections.Generic;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.SystemMonitors
{
    /// <summary>  Model is an application specific class used to communicate with data sources. </summary>
    public interface IFeaturesModel
    {
        /// <summary>
        /// Raised when a monitored parameter changes, so the screen can refresh that grid row
        /// without polling the model.
        /// </summary>
        event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        /// <summary>
        /// Raised for read failures; the args carry a code such as
        /// FeatureError.FailedToReadParameterData for the screen to report.
        /// </summary>
        event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        /// <summary>Start monitoring the parameters from the list</summary>
        void StartMonitoring();

        /// <summary>Check included /excluded engines/monitors</summary>
        void GetSupportedEnabledTISAndParam(List<int> tisIdList);

        /// <param name="tisId">The tis for the engine/monitor.</param>
        /// <returns>Return true if engine/monitor is supported by ECM</returns>
        bool IsTISSupported(int tisId);

        /// <summary>To get Parameter display value.</summary>
        /// <param name="parameterId">ID of Selected parameter.</param>
        /// <returns>ReturnType IParameter interface.</returns>
        IParameter GetParameterDisplayValue(int parameterId);

        /// <summary>To get Parameter raw value.</summary>
        /// <param name="parameterId">ID of Selected parameter.</param>
        /// <returns>ReturnType IParameter interface.</returns>
        string GetParameterRawValue(int parameterId);

        /// <summary>
        /// Takes the parameter id as a string, unlike the int ids used by the value getters,
        /// because it matches the string keys of the per-monitor parameter dictionaries.
        /// </summary>
        ParameterDisplayInfo GetParameterDisplayInfo(string parameterId);

        /// <summary>Dictionary Containing excluded engine/monitor and their corresponding list of parameters to be displayed.</summary>
        Dictionary<int, Dictionary<string, int>> SupportedMonitorParametersList { get; }

        /// <summary>List of TIS id for supported and enabled engine/monitor.</summary>
        List<int> SupportedAndEnabledTISIdList { get; }
        /// <summary>
        /// Must run before StartMonitoring or any value read, since those calls need the kernel and
        /// connection supplied here.
        /// </summary>
        void setKernel(string registryPath, object kernel, string bstrConnetionId, int ModuleID);
    }
}
