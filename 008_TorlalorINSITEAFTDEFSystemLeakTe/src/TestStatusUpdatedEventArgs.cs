using System;

namespace Torlalor.INSITE.AFTDEFSystemLeakTest
{
    /// <summary>
    /// A status of a TIS, as the ECM reported it.
    /// </summary>
    public class TestStatusUpdatedEventArgs : EventArgs
    {
        public TestStatusUpdatedEventArgs(int tisId, Status status)
        {
            TISId = tisId;
            Status = status;
        }

        public int TISId { get; private set; }

        public Status Status { get; private set; }
    }
}
