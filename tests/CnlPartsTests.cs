/*
 * Exercises the common layer's components, one test per area, against stubs, repository data files
 * and a simulated ECM. Tests that need an ECM start the simulated device, build a kernel and
 * connect it through the kernel test helpers, and stop the device in a finally block. HostKernel
 * adapts that kernel to the kernel interface the features-and-parameters model takes, and
 * OnPopulatedModel wraps this setup for the model tests. Other tests work on temp copies of data
 * files or on machine-wide state (a registry key, the WINDIR variable, the CSS input folder), and
 * that state stays changed for later tests in the same process.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Xml;
using Microsoft.Win32;
using Nemesis;
using Torlalor.INSITE.CNL.ActivityLog;
using Torlalor.INSITE.CNL.CalibrationProvider;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Enums;
using Torlalor.INSITE.CNL.GraphicalMonitoring;
using Torlalor.INSITE.CNL.ImageConverter;
using Torlalor.INSITE.CNL.WOPorting;
using Torlalor.INSITE.Kernel.ECMServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.SecureCSSComponent;
using Torlalor.SecureCSSComponent.Helper;
using Torlalor.Stubs;
using Xunit;
using ErrorCode = Torlalor.SecureCSSComponent.Helper.ErrorCode;

namespace Torlalor.Tests
{
    /// <summary>
    /// The common layer's own parts: calibration provider, secure CSS client, features-and-parameters
    /// model, image converter, work orders and their porting, graphical monitoring, activity log.
    /// </summary>
    public class CnlPartsTests
    {
        /// <summary>
        /// Every data path below (stubs and the numbered data folders) is built under this
        /// repository root, which is found once per test class.
        /// </summary>
        private static readonly string Root = UpdateManagerTests.RepositoryRoot();

        /// <summary>The host's kernel object as the features-and-parameters model asks it for the ECM services.</summary>
        private class HostKernel : Torlalor.INSITE.Kernel.IKernel
        {
            /// <summary>
            /// The one service this kernel hands out.
            /// </summary>
            private readonly ECMServices services;

            public HostKernel(ECMServices services)
            {
                this.services = services;
            }

            /// <summary>
            /// The services are returned only for the ecmServices request; a request for any other
            /// automation service gets null.
            /// </summary>
            public object GetAutomationService(Torlalor.INSITE.Kernel.AutomationServices service)
            {
                return service == Torlalor.INSITE.Kernel.AutomationServices.ecmServices ? services : null;
            }

            /// <summary>
            /// Loading is a no-op: the wrapped services are handed out as they are, whatever
            /// configuration is passed.
            /// </summary>
            public void LoadAutomationServices(Torlalor.INSITE.Kernel.AutomationServices service, object configuration)
            {
            }
        }

        [Fact]
        public void CalibrationProviderFindsTheCalibrationsOfAnEcm()
        {
            // The provider reads its service address and client credentials from this machine-wide
            // key; CreateSubKey opens the key if it already exists, so each run overwrites the
            // values and needs write access to the local machine hive.
            RegistryKey settings = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Torlalor\INSITE\CalibrationProvider");
            settings.SetValue("ServiceAddress", "http://127.0.0.1:8145/");
            settings.SetValue("ClientId", "insite");
            settings.SetValue("ClientSecret", "s3cret");
            // The stub calibration server serves the calibrations listed in the text file and is
            // given the same client credentials that the registry holds.
            using (new CalibrationServer("http://127.0.0.1:8145/", Path.Combine(Root, "stubs", "CalibrationServer", "Calibrations.txt"), "insite", "s3cret"))
            {
                var provider = (CalibrationProvider)CNL_Factory.Singleton.CreateObject("Torlalor.INSITE.CNL.CalibrationProvider.1");
                provider.Initialize(null, null, "INSITE-1");
                // One ECM code the server knows and one it does not; only the known one yields a
                // revision and a download.
                provider.SetECMsInformation(new ECMsInformation
                {
                    new ECMInformation { ECMCode = "CA10234.05", PartNumber = "4921776", SerialNumber = "79123456" },
                    new ECMInformation { ECMCode = "XX99999.99" }
                });
                // The results are read right after the call, so the search with false has finished
                // when StartSearch returns.
                provider.StartSearch(false);
                // The download location joins the ECM code and its revision, "CA10234.05" and "3"
                // giving "CA10234.05_3".
                Assert.Equal("3", provider.Revisions.Single(revision => revision.Key == "CA10234.05").Value);
                Assert.Equal(3, provider.Calibrations.Count);
                Assert.Equal("CA10234.05_3", provider.Downloads.Single().Location);

                // Initialize is called again after the secret changes, so the settings are read at
                // that point; with credentials the server refuses, the search ends with no
                // calibrations instead of throwing.
                settings.SetValue("ClientSecret", "wrong");
                provider.Initialize(null, null, "INSITE-1");
                provider.StartSearch(false);
                Assert.Empty(provider.Calibrations);
            }
        }

        [Fact]
        public void SecureCssClientAcknowledgesAJobOrderAndSendsItsData()
        {
            // The stub CSS server opens job orders and records the data sent for each; it is
            // disposed at the end of the using block.
            using (var server = new CssServer("http://127.0.0.1:8013/css/", "insite-tool", "service.tool@example.com", "tool-password", "ACCS-4711"))
            {
                // OpenJobOrder returns the id that the acknowledgement and the data below must
                // carry.
                string jobOrder = server.OpenJobOrder("TOOL-000123", "S-42");
                ICssServerCommunicationHelper css = SecureCssComponentManager.GetCssServerCommunicationHelper();
                // Both calls return tasks; reading Result blocks until the server has answered.
                Assert.Equal(ErrorCode.ErrorSuccess, css.SendACKToCSSServer(jobOrder, CSSRequestAcknowledgeCode.Accepted, "S-42").Result);
                Assert.Equal(ErrorCode.ErrorSuccess, css.SendDataToCSSServer(jobOrder, "{\"CSSJobOrderID\":\"" + jobOrder + "\",\"Faults\":[\"111\"]}").Result);
                Assert.Single(server.JobData(jobOrder));

                // A second acknowledgement of a job order that was already accepted is refused
                // with ErrorSendingAck.
                Assert.Equal(ErrorCode.ErrorSendingAck, css.SendACKToCSSServer(jobOrder, CSSRequestAcknowledgeCode.Accepted, "S-42").Result);
            }
        }

        [Fact]
        public void CssArgumentsKeepTheTemporaryJobIdFlagThroughTheirText()
        {
            // Round trip: the text from ToString, parsed by SetRawCSSArguments, must give back the
            // temporary-job-id flag (the true argument) and the customer name.
            var arguments = new Torlalor.JALNOTEC.AddIns.CSS.Helper.CSSArgument();
            arguments.SetCSSArguments("TMP-JO000001", "Customer", "Technician", "S-42", true, "CG-1");
            var read = new Torlalor.JALNOTEC.AddIns.CSS.Helper.CSSArgument();
            read.SetRawCSSArguments(arguments.ToString());
            Assert.True(read.IsTempCssJobId);
            Assert.Equal("Customer", read.CSSCustomerName);
        }

        [Fact]
        public void PersistedCssRequestIsKeptUntilTheServerGivesItsJobId()
        {
            // A request saved under a temporary id is renamed to the server's id, and the asserted
            // text shows that the CSSJobOrderID inside the JSON is rewritten as well.
            var persisted = new Torlalor.INSITE.AddIns.CSS.Helper.PersistedCSSRequestHandler();
            persisted.SaveCSSRequestToFile("{\"CSSJobOrderID\":\"TMP-JO000001\"}", "TMP-JO000001");
            persisted.UpdatePersistedFiles("TMP-JO000001", "JO000001");
            Assert.Equal("{\"CSSJobOrderID\":\"JO000001\"}", persisted.GetCSSRequestFromFile("JO000001.json"));
            persisted.DeleteCSSRequestFile("JO000001.json");
            // Once deleted, reading the request throws FileNotFoundException rather than returning
            // empty text.
            Assert.Throws<FileNotFoundException>(() => persisted.GetCSSRequestFromFile("JO000001.json"));

            // A request without a job id gets a dated one whose number no kept request carries.
            string input = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Torlalor", "INSITE", "CSS", "Input");
            // Both names carry today's date; with "-0001" already in the input folder, the next
            // free number is "-0002".
            string kept = DateTime.Now.ToString("yyyyMMdd") + "-0001.json", generated = DateTime.Now.ToString("yyyyMMdd") + "-0002.json";
            File.WriteAllText(Path.Combine(input, kept), "{}");
            // The counter starts over, so the handler reaches "-0001" first and has to skip it
            // because a kept file already uses it.
            Torlalor.INSITE.AddIns.CSS.Helper.PersistedCSSRequestHandler.ResetSequence();
            persisted.SaveCSSRequestToFile("{}", null);
            // The check is stored and asserted only after both deletes, so the files are removed
            // even when the name is wrong.
            bool numbered = File.Exists(Path.Combine(input, generated));
            persisted.DeleteCSSRequestFile(kept);
            persisted.DeleteCSSRequestFile(generated);
            Assert.True(numbered);
        }

        [Fact]
        public void FeaturesAndParametersModelIsBuiltFromTheKernel()
        {
            // The simulated ECM is stopped in the finally block even when an assertion fails.
            ProtocolSimDevice device = KernelTests.StartSimulatedEcm();
            try
            {
                ECMServices kernel = KernelServicesTests.CreateKernel();
                IConnection connection = KernelServicesTests.Connect(kernel);
                // The model is given the kernel through the HostKernel wrapper and the connection
                // id as text.
                var model = new FeaturesAndParametersDataOM(new HostKernel(kernel), connection.ConnectionId.ToString());
                // Every feature is loaded before any element is looked up.
                model.PopulateData(FeatureIdentifier.All);
                // 1179651 is 0x00120003, the parameter the write test below reads back from the
                // device; it is looked up in module 1.
                var idleSpeed = model.FindFnPElement(1, 1179651);
                Assert.Equal("700", idleSpeed.Value);
                // An id the model does not hold gives null, not an exception.
                Assert.Null(model.FindFnPElement(1, 999));

                // Handing the ECMServices object itself instead of an IKernel fails with
                // InvalidCastException.
                Assert.Throws<InvalidCastException>(() => new FeaturesAndParametersDataOM(kernel, connection.ConnectionId.ToString()));
            }
            finally
            {
                KernelTests.Stop(device);
            }
        }

        /// <summary>Runs a job on the data object model of a simulated ECM's connection, built with all its features.</summary>
        private static void OnPopulatedModel(Action<FeaturesAndParametersDataOM, ProtocolSimDevice> job)
        {
            ProtocolSimDevice device = KernelTests.StartSimulatedEcm();
            try
            {
                ECMServices kernel = KernelServicesTests.CreateKernel();
                IConnection connection = KernelServicesTests.Connect(kernel);
                var model = new FeaturesAndParametersDataOM(new HostKernel(kernel), connection.ConnectionId.ToString());
                model.PopulateData(FeatureIdentifier.All);
                // The job runs inside the try, so the device is stopped even when the job's
                // assertions throw.
                job(model, device);
            }
            finally
            {
                KernelTests.Stop(device);
            }
        }

        [Fact]
        public void FeaturesAndParametersModelWritesValuesToTheEcm()
        {
            OnPopulatedModel((model, device) =>
            {
                // Keys are parameter ids as decimal text; 1179651 is the idle speed parameter at
                // 0x00120003 on the device.
                var writeData = new Dictionary<string, object> { { "1179651", "750" } };
                // An empty result means no id failed, and the new value is then read straight from
                // the simulated device.
                Assert.Empty(model.PerformWrite(1, writeData));
                Assert.Equal("750", device.DataManager.GetStringParameterValue(0x00120003));
                // PerformWrite removes the written entries from the dictionary it is given, so the
                // dictionary is empty after a full success.
                Assert.Empty(writeData);

                // A value the ECM refuses is reported by its id.
                Assert.Equal(new[] { "1179651" }, model.PerformWrite(1, new Dictionary<string, object> { { "1179651", "5000" } }));
            });
        }

        [Fact]
        public void FeaturesAndParametersModelRefreshesAModuleFromTheEcm()
        {
            OnPopulatedModel((model, device) =>
            {
                // The device value changes without the model knowing, so the cached element still
                // reads 700.
                device.DataManager.SetParameterValue(0x00120003, "650", null);
                var idleSpeed = model.FindFnPElement(1, 1179651);
                // Refreshing with false leaves the cached 700; only with true is the module read
                // again from the ECM, giving 650.
                model.RefreshModule(1, false);
                Assert.Equal("700", idleSpeed.Value);
                model.RefreshModule(1, true);
                Assert.Equal("650", idleSpeed.Value);
            });
        }

        [Fact]
        public void FeaturesAndParametersModelCommitsTheChangedSystemIdToTheEcm()
        {
            OnPopulatedModel((model, device) =>
            {
                // Element 3352 is the system id; setting DesiredValue only stages the change until
                // the commit.
                var systemId = model.FindFnPElement(1, 3352);
                systemId.DesiredValue = "1234";
                // The commit writes the staged value to the ECM and then updates the element's
                // Value to match.
                model.CommitSystemIdDataplate(1, null);
                Assert.Equal("1234", device.DataManager.GetStringParameterValue(3352));
                Assert.Equal("1234", systemId.Value);
            });
        }

        [Fact]
        public void FeaturesAndParametersModelWritesValuesToATemplate()
        {
            // The sample XML is copied to a temp file and compressed in place before the model
            // opens it as a template.
            string template = KernelServicesTests.TempFile("Sample.tmpl");
            File.Copy(Path.Combine(Root, "050_Torlalor", "data", "SampleTemplate.xml"), template);
            Torlalor.INSITE.Kernel.ImageServicesPreGTIS45.Utilities.CompressFile(template);
            ECMServices kernel = KernelServicesTests.CreateKernel();
            IFeaturesAndParametersDataOM model = new FeaturesAndParametersDataOM(new HostKernel(kernel), template, true);
            // Values go to module 0 of the template; the sub-feature written under 1245185 appears
            // in the printout as SubFeature ID 2.
            model.PerformWriteToTemplate(0, new Dictionary<string, object> { { "1179651", "750" }, { "1245185", "On" } }, false, null);
            // The save-as writes Copy.tmpl beside the template, and that copy is the file whose
            // printout is checked.
            model.PerformWriteToTemplateOnSaveAs(0, true, "Copy.tmpl");

            var printout = new XmlDocument();
            // The copy is opened through the image services, and the text
            // TransformTemplateForPrinting returns is loaded into an XmlDocument for XPath checks.
            printout.Load(kernel.ImageServices.AddTemplateService(Path.Combine(Path.GetDirectoryName(template), "Copy.tmpl")).TransformTemplateForPrinting());
            Assert.Equal("750", printout.SelectSingleNode("//Parameter[@ID='1179651']/@Value").Value);
            Assert.Equal("On", printout.SelectSingleNode("//SubFeature[@ID='2']/@Value").Value);
        }

        [Fact]
        public void ImageConverterMakesATemplateOfAnImage()
        {
            ECMServices kernel = KernelServicesTests.CreateKernel();
            // The converter is initialized with the kernel before any conversion.
            var converter = new ImageConverter();
            converter.Initialize(kernel);
            string template = KernelServicesTests.TempFile("Sample.tmpl");
            // The converted template must carry the image's idle speed of 700.
            converter.ConvertImageToTemplate(Path.Combine(Root, "094_TorlalorINSITEKernel", "data", "Sample.tis"), template);
            var printout = new XmlDocument();
            printout.Load(kernel.ImageServices.AddTemplateService(template).TransformTemplateForPrinting());
            Assert.Equal("700", printout.SelectSingleNode("//Parameter[@ID='1179651']/@Value").Value);

            // A missing image raises ECMServicesException with the FileNotFound code instead of
            // producing a template.
            Assert.Equal(ECMServicesErrorCodes.FileNotFound, Assert.Throws<ECMServicesException>(() => converter.ConvertImageToTemplate(Path.Combine(Root, "no_such.tis"), template)).ErrorCode);
        }

        [Fact]
        public void WorkOrdersAreListedAndPorted()
        {
            // The data set is read through a cursor: moveFirst, then getNextWorkOrderData for the
            // current record, then moveNext.
            var workOrders = new WorkOrdersLib.workOrderDataSetClass();
            workOrders.AddWorkOrdersToDataList("WO-1", 1, "79123456", "WO-1", "Service", 1, "Fleet Ltd", "U-7", "79123456", "", DateTime.Today, DateTime.Today);
            Assert.Equal(1, workOrders.getCount());
            workOrders.moveFirst();
            Assert.Equal("Fleet Ltd", workOrders.getNextWorkOrderData().CustomerName);
            // With one record, moving past it sets EOF, and reading again gives null.
            workOrders.moveNext();
            Assert.True(workOrders.getIfEOF());
            Assert.Null(workOrders.getNextWorkOrderData());

            string store = KernelServicesTests.TempFile("WorkOrders.xml");
            // Porting reads the legacy XML and writes the store, which then opens as an ADODB
            // recordset holding two records.
            var porting = new WOPorting(Path.Combine(Root, "051_TorlalorINSITECNLWOPorting", "data", "LegacyWorkOrders.xml"), store);
            porting.WOPortingTask("Work orders", "Porting");
            Assert.True(porting.MigrationStatus());
            var ported = new ADODB.Recordset();
            ported.Open(store);
            Assert.Equal(2, ported.RecordCount);

            // A missing source file only makes MigrationStatus false; the porting call itself does
            // not throw.
            var missing = new WOPorting(Path.Combine(Root, "no_such.xml"), KernelServicesTests.TempFile("WorkOrders.xml"));
            missing.WOPortingTask("Work orders", "Porting");
            Assert.False(missing.MigrationStatus());

            string broken = KernelServicesTests.TempFile("LegacyWorkOrders.xml");
            // An unclosed root element makes the source unreadable, which is reported the same way
            // as a missing file.
            File.WriteAllText(broken, "<WorkOrders>");
            var unreadable = new WOPorting(broken, KernelServicesTests.TempFile("WorkOrders.xml"));
            unreadable.WOPortingTask("Work orders", "Porting");
            Assert.False(unreadable.MigrationStatus());
        }

        [Fact]
        public void GraphicalMonitorPlotsMonitoredValues()
        {
            ProtocolSimDevice device = KernelTests.StartSimulatedEcm();
            try
            {
                ECMServices kernel = KernelServicesTests.CreateKernel();
                KernelServicesTests.Connect(kernel);
                var graph = new GraphicalMonitor();
                // The graph is given groups of parameter ids; a selection outside them is rejected
                // with ArgumentException before the valid one is set.
                graph.Initialize(kernel, null, new List<IList<int>> { new List<int> { 1179649, 1310721 } });
                Assert.Throws<ArgumentException>(() => graph.SetInitialSelection(new List<int> { 999 }));
                graph.SetInitialSelection(new List<int> { 1179649, 1310721 });
                graph.DisplayGraph();
                // The pause lets the monitor sample the simulated ECM while the graph is shown.
                Thread.Sleep(1500);
                graph.CloseGraph();
                // The samples taken while the graph was shown stay in the plot after it closes,
                // one of them holding the simulated value 800.
                Assert.False(graph.GraphDisplayed);
                Assert.Contains(graph.Plot.GetRecords("1179649"), record => record.Details == "800");
            }
            finally
            {
                KernelTests.Stop(device);
            }
        }

        [Fact]
        public void ActivityLogKeepsPlainAndEncryptedRecords()
        {
            string file = KernelServicesTests.TempFile("activity.log");
            // The activity log's interface is an embedded interop type: the writer is handed the log late-bound.
            var writer = (ActivityLogWriter)Activator.CreateInstance(typeof(ActivityLogWriter), (object)new CILActivityLogLib.CIActivityLog(file));
            // Logging before any field is set throws InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => writer.LogRecord());
            writer.SetFieldValue(LogFieldNameEnum.Activity, "Image created");
            writer.LogRecord();
            writer.SetFieldValue(LogFieldNameEnum.Details, "secret");
            // LogRecord(true) stores the record encrypted: reading through the log returns
            // "Details=secret", while the raw file text does not contain it.
            writer.LogRecord(true);

            IList<string> records = new CILActivityLogLib.CIActivityLog(file).ReadRecords();
            Assert.Contains(records, record => record.Contains("Activity=Image created"));
            Assert.Contains(records, record => record.Contains("Details=secret"));
            Assert.DoesNotContain("secret", File.ReadAllText(file));
        }

        [Fact]
        public void AutoConfigureValidatesTheInstalledAdaptersThroughTheKernel()
        {
            // Points WINDIR at a test Windows folder for the whole process, so the adapter and
            // vendor lookups below use its files; the change stays in effect after the test.
            Environment.SetEnvironmentVariable("WINDIR", Path.Combine(Root, "012_TorlalorDatalinkSelectionControl", "data", "Windows"));
            ProtocolSimDevice device = KernelTests.StartSimulatedEcm();
            try
            {
                var autoConfigure = new Torlalor.INSITE.CNL.AutoConfigure.AutoConfigure(KernelServicesTests.CreateKernel(), null);
                autoConfigure.Initialize();
                autoConfigure.StartAutoDetection();
                // The adapter list is exposed as a non-generic enumerable and is cast to read each
                // adapter's protocol and status.
                var adapters = ((System.Collections.IEnumerable)autoConfigure.DLAinformations).Cast<Torlalor.INSITE.CNL.AutoConfigure.DLAInformation>().ToList();
                Assert.Equal(Torlalor.INSITE.CNL.AutoConfigure.DLAStatus.Present, adapters.First(adapter => adapter.Protocol == "J1939").Status);
                // The kernel's physical connections talk J1939 only.
                Assert.Equal(Torlalor.INSITE.CNL.AutoConfigure.DLAStatus.Absent, adapters.First(adapter => adapter.Protocol == "J1708").Status);

                var selection = new Torlalor.DatalinkSelectionControl.DSCViewModel(true, false);
                Assert.Contains("Briridex RP1210 Mock", selection.VendorList);
                // SetDefaultVendorName returns 0 for a known vendor and switches the driver prefix
                // to it; an unknown name returns 10.
                Assert.Equal(0, selection.SetDefaultVendorName("Briridex"));
                Assert.Equal("BRXRP32", selection.DriverPrefix);
                Assert.Equal(10, selection.SetDefaultVendorName("NoSuchVendor"));
            }
            finally
            {
                KernelTests.Stop(device);
            }
        }

        [Fact]
        public void DatalinkSelectionTakesTheChannelChosenOnAnotherDevice()
        {
            Environment.SetEnvironmentVariable("WINDIR", Path.Combine(Root, "012_TorlalorDatalinkSelectionControl", "data", "Windows"));
            var selection = new Torlalor.DatalinkSelectionControl.DSCViewModel(true, false);
            // Vendor and device are chosen by name and id text, each call returning 0 on success.
            Assert.Equal(0, selection.SetDefaultVendorName("INLINE 7"));
            Assert.Equal(0, selection.SetDefaultDeviceId("1 : "));
            // Index 0 of the usable channels of device 1 is channel 1.
            selection.UsableChannelsSelectedIndex = 0;
            Assert.Equal(1, selection.UsableChannel);

            // Switching to device 2 clears the channel choice to -1; picking index 0 again gives
            // channel 1 there too.
            Assert.Equal(0, selection.SetDefaultDeviceId("2 : "));
            Assert.Equal(-1, selection.UsableChannelsSelectedIndex);
            selection.UsableChannelsSelectedIndex = 0;
            Assert.Equal(1, selection.UsableChannel);
        }

        [Fact]
        public void FirstRuleFileUpdatersMaintainTheRulesFile()
        {
            // The rules file is updated on a temp copy so the repository data stays untouched.
            string rules = KernelServicesTests.TempFile("FIRSTRules.xml");
            File.Copy(Path.Combine(Root, "070_TorlalorINSITECNLFIRSTRuleFileMa", "data", "FIRSTRules.xml"), rules);
            var source = new Torlalor.INSITE.CNL.FIRSTRuleFileManager.RuleFileDataSource(rules);
            var csv = new Torlalor.INSITE.CNL.FIRSTRuleFileManager.J1939DLCsvOutputFileUpdater(source);
            // Upload is turned on, then paths come as comma text and as an array; of "a,b,a" plus
            // "c" and "A" the file keeps a, b, c, so repeats are dropped and "A" counts as a
            // repeat of "a".
            csv.EnableUpload(true);
            csv.AddCSVPaths("a,b,a");
            csv.AddPaths(new object[] { "c", "A" });
            var csvType = XDocumentOf(rules).Root.Elements("DataType").Single(type => type.Attribute("Name").Value == "INSITE J1939DLCSV Output File");
            Assert.Equal("true", csvType.Attribute("Upload").Value);
            Assert.Equal(new[] { "a", "b", "c" }, csvType.Elements("Path").Select(path => path.Value));
            // After adding one path, the JSON data type holds two.
            new Torlalor.INSITE.CNL.FIRSTRuleFileManager.J1939DLJsonOutputFileUpdater(source).AddCSVPaths(@"D:\Json");
            Assert.Equal(2, XDocumentOf(rules).Root.Elements("DataType").Single(type => type.Attribute("Name").Value == "INSITE J1939DLJSON Output File").Elements("Path").Count());

            // A rules file without the JSON data type makes EnableUpload throw
            // InvalidOperationException.
            string withoutJson = KernelServicesTests.TempFile("FIRSTRules.xml");
            var document = XDocumentOf(rules);
            document.Root.Elements("DataType").Single(type => type.Attribute("Name").Value == "INSITE J1939DLJSON Output File").Remove();
            document.Save(withoutJson);
            var json = new Torlalor.INSITE.CNL.FIRSTRuleFileManager.J1939DLJsonOutputFileUpdater(new Torlalor.INSITE.CNL.FIRSTRuleFileManager.RuleFileDataSource(withoutJson));
            Assert.Throws<InvalidOperationException>(() => json.EnableUpload(true));
        }

        private static System.Xml.Linq.XDocument XDocumentOf(string path)
        {
            return System.Xml.Linq.XDocument.Load(path);
        }

        [Fact]
        public void UnitOfMeasureConvertsToTheCurrentUnitGroup()
        {
            // In the default group, converting 85 from unit 2 to unit 3 leaves it at 85; after
            // switching to the English group the same call gives 185.
            var units = new Torlalor.INSITE.CCL.UnitOfMeasure.UnitOfMeasureGTIS4();
            Assert.Equal(85.0, Convert.ToDouble(units.ConvertToCurrentUnit(2, 3, 85.0)), 6);
            units.CurrentGroup = Torlalor.INSITE.CCL.UnitOfMeasure.UnitOfMeasureGTIS4.EnglishGroup;
            Assert.Equal(185.0, Convert.ToDouble(units.ConvertToCurrentUnit(2, 3, 85.0)), 6);
            // Convert with unit 1 for this pair throws ArgumentException, as does setting a group
            // name the class does not define.
            Assert.Throws<ArgumentException>(() => units.Convert(2, 3, 1, 85.0));
            Assert.Throws<ArgumentException>(() => units.CurrentGroup = "Imperial");
        }
    }
}
