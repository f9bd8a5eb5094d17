namespace Torlalor.JALNOTEC.StarterIntakeAirHeaterOverrideTest
{
    /// <summary>
    /// The presenter of the test page, as the page calls it.
    /// </summary>
    public interface ITestPresenter
    {
        /// <summary> Called by the page to start the test. </summary>
        void StartTest();

        /// <summary> Called by the page to stop the test. </summary>
        void StopTest();

        /// <summary> Called by the page once it has its kernel and error display. </summary>
        void Init(string regKeyPath, object errorDisplayValue, object kernel);

        /// <summary> Called by the page when it is shown. </summary>
        void LoadUIPage();

        /// <summary> Called by the page with the helper the host gave it: the test's model. </summary>
        void SetModel(ITestModel testModel);

        /// <summary> Called by the page before the host closes it. </summary>
        void UnloadUIPage();

        /// <summary>
        /// Called by the page when the user chooses the heater command: 0 off, 1 on.
        /// </summary>
        void RadioButtonClicked(int selectedInput);
    }
}
