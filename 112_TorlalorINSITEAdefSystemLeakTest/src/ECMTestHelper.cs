using System;
using System.Runtime.InteropServices;
using Torlalor.INSITE.CNL.Factory;
using CnlMonitors = Torlalor.INSITE.CNL.Monitors;

namespace Torlalor.INSITE.AdefSystemLeakTest
{
    /// <summary>
    /// The test helper the logic derives from: the common layer's test helper with the test's
    /// component factory, its flags, its start and stop sequence (the start/stop command sent to
    /// the command tokens registered with the monitor manager component) and the monitor values.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class ECMTestHelper : Torlalor.INSITE.CNL.SpecialFeatures.ECMTestHelper
    {
        private readonly ComponentFactory componentFactory;

        public ECMTestHelper()
        {
            componentFactory = new ComponentFactory(this);
        }

        public bool IsDebugEnabled { get; set; }

        public bool DebugLoggingEnabled { get; set; }

        public bool UIEnabled { get; set; }

        public bool IsNotifierEnabled { get; set; }

        /// <summary>
        /// Whether the logic has created and set up the components it depends on.
        /// </summary>
        public bool IsDependentComponentLoaded { get; protected set; }

        protected ComponentFactory ComponentFactory
        {
            get { return componentFactory; }
        }

        protected override void UnLoad()
        {
            componentFactory.Dispose();
            IsDependentComponentLoaded = false;
            base.UnLoad();
        }

        /// <summary>
        /// Sends the start command to the registered command tokens.
        /// </summary>
        protected void StartTestSequence()
        {
            componentFactory.MonitorManager.SendCommand(AdefTestCommand.Start);
        }

        /// <summary>
        /// Sends the stop command to the registered command tokens.
        /// </summary>
        protected void StopTestSequence()
        {
            componentFactory.MonitorManager.SendCommand(AdefTestCommand.Stop);
        }

        /// <summary>
        /// Forgets the monitored values, so that each is read again.
        /// </summary>
        protected void ResetValues()
        {
            componentFactory.MonitorManager.ResetValues();
        }

        /// <summary>
        /// A log message of the test: the logic's name and the text.
        /// </summary>
        protected string GenerateMessage(string text)
        {
            return GetType().Name + ": " + text;
        }

        /// <summary>
        /// The latest value of a token from the monitor manager component, as the type asked for.
        /// </summary>
        protected object GetMonitorValue(string tokenId, ValueType valueType)
        {
            string value = componentFactory.MonitorManager.RequestMonitor(tokenId).Parameters.Value;
            return valueType == ValueType.String ? value : null;
        }

        /// <summary>
        /// The common layer's monitors of the helper's ECU.
        /// </summary>
        internal CnlMonitors.IMonitorManager GetMonitors()
        {
            return (CnlMonitors.IMonitorManager)GetSubSystem(typeof(CnlMonitors.IMonitorManager), SubSystemIDs.MonitorManager, new Version(1, 0), true);
        }
    }

    /// <summary>
    /// The type a monitor value is asked for in.
    /// </summary>
    public enum ValueType
    {
        String
    }
}
