using System;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Monitors;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.LambdaOffsetTableTest
{
    /// <summary>
    /// The model's ECM services and test messages, which its logic calls and no part holds.
    /// </summary>
    public partial class TestModel
    {
        private Hal hal;

        /// <summary>
        /// The ECM services of the helper's connection and ECU, made on first use (by Init, on the
        /// page's thread): its ECU data service and monitor manager, and the connection.
        /// </summary>
        private Hal m_hal
        {
            get
            {
                if (this.hal == null)
                {
                    IECUDataService services = (IECUDataService)this.GetSubSystem(typeof(IECUDataService), SubSystemIDs.DataService, new Version(1, 1), true);
                    IMonitorManager monitors = (IMonitorManager)this.GetSubSystem(typeof(IMonitorManager), SubSystemIDs.MonitorManager, new Version(1, 0), true);
                    this.hal = new Hal(services, monitors, this.ECMServices.Connections.Get(this.ConnectionId));
                }

                return this.hal;
            }
        }

        /// <summary>
        /// Writes a test message, with the method it comes from, to the log.
        /// </summary>
        private void TestMessage(string message, string source, MessageType type, object data)
        {
            this.m_hal.ECMServices.MessageLogger.LogMessage(type + " " + source + ": " + message);
        }
    }
}
