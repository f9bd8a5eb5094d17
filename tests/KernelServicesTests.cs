/*
 * Drives the kernel's services end to end against the Nemesis simulated ECM. It covers metadata
 * lookups, ECU reads and writes, image and template printing and transfer, the expression engine,
 * monitoring and logging, and simulator licensing. It also covers the pre-GTIS kernel over J1939,
 * the COM adapters a legacy client uses, and the custom and expression evaluators. CreateKernel
 * builds a fresh ECMServices from the metadata database, XML resources, ICL data folder and PCFG
 * under the repository root, and Connect opens a simulator connection on it; CommonLayerTests
 * reuses both. Each test that needs the device starts it with KernelTests.StartSimulatedEcm and
 * stops it in finally, so the device is released even when an assertion fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using Nemesis;
using NemesisCore;
using Torlalor.INSITE.Kernel.ECMServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.CommunicationServices;
using Torlalor.INSITE.Kernel.DataServices;
using Torlalor.INSITE.Kernel.EvaluatorServices;
using Torlalor.INSITE.Kernel.EvaluatorServices.ExpressionEngine;
using Xunit;
using ConnectionType = Torlalor.INSITE.Kernel.ECMServicesAPI.ConnectionType;

namespace Torlalor.Tests
{
    /// <summary>
    /// The kernel's services as ECMServices hands them out, initialized with the shipped metadata
    /// (123's database and XML resources, 148's PCFG) on the Nemesis simulated ECM.
    /// </summary>
    public class KernelServicesTests
    {
        /// <summary>
        /// Every data path below hangs off the repository root from UpdateManagerTests; being
        /// static readonly, they are resolved once, when the class is first used.
        /// </summary>
        private static readonly string Root = UpdateManagerTests.RepositoryRoot();
        private static readonly string MetadataData = Path.Combine(Root, "123_TorlalorINSITEKernelMetadataServ", "data");
        private static readonly string ConfigFile = Path.Combine(Root, "148_ConfigMetadataCaching", "data", "Sample.pcfg");
        private static readonly string IclDataFolder = Path.Combine(Root, "032_EcuModuleAccess", "data");
        private static readonly string SampleCbf = Path.Combine(Root, "170_NemesisCore", "data", "Sample.cbf");
        private static readonly string SampleImage = Path.Combine(Root, "094_TorlalorINSITEKernel", "data", "Sample.tis");

        /// <summary>
        /// Initialize takes, in order, the SQLite metadata database, the XML resource folder, a
        /// null, the ICL data folder and the PCFG file, then two nulls. Each call builds a new
        /// ECMServices, so each test gets a kernel of its own.
        /// </summary>
        internal static ECMServices CreateKernel()
        {
            var kernel = new ECMServices();
            kernel.Initialize(Path.Combine(MetadataData, "Metadata.SQLite"), Path.Combine(MetadataData, "xml"), null, IclDataFolder, ConfigFile, null, null);
            return kernel;
        }

        internal static IConnection Connect(ECMServices kernel)
        {
            // The connection is added as a simulator connection and only then connected through
            // ISystemConnector with a default SimulatorConnectionConfiguration, so the simulated
            // device must already be started.
            IConnection connection = kernel.Connections.Add(ConnectionType.Simulator, true);
            ((ISystemConnector)connection).Connect(new SimulatorConnectionConfiguration());
            return connection;
        }

        internal static string TempFile(string name)
        {
            // A new GUID-named folder per call keeps the files of different tests and repeated
            // runs apart; nothing here deletes it afterwards.
            string folder = Path.Combine(Path.GetTempPath(), "kernel-services-" + Guid.NewGuid());
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, name);
        }

        [Fact]
        public void MetadataGivesParameterDefinitionsByIdAndByName()
        {
            IMetadataServices metadata = CreateKernel().MetadataServices;
            // 1179649 is 0x00120001, the ENGINE_SPEED that the data tests read as 800; its unit id
            // maps to the short name rpm.
            IParameterDefinition speed = metadata.ParameterDefinitions.GetParameterDefinition(1, 1179649);
            Assert.Equal("ENGINE_SPEED", speed.Name);
            Assert.Equal("rpm", metadata.GetUnitShortNameInEnglish(speed.UnitId));
            Assert.Equal(1310721, metadata.ParameterDefinitions.GetParameterId("ECM_RUN_TIME"));

            // FAN_CONTROL_MODE is defined by the PCFG alone, its values by an enumeration.
            Assert.Equal(1245185, metadata.GetPCFGParameterID("FAN_CONTROL_MODE"));
            IParameterDefinition fan = metadata.ParameterDefinitions.GetParameterDefinition(1, 1245185);
            Assert.Contains("Auto", metadata.Enumerations.GetEnumeration(fan.EnumerationId).DisplayValues.Cast<string>());

            // Unknown ids and names do not throw: a missing definition is null and a missing name
            // maps to id 0, so callers have to check for both.
            Assert.Null(metadata.ParameterDefinitions.GetParameterDefinition(1, 999));
            Assert.Equal(0, metadata.ParameterDefinitions.GetParameterId("NO_SUCH_PARAMETER"));
        }

        [Fact]
        public void AFeatureTheMetadataLacksIsNotListedForTheEcu()
        {
            // Feature 999 is absent from the metadata, so each query about it comes back null,
            // false or without it rather than throwing; ENGINE_SPEED belongs to no feature here
            // either.
            IFeatureDefinitions features = CreateKernel().MetadataServices.FeatureDefinitions;
            Assert.Null(features.GetFeatureDefinition(1, 999));
            Assert.False(features.IsParameterInFeature(1, 999, 1179649));
            Assert.DoesNotContain(999, features.GetFeaturesForECU(1));
            Assert.Empty(features.GetFeaturesForParameter(1, 1179649));
        }

        [Fact]
        public void AFaultDescriptionMissingFromTheDataPackTableIsNull()
        {
            // No data pack is installed here, so the table of descriptions is never loaded.
            Assert.False(CreateKernel().MetadataServices.LoadDataPackFaultInfoXml());
            // With no table loaded, a FaultInformation built from 1 and 0 gives null for
            // description 5 instead of throwing.
            Assert.Null(new Torlalor.INSITE.Kernel.MetadataServices.DataDefinitions.FaultInformation(1, 0).GetDescription(5));
        }

        [Fact]
        public void TheFeatureHierarchyOfAParameterNamesItsFeature()
        {
            ProtocolSimDevice device = KernelTests.StartSimulatedEcm();
            try
            {
                ECMServices kernel = CreateKernel();
                IConnection connection = Connect(kernel);
                IECUDataService data = kernel.GetDataServices(connection.ConnectionId).AddECUDataService(connection.ConnectionId);
                IFeatureDefinitions features = kernel.MetadataServices.FeatureDefinitions;
                // Feature 1 is Idle Speed Control, the name that ends the hierarchy of
                // IDLE_SPEED_SETPOINT (0x00120003, that is 1179651) below, after its FED: prefix.
                Assert.Equal("Idle Speed Control", features.GetFeatureDefinition(1, 1).Name);

                // One parameter of an engine-data feature: the feature follows the parameter's label.
                Assert.Equal(new[] { "L0:", "L0:IDLE_SPEED_SETPOINT", "FED:Idle Speed Control" },
                    features.GetFeaturesHierarchyForParameter(1, 1179651, connection.ConnectionId, 0, data));
            }
            finally
            {
                KernelTests.Stop(device);
            }
        }

        [Fact]
        public void DataServicesReadConvertAndWriteOnASimulatorConnection()
        {
            ProtocolSimDevice device = KernelTests.StartSimulatedEcm();
            try
            {
                ECMServices kernel = CreateKernel();
                IConnection connection = Connect(kernel);
                // The concrete DataServices is needed for SubscribeToParameterWrite and
                // UnSubscribeFromParameterWrite.
                var dataServices = (DataServices)kernel.GetDataServices(connection.ConnectionId);
                IECUDataService data = dataServices.AddECUDataService(connection.ConnectionId);

                // ENGINE_SPEED (0x00120001) has raw value 800 and displays with three decimals as
                // 800.000; FAN_CONTROL_MODE (0x00130001, that is 1245185) displays its enumeration
                // text Auto.
                IParameter speed = data.ReadParameter(0x00120001);
                Assert.Equal(800, speed.RawValueAs<int>());
                Assert.Equal("800.000", speed.DisplayValue);
                Assert.Equal("Auto", data.ReadParameter(0x00130001).DisplayValue);

                // A write listener that unsubscribes while notified leaves the next one called.
                var secondCalled = new ManualResetEventSlim();
                // first is declared null before it is assigned, so the lambda can pass itself to
                // UnSubscribeFromParameterWrite. Removing a listener during notification must not
                // skip the one registered after it, which secondCalled shows.
                Action<int, object, bool> first = null;
                first = (id, value, raw) => dataServices.UnSubscribeFromParameterWrite(connection.ConnectionId, 0, first);
                dataServices.SubscribeToParameterWrite(connection.ConnectionId, 0, first);
                dataServices.SubscribeToParameterWrite(connection.ConnectionId, 0, (id, value, raw) => secondCalled.Set());

                // Writing 750 to IDLE_SPEED_SETPOINT reads back as 750 and notifies the listeners;
                // the wait allows up to five seconds, so notification need not arrive on this
                // thread before the write returns.
                data.WriteParameter(0x00120003, (object)"750", false, false);
                Assert.Equal(750, data.ReadParameter(0x00120003).RawValueAs<int>());
                Assert.True(secondCalled.Wait(5000));

                // An id the simulated ECM lacks does not throw: the parameter comes back with
                // LastReadStatus set to ErrorFromECU.
                Assert.Equal(ECMServicesErrorCodes.ErrorFromECU, data.ReadParameter(0x00999999).LastReadStatus);
            }
            finally
            {
                KernelTests.Stop(device);
            }
        }

        [Fact]
        public void RepeatedDM30AndTableReadsKeepTheirRepeatPeriod()
        {
            var protocol = Torlalor.INSITE.Kernel.ECMServicesCommonTypes.Protocol.Simulator;
            var spns = new List<KeyValuePair<int, int>> { new KeyValuePair<int, int>(0x00120001, 0) };
            // The repeat period passed last, 500 ms, must survive on both request kinds: a DM30
            // read of one SPN pair and a Z-axis table read.
            Assert.Equal(500, RequestFactory.CreateNewRequest(RequestType.DM30MessageRead, null, spns, 1, 0, protocol, false, 500).RequestRepeatPeriod);
            Assert.Equal(500, RequestFactory.CreateNewRequest(RequestType.ZAxisParameterRead, 0x00120001, "TABLE", 2, 2, 1, 0, protocol, false, 500).RequestRepeatPeriod);
        }

        [Fact]
        public void ImageServicesListTheParametersOfASampleImage()
        {
            IImageServices images = CreateKernel().ImageServices;
            // The sample image holds 700 for IDLE_SPEED_SETPOINT (1179651) in its printout. A
            // missing file throws ECMServicesException with FileNotFound rather than returning
            // null.
            IOfflineImageService image = images.Add(SampleImage);
            var printout = new XmlDocument();
            printout.Load(image.TransformImageForPrinting("1"));
            Assert.Equal("700", printout.SelectSingleNode("//Parameter[@ID='1179651']/@Value").Value);
            image.Close();

            Assert.Equal(ECMServicesErrorCodes.FileNotFound, Assert.Throws<ECMServicesException>(() => images.Add(Path.Combine(Root, "no_such.tis"))).ErrorCode);
        }

        [Fact]
        public void TemplateServiceExportsATemplateForPrinting()
        {
            IImageServices images = CreateKernel().ImageServices;
            // The template is copied into a fresh temp folder because CompressFile works on that
            // same path. The plain XML copy is refused with InvalidFileFormat, and the same file
            // is accepted once compressed.
            string template = TempFile("Sample.tmpl");
            File.Copy(Path.Combine(Root, "050_Torlalor", "data", "SampleTemplate.xml"), template);
            Assert.Equal(ECMServicesErrorCodes.InvalidFileFormat, Assert.Throws<ECMServicesException>(() => images.AddTemplateService(template).TransformTemplateForPrinting()).ErrorCode);

            Torlalor.INSITE.Kernel.ImageServicesPreGTIS45.Utilities.CompressFile(template);
            var printout = new XmlDocument();
            printout.Load(images.AddTemplateService(template).TransformTemplateForPrinting());
            // Parameter 1179651 is found under feature 1, and FAN_CONTROL_MODE (1245185) under
            // sub-feature 2.
            Assert.Equal("700", printout.SelectSingleNode("//Feature[@ID='1']//Parameter[@ID='1179651']/@Value").Value);
            Assert.Equal("Auto", printout.SelectSingleNode("//SubFeature[@ID='2']/Parameter[@ID='1245185']/@Value").Value);
        }

        [Fact]
        public void ImageServiceWritesAnImageOfTheSimulatedEcm()
        {
            ProtocolSimDevice device = KernelTests.StartSimulatedEcm();
            try
            {
                ECMServices kernel = CreateKernel();
                IConnection connection = Connect(kernel);
                // 750 is written first so the image, and the printout read from it later, show 750
                // rather than the ECM's starting 700.
                kernel.GetDataServices(connection.ConnectionId).AddECUDataService(connection.ConnectionId).WriteParameter(0x00120003, (object)"750", false, false);

                // An image service belongs to a connection and is pointed at one ECU, here the one
                // at address 0, before CreateImage. Its status events are collected to check that
                // CompleteImage was reported.
                IImageService imageService = kernel.ImageServices.Add(connection.ConnectionId);
                imageService.ECUId = connection.Systems[0].GetECUByAddress(0).Id;
                var sections = new System.Collections.Generic.List<ImageSectionInProcess>();
                imageService.ImageProcessingStatus += (sender, e) => sections.Add(e.SectionInProcess);
                string imageFile = TempFile("Ecm.tis");
                Assert.Equal(ImageCreationResult.Success, imageService.CreateImage(imageFile, "test"));
                Assert.Contains(ImageSectionInProcess.CompleteImage, sections);

                // The written file is read back two ways: the image reader gives ECU type 0 and
                // ENGINE_SPEED 800, and the print transform shows the 750 written above.
                var image = (Torlalor.INSITE.Kernel.INSITEImageReader.IINSITEImageGTIS45)Torlalor.INSITE.Kernel.INSITEImageReader.INSITEImageReader.ImageReader.OpenImage(imageFile);
                Assert.Equal(0, image.ECUType);
                Assert.Equal("800", image.GetParameter("1179649").Value);

                var printout = new XmlDocument();
                printout.Load(kernel.ImageServices.Add(imageFile).TransformImageForPrinting("1"));
                Assert.Equal("750", printout.SelectSingleNode("//Parameter[@ID='1179651']/@Value").Value);
            }
            finally
            {
                KernelTests.Stop(device);
            }
        }

        /// <summary>
        /// Writes the XML to a fresh temp file and compresses it in place, the form the template
        /// services accept, then returns that path.
        /// </summary>
        private static string CompressedTemplate(string templateXml)
        {
            string template = TempFile("Template.tmpl");
            File.WriteAllText(template, templateXml);
            Torlalor.INSITE.Kernel.ImageServicesPreGTIS45.Utilities.CompressFile(template);
            return template;
        }

        [Fact]
        public void TemplateServiceAppliesATemplateToTheSimulatedEcm()
        {
            ProtocolSimDevice device = KernelTests.StartSimulatedEcm();
            try
            {
                ECMServices kernel = CreateKernel();
                IConnection connection = Connect(kernel);
                IECUDataService data = kernel.GetDataServices(connection.ConnectionId).AddECUDataService(connection.ConnectionId);
                // The two writes move IDLE_SPEED_SETPOINT to 750 and FAN_CONTROL_MODE to Off, so a
                // successful transfer shows as both returning to the template's 700 and Auto.
                data.WriteParameter(0x00120003, (object)"750", false, false);
                data.WriteParameter(0x00130001, (object)"Off", true, false);

                IImageService imageService = kernel.ImageServices.Add(connection.ConnectionId);
                imageService.ECUId = connection.Systems[0].GetECUByAddress(0).Id;
                var statuses = new System.Collections.Generic.List<TemplateTransferStatus>();
                imageService.TemplateTransferStatus += (sender, e) => statuses.Add(e.Status);
                IParameterGroup unwritten;
                string template = CompressedTemplate(File.ReadAllText(Path.Combine(Root, "050_Torlalor", "data", "SampleTemplate.xml")));
                // Status events arrive during the transfer and the last must be Succeeded;
                // unwritten stays null when every value was written.
                Assert.Equal(TemplateTransferResult.Success, imageService.TransferTemplateToECU(template, new PasswordsStruct(), out unwritten));

                Assert.Null(unwritten);
                Assert.Equal(TemplateTransferStatus.Succeeded, statuses.Last());
                Assert.Equal(700, data.ReadParameter(0x00120003).RawValueAs<int>());
                Assert.Equal("Auto", data.ReadParameter(0x00130001).DisplayValue);
            }
            finally
            {
                KernelTests.Stop(device);
            }
        }

        [Fact]
        public void TemplateTransferLeavesOutFeaturesTheEcuLacksAndListsTheValuesItCouldNotWrite()
        {
            ProtocolSimDevice device = KernelTests.StartSimulatedEcm();
            try
            {
                ECMServices kernel = CreateKernel();
                IConnection connection = Connect(kernel);
                IImageService imageService = kernel.ImageServices.Add(connection.ConnectionId);
                imageService.ECUId = connection.Systems[0].GetECUByAddress(0).Id;
                IParameterGroup unwritten;

                // Feature 1's setting is no fan control mode, so neither it nor its sub-feature is
                // applied; the ECU has no feature 99, so what it holds does not apply.
                string template = CompressedTemplate(
                    "<Template ModType='0'><Features>" +
                    "<Feature ID='1' EnableId='1245185' V='Turbo'><Parameters><Parameter ID='1179651' V='650' /></Parameters>" +
                    "<SubFeatures><SubFeature ID='2' EnableId='1245185' V='On' /></SubFeatures></Feature>" +
                    "<Feature ID='99' EnableId='1245185' V='On'><Parameters><Parameter ID='1179650' V='90' /></Parameters></Feature>" +
                    "</Features></Template>");
                // The result is still Success when values are left out. unwritten lists 1179651
                // and 1245185, the parameter and enable parameter of feature 1 whose condition did
                // not match, and is sorted before comparing; feature 99's parameter is not listed.
                Assert.Equal(TemplateTransferResult.Success, imageService.TransferTemplateToECU(template, new PasswordsStruct(), out unwritten));
                Assert.Equal(new[] { 1179651, 1245185 }, unwritten.OrderBy(id => id));

                IECUDataService data = kernel.GetDataServices(connection.ConnectionId).AddECUDataService(connection.ConnectionId);
                // Nothing changed on the ECU: the setpoint stays 700 and the fan mode stays Auto,
                // and 0x00120002 (1179650), which feature 99 would have set to 90, stays 85.
                Assert.Equal(700, data.ReadParameter(0x00120003).RawValueAs<int>());
                Assert.Equal("Auto", data.ReadParameter(0x00130001).DisplayValue);
                Assert.Equal(85, data.ReadParameter(0x00120002).RawValueAs<int>());

                // A compressed file whose root is no Template fails with TemplateLoadFailure
                // instead of throwing.
                Assert.Equal(TemplateTransferResult.TemplateLoadFailure, imageService.TransferTemplateToECU(CompressedTemplate("<Image />"), new PasswordsStruct(), out unwritten));
            }
            finally
            {
                KernelTests.Stop(device);
            }
        }

        [Fact]
        public void FormulaEngineEvaluatesFormulasAndConditions()
        {
            double a = 4;
            // Worked: with @a = 4, (4 + 2) * 3 - 15 / 5 = 18 - 3 = 15; with @a = 1, 9 - 3 = 6.
            // ValueNeeded is asked again on each Evaluate, so changing a between calls changes the
            // result.
            var formula = new ExpressionFormula("(@a + 2) * 3 - 1.5e1 / 5");
            formula.ValueNeeded += name => a;
            Assert.Equal(15.0, Convert.ToDouble(formula.Evaluate()));
            a = 1;
            Assert.Equal(6.0, Convert.ToDouble(formula.Evaluate()));

            var condition = new ExpressionCondition("@a < 2 and @b >= 2 or false");
            // Names ending in a get 1 and others get 3: 1 < 2 and 3 >= 2 is true, so the or with
            // false is true.
            condition.ValueNeeded += name => name.EndsWith("a") ? 1 : 3;
            Assert.Equal(true, condition.Evaluate());

            // An unbalanced parenthesis is reported as FormatException; both construction and
            // evaluation run inside the lambda.
            Assert.Throws<FormatException>(() => new ExpressionFormula("(1 + 2").Evaluate());
        }

        [Fact]
        public void FormulaNumbersReadTheSameUnderAGermanCulture()
        {
            System.Globalization.CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // Under de-DE the decimal separator is a comma, yet 1.5 must still read as one and a
            // half, giving 3. The culture is put back in finally so later tests on this thread
            // keep theirs.
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                Assert.Equal(3.0, Convert.ToDouble(new ExpressionFormula("1.5 * 2").Evaluate()));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void MonitorServiceLogsTwoParametersAndAMarker()
        {
            ProtocolSimDevice device = KernelTests.StartSimulatedEcm();
            try
            {
                ECMServices kernel = CreateKernel();
                IConnection connection = Connect(kernel);
                int ecuId = connection.Systems[0].GetECUByAddress(0).Id;
                IMonitorService monitor = kernel.MonitorServices.Add(connection.ConnectionId);
                // Two periodic parameters at 250 ms: ENGINE_SPEED and 0x00140001, ECM_RUN_TIME
                // (1310721), whose ids the log must contain.
                monitor.AddParameter(0x00120001, ecuId, 250, TriggerType.Periodic);
                monitor.AddParameter(0x00140001, ecuId, 250, TriggerType.Periodic);
                monitor.SetSamplingRate(250);
                int updates = 0;
                monitor.RawValueUpdated += (sender, e) => Interlocked.Increment(ref updates);

                string logFile = TempFile("monitor.log");
                monitor.Logger.LogFilePath = logFile;
                // Logging starts before monitoring and stops after it, so the file covers the run
                // and the marker 7 added midway; at least four updates must arrive in about 1.5
                // seconds.
                monitor.Logger.StartLogging();
                monitor.StartMonitoring();
                Thread.Sleep(1000);
                monitor.Logger.AddEventMarker(7);
                Thread.Sleep(500);
                monitor.StopMonitoring();
                monitor.Logger.StopLogging();

                Assert.True(updates >= 4);
                string log = File.ReadAllText(logFile);
                Assert.Contains("ParameterId=\"1179649\"", log);
                Assert.Contains("ParameterId=\"1310721\"", log);
                Assert.Contains("EventId=\"7\"", log);
                // An empty header item name is refused with ArgumentNullException.
                Assert.Throws<ArgumentNullException>(() => monitor.Logger.SetHeaderItem("", "x"));
            }
            finally
            {
                KernelTests.Stop(device);
            }
        }

        [Fact]
        public void SimulatorServiceStaysBehindTheSimulatorsLicence()
        {
            ProtocolSimDevice device = KernelTests.StartSimulatedEcm();
            try
            {
                ECMServices kernel = CreateKernel();
                IConnection connection = Connect(kernel);
                ISimulatorService simulator = kernel.SimulatorServices.Add(connection.ConnectionId);
                // A missing .cbf is reported as FileNotFound, while the existing sample file still
                // fails with NemesisException, the licence check the test name refers to.
                Assert.Equal(ECMServicesErrorCodes.FileNotFound, Assert.Throws<ECMServicesException>(() => simulator.StartSimulation(Path.Combine(Root, "no_such.cbf"), 0)).ErrorCode);
                Assert.Throws<NemesisException>(() => simulator.StartSimulation(SampleCbf, 0));
            }
            finally
            {
                KernelTests.Stop(device);
            }
        }

        [Fact]
        public void PreGtisKernelGivesMetadataDataAndMonitorsOverJ1939()
        {
            ProtocolSimDevice device = KernelTests.StartSimulatedEcm();
            try
            {
                // The pre-GTIS kernel is reached through the same ECMServices but has metadata of
                // its own: 1001 with 1 gives the display name Engine Speed, and unit 1 is rpm.
                IECMServices preGtis = CreateKernel().PreGTISECMServices;
                IMetadataServices metadata = preGtis.MetadataServices;
                Assert.Equal("Engine Speed", metadata.GetParameterDisplayNameInEnglish(1001, 1));
                Assert.Equal("rpm", metadata.GetUnitShortNameInEnglish(1));
                // System information needs the concrete pre-GTIS MetadataServices; system 1 has a
                // primary product id and system 7 reports SystemType 0.
                var systems = ((Torlalor.INSITE.Kernel.MetadataServicesPreGTIS45.MetadataServices)metadata).SystemInformationProvider;
                Assert.Equal("ISX15-CM871", systems.GetSystemInformation(1).PrimaryProductId);
                Assert.Equal(0, systems.GetSystemInformation(7).SystemType);

                IConnection connection = preGtis.Connections.Add(ConnectionType.J1939, true);
                IMonitorService monitor = preGtis.MonitorServices.Add(connection.ConnectionId);
                // Monitoring an added but unconnected J1939 connection throws with
                // ConnectionNotActive; only then is the connection opened with a
                // PhysicalConnectionConfiguration.
                Assert.Equal(ECMServicesErrorCodes.ConnectionNotActive, Assert.ThrowsAny<ECMServicesException>(() => monitor.StartMonitoring()).ErrorCode);
                ((ISystemConnector)connection).Connect(new PhysicalConnectionConfiguration());

                IECUDataService data = preGtis.DataServices.AddECUDataService(connection.ConnectionId);
                Assert.Equal(800, data.ReadParameter(0x00120001).RawValueAs<int>());
                data.WriteParameter(0x00120003, (object)"750", false, false);
                Assert.Equal(750, data.ReadParameter(0x00120003).RawValueAs<int>());
                // IsReadBlocked(0) throws InSiteLocalizedException on this kernel.
                Assert.Throws<Torlalor.INSITE.Kernel.Utilities.InSiteLocalizedException>(() => data.IsReadBlocked(0));

                int ecuId = connection.Systems[0].GetECUByAddress(0).Id;
                monitor.AddParameter(0x00120001, ecuId, 250, TriggerType.Periodic);
                monitor.AddParameter(0x00140001, ecuId, 250, TriggerType.Periodic);
                monitor.SetSamplingRate(250);
                string logFile = TempFile("pregtis.xml");
                monitor.Logger.LogFilePath = logFile;
                monitor.Logger.StartLogging();
                monitor.StartMonitoring();
                Thread.Sleep(1000);
                monitor.Logger.AddEventMarker(3);
                Thread.Sleep(500);
                monitor.StopMonitoring();
                monitor.Logger.StopLogging();
                var log = new XmlDocument();
                log.Load(logFile);
                // The log is XML here, and it must hold at least one element under Samples and the
                // marker's EventId 3.
                Assert.NotEmpty(log.SelectNodes("//Samples/*").Cast<XmlNode>());
                Assert.Contains("EventId=\"3\"", log.OuterXml);
            }
            finally
            {
                KernelTests.Stop(device);
            }
        }

        [Fact]
        public void PreGtisDataServiceReadsArraysAndAGroupOverJ1939()
        {
            ProtocolSimDevice device = KernelTests.StartSimulatedEcm();
            try
            {
                IECMServices preGtis = CreateKernel().PreGTISECMServices;
                IConnection connection = preGtis.Connections.Add(ConnectionType.J1939, true);
                ((ISystemConnector)connection).Connect(new PhysicalConnectionConfiguration());
                IECUDataService data = preGtis.DataServices.AddECUDataService(connection.ConnectionId);

                // Array 0x12 is the ECM's table 0x0012 (ENGINE_SPEED, COOLANT_TEMPERATURE,
                // IDLE_SPEED_SETPOINT); the ECM has no table 0x99.
                var arrays = data.ReadArrays(new System.Collections.Generic.List<int> { 0x12, 0x99 });
                // Each array's items are read by index. Table 0x12 gives 800, 85 and 700 in table
                // order, while 0x99 comes back empty with ErrorFromECU instead of failing the
                // whole call.
                Assert.Equal(new object[] { 800, 85, 700 }, Enumerable.Range(0, arrays[0].Count).Select(arrays[0].Item));
                Assert.Equal(0, arrays[1].Count);
                Assert.Equal(ECMServicesErrorCodes.ErrorFromECU, arrays[1].LastReadStatus);

                // The group keeps the order it was built in, setpoint then speed, so the values
                // read back as 700 then 800.
                IGroup group = data.ReadGroup(new ParameterGroup { 0x00120003, 0x00120001 });
                Assert.Equal(new[] { 700, 800 }, group.Select(parameter => parameter.RawValueAs<int>()));
                Assert.Equal(ECMServicesErrorCodes.NoError, group.LastStatus);
            }
            finally
            {
                KernelTests.Stop(device);
            }
        }

        [Fact]
        public void PreGtisParameterIsShownInTheUnitOfItsDefinition()
        {
            ProtocolSimDevice device = KernelTests.StartSimulatedEcm();
            try
            {
                IECMServices preGtis = CreateKernel().PreGTISECMServices;
                IConnection connection = preGtis.Connections.Add(ConnectionType.J1939, true);
                ((ISystemConnector)connection).Connect(new PhysicalConnectionConfiguration());
                // Pre-GTIS display values have no decimals, unlike the 800.000 the other kernel
                // shows for the same parameter.
                IParameter speed = preGtis.DataServices.AddECUDataService(connection.ConnectionId).ReadParameter(0x00120001);
                Assert.Equal("800", speed.DisplayValue);
                Assert.Equal("rpm", preGtis.MetadataServices.GetUnitShortNameInEnglish(speed.UnitId));

                // The ICL data files convert no units: no family shows another unit than its own.
                bool convertable = true;
                // GetCurrentUnitId clears the ref flag when the definition's unit cannot be
                // converted; the returned unit id is not used.
                Torlalor.INSITE.Kernel.DataServicesPreGTIS45.ValueConverter.GetCurrentUnitId(preGtis.MetadataServices.ParameterDefinitions.GetParameterDefinition(0, 0x00120001), ref convertable);
                Assert.False(convertable);
            }
            finally
            {
                KernelTests.Stop(device);
            }
        }

        [Fact]
        public void PreGtisMonitorRaisesACustomTriggeredValueOnlyWhenItsTriggerMatches()
        {
            ProtocolSimDevice device = KernelTests.StartSimulatedEcm();
            try
            {
                IECMServices preGtis = CreateKernel().PreGTISECMServices;
                IConnection connection = preGtis.Connections.Add(ConnectionType.J1939, true);
                ((ISystemConnector)connection).Connect(new PhysicalConnectionConfiguration());
                IMonitorService monitor = preGtis.MonitorServices.Add(connection.ConnectionId);
                int ecuId = connection.Systems[0].GetECUByAddress(0).Id;

                ICustomTriggerManager triggers = monitor.CustomTriggerManager;
                // One trigger checks ENGINE_SPEED greater than the value 1000, the other
                // IDLE_SPEED_SETPOINT less than the parameter ENGINE_SPEED. Each is listed only
                // under its own parameter, and the second keeps ENGINE_SPEED as its operand.
                int fast = triggers.AddTriggerWithValueCheck(0x00120001, ecuId, CustomTriggerOperator.GreaterThan, 1000);
                int belowSpeed = triggers.AddTriggerWithParameterCheck(0x00120003, ecuId, CustomTriggerOperator.LessThan, 0x00120001);
                Assert.Equal(new[] { fast }, triggers.GetTriggersForParameter(0x00120001, ecuId).Select(trigger => trigger.Id));
                Assert.Equal(0x00120001, triggers.GetTrigger(belowSpeed).OperandParameterId);

                // ENGINE_SPEED (800) is never above 1000; IDLE_SPEED_SETPOINT (700) is below it.
                var raised = new System.Collections.Concurrent.ConcurrentBag<int>();
                monitor.RawValueUpdated += (sender, e) => raised.Add(e.ParameterID);
                // Parameters added with TriggerType.Custom raise RawValueUpdated only while a
                // trigger of theirs holds: 700 < 800 raises the setpoint, and 800 > 1000 never
                // raises the speed. Updates may come from another thread, hence the concurrent
                // bag.
                monitor.AddParameter(0x00120001, ecuId, 100, TriggerType.Custom);
                monitor.AddParameter(0x00120003, ecuId, 100, TriggerType.Custom);
                monitor.StartMonitoring();
                Thread.Sleep(800);
                monitor.StopMonitoring();
                Assert.Contains(0x00120003, raised);
                Assert.DoesNotContain(0x00120001, raised);

                // Removing a trigger drops it both from lookup by id and from lookup by parameter.
                triggers.RemoveTrigger(belowSpeed);
                Assert.Null(triggers.GetTrigger(belowSpeed));
                Assert.Empty(triggers.GetTriggersForParameter(0x00120003, ecuId));
            }
            finally
            {
                KernelTests.Stop(device);
            }
        }

        [Fact]
        public void PreGtisLogNotesAPauseOfMonitoring()
        {
            ProtocolSimDevice device = KernelTests.StartSimulatedEcm();
            try
            {
                IECMServices preGtis = CreateKernel().PreGTISECMServices;
                IConnection connection = preGtis.Connections.Add(ConnectionType.J1939, true);
                ((ISystemConnector)connection).Connect(new PhysicalConnectionConfiguration());
                IMonitorService monitor = preGtis.MonitorServices.Add(connection.ConnectionId);
                monitor.AddParameter(0x00120001, connection.Systems[0].GetECUByAddress(0).Id, 250, TriggerType.Periodic);
                string logFile = TempFile("pause.xml");
                monitor.Logger.LogFilePath = logFile;
                // With AutoWriteFrequency set to 1, monitoring runs, stops for 1.5 seconds and
                // runs again within one logging session; the log must then hold exactly one Pause
                // under Samples.
                monitor.Logger.AutoWriteFrequency = 1;
                monitor.Logger.StartLogging();
                monitor.StartMonitoring();
                Thread.Sleep(500);
                monitor.StopMonitoring();
                Thread.Sleep(1500);
                monitor.StartMonitoring();
                Thread.Sleep(1500);
                monitor.StopMonitoring();
                monitor.Logger.StopLogging();

                var log = new XmlDocument();
                log.Load(logFile);
                Assert.Single(log.SelectNodes("//Samples/Pause").Cast<XmlNode>());
            }
            finally
            {
                KernelTests.Stop(device);
            }
        }

        [Fact]
        public void LegacyClientReadsThroughTheComAdapters()
        {
            ProtocolSimDevice device = KernelTests.StartSimulatedEcm();
            // A GUID in the key name keeps runs apart, and the key is written under
            // HKEY_LOCAL_MACHINE, so the run needs write access there. The finally block deletes
            // the whole tree without throwing if it is absent.
            string keyPath = @"SOFTWARE\Torlalor Tests\Kernel " + Guid.NewGuid();
            try
            {
                using (var key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(keyPath))
                {
                    // The four values carry the same paths CreateKernel passes to Initialize, for
                    // Init to find under keyPath.
                    key.SetValue("MetadataDatabasePath", Path.Combine(MetadataData, "Metadata.SQLite"));
                    key.SetValue("XmlResourcesFolderPath", Path.Combine(MetadataData, "xml"));
                    key.SetValue("ICLDatafilesFolderPath", IclDataFolder);
                    key.SetValue("ConfigFilePath", ConfigFile);
                }
                // The legacy interfaces are embedded interop types: a client binds to them late.
                dynamic services = new ECMServicesAdapter.ECMServicesAdapter();
                ((KSPAPILib.IKernelService)services).Init(keyPath, 0);
                // Before any connection is added, ActiveConnectionID is the string -1.
                Assert.Equal("-1", services.ActiveConnectionID);

                // The COM enums are found by name in the adapter's assembly and their members
                // parsed from strings, then passed as dynamic; CT_NoConnection makes
                // Connections.Add return null.
                Type connectionTypes = typeof(ECMServicesAdapter.ECMServicesAdapter).Assembly.GetType("ECMSERVICESAPILib.ConnectionTypesEnum");
                dynamic connection = services.Connections.Add((dynamic)Enum.Parse(connectionTypes, "CT_Simulator"));
                connection.Connect("");
                Assert.True(connection.IsConnected);
                Assert.Null(services.Connections.Add((dynamic)Enum.Parse(connectionTypes, "CT_NoConnection")));

                Type readTypes = typeof(ECMServicesAdapter.ECMServicesAdapter).Assembly.GetType("ECMSERVICESAPILib.ReadTypesEnum");
                dynamic data = services.DataServices.Add(connection.ID);
                // Ids are passed as decimal strings. 1179649 displays 800.000 as on the kernel,
                // while the unknown 10065305 returns a result whose ReadStatus is ErrorFromECU as
                // an int.
                Assert.Equal("800.000", data.Read("1179649", (dynamic)Enum.Parse(readTypes, "NO_READ_TYPE")).DisplayValue);
                Assert.Equal((int)ECMServicesErrorCodes.ErrorFromECU, data.Read("10065305", (dynamic)Enum.Parse(readTypes, "NO_READ_TYPE")).ReadStatus);
            }
            finally
            {
                Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(keyPath, false);
                KernelTests.Stop(device);
            }
        }

        [Fact]
        public void CustomEvaluatorsReadAndWriteNonStandardParametersThroughTheDataService()
        {
            ProtocolSimDevice device = KernelTests.StartSimulatedEcm();
            try
            {
                ECMServices kernel = CreateKernel();
                IConnection connection = Connect(kernel);
                var dataServices = (DataServices)kernel.GetDataServices(connection.ConnectionId);
                IECUDataService data = dataServices.AddECUDataService(connection.ConnectionId);
                // The evaluator services are wired by hand to the kernel's metadata, connections,
                // connector, data services and parameter factory; the two nulls are passed as they
                // stand.
                IEvaluatorServices evaluators = new EvaluatorServices();
                evaluators.Initialize(kernel.MetadataServices, null, null, kernel.Connections,
                    ((ICommunicationServices)kernel.CommunicationServices).Connector, dataServices, dataServices.ParameterFactory);
                INonStandardEntityEvaluator nonStandard = evaluators.GetNonStandardEntityEvaluator(connection.ConnectionId);

                // The field action tool's state SEC_KEY, kept in the ECM parameter at its EEPROM location.
                Assert.Equal(1, nonStandard.Evaluate(data, 0, 1245186, NonStandardEntityUserAction.Read).RawValueAs<int>());
                // Create with value 7 stores into ECM parameter 0x00130002 (1245186), which then
                // reads 7 both directly and through FieldActionTool, with no unread parameters.
                nonStandard.Evaluate(data, 0, 1245186, NonStandardEntityUserAction.Create, 7);
                Assert.Equal(7, data.ReadParameter(0x00130002).RawValueAs<int>());
                var fieldActionTool = new Torlalor.INSITE.Kernel.CustomEvaluators.FieldActionTool();
                fieldActionTool.Initialize(data, 0);
                IList<int> unread;
                Assert.Equal(7, fieldActionTool.ReadAllParameters(out unread).Single().ValueAs<int>());
                Assert.Empty(unread);

                // The master password state (customer information); FAN_CONTROL_MODE is no
                // evaluator's entity.
                IList<int> failed;
                // The list form collects the ids it cannot evaluate in failed instead of throwing,
                // while the single-id form throws NonStandardEntityNotFound for the same
                // FAN_CONTROL_MODE.
                IList<IParameter> states = nonStandard.Evaluate(data, 0, new List<int> { 1020267, 1245185 }, NonStandardEntityUserAction.Read, out failed);
                Assert.Equal(1, states.Single().RawValueAs<int>());
                Assert.Equal(new[] { 1245185 }, failed);
                Assert.Equal(ECMServicesErrorCodes.NonStandardEntityNotFound,
                    Assert.Throws<ECMServicesException>(() => nonStandard.Evaluate(data, 0, 1245185, NonStandardEntityUserAction.Read)).ErrorCode);
            }
            finally
            {
                KernelTests.Stop(device);
            }
        }

        [Fact]
        public void ExpressionsEvaluatorEvaluatesQueuedExpressionsOverParameterValues()
        {
            ProtocolSimDevice device = KernelTests.StartSimulatedEcm();
            try
            {
                ECMServices kernel = CreateKernel();
                IConnection connection = Connect(kernel);
                IECUDataService data = kernel.GetDataServices(connection.ConnectionId).AddECUDataService(connection.ConnectionId);
                // The evaluator reads through the connector's reader for this connection and
                // resolves names through a ConfigMetadataProvider on the PCFG; the leading null
                // and 0 are passed as they stand.
                var evaluator = new Torlalor.JALNOTEC.Kernel.EvaluatorServices.ExpressionsEvaluator(null, 0,
                    ((ICommunicationServices)kernel.CommunicationServices).Connector.GetReader(connection.ConnectionId), data,
                    new Torlalor.INSITE.Kernel.ConfigMetadata.ConfigMetadataProvider(ConfigFile));
                // @ENGINE_SPEED names a parameter and @$1179651 refers to IDLE_SPEED_SETPOINT by
                // id, so 800 + 700 = 1500. Expressions are only queued until EvaluateAll, which
                // sets LastEvaluatedValue on each.
                var sum = new Expression(0, "@ENGINE_SPEED + @$1179651");
                var unknown = new Expression(0, "@10065305 * 2");
                evaluator.AddExpressionToEvaluate(sum);
                evaluator.AddExpressionToEvaluate(unknown);
                evaluator.EvaluateAll();

                Assert.Equal(1500.0, sum.LastEvaluatedValue);
                // A parameter the ECU does not know reads as no number, and an operation on it gives 0.
                Assert.Equal(0.0, unknown.LastEvaluatedValue);
            }
            finally
            {
                KernelTests.Stop(device);
            }
        }

        [Fact]
        public void ConfigMetadataProviderLeavesNoFileBehindATemporaryPcfgPath()
        {
            // The temporary path ends in .pcfg, and no file exists at that path with the extension
            // removed.
            string path = new Torlalor.INSITE.Kernel.ConfigMetadata.ConfigMetadataProvider(ConfigFile).GetTemporaryPCFGFilePath();
            Assert.EndsWith(".pcfg", path);
            Assert.False(File.Exists(path.Substring(0, path.Length - ".pcfg".Length)));
        }

        [Fact]
        public void LegacyClientSuspendsAndResumesItsConnectionAndAddsASecondDataService()
        {
            ProtocolSimDevice device = KernelTests.StartSimulatedEcm();
            try
            {
                var adapter = new ECMServicesAdapter.ECMServicesAdapter();
                adapter.Initialize(Path.Combine(MetadataData, "Metadata.SQLite"), Path.Combine(MetadataData, "xml"), null, IclDataFolder, ConfigFile, null, null);
                adapter.InitializeECMServicesProperties();
                dynamic services = adapter;
                Type connectionTypes = typeof(ECMServicesAdapter.ECMServicesAdapter).Assembly.GetType("ECMSERVICESAPILib.ConnectionTypesEnum");
                dynamic connection = services.Connections.Add((dynamic)Enum.Parse(connectionTypes, "CT_Simulator"));
                connection.Connect("");
                // The legacy connection's ID is a string; parsing it finds the kernel connection
                // behind it, whose status events record each suspend and resume.
                IConnection kernelConnection = ((ECMServices)adapter).Connections.Get(int.Parse(connection.ID));
                var statuses = new List<ConnectionStatus>();
                kernelConnection.ConnectionStatusChanged += (sender, e) => statuses.Add(e.Status);

                // CloseCLIPSession suspends the connection. ReconnectToPreviousSession, given
                // session XML and the primary ECU id, and ReestablishCommunication each resume it,
                // so four changes arrive in this order.
                connection.CloseCLIPSession();
                connection.ReconnectToPreviousSession("<Session />", kernelConnection.Systems[0].PrimaryECUId.ToString());
                connection.CloseCLIPSession();
                connection.ReestablishCommunication("", "", false);
                Assert.Equal("ConnectionSuspended ConnectionResumed ConnectionSuspended ConnectionResumed", string.Join(" ", statuses));

                Type readTypes = typeof(ECMServicesAdapter.ECMServicesAdapter).Assembly.GetType("ECMSERVICESAPILib.ReadTypesEnum");
                dynamic data = services.DataServices.Add(connection.ID);
                // ENGINE_SPEED has no dependencies. GetNewDataService adds a second data service
                // that reads like the first, bringing the collection's count to 2.
                Assert.Equal(0, data.CheckDependencies("1179649", (dynamic)Enum.Parse(readTypes, "NO_READ_TYPE")).Count);
                dynamic second = data.GetNewDataService();
                Assert.Equal("800.000", second.Read("1179649", (dynamic)Enum.Parse(readTypes, "NO_READ_TYPE")).DisplayValue);
                Assert.Equal(2, services.DataServices.Count);

                // The legacy connection follows its kernel connection: no system once disconnected.
                connection.Disconnect();
                Assert.Null(connection.System);
            }
            finally
            {
                KernelTests.Stop(device);
            }
        }
    }
}
