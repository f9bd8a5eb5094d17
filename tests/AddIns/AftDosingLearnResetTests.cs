/*
 * Tests the dosing learn reset page. On a simulated ECM, Reset is expected to clear the learned
 * value and show one message; with the connection dropped it leaves the value at 6 and shows none;
 * on an image connection the button is disabled. Reset presses the button while a 100 ms timer
 * closes each MessageBoxForm with OK, so a modal message does not block the test, and it returns
 * how many messages it closed. FindStatus walks the control tree for the first RichTextBox, whose
 * text the tests compare.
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
    /// 017, AFT dosing learn reset: the page's Reset runs the reset operation on the simulated ECM
    /// and asks for the key to be turned off; on an image there is nothing to reset.
    /// </summary>
    public class AftDosingLearnResetTests
    {
        private const string ViewProgId = "Torlalor.AFTDosingLearnResetView.1";
        private const string ModelProgId = "Torlalor.AFTDosingLearnResetModel.1";

        /// <summary>The sample ECM's dosing learned value, which its reset operation clears.</summary>
        private const uint LearnedCorrection = 0x00170002;

        private static string Status(Control parent)
        {
            // Throws NullReferenceException if the page holds no RichTextBox, because FindStatus
            // then returns null.
            return FindStatus(parent).Text;
        }

        private static RichTextBox FindStatus(Control parent)
        {
            // Searches depth first in control order: each child is either a RichTextBox itself or
            // is searched in turn, and the first hit wins; it returns null when none is found.
            return parent.Controls.Cast<Control>().Select(control => control as RichTextBox ?? FindStatus(control)).FirstOrDefault(found => found != null);
        }

        /// <summary>
        /// Presses Reset; gives how many messages the page showed (each closed with OK, as a user
        /// would).
        /// </summary>
        private static int Reset(Form page)
        {
            int shown = 0;
            // A Windows Forms timer ticks through the message loop, so it still fires while a
            // message box runs its own modal loop.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                // The dialog is matched by its type name, so any open form of that type is counted
                // and closed, whichever code opened it.
                Form message = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.GetType().Name == "MessageBoxForm");
                if (message != null)
                {
                    shown++;
                    ((Button)Find(message, "OK")).PerformClick();
                }
            };
            timer.Start();
            ((Button)Find(page, "Reset")).PerformClick();
            // Only messages that appear within this 300 ms window are counted; one shown later is
            // neither closed nor counted.
            Pump(300);
            // The timer is stopped so that it does not close dialogs opened by later steps of the
            // same test.
            timer.Stop();
            return shown;
        }

        [Fact]
        public void ResetRunsTheResetOperationOnTheEcmAndAsksForTheKeyOff()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Assert.Equal("Aftertreatment Dosing Learn Reset", page.Text);
                Assert.Equal("Press Reset to reset the dosing learned values.", Status(page));
                // The sample ECM starts with a learned value of 6, which the reset is expected to
                // turn into 0.
                Assert.Equal("6", device.DataManager.GetStringParameterValue(LearnedCorrection));

                Assert.Equal(1, Reset(page));
                Assert.Equal("The ECM has accepted the dosing learn reset.", Status(page));
                Assert.Equal("0", device.DataManager.GetStringParameterValue(LearnedCorrection));

                // The ECM learns again; a second reset clears that too.
                device.DataManager.SetParameterValue(LearnedCorrection, "-4", null);
                Assert.Equal(1, Reset(page));
                Assert.Equal("0", device.DataManager.GetStringParameterValue(LearnedCorrection));
            });
        }

        [Fact]
        public void AResetThatCannotReachTheEcmIsReportedAsFailedWithoutTheKeyOffMessage()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                connection.Disconnect(false);
                Assert.Equal(0, Reset(page));
                Assert.Equal("The reset could not be performed. Check the connection to the ECM and try again.", Status(page));
                // A failed reset leaves the ECM's value at its starting 6.
                Assert.Equal("6", device.DataManager.GetStringParameterValue(LearnedCorrection));
            });
        }

        [Fact]
        public void OnAnImageConnectionTheResetIsDisabled()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // A second kernel built from the repository root holds the image connection, apart
                // from the connection the simulated page uses.
                ECMServices kernel = Host.CreateKernel(UpdateManagerTests.RepositoryRoot());
                IConnection image = kernel.Connections.Add(ConnectionType.Image, true);
                ((ISystemConnector)image).Connect(new ImageConnectionConfiguration
                {
                    ImageFilePath = Path.Combine(UpdateManagerTests.RepositoryRoot(), "094_TorlalorINSITEKernel", "data", "Sample.tis")
                });
                // The image page is opened in the same way as the test's own page, with its own
                // ErrorDisplay.
                Form imagePage = Host.Open(kernel, image, ViewProgId, ModelProgId, new ErrorDisplay());
                try
                {
                    Pump(300);
                    Assert.False(Find(imagePage, "Reset").Enabled);
                    Assert.Equal("The reset needs a connection to an ECM; it is not available on an image.", Status(imagePage));
                }
                finally
                {
                    // The page is closed before the image is disconnected, and both happen in
                    // finally so that a failed assertion does not leave them open.
                    imagePage.Close();
                    image.Disconnect(false);
                }
                // The simulated page's Reset stays enabled, so disabling it on the image page does
                // not affect the other page.
                Assert.True(Find(page, "Reset").Enabled);
            });
        }
    }
}
