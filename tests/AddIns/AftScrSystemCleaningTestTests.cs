/*
 * Drives the aftertreatment SCR system cleaning page on a simulated ECM, where a choice of
 * Aftertreatment 1, Aftertreatment 2 or Both decides how many legs the cleaning runs. The tests
 * press Start and Stop without prompt answers and then pump. They read the ECM's test status and
 * leg number from the data manager, the control request count for the cleaning operation, and each
 * aftertreatment's status group box. Writing the test status on the ECM moves a running test to
 * its next leg or ends it.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Nemesis;
using Xunit;
using static Torlalor.Tests.AddInHostTests;

namespace Torlalor.Tests
{
    /// <summary>
    /// 040, the aftertreatment SCR system cleaning test, in the host example on the simulated ECM.
    /// </summary>
    public class AftScrSystemCleaningTestTests
    {
        private const string ViewProgId = "Torlalor.AFTSCRSystemCleaningTestView.1";
        private const string ModelProgId = "Torlalor.AFTSCRSystemCleaningTestModel.1";
        private const string Operation = "AFT_SCR_SYSTEM_CLEANING_TEST";
        private const uint TestStatus = 16827731;
        private const uint LegNumber = 16827124;

        private static ComboBox Choice(Control page)
        {
            // The combo is found by the text it shows at first, Aftertreatment 1.
            return (ComboBox)Find(page, "Aftertreatment 1");
        }

        private static GroupBox StatusBox(Control page, int index)
        {
            // Only direct children of the page are searched; index 0 is the first status box in
            // Controls order, and ElementAt throws when there are fewer boxes.
            return page.Controls.OfType<GroupBox>().Where(box => box.Text.EndsWith(" - Status")).ElementAt(index);
        }

        private static string Status(Control page, int index)
        {
            // Single throws unless the box holds exactly one RichTextBox.
            return StatusBox(page, index).Controls.OfType<RichTextBox>().Single().Text;
        }

        [Fact]
        public void HostOpensTheTestWhichShowsTheEcmValuesAndStartsAndStopsTheCleaning()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                ComboBox choice = Choice(page);
                Assert.Equal(new[] { "Aftertreatment 1", "Aftertreatment 2", "Both" }, choice.Items.Cast<string>());
                C1FlexGrid monitors = FindGrid(page);
                Assert.Equal("Engine Speed", Convert.ToString(monitors[1, 0]));
                Assert.Equal("800", Convert.ToString(monitors[1, 1]));
                Assert.Equal("rpm", Convert.ToString(monitors[1, 2]));
                Assert.Equal("500", Convert.ToString(monitors[5, 1]));
                // Before the start, the first status box reads Inactive.
                Assert.Equal("Inactive", Status(page, 0));

                ((Button)Find(page, "Start")).PerformClick();
                Pump(2500);
                // The fixed pump gives the start time to reach the ECM; PumpUntil then waits for
                // the first request.
                PumpUntil(() => ControlRequests(device, Operation) == 1);
                Assert.Equal(1, ControlRequests(device, Operation));
                // After the page's start, the ECM holds test status 1 and leg 1.
                Assert.Equal(1, device.DataManager.GetPCLParameterValue(TestStatus));
                Assert.Equal(1, device.DataManager.GetPCLParameterValue(LegNumber));
                Assert.Equal("Active", Status(page, 0));
                // Row 2 of the monitors then reads Desorb.
                Assert.Equal("Desorb", Convert.ToString(monitors[2, 1]));
                // The cleaning time counts: the ECM's elapsed time, and the time left to the minimum.
                C1FlexGrid aft1 = FindGrid(page.Controls.OfType<GroupBox>().Single(box => box.Text == "Aftertreatment 1"));
                Assert.True(Convert.ToInt32(aft1[3, 1]) > 0);
                // The label must parse as a TimeSpan, and any value under 1800 s passes.
                Assert.True(TimeSpan.Parse(StatusBox(page, 0).Controls.OfType<Label>().Single().Text) < TimeSpan.FromSeconds(1800));
                // While the test runs, only Stop is enabled.
                Assert.False(Find(page, "Start").Enabled);
                Assert.True(Find(page, "Stop").Enabled);

                ((Button)Find(page, "Stop")).PerformClick();
                Pump(500);
                // Stop sends the second request, and the ECM's test status returns to 0.
                Assert.Equal(2, ControlRequests(device, Operation));
                Assert.Equal(0, device.DataManager.GetPCLParameterValue(TestStatus));
                Assert.True(Find(page, "Start").Enabled);
                Assert.False(Find(page, "Stop").Enabled);
            });
        }

        [Fact]
        public void BothAftertreatmentsAreCleanedOneAfterTheOther()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // Both runs the legs one after the other.
                Choice(page).SelectedItem = "Both";
                ((Button)Find(page, "Start")).PerformClick();
                Pump(1500);
                // Waits until the ECM is on leg 1.
                PumpUntil(() => device.DataManager.GetPCLParameterValue(LegNumber) == 1);
                Assert.Equal(1, device.DataManager.GetPCLParameterValue(LegNumber));

                // The first aftertreatment passes: the test goes on with the second.
                device.DataManager.SetParameterValue(TestStatus, "21", null);
                Pump(2500);
                // After the first leg passes the count rises from 1 to 3, the ECM moves to leg 2,
                // and the second status box shows it as active.
                PumpUntil(() => ControlRequests(device, Operation) == 3);
                Assert.Equal(3, ControlRequests(device, Operation));
                Assert.Equal(2, device.DataManager.GetPCLParameterValue(LegNumber));
                Assert.Equal("Active", Status(page, 1));
                Assert.False(Find(page, "Start").Enabled);
                // Exactly one open form of type Message3017Popup must be showing; Single throws
                // otherwise.
                Form warning = Application.OpenForms.Cast<Form>().Single(form => form.GetType().Name == "Message3017Popup");
                Assert.Equal("SCR System Cleaning in Progress", warning.Text);
                Assert.StartsWith("The aftertreatment SCR system is being cleaned", warning.Controls[0].Text);

                // The second passes: the test ends.
                device.DataManager.SetParameterValue(TestStatus, "21", null);
                Pump(2500);
                // The second pass raises the count to 4; the second status box reads Test passed
                // and Start is enabled again.
                PumpUntil(() => ControlRequests(device, Operation) == 4);
                Assert.Equal(4, ControlRequests(device, Operation));
                Assert.Equal("Test passed", Status(page, 1));
                Assert.True(Find(page, "Start").Enabled);
            });
        }

        [Fact]
        public void AStatusThatProhibitsTheTestRefusesTheStart()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // With status 37 set before Start, the page refuses without sending a request,
                // shows the reason in the first status box and keeps Start enabled.
                device.DataManager.SetParameterValue(TestStatus, "37", null);
                ((Button)Find(page, "Start")).PerformClick();
                Pump(500);
                Assert.Equal(0, ControlRequests(device, Operation));
                Assert.Equal("Parking brake not engaged", Status(page, 0));
                Assert.True(Find(page, "Start").Enabled);
            });
        }
    }
}
