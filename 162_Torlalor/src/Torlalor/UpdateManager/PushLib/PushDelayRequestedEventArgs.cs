using System;

namespace Torlalor.UpdateManager.PushLib
{
    public class PushDelayRequestedEventArgs: EventArgs
    {
        /// <summary>
        /// A time span representing how far the update should be delayed.
        /// </summary>
        public TimeSpan Delay { get; private set; }
    
        /// <summary>
        /// Creates an instance of the PushDelayRequestedEventArgs class.
        /// </summary>
        /// <param name="delay">Sets the Delay property</param>
        public PushDelayRequestedEventArgs(TimeSpan delay): base()
        {
            this.Delay = delay;
        }
    }
}
