using System.Collections.Concurrent;
using Torlalor.INSITE.AddIns.J1939DatalinkMessages.Model;
using Torlalor.INSITE.Kernel.ECMServices;
using Torlalor.Insite.AddIns.J1939DatalinkMessages.Helper;
using Xunit;
using static Torlalor.Tests.AddInHostTests;
using Host = Torlalor.AddInHost.AddInHost;

namespace Torlalor.Tests
{
    /// <summary>
    /// 154, the J1939 datalink messages add-in (an AddInBase add-in), opened by the host example by
    /// its ProgId on a simulated ECM. Its presenter and views are WPF (not in the build), so what it
    /// shows is followed through its model on the kernel the host builds: the simulated ECM's
    /// broadcasts on the J1939 datalink come in as displayed parameters.
    /// </summary>
    public class J1939DatalinkMessagesTests
    {
        private const string AddInProgId = "Torlalor.INSITE.J1939.J1939Addin";

        [Fact]
        public void TheEcmsJ1939BroadcastsComeInAsDisplayedParameters()
        {
            OnPage(AddInProgId, null, (page, device, connection) =>
            {
                device.BroadcastManager.AddBroadcast(1, "ENGINE_SPEED=800");
                device.BroadcastManager.AddBroadcast(2, "COOLANT_TEMPERATURE=85");
                device.BroadcastManager.SaveConfiguration(device.NemesisCoreResponseManager, 0, 50);
                ECMServices kernel = Host.CreateKernel(UpdateManagerTests.RepositoryRoot());
                KernelServicesTests.Connect(kernel);
                var model = new J1939DLMAddinModel();
                model.Initialize(kernel, null);
                var received = new ConcurrentDictionary<string, DisplayParameterInformation>();
                model.MonitorParameterValueReceived += (sender, e) => received[e.Parameter.SPNName] = e.Parameter;

                model.StartParametersMonitoring();
                Assert.True(PumpUntil(() => received.Count == 2));
                model.StopParametersMonitoring();

                DisplayParameterInformation speed = received["ENGINE_SPEED"];
                Assert.Equal(("1179649", 0, "800", "rpm"), (speed.SPNId, speed.SourceAddress, speed.SPNValue, speed.Unit));
                Assert.Equal(("85", "°C"), (received["COOLANT_TEMPERATURE"].SPNValue, received["COOLANT_TEMPERATURE"].Unit));
            });
        }
    }
}
