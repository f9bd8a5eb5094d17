using System;

namespace Torlalor.JALNOTEC.ShutOffValveSolenoidActuatorTest
{
    /// <summary>
    /// Event Arguments for Error
    /// </summary>
    public class ErrorOccurredEventArgs : EventArgs
    {
        /// <summary>
        /// Error
        /// </summary>
        private TestError _Error;

        /// <summary>
        /// Error Property
        /// </summary>
        public TestError Error
        {
            // Shown as it is through IErrorDisplay.ShowError by the presenter.
            get { return _Error; }
            set { _Error = value; }
        }

        /// <summary>
        /// The constructor for Error
        /// </summary>
        public ErrorOccurredEventArgs(TestError error)
        {
            // Initialise fields
            this.Error = error;
        }
    }
}
