using System;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Nemesis;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.EngineStartStopOverride;
using Torlalor.INSITE.Kernel.ECMServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Xunit;
using ConnectionType = Torlalor.INSITE.Kernel.ECMServicesAPI.ConnectionType;
using Host = Torlalor.AddInHost.AddInHost;

namespace Torlalor.Tests
{
    /// <summary>
    /// The host example opens an add-in's page (016, Engine Start Stop Override) on a simulator
    /// connection, and the page's buttons reach the simulated ECM.
    /// </summary>
    public class AddInHostTests
    {
        internal static void Pump(int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Pumps the page's messages until the condition holds (true) or ten seconds have passed
        /// (false): a page that follows the ECM once a second is waited for, not slept on.
        /// </summary>
        internal static bool PumpUntil(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!condition())
            {
                if (DateTime.Now > end)
                {
                    return false;
                }
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return true;
        }

        internal static Control Find(Control parent, string text)
        {
            return parent.Controls.Cast<Control>().Select(control => control.Text == text ? control : Find(control, text)).FirstOrDefault(found => found != null);
        }

        /// <summary>How often the simulated ECM was asked to run the operation.</summary>
        internal static int ControlRequests(ProtocolSimDevice device, string operation)
        {
            return device.IncomingRequestTable.Rows.Cast<DataRow>()
                .Where(row => Convert.ToString(row["RqstType"]) == "Control" && Convert.ToString(row["Data"]) == operation)
                .Sum(row => Convert.ToInt32(row["Count"]));
        }

        /// <summary>Answers the page's confirmation question the way a user would.</summary>
        internal static void Answer(string button)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                Form question = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.GetType().Name == "MessageBoxForm");
                Control answer = question == null ? null : Find(question, button);
                if (answer != null)
                {
                    timer.Stop();
                    ((Button)answer).PerformClick();
                }
            };
            timer.Start();
        }

        /// <summary>
        /// Runs a test on an add-in's page: on an STA thread, with a simulated ECM running, the host
        /// opens the page by its ProgIds on a simulator connection; the page is closed and the ECM
        /// stopped afterwards, and a failure on the thread fails the test.
        /// </summary>
        internal static void OnPage(string viewProgId, string modelProgId, Action<Form, ProtocolSimDevice, IConnection> test)
        {
            Exception failure = null;
            var thread = new Thread(() =>
            {
                ProtocolSimDevice device = KernelTests.StartSimulatedEcm();
                try
                {
                    ECMServices kernel = Host.CreateKernel(UpdateManagerTests.RepositoryRoot());
                    IConnection connection = kernel.Connections.Add(ConnectionType.Simulator, true);
                    ((ISystemConnector)connection).Connect(new SimulatorConnectionConfiguration());
                    Form page = Host.Open(kernel, connection, viewProgId, modelProgId, new ErrorDisplay());
                    Pump(500);
                    try
                    {
                        test(page, device, connection);
                    }
                    finally
                    {
                        page.Close();
                        // An error the closing page reports (a stop it could not send), or a page
                        // left open (Mono does not close a disabled form), must not outlive the
                        // test's thread: its monitors would go on into the next tests.
                        Application.DoEvents();
                        foreach (Form left in Application.OpenForms.Cast<Form>().Where(form => !form.InvokeRequired).ToArray())
                        {
                            left.Enabled = true;
                            left.Close();
                        }
                    }
                }
                catch (Exception e)
                {
                    failure = e;
                }
                finally
                {
                    KernelTests.Stop(device);
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            // A page left waiting (a dialog nobody answers) fails the test instead of holding the run.
            thread.IsBackground = true;
            thread.Start();
            Assert.True(thread.Join(TimeSpan.FromMinutes(2)), "The page did not finish within two minutes.");
            Assert.True(failure == null, Convert.ToString(failure));
        }

        [Fact]
        public void HostOpensThePageWhichShowsAndDrivesTheOverrideOnTheEcm()
        {
            OnPage(Host.ViewProgId, Host.ModelProgId, (page, device, connection) =>
            {
                C1FlexGrid grid = FindGrid(page);
                Assert.Equal("Inactive", Convert.ToString(grid[1, 1]));
                Assert.Equal("00:05:00", Convert.ToString(grid[2, 1]));

                // A blank row is passed over when the page looks for the state's row; with none
                // found, nothing stays highlighted.
                grid.Rows.Add();
                grid.Select(1, 1);
                ((IEngineStartStopOverrideView)page).UpdateEngineStartStopOverrideState("Active");
                Assert.Equal(-1, grid.RowSel);

                Answer("No");
                ((Button)Find(page, "Start")).PerformClick();
                Pump(500);
                Assert.Equal(0, ControlRequests(device, "HYBRID_ENG_STARTSTOP_OVERRIDE"));

                Answer("Yes");
                ((Button)Find(page, "Start")).PerformClick();
                Pump(500);
                Assert.Equal(1, ControlRequests(device, "HYBRID_ENG_STARTSTOP_OVERRIDE"));
            });
        }

        [Fact]
        public void HostStopsTheRunningPageWhenTheConnectionIsLost()
        {
            OnPage(Host.ViewProgId, Host.ModelProgId, (page, device, connection) =>
            {
                Answer("Yes");
                ((Button)Find(page, "Start")).PerformClick();
                Pump(500);
                Assert.False(Find(page, "Start").Enabled);

                connection.Disconnect(true);
                Pump(500);
                Assert.True(Find(page, "Start").Enabled);
                Assert.False(Find(page, "Stop").Enabled);
            });
        }

        internal static C1FlexGrid FindGrid(Control parent)
        {
            return parent.Controls.Cast<Control>().Select(control => control as C1FlexGrid ?? FindGrid(control)).FirstOrDefault(found => found != null);
        }
    }
}
