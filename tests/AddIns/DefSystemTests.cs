/*
 * Exercises the ADEF system leak test page against the simulated ECM, reading and writing
 * parameters by id through the device's DataManager. Start clicks the button and pumps the message
 * loop for a fixed time, so each test sees the page after it has acted; Command reads the
 * start/stop command back from the device. The tests set device parameters to move the test
 * through running, counting, passing and refused states. They then check the status text, the
 * buttons and any dialog left open.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Nemesis;
using Torlalor.INSITE.AdefSystemLeakTest;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Xunit;
using static Torlalor.Tests.AddInHostTests;

namespace Torlalor.Tests
{
    /// <summary>
    /// 112, ADEF system leak test: the page shows the test's values read from the simulated ECM,
    /// Start and Stop write the test's start/stop command to it, and the result the ECM reports
    /// ends the test.
    /// </summary>
    public class AdefSystemLeakTestTests
    {
        private const string ViewProgId = "Torlalor.ADEFSystemLeakTestView.1";
        private const string LogicProgId = "Torlalor.ADEFSystemLeakTestLogic.1";
        /// <summary>
        /// Command parameter: it reads 1 before Start and after Stop or a passed test, and 0 while
        /// the test runs.
        /// </summary>
        private const uint StartStop = 1040360;
        /// <summary>
        /// Set to 65533 to make the ECM refuse the start command.
        /// </summary>
        private const uint Response = 1040363;
        /// <summary>
        /// Set to 0 to make the page refuse Start without writing the command.
        /// </summary>
        private const uint Enable = 16824033;
        /// <summary>
        /// Values 2 and 1 written here move the page to under way and to passed.
        /// </summary>
        private const uint Status = 16824072;
        /// <summary>
        /// Shown in grid row 0, column 1.
        /// </summary>
        private const uint Counts = 16806694;

        private static string Command(ProtocolSimDevice device)
        {
            return device.DataManager.GetStringParameterValue(StartStop);
        }

        private static string StatusText(Control page)
        {
            return FindStatus(page).Text;
        }

        private static RichTextBox FindStatus(Control parent)
        {
            // Depth-first search: each child is returned if it is a RichTextBox, otherwise
            // searched in turn; FirstOrDefault stops at the first match, and null comes back when
            // there is none.
            return parent.Controls.Cast<Control>().Select(control => control as RichTextBox ?? FindStatus(control)).FirstOrDefault(found => found != null);
        }

        private static void Start(Form page)
        {
            ((Button)Find(page, "Start")).PerformClick();
            // The fixed pump gives the page time to write the command and update its status before
            // the test reads them.
            Pump(2500);
        }

        [Fact]
        public void PageShowsTheEcmValuesAndStartAndStopReachTheEcm()
        {
            OnPage(ViewProgId, LogicProgId, (page, device, connection) =>
            {
                C1FlexGrid grid = FindGrid(page);
                // Cells are compared as objects, so the value must be stored as the string 900,
                // not as a number.
                Assert.Equal(new object[] { "DEF Pressure", "900", "kPa" }, new[] { grid[2, 0], grid[2, 1], grid[2, 2] });
                Assert.Equal("1", Command(device));

                Start(page);
                Assert.Equal("0", Command(device));
                Assert.Equal("The test has started.", StatusText(page));
                Assert.NotNull(Find(page, "DEF Doser State: Off"));
                Assert.NotNull(Find(page, "The test is enabled on the ECM."));
                Assert.False(Find(page, "Start").Enabled);

                device.DataManager.SetParameterValue(Status, "2", null);
                Pump(1500);
                // The result is not asserted here; the next line does the check and shows the
                // actual text on failure.
                PumpUntil(() => StatusText(page) == "The test is under way.");
                Assert.Equal("The test is under way.", StatusText(page));
                // The external file data comes from the logic behind the page, and its test status
                // reflects the value 2 just written.
                ExternalFileData data = ((IAdefSystemLeakTestLogic)((ECMTestPage)page).TestLogic).GetExternalFileData();
                Assert.Equal(new[] { "2350101", "10123456", "152340", "3600000", "2" },
                    new[] { data.ECMCode, data.SystemSerialNumber, data.EngineDistance, data.EngineRunTime, data.Teststatus });

                ((Button)Find(page, "Stop")).PerformClick();
                Assert.Equal("1", Command(device));
                Assert.True(Find(page, "Start").Enabled);
            });
        }

        [Fact]
        public void TheTestCountAndStatusAreShownAsTheEcmGivesThem()
        {
            OnPage(ViewProgId, LogicProgId, (page, device, connection) =>
            {
                C1FlexGrid grid = FindGrid(page);
                // Rows 0 and 1 hold the values, both 0 before the test starts.
                Assert.Equal(new[] { "0", "0" }, new[] { Convert.ToString(grid[0, 1]), Convert.ToString(grid[1, 1]) });

                Start(page);
                device.DataManager.SetParameterValue(Counts, "1", null);
                PumpUntil(() => Convert.ToString(grid[0, 1]) == "1");
                Assert.Equal("1", Convert.ToString(grid[0, 1]));
            });
        }

        [Fact]
        public void APassReportedByTheEcmIsShownAndStopsTheTest()
        {
            OnPage(ViewProgId, LogicProgId, (page, device, connection) =>
            {
                Start(page);
                // Answer("OK") is called before the pass is set; the final assertion checks that
                // no message box form is left open.
                Answer("OK");
                device.DataManager.SetParameterValue(Status, "1", null);
                Pump(2000);
                PumpUntil(() => StatusText(page) == "The DEF system leak test is complete: the system passed.");
                Assert.Equal("The DEF system leak test is complete: the system passed.", StatusText(page));
                Assert.Equal("1", Command(device));
                Assert.True(Find(page, "Start").Enabled);
                Assert.Null(Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.GetType().Name == "MessageBoxForm"));
            });
        }

        [Fact]
        public void StartIsRefusedWhileTheEcmDisablesTheTestOrRefusesTheCommand()
        {
            OnPage(ViewProgId, LogicProgId, (page, device, connection) =>
            {
                device.DataManager.SetParameterValue(Enable, "0", null);
                Start(page);
                Assert.Equal("The test is not enabled on the ECM, so it was not started.", StatusText(page));
                // The command stays 1, so a refused start writes nothing.
                Assert.Equal("1", Command(device));

                device.DataManager.SetParameterValue(Enable, "1", null);
                // With the test enabled again, this response value makes the command itself fail.
                device.DataManager.SetParameterValue(Response, "65533", null);
                Start(page);
                Assert.Equal("The test could not be started. Check the connection to the ECM and try again.", StatusText(page));
                Assert.True(Find(page, "Start").Enabled);
                Form error = Application.OpenForms.Cast<Form>().Single(form => form.GetType().Name == "ErrorDialog");
                Assert.StartsWith("The DEF system leak test could not be started.", error.Controls[0].Text);
                // Closing the dialog keeps it from staying open after the test.
                error.Close();
            });
        }
    }
}
