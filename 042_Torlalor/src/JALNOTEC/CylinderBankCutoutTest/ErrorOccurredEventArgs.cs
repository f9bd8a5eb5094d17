namespace Torlalor.JALNOTEC.CylinderBankCutoutTest
{
    using System;

    /// <summary>
    /// This class holds the data that needs to be narrowed down when dealing with errors.
    /// </summary>
    public class ErrorOccurredEventArgs : EventArgs
    {
        /// <summary>
        /// backing filed for error.
        /// </summary>
        private TestError error;

        /// <summary>
        /// Initializes a new instance of the <see cref="ErrorOccurredEventArgs"/> class.
        /// </summary>
        /// <param name="error">This represents the error.</param>
        public ErrorOccurredEventArgs(TestError error)
        {
            // Stored without a null check. The presenter reads Error.ErrorType and Error.ErrorID
            // directly, so a null error throws there.
            this.error = error;
        }

        /// <summary>
        /// Gets or sets Error.
        /// </summary>
        public TestError Error
        {
            get
            {
                return this.error;
            }

            set
            {
                this.error = value;
            }
        }
    }
}
