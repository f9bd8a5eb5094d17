namespace Torlalor.JALNOTEC.PrelubeControl
{
    /// <summary>
    /// Interface for Feature Presenter
    /// </summary>
    public interface IFeaturePresenter
    {
        /// <summary>
        /// Method to Initialize.
        /// </summary>
        /// <param name="regKeyPath">Registry path to read MessageLL</param>
        /// <param name="errorDisplayValue">Provides access to the error display.</param>
        /// <param name="kernel">Provides access to the CNL Kernel.</param>
        void Init(string regKeyPath, object errorDisplayValue, object kernel);

        /// <summary>
        /// Method to initialize View.
        /// </summary>
        void LoadUIPage();

        /// <summary>
        /// Method to release resources.
        /// </summary>
        void Unload();

        /// <summary>
        /// Method to Start the Prelube
        /// </summary>
        void StartFeature();

        /// <summary>
        /// Method to Stop the Prelube
        /// </summary>
        void StopFeature();
    }
}
