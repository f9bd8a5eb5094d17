/*
 * Drives the HPCR injector setup page through the host example's OnPage on a simulated ECM, then
 * checks both the grid rows and the values the device's data manager holds. Each bank's grid is
 * found by name and read one row at a time. New barcodes go in through the grid's own editor, one
 * key at a time, so the page's key filter and validation run as they would for a user. Errors are
 * read from the open ErrorDialog and closed. ChooseImage must be armed before Import is clicked,
 * because its timer polls for the work-order dialog that the click opens. The import test seeds
 * the shared work-order store and removes its files in finally.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Nemesis;
using Torlalor.INSITE.CNL.Errors.Dialogs;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Xunit;
using static Torlalor.Tests.AddInHostTests;

namespace Torlalor.Tests
{
    /// <summary>
    /// 041, the HPCR injector setup, opened by the host example on a simulated ECM: the page shows
    /// the injector barcodes the ECM holds, a grid a bank; new barcodes typed in or imported from
    /// a work-order image are checked and, with the engine stopped, written to the ECM; Print
    /// prints the grids.
    /// </summary>
    public class HpcrInjectorSetupTests
    {
        /// <summary>
        /// COM ProgIds the host example uses to create the page's view and model.
        /// </summary>
        private const string ViewProgId = "Torlalor.HPCR_InjectorSetupView.1";
        private const string ModelProgId = "Torlalor.HPCR_InjectorSetupModel.1";

        /// <summary>
        /// Parameter IDs on the simulated ECM: EngineSpeed is set to meet or break the
        /// engine-stopped rule, and the injector IDs are read back to see what Apply wrote.
        /// </summary>
        private const uint EngineSpeed = 0x00120001;
        private const uint Bank1Injector2 = 0x00410012;
        private const uint Bank1Injector1 = 0x00410011;
        private const uint Bank2Injector3 = 0x00410023;

        /// <summary>
        /// Zero-based column index: as the header row shows, column 0 is the injector, 1 the
        /// current barcode, 2 the new one and 3 the status.
        /// </summary>
        private const int NewBarcodeColumn = 2;

        /// <summary>
        /// Searches the whole control tree for gridBank1 or gridBank2; Single throws if the name is
        /// missing or appears twice.
        /// </summary>
        private static C1FlexGrid Grid(Form page, int bank)
        {
            return (C1FlexGrid)page.Controls.Find("gridBank" + bank, true).Single();
        }

        /// <summary>
        /// Collects every column of one row so a whole row can be compared in one assert; row 0 is
        /// the header row.
        /// </summary>
        private static object[] Row(C1FlexGrid grid, int row)
        {
            return Enumerable.Range(0, grid.Cols.Count).Select(col => grid[row, col]).ToArray();
        }

        /// <summary>
        /// Types a new barcode in an injector's row as a user would: each key goes through the
        /// grid's editor (which the page may keep out), then Enter ends the edit.
        /// </summary>
        private static string Type(C1FlexGrid grid, int row, string keys)
        {
            // StartEditing returns false when the grid refuses the edit, so a read-only cell fails
            // here before any key is sent.
            Assert.True(grid.StartEditing(row, NewBarcodeColumn));
            TextBox editor = (TextBox)grid.Editor;
            // Cleared so the keys replace any earlier text instead of being appended to it.
            editor.Text = string.Empty;
            // OnKeyPress is protected on Control, so reflection raises KeyPress on the editor the
            // way a real keystroke does, and the page's handler sees each key.
            MethodInfo onKeyPress = typeof(Control).GetMethod("OnKeyPress", BindingFlags.Instance | BindingFlags.NonPublic);
            foreach (char key in keys)
            {
                var press = new KeyPressEventArgs(key);
                onKeyPress.Invoke(editor, new object[] { press });
                // A handler that sets Handled rejects the key; only unhandled keys are inserted at
                // the caret. For example, "12a3-45" yields "12345" when the page drops letters and
                // dashes.
                if (!press.Handled)
                {
                    editor.SelectedText = key.ToString();
                }
            }
            // Read before FinishEditing so the caller sees exactly what got through the key
            // filter, whatever the grid then stores.
            string typed = editor.Text;
            grid.FinishEditing();
            return typed;
        }

        private static void Click(Form page, string button)
        {
            ((Button)Find(page, button)).PerformClick();
        }

        /// <summary>The text of the error dialog the page opened (closed), or null when none.</summary>
        private static string TakeError()
        {
            // SingleOrDefault throws if two error dialogs are open, so a page that reports twice
            // also fails the test.
            ErrorDialog dialog = Application.OpenForms.OfType<ErrorDialog>().SingleOrDefault();
            if (dialog == null)
            {
                return null;
            }
            // Joins the text of the dialog's direct child controls, so callers match the message
            // with Contains wherever it sits.
            string text = string.Join(" ", dialog.Controls.Cast<Control>().Select(control => control.Text));
            // Closed here so the dialog does not carry over into the next assertion or test.
            dialog.Close();
            return text;
        }

        /// <summary>
        /// Answers the work-order dialog the page opens: the work order's image of that name, then
        /// OK.
        /// </summary>
        private static void ChooseImage(string imageName)
        {
            // A WinForms timer ticks on the UI thread while messages are pumped, so it keeps
            // checking every 100 ms until the work-order dialog appears.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                // The dialog is matched by its type name.
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.GetType().Name == "WorkOrderDialog");
                if (dialog != null)
                {
                    // Stopped at once so a later tick cannot act on the dialog a second time.
                    timer.Stop();
                    ListBox[] lists = dialog.Controls.OfType<ListBox>().ToArray();
                    // The first list picks the first work order. The second list picks the image
                    // whose text equals imageName; IndexOf gives -1 when there is none, which
                    // leaves nothing selected.
                    lists[0].SelectedIndex = 0;
                    lists[1].SelectedIndex = lists[1].Items.Cast<object>().Select(Convert.ToString).ToList().IndexOf(imageName);
                    ((Button)Find(dialog, "OK")).PerformClick();
                }
            };
            timer.Start();
        }

        [Fact]
        public void PageShowsTheEcmBarcodesAndApplyWritesTheNewOnesToTheEcm()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                C1FlexGrid bank1 = Grid(page, 1);
                C1FlexGrid bank2 = Grid(page, 2);
                Assert.Equal("HPCR Injector Setup", page.Text);
                Assert.Equal(new object[] { "Bank 1 Injector", "Current Barcode", "New Barcode", "Status" }, Row(bank1, 0));
                // Row 1 of bank 1 is injector 1, with empty New Barcode and Status cells until
                // something is typed or imported.
                Assert.Equal(new object[] { "Bank 1 Injector 1", "104857312", "", "" }, Row(bank1, 1));
                // The ECM holds the code as a number: its leading zero is shown again.
                Assert.Equal(new object[] { "Bank 1 Injector 2", "052428825", "", "" }, Row(bank1, 2));
                // Four rows: the header plus three bank 2 injectors.
                Assert.Equal(4, bank2.Rows.Count);
                Assert.Equal(new object[] { "Bank 2 Injector 3", "096468437", "", "" }, Row(bank2, 3));
                // Apply stays disabled until a new barcode is entered.
                Assert.False(Find(page, "Apply").Enabled);

                // A speed of 0 counts as the engine stopped, which Apply requires before it
                // writes.
                device.DataManager.SetParameterValue(EngineSpeed, "0", null);
                Assert.Equal("012345678", Type(bank1, 2, "012345678"));
                Assert.Equal("222333444", Type(bank2, 3, "222333444"));
                Assert.True(Find(page, "Apply").Enabled);
                Click(page, "Apply");

                Assert.Null(TakeError());
                // The ECM keeps the barcode as a number, so "012345678" reads back as "12345678",
                // while the grid pads it to nine digits again.
                Assert.Equal("12345678", device.DataManager.GetStringParameterValue(Bank1Injector2));
                Assert.Equal("222333444", device.DataManager.GetStringParameterValue(Bank2Injector3));
                // Injector 1 had no new barcode, so its value is left as it was.
                Assert.Equal("104857312", device.DataManager.GetStringParameterValue(Bank1Injector1));
                // After the write, the new barcode becomes the current one, New Barcode is
                // cleared, and Status reads Written.
                Assert.Equal(new object[] { "Bank 1 Injector 2", "012345678", "", "Written" }, Row(bank1, 2));
                Assert.Equal(new object[] { "Bank 2 Injector 3", "222333444", "", "Written" }, Row(bank2, 3));
                Assert.StartsWith("The new barcodes were written to the ECM.", page.Controls.Find("lblStatus", true).Single().Text);

                // Print: the grids as the ECM holds the barcodes now.
                string printout = Path.Combine(Path.GetTempPath(), "VSPrinter", "HPCR Injector Setup.txt");
                // The old printout is deleted first, so reading it proves that Print wrote a fresh
                // one.
                File.Delete(printout);
                Click(page, "Print");
                string[] lines = File.ReadAllLines(printout);
                Assert.Equal("HPCR Injector Setup", lines[0]);
                // Grid rows are printed with tab-separated cells.
                Assert.Contains("Bank 1 Injector\tCurrent Barcode\tNew Barcode\tStatus", lines);
                Assert.Contains("Bank 1 Injector 2\t012345678", lines);
                Assert.Contains("Bank 2 Injector 3\t222333444", lines);
            });
        }

        [Fact]
        public void ANewBarcodeMustBeOfDigitsInTheEcmsFormatAndIsWrittenOnlyWithTheEngineStoppedOnAnOpenConnection()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                C1FlexGrid bank1 = Grid(page, 1);
                var view = (Torlalor.INSITE.HPCR_InjectorSetup.IFeatureView)page;

                // Only digits go in; a barcode of another length than the ECM's format (9) is
                // pointed out at its cell, and Apply does not write it.
                Assert.Equal("12345", Type(bank1, 1, "12a3-45"));
                // An invalid length keeps a persistent tooltip on the cell; it goes back to None
                // once a nine-digit barcode replaces it.
                Assert.Equal(Torlalor.INSITE.HPCR_InjectorSetup.TooltipActiveState.Persistent, view.TooltipState);
                device.DataManager.SetParameterValue(EngineSpeed, "0", null);
                Click(page, "Apply");
                // The invalid barcode is reported and nothing reaches the ECM.
                Assert.Contains("The new barcode of Bank 1 Injector 1 is not valid: a barcode has 9 digits.", TakeError());
                Assert.Equal("104857312", device.DataManager.GetStringParameterValue(Bank1Injector1));

                Assert.Equal("555666777", Type(bank1, 1, "555666777"));
                Assert.Equal(Torlalor.INSITE.HPCR_InjectorSetup.TooltipActiveState.None, view.TooltipState);

                // With the engine running nothing is written.
                device.DataManager.SetParameterValue(EngineSpeed, "800", null);
                Click(page, "Apply");
                // A nonzero engine speed blocks the write even though the barcode is now valid.
                Assert.Contains("The barcodes are written with the engine stopped", TakeError());
                Assert.Equal("104857312", device.DataManager.GetStringParameterValue(Bank1Injector1));

                // Show reads the barcodes again and drops the new one.
                Click(page, "Show");
                // Show rereads the ECM, so the pending barcode is dropped and Apply is disabled
                // again.
                Assert.Equal("", bank1[1, NewBarcodeColumn]);
                Assert.False(Find(page, "Apply").Enabled);

                // Once the connection is lost nothing can be written.
                Type(bank1, 1, "555666777");
                device.DataManager.SetParameterValue(EngineSpeed, "0", null);
                connection.Disconnect(true);
                // Waits until the connection reports closed, so Apply meets a lost connection.
                Assert.True(PumpUntil(() => !connection.IsConnected));
                Click(page, "Apply");
                Assert.Contains("The barcodes cannot be written on this connection", TakeError());
                Assert.Equal("104857312", device.DataManager.GetStringParameterValue(Bank1Injector1));
            });
        }

        [Fact]
        public void AtTheBasicToolLevelThePageShowsNoBarcodesAndWritesNone()
        {
            // The host's page is not used. A second page of the same ProgIds is opened at the
            // Basic level through FuelInjectorControlResetTests.OpenAt, with a connection of its
            // own.
            OnPage(ViewProgId, ModelProgId, (hostPage, device, hostConnection) =>
            {
                IConnection connection;
                Form page = FuelInjectorControlResetTests.OpenAt("Basic", out connection, ViewProgId, ModelProgId);
                try
                {
                    // Gives the page time to load before its state is checked.
                    Pump(500);
                    Assert.Equal("You do not have the rights to change the injector barcodes.", page.Controls.Find("lblStatus", true).Single().Text);
                    // No cell of bank 1 holds injector 1's ECM barcode, so the page shows none at
                    // this level.
                    Assert.DoesNotContain("104857312", Enumerable.Range(0, Grid(page, 1).Rows.Count).SelectMany(row => Row(Grid(page, 1), row)));
                    Assert.False(Find(page, "Apply").Enabled);
                }
                finally
                {
                    // Closed and disconnected in finally, so a failed assert does not leave the
                    // second page or connection open.
                    page.Close();
                    connection.Disconnect(false);
                }
            });
        }

        [Fact]
        public void BarcodesAreImportedFromAWorkOrderImageAndWrittenToTheEcm()
        {
            // Seeds the work-order store: the legacy work orders are copied in, overwriting any
            // earlier copy, and the image list is rewritten with absolute paths.
            string root = UpdateManagerTests.RepositoryRoot();
            string store = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Torlalor", "WorkOrders");
            Directory.CreateDirectory(store);
            File.Copy(Path.Combine(root, "051_TorlalorINSITECNLWOPorting", "data", "LegacyWorkOrders.xml"), Path.Combine(store, "WorkOrders.xml"), true);
            var images = new DataSet();
            images.ReadXml(Path.Combine(root, "041_Torlalor", "data", "WorkOrderImages.xml"));
            foreach (DataRow image in images.Tables[0].Rows)
            {
                // FilePath is relative to the repository root in the data file, so it is made
                // absolute for the page to open the images.
                image["FilePath"] = Path.Combine(root, Convert.ToString(image["FilePath"]));
            }
            // WriteSchema keeps the column definitions with the data, so the page reads back the
            // same table.
            images.Tables[0].WriteXml(Path.Combine(store, "WorkOrderImages.xml"), XmlWriteMode.WriteSchema);
            try
            {
                OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
                {
                    C1FlexGrid bank1 = Grid(page, 1);
                    C1FlexGrid bank2 = Grid(page, 2);
                    Assert.True(Find(page, "Import").Enabled);

                    // An image that holds no injector barcode imports nothing.
                    ChooseImage("Before overhaul");
                    Click(page, "Import");
                    // The image with no matching injector fills no cell.
                    Assert.Contains("The image holds no barcode of this ECM's injectors", TakeError());
                    Assert.Equal("", bank1[1, NewBarcodeColumn]);

                    ChooseImage("After injector replacement");
                    Click(page, "Import");
                    Assert.Null(TakeError());
                    // Imported barcodes go into New Barcode with status Imported, while Current
                    // Barcode still shows the ECM's value until Apply.
                    Assert.Equal(new object[] { "Bank 1 Injector 1", "104857312", "123456789", "Imported" }, Row(bank1, 1));
                    Assert.Equal(new object[] { "Bank 1 Injector 2", "052428825", "023456789", "Imported" }, Row(bank1, 2));
                    Assert.Equal(new object[] { "Bank 2 Injector 3", "096468437", "987654321", "Imported" }, Row(bank2, 3));
                    // Bank 1 injector 3 is not in the image, so its cell stays empty.
                    Assert.Equal("", bank1[3, NewBarcodeColumn]);

                    device.DataManager.SetParameterValue(EngineSpeed, "0", null);
                    Click(page, "Apply");
                    Assert.Null(TakeError());
                    Assert.Equal("123456789", device.DataManager.GetStringParameterValue(Bank1Injector1));
                    // The leading zero is dropped on the ECM, as with typed barcodes.
                    Assert.Equal("23456789", device.DataManager.GetStringParameterValue(Bank1Injector2));
                    Assert.Equal("987654321", device.DataManager.GetStringParameterValue(Bank2Injector3));
                });
            }
            finally
            {
                // The seeded files are removed even when an assert fails; the store folder itself
                // is kept.
                File.Delete(Path.Combine(store, "WorkOrders.xml"));
                File.Delete(Path.Combine(store, "WorkOrderImages.xml"));
            }
        }
    }
}
