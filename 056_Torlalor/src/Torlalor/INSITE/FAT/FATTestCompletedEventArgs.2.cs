/*
 * Event data carrying one pass-or-fail result, fixed at construction.
 */
using System;

namespace Torlalor.INSITE.FAT
{
    public class FATTestCompletedEventArgs : EventArgs
    {
        public FATTestCompletedEventArgs(bool isPass)
        {
            this.IsPass = isPass;
        }
        /// <summary>
        /// Private setter keeps the result read-only for event handlers.
        /// </summary>
        public bool IsPass { get; private set; }
    }
}
