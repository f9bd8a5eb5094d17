using System;
using Torlalor.INSITE.CNL.Errors;

namespace Torlalor.JALNOTEC.AppFrameWork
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

    /// <summary>
    /// A monitored parameter's new value, as the page shows it, with its display name and unit.
    /// </summary>
    public class MonitorUpdatedEventArgs : EventArgs
    {
        public MonitorUpdatedEventArgs(string parameterId, string displayName, string value, string unit)
        {
            ParameterId = parameterId;
            DisplayName = displayName;
            Value = value;
            Unit = unit;
        }

        public string ParameterId { get; private set; }

        public string DisplayName { get; private set; }

        public string Value { get; private set; }

        public string Unit { get; private set; }
    }
}

namespace Torlalor.JALNOTEC.AppFrameWork.Interfaces
{
    /// <summary>
    /// Carries a request of the view to the presenter and the presenter's answer back.
    /// </summary>
    public class FuncArgs : EventArgs
    {
        /// <summary>
        /// The answer to the request; false until the presenter answers.
        /// </summary>
        public bool RequestStatus { get; set; }
    }
}
