using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Common;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Monitors;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.MessageLogger;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using ECMSERVICESAPILib;
using Torlalor.INSITE.CNL.Security;
using Torlalor.INSITE.CNL.Localization;

namespace Torlalor.INSITE.PowerGenTuningTest
{
    /// <summary>
    /// The ProgId and Guid form the COM identity; changing either breaks clients already registered
    /// against them.
    /// </summary>
    [ProgId("Torlalor.PowerGenTuningTestLogic.1")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("52DCB5E5-B943-488c-864A-17D52EEC6141")]
    public class PowerGenTuningTestLogic : ECMTestHelper, IPowerGenTuningTestLogic
    {
        /// <summary>
        /// None of these fields is read or assigned in this class, so each stays at its default;
        /// _parameterValues and _parameterLocked stay null.
        /// </summary>
        private object _syncRoot;
        private ILocalizedStringProvider _stringProvider;
        private IMonitorManager _monitorManager;
        private string[] _parameterValues;
        private bool[] _parameterLocked;
        private Dictionary<string, string> _originalParameterValues;
        private bool _isTestRunning;
        private ToolSecurity _toolSecurity;

        /// <summary>
        /// event for handling errors
        /// </summary>
        public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

         /// <summary>
         /// event for handling updated monitors
         /// </summary>
        public event EventHandler<MonitorDataChangedEventArgs> MonitorDataChanged;

        /// <summary>
        /// event for handling updated parameters
        /// </summary>
        public event EventHandler<ParameterUpdatedEventArgs> ParameterUpdated;

        /// <summary>
        /// event for handling updated status
        /// </summary>
        public event EventHandler<StatusUpdatedEventArgs> StatusUpdated;

        /// <summary>
        /// event for handling user input
        /// </summary>
        public event EventHandler<UserInputNeededEventArgs> UserInputNeeded;

        /// <summary>
        /// Holds the answer to the last UserInputNeeded request; stays at the DialogResult default
        /// until a caller sets it.
        /// </summary>
        public DialogResult LastUserInput { get; set; }

        public PowerGenTuningTestLogic()
        {
            // Only logs; no field is set here, and Init receives the registry key path.
            LOG(LogLevelEnum.Info, "PowerGenTuningTestLogic constructor");
        }


        protected override void Init(string regKeyPath)
        {
        }


        protected override void UnLoad()
        {
        }

        /// <summary>
        /// Checks the preconditions.
        /// </summary>
        /// <returns></returns>
        public bool CheckPreconditions()
        {           
            // Always reports the preconditions as met, so a caller gating StartTest on this check
            // is never stopped.
            return true;
        }       


        public void StartTest()
        {

        }

        /// <summary>
        /// Stops the test.
        /// </summary>
        /// <returns></returns>
        public bool StopTest()
        {
            // Always reports success, even when no test was started.
            return true;
        }


        public void OnConnectionInterrupted()
        {

        }

        #region ParamLoading

        /// <summary>
        /// Returns null for every id, so callers must handle a missing display info.
        /// </summary>
        public ParameterDisplayInfo ReadParameterDisplayInfo(string parameterId)
        {
            
            return null;
        }


        /// <summary>
        /// Gets the parameter limits.
        /// </summary>
        /// <param name="parameterId">The parameter id.</param>
        /// <returns></returns>
        public ParameterLimits GetParameterLimits(string parameterId)
        {
           
            // Returns null for every id, so a caller applying limits must allow for null.
            return null;
        }

        /// <summary>
        /// Currently ignores its argument, so nothing is written, no ParameterUpdated event is
        /// raised and null or empty input passes silently.
        /// </summary>
        public void WriteParameters(string[] parameterValues)
        {
        }

        /// <summary>
        /// Gets the original parameter value.
        /// </summary>
        /// <param name="parameterIndex">The parameter index.</param>
        /// <returns>Currently set parameter value</returns>
        public string GetOriginalParameterValue(int parameterIndex)
        {
            
            // Returns null for every index, including out-of-range ones, instead of throwing.
            return null;
        }

        #endregion


        // Gets the dependency tooltip message for the parameter at the given index
        public string GetDependencyTooltipMsg(int parameterIndex)
        {
            
            // Returns null for every index, so callers should treat null as no tooltip.
            return null;
        }
    }
    #region events
    public class ErrorOccurredEventArgs : EventArgs
    {
        public PowerGenTuningTestLogicError Error { get; set; }

        public ErrorOccurredEventArgs(PowerGenTuningTestLogicError error)
        {
            Error = error;
        }
    }

    /// <summary>
    /// MonitorDataChanged uses MonitorDataChangedEventArgs, not this type.
    /// </summary>
    public class MonitorUpdatedEventArgs : EventArgs
    {
        public string ParameterId { get; set; }
        public string NewValue { get; set; }

        public MonitorUpdatedEventArgs(string parameterId, string newValue)
        {
            ParameterId = parameterId;
            NewValue = newValue;
        }
    }

    public class ParameterUpdatedEventArgs : EventArgs
    {
        public string ParameterId { get; set; }
        public string NewValue { get; set; }
        public bool Locked { get; set; }

        public ParameterUpdatedEventArgs(string parameterId, string newValue, bool locked)
        {
            ParameterId = parameterId;
            NewValue = newValue;
            Locked = locked;
        }
    }

    public class StatusUpdatedEventArgs : EventArgs
    {
        public string Message { get; set; }

        public StatusUpdatedEventArgs(string message)
        {
            Message = message;
        }
    }
    #endregion
}
