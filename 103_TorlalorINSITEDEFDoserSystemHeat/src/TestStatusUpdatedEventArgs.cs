using System;

namespace Torlalor.INSITE.DEFDoserSystemHeaterTest
{
    /// <summary>
    /// A status of a TIS, as the ECM reported it.
    /// </summary>
    public class TestStatusUpdatedEventArgs : EventArgs
    {
        public TestStatusUpdatedEventArgs(int tisId, DEFDoserSystemHeaterTestStatus status)
        {
            TISId = tisId;
            Status = status;
        }

        public int TISId { get; private set; }

        public DEFDoserSystemHeaterTestStatus Status { get; private set; }
    }
}
