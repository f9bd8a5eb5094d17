/*
 * Drives the table reset page on a simulated ECM through its component combo box, its Reset button
 * and its status text box, and checks the ECM parameters afterwards. Reset presses the button
 * while a 100 ms Windows Forms timer dismisses each message box the page shows and records its
 * title. A caller's predicate over those titles and the status decides when the wait ends. The
 * engine speed and the user-selectable flag set on the device decide whether the ECM performs,
 * refuses or never receives the reset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Nemesis;
using Xunit;
using static Torlalor.Tests.AddInHostTests;

namespace Torlalor.Tests
{
    /// <summary>
    /// 157, fuel or timing system table reset: the page shows the feature status the simulated ECM
    /// reports, and resets the table of the chosen component on the ECM.
    /// </summary>
    public class FuelOrTimingSystemTableResetTests
    {
        private const string ViewProgId = "Torlalor.FuelOrTimingSystemTableResetView.1";
        private const string ModelProgId = "Torlalor.FuelOrTimingSystemTableResetModel.1";
        private const string ResetOperation = "FUEL_OR_TIMING_SYSTEM_TABLE_RESET";
        private const uint EngineSpeed = 0x00120001;
        private const uint UserSelectable = 16825075;
        private const uint ReplacementType = 16825802;
        /// <summary>
        /// Status is a parameter id on the device. The page's own status text is read by
        /// StatusText.
        /// </summary>
        private const uint Status = 16826041;

        private static T FindControl<T>(Control parent) where T : Control
        {
            // Searches depth-first in child order: each child is taken if it is a T, otherwise its
            // subtree is searched. It returns null if nothing matches.
            return parent.Controls.Cast<Control>().Select(control => control as T ?? FindControl<T>(control)).FirstOrDefault(found => found != null);
        }

        private static string StatusText(Control page)
        {
            // The status is the first TextBox found on the page.
            return FindControl<TextBox>(page).Text;
        }

        /// <summary>
        /// Chooses the component and presses Reset; every message the page shows is closed with OK,
        /// as a user would, and its title kept.
        /// </summary>
        private static List<string> Reset(Form page, string component, Func<List<string>, bool> done)
        {
            var titles = new List<string>();
            // A Windows Forms timer ticks on the UI thread, so it keeps firing inside the modal
            // loop of a message box the click opens, and can close it.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                // The box is recognised only by its type's name.
                Form message = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.GetType().Name == "MessageBoxForm");
                if (message != null)
                {
                    // The title is recorded before OK closes the box.
                    titles.Add(message.Text);
                    ((Button)Find(message, "OK")).PerformClick();
                }
            };
            timer.Start();
            // The component is chosen before the click, so the reset applies to it.
            FindControl<ComboBox>(page).SelectedItem = component;
            ((Button)Find(page, "Reset")).PerformClick();
            // The wait's result is ignored, so if done never holds, the caller's own asserts
            // report the failure.
            PumpUntil(() => done(titles));
            // Stopping the timer keeps it from clicking message boxes in later tests.
            timer.Stop();
            return titles;
        }

        [Fact]
        public void PageShowsTheEcmStatusAndResetsTheTableOfTheChosenComponentOnIt()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Assert.Equal(new[] { "Timing Component", "Crank Component", "Rail Pressure Sensor", "Pressure Control Valve" }, FindControl<ComboBox>(page).Items.Cast<string>());
                Assert.False(Find(page, "Reset").Enabled);
                // Setting the Status parameter to "1" makes the page show "Active".
                device.DataManager.SetParameterValue(Status, "1", null);
                Assert.True(PumpUntil(() => StatusText(page) == "Active"), StatusText(page));

                device.DataManager.SetParameterValue(EngineSpeed, "0", null);
                // With the engine speed at "0" the reset succeeds. The wait ends once one message
                // has been closed and the status reads complete.
                List<string> titles = Reset(page, "Rail Pressure Sensor", shown => shown.Count == 1 && StatusText(page) == "Component Reset Complete");
                Assert.Equal("Component Reset Complete", StatusText(page));
                Assert.Single(titles);
                Assert.Equal(1, ControlRequests(device, ResetOperation));
                // The rail pressure sensor's table is the fuel table (5).
                Assert.Equal("5", device.DataManager.GetStringParameterValue(ReplacementType));
                // Once the reset is complete, Reset is disabled.
                Assert.False(Find(page, "Reset").Enabled);
            });
        }

        [Fact]
        public void AResetTheEcmRefusesWithTheEngineRunningIsReportedAndCanBeRepeatedOnceTheEngineStops()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // The engine speed is left as loaded, so the ECM refuses and the page shows a
                // single "Reset Failed" box.
                List<string> titles = Reset(page, "Crank Component", shown => shown.Count == 1 && StatusText(page) == "Inactive");
                Assert.Equal(new[] { "Reset Failed" }, titles);
                Assert.Equal("Inactive", StatusText(page));
                Assert.True(Find(page, "Reset").Enabled);
                // The refused reset was still sent: the ECM holds 6 for the crank component and
                // status 2, and the later count of 2 includes this request.
                Assert.Equal("6", device.DataManager.GetStringParameterValue(ReplacementType));
                Assert.Equal("2", device.DataManager.GetStringParameterValue(Status));

                device.DataManager.SetParameterValue(EngineSpeed, "0", null);
                titles = Reset(page, "Crank Component", shown => shown.Count == 1 && StatusText(page) == "Component Reset Complete");
                Assert.Single(titles);
                // The retry's one message is not the failure.
                Assert.NotEqual("Reset Failed", titles[0]);
                Assert.Equal(2, ControlRequests(device, ResetOperation));
            });
        }

        [Fact]
        public void AResetTheEcmDoesNotLetTheUserSelectSendsNothing()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // With UserSelectable at "0" the page refuses on its own: nothing is sent and
                // Status keeps "0".
                device.DataManager.SetParameterValue(UserSelectable, "0", null);
                device.DataManager.SetParameterValue(EngineSpeed, "0", null);
                // Only the message count ends this wait, since the status text is not expected to
                // change.
                List<string> titles = Reset(page, "Timing Component", shown => shown.Count == 1);
                Assert.Equal(new[] { "Reset Failed" }, titles);
                Assert.Equal(0, ControlRequests(device, ResetOperation));
                Assert.Equal("0", device.DataManager.GetStringParameterValue(Status));
            });
        }
    }
}
