using Torlalor.INSITE.CNL.Errors;

namespace Torlalor.INSITE.VehicleRange
{
    /// <summary>
    /// Presenter that sits between IFeatureView and IFeatureModel; SetModel has to supply a model
    /// before any of the write or set calls can reach the controller.
    /// </summary>
    public interface IFeaturePresenter
    {
        /// <summary>
        /// Writes the single parameter.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="value">The value.</param>
        void WriteParameter(int token, string value);

        /// <summary>
        /// Loads the UI page.
        /// </summary>
        void LoadUIPage();

        /// <summary>
        /// Sets the calculation method parameter.
        /// </summary>
        /// <param name="selectedMethod">The selected method.</param>
        bool SetCalculationMethodParm(CalculationMethod selectedMethod);

        /// <summary>
        /// Sets the model.
        /// </summary>
        /// <param name="featureModel">The feature model.</param>
        void SetModel(IFeatureModel featureModel);

        /// <summary>
        /// Unloads this instance.
        /// </summary>
        void Unload();

        /// <summary>
        /// Writes multiple parameters.
        /// </summary>
        /// <param name="selectedMethod">The selected method.</param>
        /// <param name="value">The value.</param>
        void WriteInputParameter(CalculationMethod selectedMethod, string value);

        /// <summary>
        /// Initializes the specified registry key path.
        /// </summary>
        /// <param name="regKeyPath">The reg key path.</param>
        /// <param name="errorDisplayValue">The error display container.</param>
        /// <param name="kernel">The kernel.</param>
        void Init(string regKeyPath, object errorDisplayValue, object kernel);
    }
}
