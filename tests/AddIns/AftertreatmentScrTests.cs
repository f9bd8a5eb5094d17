using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using ECMServicesAdapter.MetadataServicesAdapter;
using ECMSERVICESAPILib;
using Nemesis;
using Torlalor.INSITE.AftertreatmentSCRSystemTest;
using Torlalor.INSITE.Kernel.ECMServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Xunit;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static Torlalor.Tests.AddInHostTests;

namespace Torlalor.Tests
{
    /// <summary>
    /// 003 (Aftertreatment SCR System Test, "SPT2") holds the test's support types only: its
    /// utilities log parameters sampled from the simulated ECM to a CSV file that reads back.
    /// </summary>
    public class AftertreatmentScrSystemTestSupportTests
    {
        private static readonly Type Constants = typeof(ErrorOccurredEventArgs).Assembly.GetType("Torlalor.INSITE.AftertreatmentSCRSystemTest.TestConstants");

        private static T Constant<T>(string name)
        {
            return (T)Constants.GetField(name).GetValue(null);
        }

        private static string Utility(string name, params object[] args)
        {
            return (string)Constants.GetNestedType("Utilities", BindingFlags.NonPublic).GetMethod(name).Invoke(null, args);
        }

        private static string[] ReadCsvRow(string line)
        {
            return Regex.Matches(line, "(?<=^|,)(\"(?:[^\"]|\"\")*\"|[^,]*)").Cast<Match>()
                .Select(field => field.Value.StartsWith("\"") ? field.Value.Substring(1, field.Value.Length - 2).Replace("\"\"", "\"") : field.Value).ToArray();
        }

        [Fact]
        public void SampledParametersAreLoggedToCsvAndReadBack()
        {
            ProtocolSimDevice device = KernelTests.StartSimulatedEcm();
            try
            {
                ECMServices kernel = KernelServicesTests.CreateKernel();
                IConnection connection = KernelServicesTests.Connect(kernel);
                IECUDataService data = kernel.GetDataServices(connection.ConnectionId).AddECUDataService(connection.ConnectionId);
                var definitions = new ParameterDefinitionsAdapter(kernel.MetadataServices.ParameterDefinitions);
                string comma = Constant<string>("Comma");

                // The test's engine speed and the sample ECM's (shown with its definition's three
                // decimals), logged under names that hold the delimiter, a quote and a line break.
                var samples = new List<string[]>();
                DateTime sampled = new DateTime(2024, 5, 6, 9, 5, 3, 7);
                foreach (int id in new[] { Constant<int>("EngineSpeed"), 0x00120001 })
                {
                    IParameterDefinitionOld definition = definitions.GetParameterDefinition(id.ToString(), 1);
                    string raw = Convert.ToString(data.ReadParameter(id).RawValue);
                    string value = Utility("GetDisplayValue", definition, raw, 0x87);
                    string name = Utility("ReplaceNewLineWithSpace", definition.Name + ", \"sampled\"\r\n");
                    samples.Add(new[] { Utility("ConvertTimeStampToString", sampled, Constant<string>("Colon")), name, value });
                }
                Assert.Equal(new[] { "800", "800.000" }, samples.Select(sample => sample[2]));

                string folder = KernelServicesTests.TempFile(Constant<string>("fileName"));
                Directory.CreateDirectory(folder);
                string file = Path.Combine(folder, Constant<string>("CSVFilePrefix") + Constant<string>("hypen") + "1" + Constant<string>("fileExtension"));
                File.WriteAllLines(file, new[] { Utility("ConvertTimeSpanToString", new TimeSpan(1, 2, 3, 4, 5)) }
                    .Concat(samples.Select(sample => string.Join(comma, sample.Select(field => Utility("AddQuotesIfCSV", field, comma))))));

                string[] lines = File.ReadAllLines(file);
                Assert.Equal(new[] { "DT-SPT2-1.CSV", "02:03:04:005" }, new[] { Path.GetFileName(file), lines[0] });
                Assert.Equal(3, lines.Length);
                Assert.Equal(new[] { "09:05:03:007", "HYBRID_ENG_SPEED, \"sampled\"  ", "800" }, ReadCsvRow(lines[1]));
                Assert.Equal(new[] { "09:05:03:007", "ENGINE_SPEED, \"sampled\"  ", "800.000" }, ReadCsvRow(lines[2]));

                // Only the comma delimiter quotes a field.
                Assert.Equal("a,\"b\"", Utility("AddQuotesIfCSV", "a,\"b\"", ";"));
            }
            finally
            {
                KernelTests.Stop(device);
            }
    /// 021, AFT SCR maintenance v2: the page shows the feature status the simulated ECM reports,
    /// and its reset of the chosen component runs the reset operation on the ECM.
    /// </summary>
    public class AftScrMaintenance2Tests
    {
        private const string ViewProgId = "Torlalor.AFTSCRMaintenance2View.1";
        private const string ModelProgId = "Torlalor.AFTSCRMaintenance2Model.1";
        private const string ResetOperation = "AFT_SCR_MAINTENANCE_RESET";

        private static ComboBox Components(Control parent)
        {
            return parent.Controls.Cast<Control>().Select(control => control as ComboBox ?? Components(control)).FirstOrDefault(found => found != null);
        }

        private static string Status(Control page)
        {
            return FindStatus(page).Text;
        }

        private static RichTextBox FindStatus(Control parent)
        {
            return parent.Controls.Cast<Control>().Select(control => control as RichTextBox ?? FindStatus(control)).FirstOrDefault(found => found != null);
        }

        /// <summary>
        /// Chooses the component and presses Reset; gives how many messages the page showed (each
        /// closed with OK, as a user would).
        /// </summary>
        private static int Reset(Form page, string component)
        {
            int shown = 0;
            var timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                Form message = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.GetType().Name == "MessageBoxForm");
                if (message != null)
                {
                    shown++;
                    ((Button)Find(message, "OK")).PerformClick();
                }
            };
            timer.Start();
            Components(page).SelectedItem = component;
            ((Button)Find(page, "Reset")).PerformClick();
            Pump(300);
            timer.Stop();
            return shown;
        }

        [Fact]
        public void PageShowsTheEcmStatusAndResetsTheChosenComponentOnIt()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Assert.Equal("No replacement reset is active.", Status(page));
                Assert.False(Find(page, "Reset").Enabled);

                Assert.Equal(1, Reset(page, "SCR Catalyst Replacement"));
                Assert.Equal(1, ControlRequests(device, ResetOperation));
                Assert.Equal("SCR catalyst replacement reset complete.", Status(page));
            });
        }

        [Fact]
        public void ResettingTheSameComponentAgainIsRefusedWithoutTheKeyOffMessageAndAnotherComponentResets()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Assert.Equal(1, Reset(page, "Aftertreatment Dosing Unit Replacement"));
                Assert.Equal("Aftertreatment dosing unit replacement reset complete.", Status(page));

                Assert.Equal(0, Reset(page, "Aftertreatment Dosing Unit Replacement"));
                Assert.Equal("This component was the last one reset; the same reset cannot be repeated.", Status(page));

                Assert.Equal(1, Reset(page, "Aftertreatment Outlet NOx Sensor Replacement"));
                Assert.Equal("Aftertreatment outlet NOx sensor replacement reset complete.", Status(page));
                Assert.Equal(3, ControlRequests(device, ResetOperation));
                Assert.True(Find(page, "Reset").Enabled);
            });
        }

        [Fact]
        public void AResetThatCannotReachTheEcmIsReportedAsFailed()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                connection.Disconnect(false);
                Assert.Equal(0, Reset(page, "Aftertreatment Intake NOx Sensor Replacement"));
                Assert.Equal("The reset could not be performed. Check the connection to the ECM and try again.", Status(page));
                Assert.Equal(0, ControlRequests(device, ResetOperation));
            });
        }
    }
}
