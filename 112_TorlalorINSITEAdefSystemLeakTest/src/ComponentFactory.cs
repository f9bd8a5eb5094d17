using System;

namespace Torlalor.INSITE.AdefSystemLeakTest
{
    /// <summary>
    /// The components a test helper creates for its logic.
    /// </summary>
    public enum ComponentNames
    {
        MonitorManagerComponent
    }

    /// <summary>
    /// A test helper's component factory: the components it creates work on the helper's
    /// connection and ECU, and are released when the helper unloads.
    /// </summary>
    public sealed class ComponentFactory : IDisposable
    {
        /// <summary>
        /// The name the monitor manager component goes by.
        /// </summary>
        public const string ComponentNameMonitorManagerComponent = "MonitorManagerComponent";

        private readonly ECMTestHelper helper;

        internal ComponentFactory(ECMTestHelper helper)
        {
            this.helper = helper;
        }

        /// <summary>
        /// The monitor manager component last created, null before.
        /// </summary>
        internal MonitorManagerComponent MonitorManager { get; private set; }

        public object CreateComponent(ComponentNames name)
        {
            switch (name)
            {
                case ComponentNames.MonitorManagerComponent:
                    MonitorManager?.Dispose();
                    MonitorManager = new MonitorManagerComponent(helper);
                    return MonitorManager;
                default:
                    throw new ArgumentOutOfRangeException("name", name, "No such component.");
            }
        }

        public void Dispose()
        {
            MonitorManager?.Dispose();
            MonitorManager = null;
        }
    }
}
