namespace Torlalor.JALNOTEC.StarterIntakeAirHeaterOverrideTest
{
    using System;

    /// <summary>
    /// Defines the <see cref="TestStatusUpdatedEventArgs" />
    /// </summary>
    public class TestStatusUpdatedEventArgs : EventArgs
    {
        /// <summary>
        /// Status is settable, and the presenter forwards the same instance it caches, so changes
        /// by a subscriber would reach later subscribers.
        /// </summary>
        private TestStatus m_status;
        /// <summary>
        /// EnableInput defaults to true; a false value has to be passed in explicitly.
        /// </summary>
        private bool m_enableInput;

        /// <summary>
        /// Gets or sets the Status
        /// </summary>
        public TestStatus Status
        {
            get
            {
                return m_status;
            }
            set
            {
                m_status = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether EnableInput
        /// Notify that the test has started/stopped
        /// </summary>
        public bool EnableInput
        {
            get
            {
                return m_enableInput;
            }
            set
            {
                m_enableInput = value;
            }
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="TestStatusUpdatedEventArgs"/> class.
        /// </summary>
        /// <param name="status">The status<see cref="TestStatus"/></param>
        /// <param name="enableInput">The enableInput<see cref="bool"/></param>
        public TestStatusUpdatedEventArgs(TestStatus status, bool enableInput = true)
        {
            m_status = status;
            m_enableInput = enableInput;
        }
    }
}
