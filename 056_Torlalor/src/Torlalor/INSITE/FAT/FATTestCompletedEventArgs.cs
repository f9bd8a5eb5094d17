/*
 * Event data carrying only a pass or fail outcome, set once through the constructor and read-only
 * afterwards.
 */
namespace Torlalor.INSITE.FAT
{
    using System;

    public class FATTestCompletedEventArgs : EventArgs
    {
        private bool isPass;

        public bool IsPass
        {
            get { return isPass; }
            private set { isPass = value; }
        }

        public FATTestCompletedEventArgs(bool isPass) : base()
        {
            IsPass = isPass;
        }
    }
}
