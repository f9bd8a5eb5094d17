/*
 * Checks the battery pack isolation reset page against the simulated ECM and against an image
 * connection. The Reset helper presses the button while a WinForms timer closes each message box
 * by clicking OK, and it returns how many messages were shown. The test then compares that count
 * with the control requests the device received, the isolation fault parameter, the status text
 * and the buttons' Enabled states. The image case builds its own kernel and image connection and
 * opens a second page through the host.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.Kernel.ECMServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Xunit;
using static Torlalor.Tests.AddInHostTests;
using ConnectionType = Torlalor.INSITE.Kernel.ECMServicesAPI.ConnectionType;
using Host = Torlalor.AddInHost.AddInHost;

namespace Torlalor.Tests
{
    /// <summary>
    /// 107, battery pack isolation reset: the page shows its instructions, its Reset runs the reset
    /// operation on the simulated ECM, asks for the key to be turned off and disables itself; a
    /// reset that fails may be tried again, and on an image there is nothing to reset.
    /// </summary>
    public class BatteryPackIsolationResetTests
    {
        private const string ViewProgId = "Torlalor.BatteryPackIsolationResetView.1";
        private const string ModelProgId = "Torlalor.BatteryPackIsolationResetModel.1";
        /// <summary>
        /// The operation name that ControlRequests counts, to see how many reset requests reached
        /// the device.
        /// </summary>
        private const string ResetOperation = "BATTERY_PACK_ISOLATION_RESET";

        /// <summary>The sample ECM's latched isolation fault, which its reset operation clears.</summary>
        private const uint IsolationFault = 0x01070002;

        /// <summary>
        /// Depth-first over the controls in collection order; a RichTextBox's own children are not
        /// searched. Status depends on this order when it takes the last box.
        /// </summary>
        private static RichTextBox[] TextBoxes(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(control => control is RichTextBox box ? new[] { box } : TextBoxes(control)).ToArray();
        }

        /// <summary>The status area: the page's last text box.</summary>
        private static string Status(Control page)
        {
            return TextBoxes(page).Last().Text;
        }

        /// <summary>
        /// Presses Reset; gives how many messages the page showed (each closed with OK, as a user
        /// would).
        /// </summary>
        private static int Reset(Form page)
        {
            int shown = 0;
            // A System.Windows.Forms timer ticks on the UI thread only while messages are pumped,
            // which a modal message box's loop does while PerformClick is still running; every 100
            // ms a tick looks for a MessageBoxForm.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                Form message = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.GetType().Name == "MessageBoxForm");
                if (message != null)
                {
                    // Each message found is counted once, and then closed with OK so that the
                    // modal loop ends and PerformClick can return.
                    shown++;
                    ((Button)Find(message, "OK")).PerformClick();
                }
            };
            // Started before the click, because a modal message box would block PerformClick until
            // someone closes it.
            timer.Start();
            ((Button)Find(page, "Reset")).PerformClick();
            // Stopped once the click returns, so messages shown after this point are not counted.
            timer.Stop();
            return shown;
        }

        [Fact]
        public void ResetClearsTheIsolationOnTheEcmAsksForTheKeyOffAndIsDisabled()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Assert.Equal("Battery Pack Isolation Reset", page.Text);
                Assert.StartsWith("1. Repair the cause", TextBoxes(page).First().Text);
                Assert.Equal("Press Reset to reset the battery pack isolation.", Status(page));
                // The fault reads 1 before the reset, so the later 0 shows that the reset cleared
                // it.
                Assert.Equal("1", device.DataManager.GetStringParameterValue(IsolationFault));

                // Exactly one message, closed with OK, and exactly one control request for the
                // reset operation.
                Assert.Equal(1, Reset(page));
                Assert.Equal(1, ControlRequests(device, ResetOperation));
                Assert.Equal("0", device.DataManager.GetStringParameterValue(IsolationFault));
                Assert.Equal("The ECM has accepted the battery pack isolation reset.", Status(page));
                // After a reset the ECM accepts, Reset disables itself while Show stays enabled.
                Assert.False(Find(page, "Reset").Enabled);
                Assert.True(Find(page, "Show").Enabled);
            });
        }

        [Fact]
        public void AResetThatCannotReachTheEcmIsReportedWithoutTheKeyOffMessageAndMayBeTriedAgain()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // Disconnecting before the click makes the reset fail without any request reaching
                // the device.
                connection.Disconnect(false);
                // A failed reset shows no message, so Reset returns 0; the status names the error
                // code, and Reset stays enabled so the reset can be tried again.
                Assert.Equal(0, Reset(page));
                Assert.Equal("The reset could not be performed (error -1). Check the connection to the ECM and try again.", Status(page));
                Assert.True(Find(page, "Reset").Enabled);
                Assert.Equal(0, ControlRequests(device, ResetOperation));
                // The fault is still 1, because nothing reached the ECM.
                Assert.Equal("1", device.DataManager.GetStringParameterValue(IsolationFault));
            });
        }

        [Fact]
        public void OnAnImageConnectionThePageIsDisabled()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // A separate kernel and image connection, built from the repository's sample
                // image, so the page under test on the live connection is not affected.
                ECMServices kernel = Host.CreateKernel(UpdateManagerTests.RepositoryRoot());
                IConnection image = kernel.Connections.Add(ConnectionType.Image, true);
                ((ISystemConnector)image).Connect(new ImageConnectionConfiguration
                {
                    ImageFilePath = Path.Combine(UpdateManagerTests.RepositoryRoot(), "094_TorlalorINSITEKernel", "data", "Sample.tis")
                });
                Form imagePage = Host.Open(kernel, image, ViewProgId, ModelProgId, new ErrorDisplay());
                try
                {
                    // The status is polled, because the page may set it only after opening; both
                    // buttons are disabled on an image.
                    Assert.True(PumpUntil(() => Status(imagePage) == "The reset needs a connection to an ECM."));
                    Assert.False(Find(imagePage, "Reset").Enabled);
                    Assert.False(Find(imagePage, "Show").Enabled);
                }
                finally
                {
                    // Closed and disconnected in finally, so a failed assertion leaves no extra
                    // page or connection open.
                    imagePage.Close();
                    image.Disconnect(false);
                }
                // The first page's Reset is still enabled, so the image page's state did not carry
                // over to it.
                Assert.True(Find(page, "Reset").Enabled);
            });
        }
    }
}
