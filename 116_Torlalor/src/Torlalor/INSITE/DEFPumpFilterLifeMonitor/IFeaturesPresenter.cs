namespace Torlalor.INSITE.DEFPumpFilterLifeMonitor
{
    /// <summary>
    /// Interface for DEF Pump Filter Life features monitor presenter.
    /// </summary>
    public interface IFeaturesPresenter
    {
        /// <summary>
        /// The kernel and error display value are passed as plain objects, so callers must supply
        /// the expected runtime types.
        /// </summary>
        void Init(string regKeyPath, object errorDisplayValue, object kernel);

        void LoadUIPage();

        void SetModel(IFeaturesModel featureModel);

        void Unload();

        void OnResetButtonClicked();

        bool IsImageConnection { get; }
    }
}
