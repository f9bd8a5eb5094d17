namespace Torlalor.INSITE.VGT2ElectronicActuatorInstallAndCalibration
{
    /// <summary>
    /// Interface for Presenter class
    /// </summary>
    public interface ITestPresenter
    {
        /// <summary>
        /// Method called when the Start Test button in View is clicked
        /// </summary>
        void StartTest();

        /// <summary>
        /// Method called when the Stop
        /// </summary>
        void StopTest();

        /// <summary>
        /// Method called prior to Load UI Page event
        /// </summary>
        void Init(string regKeyPath, object errorDisplayValue, object kernel);
        /// <summary>
        /// Event to connects presenter with view to review test model and test information
        /// </summary>
        void LoadUIPage();

        /// <summary>
        /// Event to connects presenter with view to review test model and test information
        /// </summary>
        void SetModel(ITestModel testModel);

        /// <summary>
        /// Unload custom Helper UI
        /// </summary>
        void Unload();

        /// <summary>
        /// Set start button state on the view
        /// </summary>
        void SetStartButtonState(bool state);

        /// <summary>
        /// Method called prior to test start to check app state
        /// </summary>
        void CheckPreCondition();
    }
}
