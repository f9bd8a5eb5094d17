/*
 * Exercises the shared layer the add-ins build on, one xUnit fact per area. It covers the error
 * display opening and closing its dialog, string lookup against an add-in's resource table, and
 * factory creation by class id, ProgID or class name. It also covers events published on one
 * publisher and heard on another, monitors and connection-lost proxies driven by a simulated ECM,
 * and a FlexGrid reading back what was written. The ECM test borrows the kernel and connection
 * setup of KernelServicesTests and the simulator start and stop of KernelTests. It stops the
 * simulator in a finally block, so a failed assertion does not leave it running.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Nemesis;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Errors.Dialogs;
using Torlalor.INSITE.CNL.Events;
using Torlalor.INSITE.CNL.Events.Proxies;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Factory.Exceptions;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.CNL.Monitors;
using Torlalor.INSITE.Kernel.ECMServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Xunit;

namespace Torlalor.Tests
{
    /// <summary>
    /// The common layer the add-ins stand on: errors, localization, factory, events, event proxies,
    /// monitors and the grid their views use.
    /// </summary>
    public class CommonLayerTests
    {
        [Fact]
        public void AnErrorReachesTheErrorDisplay()
        {
            // The dialog is found through Application.OpenForms, so it must be the only
            // ErrorDialog open for Single to succeed, and Clear must close it before the null case
            // runs.
            IErrorDisplay display = new ErrorDisplay();
            display.ShowError(new InvalidOperationException("Override failed"));
            ErrorDialog dialog = Application.OpenForms.OfType<ErrorDialog>().Single();
            Assert.Equal("Override failed", dialog.Controls["lblMessage"].Text);
            display.Clear();
            Assert.Empty(Application.OpenForms.OfType<ErrorDialog>());

            // A null exception opens no dialog rather than throwing.
            display.ShowError(null);
            Assert.Empty(Application.OpenForms.OfType<ErrorDialog>());
        }

        [Fact]
        public void LocalizedStringsResolveFromTheAddInsResources()
        {
            // The provider is created by class id and interface version; asking for version 2.0
            // below makes the factory throw FactoryException instead of returning null.
            var strings = (ILocalizedStringProvider)CNL_Factory.Singleton.CreateObject(ClassIDs.LocalizedStringProvider, new Version(1, 0));
            strings.StringTable = new ResourceManager("Torlalor.UpdateManager.Localization.Strings", typeof(ECMServices).Assembly);
            Assert.Equal("Could not get a response from the update server.", strings.GetLocalizedString("AttemptWebResponseText"));
            // A key absent from the table comes back from GetString as the key with a leading '#',
            // not as an exception.
            Assert.Equal("#NoSuchText", strings.GetString("NoSuchText"));

            Assert.Throws<FactoryException>(() => CNL_Factory.Singleton.CreateObject(ClassIDs.LocalizedStringProvider, new Version(2, 0)));
        }

        [Fact]
        public void FactoryCreatesAnAddInByProgIdOrClassName()
        {
            // The ProgID and the full class name both resolve to the same adapter type; an unknown
            // ProgID throws FactoryException.
            Assert.IsType<ECMServicesAdapter.ECMServicesAdapter>(CNL_Factory.Singleton.CreateObject("ECMServices.ECMServices.1"));
            Assert.IsType<ECMServicesAdapter.ECMServicesAdapter>(CNL_Factory.Singleton.CreateObject("ECMServicesAdapter.ECMServicesAdapter"));
            Assert.Throws<FactoryException>(() => CNL_Factory.Singleton.CreateObject("No.Such.AddIn.1"));
        }

        [Fact]
        public void PublishedEventsReachSubscribersOfAnyPublisher()
        {
            var subscriber = new EventPublisher();
            int stops = 0;
            // Delivery is keyed by event id, not by publisher instance: publishing from a fresh
            // EventPublisher still reaches this handler, and UnsubscribeAll on the subscriber
            // stops further calls.
            subscriber.Subscribe(Torlalor.INSITE.CNL.Common.EventIDs.StopTest, (EventHandler)((sender, e) => stops++));
            new EventPublisher().Publish(Torlalor.INSITE.CNL.Common.EventIDs.StopTest);
            Assert.Equal(1, stops);
            subscriber.UnsubscribeAll();
            new EventPublisher().Publish(Torlalor.INSITE.CNL.Common.EventIDs.StopTest);
            Assert.Equal(1, stops);

            // Passing null as the second argument to Publish throws ArgumentNullException.
            Assert.Throws<ArgumentNullException>(() => new EventPublisher().Publish(new object(), null));
        }

        [Fact]
        public void ConnectionProxiesAndMonitorsFollowTheSimulatedEcm()
        {
            ProtocolSimDevice device = KernelTests.StartSimulatedEcm();
            try
            {
                ECMServices kernel = KernelServicesTests.CreateKernel();
                IConnection connection = KernelServicesTests.Connect(kernel);

                // The manager is bound to one kernel monitor service and the primary ECU.
                // GetMonitor takes the parameter id as a decimal string, 1179649 being
                // ENGINE_SPEED, and rejects the name ENGINE_SPEED with ArgumentException.
                var monitors = new MonitorManager(kernel.MonitorServices.Add(connection.ConnectionId), connection.Systems[0].PrimaryECUId);
                IMonitor speed = monitors.GetMonitor("1179649");
                var values = new List<object>();
                // DataChanged may fire on another thread, so the list is locked both here and when
                // asserted; over the one-second sleep the monitor started with 0 and 250 must
                // deliver at least three non-null values.
                speed.DataChanged += (sender, e) => { lock (values) values.Add(((MonitorDataChangedEventArgs)e).Value); };
                speed.Start(0, 250);
                Thread.Sleep(1000);
                speed.Stop();
                lock (values)
                {
                    Assert.True(values.Count >= 3);
                    Assert.All(values, Assert.NotNull);
                }
                Assert.Throws<ArgumentException>(() => monitors.GetMonitor("ENGINE_SPEED"));

                var proxy = new ConnectionLostEventsProxy();
                int interruptions = 0;
                proxy.ECMConnectionInterrupted += (sender, e) => interruptions++;
                var source = new ConnectionEventsSource(connection);
                source.Advise(proxy);
                // Disconnecting the advised connection must have raised ECMConnectionInterrupted
                // on the proxy exactly once by the time Disconnect returns, since the count is
                // checked right after.
                connection.Disconnect(true);
                Assert.Equal(1, interruptions);
                Assert.Throws<ArgumentNullException>(() => source.Advise(null));
            }
            finally
            {
                KernelTests.Stop(device);
            }
        }

        [Fact]
        public void GridShowsAndReadsBackItsCells()
        {
            using (var form = new Form())
            {
                // BeginInit and EndInit bracket the size and caption setup; GetData(0, 1) below
                // reads the caption of column 1 back from row 0.
                var grid = new C1FlexGrid();
                ((System.ComponentModel.ISupportInitialize)grid).BeginInit();
                grid.Cols.Count = 3;
                grid.Rows.Count = 3;
                grid.Cols[1].Caption = "Parameter";
                grid.Cols[2].Caption = "Value";
                ((System.ComponentModel.ISupportInitialize)grid).EndInit();
                form.Controls.Add(grid);
                form.Show();

                // The indexer and SetData both write a cell, and selecting row 1, column 2 makes
                // grid.Text that cell's "800". SetData on row 5 of a three-row grid throws
                // ArgumentOutOfRangeException.
                grid[1, 1] = "Engine Speed";
                grid.SetData(1, 2, "800");
                CellStyle header = grid.Styles.Add("Header");
                grid.GetCellRange(0, 0, 0, 2).Style = header;
                grid.Select(1, 2);

                Assert.Equal("Parameter", grid.GetData(0, 1));
                Assert.Equal("800", grid.Text);
                Assert.Same(header, grid.GetCellRange(0, 1).Style);
                Assert.Throws<ArgumentOutOfRangeException>(() => grid.SetData(5, 1, "x"));
            }
        }
    }
}
