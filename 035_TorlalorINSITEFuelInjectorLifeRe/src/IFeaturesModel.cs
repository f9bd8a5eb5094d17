using System;
using System.Collections.Generic;

namespace Torlalor.INSITE.FuelInjectorLifeReset
{
    /// <summary>
    /// The fuel injector life reset's logic: reads the injectors' values and the settings from the
    /// ECM, keeps the values applied on the page and sends them to the ECM with the reset.
    /// </summary>
    public interface IFeaturesModel
    {
        /// <summary>
        /// Raised by Initialize with the model, the feature's texts and the kernel.
        /// </summary>
        event EventHandler<InitArgs> Initialised;

        /// <summary>
        /// Raised when the ECM's values have changed (the reset was sent).
        /// </summary>
        event EventHandler<ModelArgs> ModelChanged;

        event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        bool HasAppliedValues { get; }

        void Initialize();

        int ReadNumberOfInjectors();

        List<ParameterDisplayInfo> GetParameterDisplayInfo(IList<int> parameterIds);

        /// <summary>
        /// The parameters' values as the ECM gives them, for display; "-" for one that cannot be read.
        /// </summary>
        string[] ReadValues(IList<int> parameterIds);

        void ApplyInjectorValues(int injector, string runtime, string lifeRemaining);

        /// <summary>
        /// Writes the applied values to the ECM, then runs the reset with the engine utilization and
        /// the fault code type; false when the ECM did not take them (reported).
        /// </summary>
        bool SendToECM(string engineUtilization, string faultCodeType);
    }
}
