using System;
using Torlalor.INSITE.CNL.SpecialFeatures.Views;

namespace Torlalor.INSITE.FuelInjectorLifeCycleMonitor
{
    /// <summary>
    /// The logic of the fuel injector life cycle monitor: it reads the information of an ECM
    /// module as a group, sets the ECM's data acquisition rate and reports its errors.
    /// </summary>
    public interface IFeatureModel
    {
        /// <summary>
        /// The model is initialized on its connection (InitializeFeature).
        /// </summary>
        event EventHandler<InitArgs> Initialized;

        /// <summary>
        /// The module information of the initialized view is ready; raised after
        /// eCMViewInitialized, on the thread that called it.
        /// </summary>
        event EventHandler<ModelArgs> ModuleListChanged;

        event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        /// <summary>
        /// Reads the information of a module.
        /// </summary>
        IModuleInformation ModuleInformation { get; }

        /// <summary>
        /// Raises Initialized with the connection the model works on.
        /// </summary>
        void InitializeFeature();

        void eCMViewInitialized(string adapterId, string dataLinkId, eFeatureViewType viewType, int connectionId);

        void eCMViewUnInitialized();

        /// <summary>
        /// Sets the ECM's data acquisition rate, while rate changes are enabled.
        /// </summary>
        void dAQChangeInitiated(int rate);

        void dAQChangeEnabled(bool enabled);
    }

    /// <summary>
    /// Reads the information parameters of an ECM module.
    /// </summary>
    public interface IModuleInformation
    {
        /// <summary>
        /// Reads the module's parameters as one group, on the connection given (the model's own
        /// when none is given); the array holds them in the order asked.
        /// </summary>
        IArray GetGroup(ushort moduleId, ushort[] parameters, string connectionId);
    }
}
