using System;

namespace Torlalor.INSITE.AFTHistoryVer2
{
    /// <summary>
    /// Raised by the model with the code of the read that failed.
    /// </summary>
    public class FeatureErrorOccurredEventArgs : EventArgs
    {
        public FeatureErrorOccurredEventArgs(FeatureError error)
        {
            Error = error;
        }

        public FeatureError Error { get; private set; }
    }
}
