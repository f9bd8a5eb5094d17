/*
 * Reads engine speed and one more parameter from a simulated ECM. Each value is formatted through
 * the add-in's own support code, which the test reaches by reflection. The rows are written as a
 * CSV file and parsed back to check the round trip. The constants type and its non-public nested
 * Utilities class are found from the assembly that holds ErrorOccurredEventArgs, and a small regex
 * reader parses the rows. The device is started before the try, so the finally block stops it.
 */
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

namespace Torlalor.Tests
{
    /// <summary>
    /// 003 (Aftertreatment SCR System Test, "SPT2") holds the test's support types only: its
    /// utilities log parameters sampled from the simulated ECM to a CSV file that reads back.
    /// </summary>
    public class AftertreatmentScrSystemTestSupportTests
    {
        /// <summary>
        /// Assembly.GetType returns null when the name does not resolve, so each helper below would
        /// then fail on its first use.
        /// </summary>
        private static readonly Type Constants = typeof(ErrorOccurredEventArgs).Assembly.GetType("Torlalor.INSITE.AftertreatmentSCRSystemTest.TestConstants");

        private static T Constant<T>(string name)
        {
            // GetValue(null) reads a static field, and the cast unboxes it, so the requested T
            // must match the field's type exactly.
            return (T)Constants.GetField(name).GetValue(null);
        }

        private static string Utility(string name, params object[] args)
        {
            // Utilities is searched with NonPublic only, and GetMethod takes a bare name, so an
            // overloaded utility would raise AmbiguousMatchException; Invoke with a null target
            // calls a static method.
            return (string)Constants.GetNestedType("Utilities", BindingFlags.NonPublic).GetMethod(name).Invoke(null, args);
        }

        private static string[] ReadCsvRow(string line)
        {
            // Each match begins at the start of the line or just after a comma. A field is either
            // a quoted run, in which a doubled quote stands for one, or any run without a comma.
            // For a,"b,""c""" the fields are a and b,"c": a quoted field loses its outer quotes
            // and its doubled quotes are halved.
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
                    // The appended "\r\n" becomes two spaces, which is why the expected names in
                    // the read-back end in two spaces and each row stays on one line.
                    string name = Utility("ReplaceNewLineWithSpace", definition.Name + ", \"sampled\"\r\n");
                    // Each row is time stamp, name and display value; with the Colon separator the
                    // 09:05:03.007 stamp reads 09:05:03:007.
                    samples.Add(new[] { Utility("ConvertTimeStampToString", sampled, Constant<string>("Colon")), name, value });
                }
                Assert.Equal(new[] { "800", "800.000" }, samples.Select(sample => sample[2]));

                string folder = KernelServicesTests.TempFile(Constant<string>("fileName"));
                Directory.CreateDirectory(folder);
                string file = Path.Combine(folder, Constant<string>("CSVFilePrefix") + Constant<string>("hypen") + "1" + Constant<string>("fileExtension"));
                // The first line is the span of 1 day 2:03:04.005, which reads back as
                // 02:03:04:005 without the day. Every field goes through AddQuotesIfCSV, so the
                // names holding a comma and a quote stay one field each.
                File.WriteAllLines(file, new[] { Utility("ConvertTimeSpanToString", new TimeSpan(1, 2, 3, 4, 5)) }
                    .Concat(samples.Select(sample => string.Join(comma, sample.Select(field => Utility("AddQuotesIfCSV", field, comma))))));

                string[] lines = File.ReadAllLines(file);
                Assert.Equal(new[] { "DT-SPT2-1.CSV", "02:03:04:005" }, new[] { Path.GetFileName(file), lines[0] });
                // A header plus one line per sample.
                Assert.Equal(3, lines.Length);
                Assert.Equal(new[] { "09:05:03:007", "HYBRID_ENG_SPEED, \"sampled\"  ", "800" }, ReadCsvRow(lines[1]));
                Assert.Equal(new[] { "09:05:03:007", "ENGINE_SPEED, \"sampled\"  ", "800.000" }, ReadCsvRow(lines[2]));

                // Only the comma delimiter quotes a field.
                Assert.Equal("a,\"b\"", Utility("AddQuotesIfCSV", "a,\"b\"", ";"));
            }
            finally
            {
                // Stops the device even when an assertion above fails.
                KernelTests.Stop(device);
            }
        }
    }
}
