/*
 * Defines what a presenter handles over the page's life, from initialization and model injection
 * to reset and unload.
 */
namespace Torlalor.INSITE.FuelInjectorControlReset
{
    public interface IFeaturesPresenter
    {
        void Init(string regKeyPath, object errorDisplayValue, object kernel);
        void LoadUIPage();
        void SetModel(IFeaturesModel featureModel);
        void Unload();
        void OnResetFeature();
    }
}
