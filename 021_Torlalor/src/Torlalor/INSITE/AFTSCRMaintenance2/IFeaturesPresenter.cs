namespace Torlalor.INSITE.AFTSCRMaintenance2
{
    /// <summary>
    /// Interface for all presenter classes going forward.
    /// </summary>
    public interface IFeaturesPresenter
    {
        /// <summary>
        /// Initializes the model and the view. This method MUST be called first.
        /// </summary>
        /// <param name="regKeyPath">A path should always be passed in by the view to help find resources.</param>
        /// <param name="errorDisplayValue">What to display an error as.</param>
        /// <param name="kernel">INSITE's product integration layer.</param>
        void Init(string regKeyPath, object errorDisplayValue, object kernel);
        
        /// <summary>
        /// This code will be called by the loader of the feature. i.e. call this to "load the page"
        /// </summary>
        void LoadUIPage();

        /// <summary>
        /// These is the code that allows page unloading
        /// </summary>
        void Unload();
        
        /// <summary>
        /// Fires when the Reset Button is Changed in the view. Uses <see cref="IFeaturesView"/>.
        /// </summary>
        void ResetButtonChangedEvent();

        /// <summary>
        /// Sets the model for this presenter. This needs to be called before Init() is called.
        /// </summary>
        /// <param name="featureModel">The model to use for this presenter.</param>
        void SetModel(IFeaturesModel featureModel);
    }
}
