/*
 * Presenter contract whose four methods match the view's OnInit, SetModel, OnLoadUIPage and
 * OnUnload events; Init takes the error display as a plain object.
 */
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.CNL.Help;

namespace Torlalor.INSITE.AFTDPFAbsenceHistory
{
    public interface IFeaturePresenter
    {
        void Init(string regKeyPath, object errorDisplayValue, object kernel);
        void LoadUIPage();
        void SetModel(IFeatureModel featureModel);
        void Unload();
    }
}
