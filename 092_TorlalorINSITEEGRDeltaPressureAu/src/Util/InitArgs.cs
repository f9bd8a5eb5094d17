using System;
using Torlalor.INSITE.CNL.Errors;

namespace Torlalor.INSITE.EGRDeltaPressureAutoZeroTest.Util
{
    /// <summary>
    /// Carries the registry path, error display and kernel that the presenter needs before it can
    /// run the test.
    /// </summary>
    public class InitArgs : EventArgs
    {
        public InitArgs(string regKeyPath, IErrorDisplay errorDisplay, object kernel)
        {
            this.RegKeyPath = regKeyPath;
            this.ErrorDisplay = errorDisplay;
            this.Kernel = kernel;
        }

        public string RegKeyPath { get; private set; }

        public IErrorDisplay ErrorDisplay { get; private set; }

        public object Kernel { get; private set; }
    }
}
