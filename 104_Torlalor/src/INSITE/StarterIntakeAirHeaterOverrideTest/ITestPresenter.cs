namespace Torlalor.INSITE.StarterIntakeAirHeaterOverrideTest
{
    /// <summary> Interface for the Test Presenter </summary>
    public interface ITestPresenter
    {
        /// <remarks> Called by the view to start a test </remarks>
        void StartTest();

        /// <remarks> Called by the view to stop a test </remarks>
        void StopTest();

        /// <remarks> Called by the view post initialized </remarks>
        void Init(string regKeyPath, object errorDisplayValue, object kernel);

        /// <remarks> Called by the view upon LoadPage() callback </remarks>
        void LoadUIPage();

        /// <summary> Called by the Program Manager to set the model </summary>
        void SetModel(ITestModel testModel);

        /// <remarks> Called by the view upon UnloadPage() callback </remarks>
        void UnloadUIPage();

        /// <summary>
        /// Method to handle Radio Button Clicked input from the user
        /// </summary>
        /// <param name="_selectedInput">User Input for this status</param>
        void RadioButtonClicked(int _selectedInput);
    }
}
