using System;

#nullable enable

namespace Torlalor.INSITE.InjectorPerformanceTest
{
    /// <summary>
    /// Provides an object that can be used to update the status of the injector performance test
    /// </summary>
    public class TestStatusUpdatedEventArgs : EventArgs
    {
        /// <summary>
        /// Creates an instance of the event argument class
        /// </summary>
        /// <param name="status">the test status to update with</param>
        public TestStatusUpdatedEventArgs(InjectorPerformanceTestStatus status)
        {
            // Status is settable, so a handler can change the value later handlers and the raiser
            // see after the event returns.
            Status = status;
        }

        /// <summary>
        /// Get or set the test status
        /// </summary>
        public InjectorPerformanceTestStatus Status {get; set;}
    }
}
