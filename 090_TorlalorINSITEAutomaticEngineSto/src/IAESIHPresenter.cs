namespace Torlalor.INSITE.AutomaticEngineStopInhibitHistory
{
    #region Interface AESIH Presenter
    /// <summary>
    /// Interface for the Automatic Engine Stop Inhibit History presenter.
    /// </summary>
    public interface IAESIHPresenter
    {
        /// <summary>
        /// Initializes the presenter.
        /// </summary>
        void Init(string regKeyPath, object errorDisplayValue, object kernel);

        /// <summary>
        /// Loads the UI page.
        /// </summary>
        void LoadUIPage();

        /// <summary>
        /// Sets the model to the presenter.
        /// </summary>
        void SetModel(IAESIHModel featureModel);

        /// <summary>
        /// Unloads the page.
        /// </summary>
        void Unload();

        /// <summary>
        /// Handles the reset button click.
        /// </summary>
        void OnResetButtonClicked();
    }
    #endregion
}
