/*
 * Drives the knock count reset page through the host's OnPage harness on a simulated ECM. Each
 * test checks what the page's two grids and status box show, which control requests and parameter
 * values reach the device after each button, and what the prints write. Small helpers find
 * controls by name, flatten a grid into tab-joined rows, and press a button while a timer answers
 * any message box it opens. One test opens two more pages on a new kernel, one after clearing the
 * reset enable and one on an image connection, to see which buttons stay enabled. Another
 * disconnects first to see how a failed reset is reported.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Errors.Dialogs;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.Kernel.ECMServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Xunit;
using static Torlalor.Tests.AddInHostTests;
using ConnectionType = Torlalor.INSITE.Kernel.ECMServicesAPI.ConnectionType;
using Host = Torlalor.AddInHost.AddInHost;

namespace Torlalor.Tests
{
    /// <summary>
    /// 091, knock count reset (JALNOTEC): the page shows the simulated ECM's knock counts, knock
    /// derate and heavy knock derate (HKD) counts, its resets reach the ECM, and it prints them.
    /// </summary>
    public class KnockCountResetTests
    {
        /// <summary>
        /// ProgIds that OnPage and Host.Open use to create the page's view and model together.
        /// </summary>
        private const string ViewProgId = "Torlalor.KnockCountResetView.1";
        private const string ModelProgId = "Torlalor.KnockCountResetModel.1";

        /// <summary>
        /// Parameter ids on the simulated device that the tests read or write directly, bypassing
        /// the page.
        /// </summary>
        private const uint KnockCountResetEnable = 0x00910001;
        private const uint KnockCountBankBCylinder3 = 0x00910203;
        private const uint KnockDerateBankA = 0x00910011;
        private const uint PresentLeft = 0x00910021;
        private const uint PreviousLeft = 0x00910022;
        private const uint FlagLeft = 0x00910023;

        private static C1FlexGrid Grid(Control page, string name)
        {
            // Searches the page's whole control tree, and Single throws if the grid is missing or
            // its name appears twice, so a renamed control fails here.
            return (C1FlexGrid)page.Controls.Find(name, true).Single();
        }

        /// <summary>A grid's cells from the second row on, a row a line, cells separated by tabs.</summary>
        private static string[] Rows(C1FlexGrid grid)
        {
            // Row 0 is skipped as the header. A grid with 5 rows and 3 columns gives 4 strings
            // such as "1\t3\t1". Convert.ToString turns an empty cell into an empty string, so
            // blank cells still keep their tab.
            return Enumerable.Range(1, grid.Rows.Count - 1)
                .Select(row => string.Join("\t", Enumerable.Range(0, grid.Cols.Count).Select(col => Convert.ToString(grid[row, col])))).ToArray();
        }

        private static string Status(Control page)
        {
            // The tests compare the whole rtbStatus text, so any change of wording breaks them.
            return page.Controls.Find("rtbStatus", true).Single().Text;
        }

        /// <summary>
        /// PerformClick raises the button's Click on this thread, so the handler has run when this
        /// returns; a modal dialog opened by the handler would block here, since nothing answers
        /// it.
        /// </summary>
        private static void Click(Control page, string button)
        {
            ((Button)Find(page, button)).PerformClick();
        }

        /// <summary>
        /// Presses the button; gives how many messages the page showed meanwhile (each closed with
        /// OK, as a user would).
        /// </summary>
        private static int ClickAnsweringMessages(Control page, string button)
        {
            // The set counts each message form once, even when the timer sees the same form on
            // several ticks before it closes.
            var shown = new HashSet<Form>();
            // A Windows Forms timer ticks on the UI thread only while messages are pumped, so it
            // can only fire inside the modal loop of a dialog the click opens; a click that opens
            // no dialog sees no tick.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                // Message boxes are recognised by their form type's name, MessageBoxForm, and
                // closed through their OK button.
                Form message = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.GetType().Name == "MessageBoxForm");
                if (message != null && shown.Add(message))
                {
                    ((Button)Find(message, "OK")).PerformClick();
                }
            };
            // Started just before the click and stopped just after it, so only dialogs opened
            // during this click are counted.
            timer.Start();
            Click(page, button);
            timer.Stop();
            // 0 means the click opened no message box. The knock count reset expects 0, and the
            // knock derate reset expects 1.
            return shown.Count;
        }

        private static string ErrorShown()
        {
            // Gives the first open ErrorDialog's lblMessage text, or null when none is open.
            ErrorDialog dialog = Application.OpenForms.OfType<ErrorDialog>().FirstOrDefault();
            string message = dialog?.Controls["lblMessage"].Text;
            // ToArray copies the forms first, because closing a form removes it from
            // Application.OpenForms while it is being enumerated; every dialog is closed so the
            // next check starts clear.
            foreach (ErrorDialog open in Application.OpenForms.OfType<ErrorDialog>().ToArray())
            {
                open.Close();
            }
            return message;
        }

        [Fact]
        public void PageShowsTheEcmsKnockValuesAndResetsTheKnockCountsOnIt()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Assert.Equal("Knock Count Reset", page.Text);
                C1FlexGrid counts = Grid(page, "gridKnockCounts");
                C1FlexGrid derate = Grid(page, "gridKnockDerate");
                // Rows are cylinders 1 to 4, with bank A (left) and bank B (right) columns as the
                // printout's header names them. For example, cylinder 3 reads 12 on bank A and 0
                // on bank B.
                Assert.Equal(new[] { "1\t3\t1", "2\t0\t7", "3\t12\t0", "4\t5\t2" }, Rows(counts));
                Assert.Equal(new[] { "Knock Derate (%)\t12\t0", "HKD Count (Present)\t3\t0", "HKD Count (Previous)\t2\t4" }, Rows(derate));
                Assert.Equal("Select the values to reset.", Status(page));

                // It asks for nothing: the knock counts are reset at once.
                Assert.Equal(0, ClickAnsweringMessages(page, "Reset Knock Counts"));
                // ControlRequests counts the KNOCK_COUNT_RESET operations the device received, so
                // 1 means the click sent the reset exactly once.
                Assert.Equal(1, ControlRequests(device, "KNOCK_COUNT_RESET"));
                Assert.Equal("The knock counts have been reset.", Status(page));
                Assert.Equal(new[] { "1\t0\t0", "2\t0\t0", "3\t0\t0", "4\t0\t0" }, Rows(counts));
                // The reset is checked on the device itself as well as in the grid.
                Assert.Equal("0", device.DataManager.GetStringParameterValue(KnockCountBankBCylinder3));
                Assert.Null(ErrorShown());

                // The engine knocks again: the page follows the ECM.
                device.DataManager.SetParameterValue(KnockCountBankBCylinder3, "9", null);
                // PumpUntil keeps the message loop running until the grid's row 3, column 2
                // (cylinder 3, bank B) shows the new device value, so the page keeps reading the
                // ECM after a reset.
                Assert.True(PumpUntil(() => Convert.ToString(counts[3, 2]) == "9"));
            });
        }

        [Fact]
        public void KnockDerateResetClearsBothBanksAndAsksForTheKeyOff()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // Exactly one message box opens during the derate reset, and the helper answers it
                // with OK.
                Assert.Equal(1, ClickAnsweringMessages(page, "Reset Knock Derate"));
                Assert.Equal(1, ControlRequests(device, "KNOCK_DERATE_RESET"));
                // Only bank A is checked on the device; the grid row shows both banks back at 0.
                Assert.Equal("0", device.DataManager.GetStringParameterValue(KnockDerateBankA));
                Assert.Equal("Knock Derate (%)\t0\t0", Rows(Grid(page, "gridKnockDerate"))[0]);
                Assert.Equal("The knock derate has been reset.", Status(page));
            });
        }

        [Fact]
        public void ABanksHeavyKnockDerateCountsResetOnlyWhileItsFlagIsSet()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // The right bank has had no heavy knock derate (its flag is clear): nothing to reset.
                Assert.False(Find(page, "Reset Right Bank HKD").Enabled);
                Assert.True(Find(page, "Reset Left Bank HKD").Enabled);

                // A plain Click answers no dialogs, so this reset must open none or the test would
                // block.
                Click(page, "Reset Left Bank HKD");
                // The reset moves the left bank's present count into previous: present 3 replaces
                // the previous 2, present becomes 0, and the flag is cleared. The cleared flag
                // disables the button again.
                Assert.Equal("3", device.DataManager.GetStringParameterValue(PreviousLeft));
                Assert.Equal("0", device.DataManager.GetStringParameterValue(PresentLeft));
                Assert.Equal("0", device.DataManager.GetStringParameterValue(FlagLeft));
                string[] rows = Rows(Grid(page, "gridKnockDerate"));
                Assert.Equal("HKD Count (Present)\t0\t0", rows[1]);
                Assert.Equal("HKD Count (Previous)\t3\t4", rows[2]);
                Assert.Equal("The left bank heavy knock derate counts have been reset.", Status(page));
                Assert.False(Find(page, "Reset Left Bank HKD").Enabled);
            });
        }

        [Fact]
        public void AResetTheEcmDoesNotEnableIsOffAndAPageOnAnEcmWithoutTheFeatureOffersNone()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // With the enable at 0, a page opened afterwards disables only Reset Knock Counts.
                // The other resets and the grid values stay as before.
                device.DataManager.SetParameterValue(KnockCountResetEnable, "0", null);
                ECMServices kernel = Host.CreateKernel(UpdateManagerTests.RepositoryRoot());
                // The page opened on this second kernel and simulator connection reads the ECM
                // after the change.
                IConnection second = kernel.Connections.Add(ConnectionType.Simulator, true);
                ((ISystemConnector)second).Connect(new SimulatorConnectionConfiguration());
                Form secondPage = Host.Open(kernel, second, ViewProgId, ModelProgId, new ErrorDisplay());
                try
                {
                    // Gives the page 300 ms to load its values before its buttons are checked.
                    Pump(300);
                    Assert.False(Find(secondPage, "Reset Knock Counts").Enabled);
                    Assert.True(Find(secondPage, "Reset Knock Derate").Enabled);
                    Assert.True(Find(secondPage, "Reset Left Bank HKD").Enabled);
                    Assert.Equal("3", Convert.ToString(Grid(secondPage, "gridKnockCounts")[1, 1]));
                }
                finally
                {
                    // Closed and disconnected in finally, so a failing assert does not leave the
                    // page or connection open for later tests.
                    secondPage.Close();
                    second.Disconnect(false);
                }

                // The sample image holds none of the feature's values.
                IConnection image = kernel.Connections.Add(ConnectionType.Image, true);
                ((ISystemConnector)image).Connect(new ImageConnectionConfiguration
                {
                    ImageFilePath = Path.Combine(UpdateManagerTests.RepositoryRoot(), "094_TorlalorINSITEKernel", "data", "Sample.tis")
                });
                Form imagePage = Host.Open(kernel, image, ViewProgId, ModelProgId, new ErrorDisplay());
                try
                {
                    Pump(300);
                    // With none of the values present, the page reports the feature unsupported,
                    // disables every reset and opens no error dialog.
                    Assert.Equal("The ECM does not support the knock count reset.", Status(imagePage));
                    Assert.False(Find(imagePage, "Reset Knock Counts").Enabled);
                    Assert.False(Find(imagePage, "Reset Knock Derate").Enabled);
                    Assert.False(Find(imagePage, "Reset Left Bank HKD").Enabled);
                    Assert.Null(ErrorShown());
                }
                finally
                {
                    imagePage.Close();
                    image.Disconnect(false);
                }
            });
        }

        [Fact]
        public void AResetThatCannotReachTheEcmIsReportedAndChangesNothing()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // Disconnecting the page's own connection makes the reset fail. The page then
                // shows both a status and an error dialog, and neither the device value nor the
                // grid changes.
                connection.Disconnect(false);
                Click(page, "Reset Knock Counts");
                Assert.Equal("The knock counts could not be reset. Check the connection to the ECM and try again.", Status(page));
                Assert.Equal("The ECM did not reset the knock counts (error 40416).", ErrorShown());
                Assert.Equal("12", device.DataManager.GetStringParameterValue(0x00910103));
                Assert.Equal("1\t3\t1", Rows(Grid(page, "gridKnockCounts"))[0]);
            });
        }

        [Fact]
        public void PrintsTheValuesThePageShowsAndThoseOfTheEcmForThePrintToolbar()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // The print writes a text file named after the page title under the temp folder's
                // VSPrinter directory. It is deleted first so a file from an earlier run cannot
                // pass the check.
                string printout = Path.Combine(Path.GetTempPath(), "VSPrinter", "Knock Count Reset.txt");
                File.Delete(printout);
                // The Print item of the page's context menu prints the title, a blank line, the
                // counts grid with its header, then the derate rows.
                ToolStripItem print = page.ContextMenuStrip.Items.Cast<ToolStripItem>().Single(item => item.Text == "Print");
                print.PerformClick();
                Assert.Equal(new[]
                {
                    "Knock Count Reset", "", "Cylinder\tBank A (Left)\tBank B (Right)",
                    "1\t3\t1", "2\t0\t7", "3\t12\t0", "4\t5\t2",
                    "Knock Derate (%)\t12\t0", "HKD Count (Present)\t3\t0", "HKD Count (Previous)\t2\t4"
                }, File.ReadAllLines(printout));

                // The print toolbar reads the ECM itself.
                File.Delete(printout);
                // Changed only on the device after the page read it, so a 30 in the printout can
                // only come from a fresh read.
                device.DataManager.SetParameterValue(KnockDerateBankA, "30", null);
                bool canPrint;
                ((IECMPropertyPage)page).CanPrint(out canPrint);
                Assert.True(canPrint);
                ((IECMPropertyPage)page).Print(false);
                Assert.Contains("Knock Derate (%)\t30\t0", File.ReadAllLines(printout));
                Assert.Null(ErrorShown());
            });
        }
    }
}
