using System.Windows.Forms;

namespace Torlalor.INSITE.FuelInjectorLifeReset
{
    /// <summary>
    /// The presenter of the fuel injector life reset page, as the view drives it: SetModel with the
    /// page's helper, Init, LoadUIPage when the page is shown, Unload before it closes; the view
    /// asks it to check each key and value typed in.
    /// </summary>
    public interface IFeaturesPresenter
    {
        void SetModel(IFeaturesModel featureModel);

        void Init(string regKeyPath, object errorDisplayValue, object kernel);

        void LoadUIPage();

        /// <summary>
        /// Whether the value typed for the parameter (in the view's row and column; row 0 the engine
        /// utilization box) may be taken; one that may not is pointed out on the page.
        /// </summary>
        bool ValidateInput(string InputValue, int parameterId, int Row, int Col, object sender);

        /// <summary>
        /// Whether the key may go into a value.
        /// </summary>
        bool ValidateCell(Keys inputChar);

        void OnApplyBtnFeature(int rowNumber, string injetorNumber, string inputruntimeValue, string inputLifeRemainingValue);

        void OnSendToECMBtnFeature(string inputValueEngineutilization, string inputValueFaultCodeType);

        void Unload();
    }
}
