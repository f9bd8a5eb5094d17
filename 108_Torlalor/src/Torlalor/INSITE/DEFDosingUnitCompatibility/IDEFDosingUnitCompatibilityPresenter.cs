/*
 * Declares the presenter for the dosing unit compatibility page. It is initialised with a registry
 * key path, an error display and a kernel, takes a model and an ECU information provider, loads
 * and unloads the page, and handles the get-data button and ECU info requests.
 */
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Reflasher;

namespace Torlalor.INSITE.DEFDosingUnitCompatibility
{
    public interface IDEFDosingUnitCompatibilityPresenter
    {
        void Init(string regKeyPath, object errorDisplayValue, object kernel);

        void LoadUIPage();

        void SetModel(IDEFDosingUnitCompatibilityModel featureModel);

        void Unload();

        void InitializeECUInformationProvider(IECUInformationProvider ecuInfoProvider);

        void GetDataButtonClicked();

        bool CheckSimConnection();

        void GetECUInfo();
    }
}
