using System;
using Torlalor.INSITE.CNL.Errors;

namespace Torlalor.Insite.AftertreatmentDEFDoserAirValveOverrideTest
{
    /// <summary>
    /// Carries what the test needs to initialize: its registry key, the host's error display and
    /// the kernel.
    /// </summary>
    public class InitArgs : EventArgs
    {
        public InitArgs(string regKeyPath, IErrorDisplay errorDisplay, object kernel)
        {
            RegKeyPath = regKeyPath;
            ErrorDisplay = errorDisplay;
            Kernel = kernel;
        }

        public string RegKeyPath { get; private set; }

        public IErrorDisplay ErrorDisplay { get; private set; }

        public object Kernel { get; private set; }
    }
}
