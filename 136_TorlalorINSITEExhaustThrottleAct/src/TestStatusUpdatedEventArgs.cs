using System;

namespace Torlalor.INSITE.ExhaustThrottleActuatorTest
{
    /// <summary>
    /// provides data for all event handlers associated with <see cref="TestView"/> class.
    /// </summary>
    public class TestStatusUpdatedEventArgs : EventArgs
    {
#pragma warning disable 1591, 1591
        /// <summary>
        /// One args type carries every status change the view raises; the status travels as a
        /// TestStatusEnum.
        /// </summary>
        public TestStatusUpdatedEventArgs(TestStatusEnum status)
        {
            Status = status;
        }
#pragma warning restore 1591, 1591
        /// <summary>
        /// Gets or sets the status value for event args.
        /// </summary>
        public TestStatusEnum Status { get; set; }
    }
}
