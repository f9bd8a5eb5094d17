using Torlalor.INSITE.CNL.Help;
using Torlalor.INSITE.CNL.Errors;

namespace Torlalor.INSITE.StopStartServiceInhibit
{
    /// <summary>
    /// Entry points the factory and the screen call; SetModel and Init supply what StartFeature and
    /// StopFeature rely on.
    /// </summary>
    public interface IFeaturePresenter
    {
        /// <summary>
        /// This gets calls by the factory to load our view.
        /// </summary>
        void LoadUIPage();

        /// <summary>
        /// This gets called by the factory to pass us a model.
        /// </summary>
        /// <param name="featureModel"></param>
        void SetModel(IFeatureModel featureModel);

        /// <summary>
        /// Start feature
        /// </summary>
        void StartFeature();

        /// <summary>
        /// Stop feature
        /// </summary>
        void StopFeature();

        /// <summary>
        /// When we are unloaded.
        /// </summary>
        void Unload();

        /// <summary>
        /// This gets called by the factory to pass us the kernel and error display.
        /// </summary>
        /// <param name="regKeyPath"></param>
        /// <param name="errorDisplayValue"></param>
        /// <param name="kernel"></param>
        void Init(string regKeyPath, object errorDisplayValue, object kernel);
    }
}
