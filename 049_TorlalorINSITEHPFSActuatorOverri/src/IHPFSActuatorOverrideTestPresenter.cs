namespace Torlalor.INSITE.HPFSActuatorOverrideTest
{
    /// <summary>
    /// Joins the page and the model: the page's actions go to the model, and what the model
    /// reports goes to the page as text.
    /// </summary>
    public interface IHPFSActuatorOverrideTestPresenter
    {
        void Init(string regKeyPath, object errorDisplayValue, object kernel);

        void SetModel(IHPFSActuatorOverrideTestModel testModel);

        void LoadUIPage();

        void StartTest();

        void StopTest();

        void Apply(int selectedInputOption);

        void ShowPrecondition();

        void Unload();
    }
}
