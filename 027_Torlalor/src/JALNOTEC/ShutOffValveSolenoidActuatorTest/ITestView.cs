namespace Torlalor.JALNOTEC.ShutOffValveSolenoidActuatorTest
{
    /// <summary>
    /// The page as the presenter drives it.
    /// </summary>
    public interface ITestView
    {
        /// <summary>
        /// Tells the user something (whether the result files reached the PC).
        /// </summary>
        void DisplayAlert(string message);

        /// <summary>
        /// Shows a monitor parameter's value on its row, the row named by its display name.
        /// </summary>
        void DisplaySectionMonitorValue(string name, string value);

        void EnableStartButton();

        void DisableStartButton();
    }
}
