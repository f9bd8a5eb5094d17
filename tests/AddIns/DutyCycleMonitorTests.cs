/*
 * Tests the duty cycle monitor model directly rather than through a page. OnModel starts the
 * simulated ECM, builds a kernel and connection, creates the model from its ProgId, hands it the
 * kernel, connection id and primary ECU, and calls Init before the test. UnLoad, Disconnect and
 * stopping the device then run in that order, even when the test throws. The tests read axes, data
 * plate and active regions through the model. They also check that a map reset reaches the ECM, or
 * is refused and reported while the data plate keeps its values.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Nemesis;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.DutyCycleMonitorVer1;
using Torlalor.INSITE.Kernel.ECMServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Xunit;
using static Torlalor.Tests.AddInHostTests;
using Host = Torlalor.AddInHost.AddInHost;

namespace Torlalor.Tests
{
    /// <summary>
    /// 063, the duty cycle monitor: the part holds the model and a WPF view (not in the build), so
    /// the job is followed through the model, made by its ProgId and given the kernel, a simulator
    /// connection and its ECU as the host gives them: the map's axes, data plate and active regions
    /// come from the simulated ECM, and the map (DM02) reset reaches it.
    /// </summary>
    public class DutyCycleMonitorTests
    {
        private const string ModelProgId = "Torlalor.DutyCycleMonitorVer1Model.1";

        /// <summary>
        /// The nine data plate values both read methods must return before any reset.
        /// </summary>
        private static readonly string[] DataPlate = { "10.0", "20.0", "5.0", "2.5", "40.0", "10.0", "0.0", "5.0", "7.5" };

        private static void OnModel(Action<IDutyCycleMonitorVer1Model, ProtocolSimDevice> test)
        {
            ProtocolSimDevice device = KernelTests.StartSimulatedEcm();
            try
            {
                ECMServices kernel = Host.CreateKernel(UpdateManagerTests.RepositoryRoot());
                IConnection connection = KernelServicesTests.Connect(kernel);
                var model = (IDutyCycleMonitorVer1Model)CNL_Factory.Singleton.CreateObject(ModelProgId);
                // The connection id is formatted with the invariant culture so the string does not
                // depend on the machine's locale.
                model.setKernel(Host.RegistryPath, kernel, connection.ConnectionId.ToString(CultureInfo.InvariantCulture), connection.Systems[0].PrimaryECUId);
                ((IECMPropertyPageHelper)model).Init(Host.RegistryPath);
                try
                {
                    test(model, device);
                }
                finally
                {
                    ((IECMPropertyPageHelper)model).UnLoad();
                    // Disconnect runs after UnLoad, and both before the device is stopped in the
                    // outer finally.
                    connection.Disconnect(false);
                }
            }
            finally
            {
                // The outer finally stops the device even if building the kernel, connection or
                // model throws.
                KernelTests.Stop(device);
            }
        }

        [Fact]
        public void ModelReadsTheMapFromTheEcmAndResetsIt()
        {
            OnModel((model, device) =>
            {
                Assert.Equal(1, model.GetFeatureStatus());
                Assert.False(model.IsImageConnection());
                Assert.Equal(new List<string> { "1000", "1500", "2000" }, model.Read_DCM_Axis("6488321"));
                Assert.Equal(new List<string> { "25", "50", "75" }, model.Read_DCM_Axis_Core1("6488577"));
                Assert.Equal(DataPlate, model.Read_DCM_DataPlate_Axis("6488833", "6489089"));
                Assert.Equal(DataPlate, model.Read_DCM_DataPlate_Core1("6488833", "6489089"));
                Assert.Equal(new long[] { 4, 1 }, new[] { model.GetActiveRegion(0), model.GetActiveRegion(1) });
                ParameterDisplayInfo info = model.GetParameterDisplayInfo("6488321");
                Assert.Equal(new[] { "Duty Cycle Map Engine Speed Breakpoint 1", "rpm" }, new[] { info.DisplayName, info.DisplayUnits });

                // Map type 0 is reset; a response of 0 with error None means the ECM took it.
                model.ResetMapData(out int response, 0, out ResetMapErrorType error);
                Assert.Equal(0, response);
                Assert.Equal(ResetMapErrorType.None, error);
                Assert.Equal(1, ControlRequests(device, "DCM_MAP_RESET"));
                // GetRange checks only the first three data plate values, which the reset sets to
                // 0.0.
                Assert.Equal(new[] { "0.0", "0.0", "0.0" }, model.Read_DCM_DataPlate_Axis("6488833", "6489089").GetRange(0, 3));
                // Region 0 reads 0 after the reset while region 1 stays 1.
                Assert.Equal(new long[] { 0, 1 }, new[] { model.GetActiveRegion(0), model.GetActiveRegion(1) });
            });
        }

        [Fact]
        public void ResetTheEcmRefusesOrWithTheConnectionLostIsReportedAndClearsNothing()
        {
            OnModel((model, device) =>
            {
                var errors = new List<FeatureError>();
                // Errors raised as events are collected to count how many failures were reported.
                model.ErrorOccurred += (sender, e) => errors.Add(e.Error);

                // A map type the ECM does not have.
                model.ResetMapData(out int response, 2, out ResetMapErrorType error);
                // Map type 2 gets a nonzero response and ResetFailed.
                Assert.NotEqual(0, response);
                Assert.Equal(ResetMapErrorType.ResetFailed, error);

                // While the connection is lost the ECM is not asked.
                ((CONMANEVENTSLib.IConnectionLostEvents)model).ConnectionInterrupted();
                // The request count is taken after the interruption, so the next reset can be
                // shown to add none.
                int requests = ControlRequests(device, "DCM_MAP_RESET");
                model.ResetMapData(out response, 0, out error);
                Assert.Equal(ResetMapErrorType.ConnectionLost, error);
                Assert.Equal(requests, ControlRequests(device, "DCM_MAP_RESET"));

                // Each failed reset raises one ResetMapDataFailed, two in all.
                Assert.Equal(new[] { FeatureError.ResetMapDataFailed, FeatureError.ResetMapDataFailed }, errors.ToArray());
                // The data plate still holds its initial values after both failures.
                Assert.Equal(DataPlate, model.Read_DCM_DataPlate_Axis("6488833", "6489089"));
            });
        }
    }
}
