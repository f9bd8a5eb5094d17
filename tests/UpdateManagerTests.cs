/*
 * Tests drive the update manager's parts in one process against the repository's sample
 * definitions: the update check on a local folder and on a local HTTP server, the update process
 * window, the update service's installer and schedulers, and the PushApp controller and push
 * manager, some of them over IPC. xUnit builds a new instance per test, so the constructor sets up
 * a fresh temp install folder with two old sample files and points the registry at it. Dispose
 * removes that folder, the registry key, the copied definitions file and a remoting test switch.
 * Test parallelization is off for the assembly because the tests share the settings folder,
 * registry keys, static settings, IPC channel names and RemotingProvider's static switches.
 * Private state is read and set by reflection, and windows are driven on their own threads while
 * timers press their buttons.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading;
using Timer = System.Threading.Timer;
using System.Windows.Forms;
using Microsoft.Win32;
using Torlalor.Stubs;
using Torlalor.UpdateManager;
using Torlalor.UpdateManager.Errors;
using Torlalor.UpdateManager.PushApp;
using Torlalor.UpdateManager.PushLib;
using Torlalor.UpdateManager.Remoting;
using Torlalor.UpdateManager.UpdateModel;
using Torlalor.UpdateManager.UpdateModel.Xml;
using Torlalor.UpdateManager.UpdateProcess;
using Torlalor.UpdateManager.UpdateService;
using Torlalor.UpdateManager.Utilities;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Torlalor.Tests
{
    /// <summary>
    /// The Update Manager's jobs: the update check on the sample definitions (local folder and
    /// HTTP server), the update process window that downloads and installs, the update service's
    /// installer over IPC, and the PushApp over IPC. All share the settings folder and registry.
    /// </summary>
    public class UpdateManagerTests : IDisposable
    {
        /// <summary>
        /// The prefix the local UpdateServer listens on; every file location the server check
        /// returns must start with it.
        /// </summary>
        private const string ServerPrefix = "http://127.0.0.1:8147/";
        private static readonly string Samples = Path.Combine(RepositoryRoot(), "147_TorlalorUpdateManager", "samples");
        /// <summary>
        /// A GUID in "N" form (32 hex digits, no hyphens) gives each test instance its own folder
        /// under the temp path; Dispose deletes it recursively, and CopyOfSamples and several jobs
        /// write below it.
        /// </summary>
        private readonly string insiteFolder = Path.Combine(Path.GetTempPath(), "INSITE-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// Runs before each test. CreateDirectory does nothing for a folder that already exists, so
        /// the shared settings and download folders persist between tests.
        /// </summary>
        public UpdateManagerTests()
        {
            Directory.CreateDirectory(UpdateManagerConstants.SettingsFolder);
            Directory.CreateDirectory(UpdateManagerConstants.DownloadDirectory);
            // An installed INSITE 9 whose two sample files are older than the updates.
            Directory.CreateDirectory(Path.Combine(insiteFolder, "CIMData"));
            // The product's sp.xml comes from the samples, while the two CIMData files are written
            // here.
            File.Copy(Path.Combine(Samples, "INSITE", "sp.xml"), Path.Combine(insiteFolder, "sp.xml"));
            foreach (string name in new[] { "Sample1.txt", "Sample2.txt" })
            {
                string file = Path.Combine(insiteFolder, "CIMData", name);
                // This "old" content is what the hash-mismatch test expects to find after its
                // failed install.
                File.WriteAllText(file, "old");
                File.SetLastWriteTime(file, new DateTime(2020, 1, 1));
            }
            // The install folder is written with a trailing separator into the key tree that
            // Dispose removes.
            Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Torlalor\INSITE\CIMContextMenu", "PSExec Path", insiteFolder + Path.DirectorySeparatorChar);
            // UpdateProvider.ProductList is static; replacing it drops products an earlier test
            // added, such as the one the network-copy test registers under "{P}".
            UpdateProvider.ProductList = new Dictionary<string, Product>();
        }

        /// <summary>
        /// Undoes the constructor. DeleteSubKeyTree with false does not throw when the key is
        /// missing, and File.Delete does not throw for a missing file, so this also works after
        /// tests that never copied the definitions.
        /// </summary>
        public void Dispose()
        {
            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Torlalor\INSITE", false);
            Directory.Delete(insiteFolder, true);
            File.Delete(Path.Combine(UpdateManagerConstants.SettingsFolder, UpdateManagerConstants.UpdatesDefinitionLocation));
            // Turns off the switch that RegisterUpdateInstaller and the PushApp IPC test turn on.
            RemotingProvider._runningUnderTestEnvironment = false;
        }

        /// <summary>
        /// Walks up from the test assembly's folder to the first ancestor holding a ".ci" folder;
        /// NemesisTests uses it too. TrimEnd drops a trailing separator so GetDirectoryName moves
        /// up one level. With no such ancestor, GetDirectoryName eventually returns null and
        /// Path.Combine throws ArgumentNullException.
        /// </summary>
        internal static string RepositoryRoot()
        {
            string folder = Path.GetDirectoryName(typeof(UpdateManagerTests).Assembly.Location);
            while (!Directory.Exists(Path.Combine(folder, ".ci")))
            {
                folder = Path.GetDirectoryName(folder.TrimEnd(Path.DirectorySeparatorChar));
            }
            return folder;
        }

        private static List<Update> CheckLocalFolder(string folder, out List<string> failed)
        {
            // Checks every product type with the folder as the update location; failed receives
            // the products whose check failed, while the others still yield updates.
            return UpdateProvider.GetAvailableUpdates(new UpdateRequest(ProductTypes.All, folder, false, false), out failed);
        }

        [Fact]
        public void UpdateCheck_FindsOneUpdateForEachProductInALocalFolder()
        {
            List<Update> updates = CheckLocalFolder(Path.Combine(Samples, "local"), out List<string> failed);

            Assert.Empty(failed);
            // Each update found must be a ParentUpdate with exactly one child, as Single requires;
            // the names are sorted so the order of products does not matter.
            Assert.Equal(new[] { "Sample1.txt", "Sample2.txt" }, updates.Cast<ParentUpdate>().Select(u => u.ChildUpdates.Single().PrimaryFile.FileName).OrderBy(n => n));
        }

        [Fact]
        public void UpdateCheck_FindsTheUpdatesOnTheUpdateServer()
        {
            // Each Internet-location test first copies the internet sample's definitions file into
            // the settings folder, overwriting an earlier copy; Dispose deletes it.
            File.Copy(Path.Combine(Samples, "internet", UpdateManagerConstants.UpdatesDefinitionLocation), Path.Combine(UpdateManagerConstants.SettingsFolder, UpdateManagerConstants.UpdatesDefinitionLocation), true);
            // The server serves the internet samples only inside the using block, so the check
            // must finish within it.
            using (new UpdateServer(Path.Combine(Samples, "internet"), ServerPrefix))
            {
                List<Update> updates = UpdateProvider.GetAvailableUpdates(new UpdateRequest(ProductTypes.All, UpdateLocation.Internet, false, false), out List<string> failed);

                Assert.Empty(failed);
                // Two parent updates, one for each sample product.
                Assert.Equal(2, updates.Count);
                Assert.All(updates.Cast<ParentUpdate>().SelectMany(u => u.ChildUpdates), u => Assert.StartsWith(ServerPrefix, u.PrimaryFile.Location));
            }
        }

        [Fact]
        public void UpdateCheck_RejectsDefinitionsThatAreMalformedOrChangedAfterSigning()
        {
            // The check runs on a copy so the repository samples stay untouched.
            string folder = CopyOfSamples("local");
            string definitions = Path.Combine(folder, UpdateProvider.DefinitionsFileName);

            // Changing one string after signing must fail signature validation, while the
            // truncated XML below must fail parsing; the two error numbers tell the cases apart.
            File.WriteAllText(definitions, File.ReadAllText(definitions).Replace("Sample updates", "Other updates"));
            ErrorException changed = Assert.Throws<ErrorException>(() => CheckLocalFolder(folder, out _));
            File.WriteAllText(definitions, "<UpdateDefinitions><UpdateDefinition>");
            ErrorException malformed = Assert.Throws<ErrorException>(() => CheckLocalFolder(folder, out _));

            Assert.Equal((int)ModelErrors.DefinitionXMLSignatureValidationFailed, changed.ErrorNumber);
            Assert.Equal((int)ModelErrors.ParserExceptionOccurred, malformed.ErrorNumber);
        }

        [Fact]
        public void UpdateCheck_ReportsAProductWhoseUpdateFileIsBrokenAndKeepsTheOther()
        {
            string folder = CopyOfSamples("local");
            // Only Product2's update file is broken, so Product1's update survives and the failed
            // list names just one product.
            File.WriteAllText(Path.Combine(folder, "Product2", "Updates.xml"), "<Updates>");

            List<Update> updates = CheckLocalFolder(folder, out List<string> failed);

            Assert.Equal("Sample1.txt", updates.Cast<ParentUpdate>().Single().ChildUpdates.Single().PrimaryFile.FileName);
            Assert.Equal(new[] { "INSITE" }, failed);
        }

        /// <summary>
        /// Copies one sample tree into the test's own folder, keeping relative paths: for example
        /// Samples/local/Product2/Updates.xml becomes target/Product2/Updates.xml, since the
        /// Substring drops the source root and its separator. File.Copy does not overwrite, so a
        /// second call in the same test would throw.
        /// </summary>
        private string CopyOfSamples(string kind)
        {
            string target = Path.Combine(insiteFolder, "samples");
            foreach (string file in Directory.GetFiles(Path.Combine(Samples, kind), "*", SearchOption.AllDirectories))
            {
                string copy = Path.Combine(target, file.Substring(Path.Combine(Samples, kind).Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            return target;
        }

        /// <summary>Registers the service's installer over IPC as UpdateService.OnStart does.</summary>
        private static IpcChannel RegisterUpdateInstaller(UpdateInstaller installer)
        {
            // A named IPC server channel with the service's channel and port names and a binary
            // formatter sink.
            IpcChannel channel = new IpcChannel(new Hashtable { ["name"] = RemotingConstants.ServiceChannelName, ["portName"] = RemotingConstants.ServicePortName }, null, new BinaryServerFormatterSinkProvider());
            // RegisterChannel throws a RemotingException when a channel of the same name is
            // already registered, so every caller unregisters in a finally block.
            ChannelServices.RegisterChannel(channel, false);
            // Marshal publishes this very instance, so the test keeps a reference to the object
            // the client calls.
            RemotingServices.Marshal(installer, RemotingConstants.UpdateInstallerName);
            // RemotingProvider asks the Windows service manager, which Mono lacks: the code's own test switches answer instead.
            RemotingProvider._runningUnderTestEnvironment = true;
            RemotingProvider._isServiceRunningTest = true;
            return channel;
        }

        /// <summary>
        /// The served object is disconnected before its channel is unregistered; each IPC test
        /// calls this in its finally block.
        /// </summary>
        private static void Unregister(IpcChannel channel, MarshalByRefObject served)
        {
            RemotingServices.Disconnect(served);
            ChannelServices.UnregisterChannel(channel);
        }

        [Fact]
        public void UpdateService_InstallerInstallsAnUpdateForAClientOverIpc()
        {
            string source = Path.Combine(insiteFolder, "new.txt");
            File.WriteAllText(source, "new");
            // The installer is to copy new.txt from LocalDirectory over the installed Sample1.txt,
            // which holds "old".
            FileUpdate update = new FileUpdate { Name = "file", LocalDirectory = insiteFolder + Path.DirectorySeparatorChar, PrimaryFile = new FileInformation { FileName = "new.txt" }, DestinationFileName = Path.Combine(insiteFolder, "CIMData", "Sample1.txt") };
            UpdateInstaller installer = new UpdateInstaller();
            IpcChannel channel = RegisterUpdateInstaller(installer);
            try
            {
                UpdateResult result;
                int returnCode;
                // The client proxy is disposed right after the call; the assertions run on the
                // saved result.
                using (IUpdateInstaller client = RemotingProvider.GetProvider<IUpdateInstaller>())
                {
                    result = client.InstallUpdate(update, out returnCode);
                }

                Assert.Equal(UpdateResult.Success, result);
                // The destination now holds the source's "new" content.
                Assert.Equal("new", File.ReadAllText(update.DestinationFileName));
            }
            finally
            {
                Unregister(channel, installer);
            }
        }

        [Fact]
        public void UpdateService_StartGateWithoutTheZlibLibrariesRegistersNothing()
        {
            UpdateService service = new UpdateService();
            // Started with no arguments and a fresh callback proxy.
            service.OnStart(new string[0], new Torlalor.UpdateManager.UpdateServiceShared.UpdateServiceCallbackProxy());

            // The start gate is expected to stop before the service channel is registered.
            Assert.DoesNotContain(ChannelServices.RegisteredChannels, c => c.ChannelName == RemotingConstants.ServiceChannelName);
        }

        [Fact]
        public void UpdateService_StartGateWithTheZlibLibraryButNotItsAssembliesFailsTheStart()
        {
            // Deployed where OnStart looks (a relative name under Mono, whose Program Files folder is empty).
            string zlib = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86), "Torlalor\\UpdateManager\\zlibwapi.dll");
            // An empty file is enough to make the library exist where OnStart looks; the finally
            // block deletes it.
            File.WriteAllText(zlib, string.Empty);
            try
            {
                UpdateService service = new UpdateService();

                // The gate's SystemException, or the NotSupportedException of a dynamic assembly's Location where one is loaded.
                Assert.ThrowsAny<SystemException>(() => service.OnStart(new string[0], new Torlalor.UpdateManager.UpdateServiceShared.UpdateServiceCallbackProxy()));
            }
            finally
            {
                File.Delete(zlib);
            }
        }

        [Fact]
        public void UpdateService_PushSchedulerFirstRunKeepsTheDefaultFrequencyOfThreeDays()
        {
            // Settings.Default is one shared instance, so the values set here carry into later
            // tests in this process.
            var settings = Torlalor.UpdateManager.UpdateService.Properties.Settings.Default;
            settings.FirstPushRun = true;
            settings.PushFrequency = TimeSpan.FromDays(3);
            using (PushScheduler scheduler = new PushScheduler())
            {
                // LoadSettings handles the first run: it clears FirstPushRun and leaves the
                // frequency set above.
                scheduler.LoadSettings();

                // The first run sets a last check in the past days and ends; the settings stay.
                Assert.Equal(TimeSpan.FromDays(3), scheduler.Frequency);
                Assert.False(settings.FirstPushRun);
            }
        }

        [Fact]
        public void UpdateService_StopAfterTheStartGateRegisteredNothingEndsCleanly()
        {
            UpdateService service = new UpdateService();
            service.OnStart(new string[0], new Torlalor.UpdateManager.UpdateServiceShared.UpdateServiceCallbackProxy());

            // The test passes if OnStop returns without throwing after a start that registered
            // nothing.
            service.OnStop();
        }

        [Fact]
        public void UpdateService_SchedulerFirstRunImportsTheRegistryScheduleWithThreePostponements()
        {
            var settings = Torlalor.UpdateManager.UpdateService.Properties.Settings.Default;
            // With FirstRun set, LoadSettings takes the schedule from the registry values below.
            settings.FirstRun = true;
            // A daily check at 10:30, as an installer writes it (DWORD values).
            string key = @"HKEY_LOCAL_MACHINE\SOFTWARE\Torlalor\UM";
            // Registry.SetValue stores an int as a REG_DWORD, so the enum is written as its
            // number.
            Registry.SetValue(key, "ScheduleType", (int)ScheduleType.Daily);
            Registry.SetValue(key, "Hour", 10);
            Registry.SetValue(key, "Minute", 30);
            Registry.SetValue(key, "AutomaticallyInstallUpdates", 1);
            Registry.SetValue(key, "CountDownTime", 30);
            try
            {
                using (UpdateScheduler scheduler = new UpdateScheduler())
                {
                    scheduler.LoadSettings();
                    // One delay request of each kind; the asserts below expect each attempt
                    // counter to read 3 afterwards.
                    scheduler.RestartDelayNotification(TimeSpan.FromHours(1));
                    scheduler.AppRunningDelayNotification(TimeSpan.FromHours(1));
                    // The scheduler is stopped before the checks, inside the using block that
                    // disposes it.
                    scheduler.Stop();

                    Assert.Equal(ScheduleType.Daily, scheduler.Schedule.Type);
                    Assert.Equal(10, scheduler.Schedule.Hour);
                    Assert.True(scheduler.Schedule.AutomaticallyInstallUpdates);
                    Assert.Equal(3, scheduler.RestartDelayedAttempts);
                    Assert.Equal(3, scheduler.AppRunningDelayedAttempts);
                }
            }
            finally
            {
                // The key is removed even when an assert fails, so a later first run does not find
                // it.
                Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Torlalor\UM", false);
            }
        }

        [Fact]
        public void UpdateProcess_DownloadsVerifiesAndInstallsTheUpdatesFromTheServer()
        {
            File.Copy(Path.Combine(Samples, "internet", UpdateManagerConstants.UpdatesDefinitionLocation), Path.Combine(UpdateManagerConstants.SettingsFolder, UpdateManagerConstants.UpdatesDefinitionLocation), true);
            UpdateInstaller installer = new UpdateInstaller();
            IpcChannel channel = RegisterUpdateInstaller(installer);
            try
            {
                using (new UpdateServer(Path.Combine(Samples, "internet"), ServerPrefix))
                {
                    // The user picks the files of the groups the check found, as the Update Manager's list offers them.
                    List<Update> files = UpdateProvider.GetAvailableUpdates(new UpdateRequest(ProductTypes.All, UpdateLocation.Internet, false, false), out _)
                        .Cast<ParentUpdate>().SelectMany(group => group.ChildUpdates).ToList();
                    // The selected files run through the update process window, with the installer
                    // served over IPC above; the returned text is the status shown on completion.
                    string status = RunUpdateProcess(files);

                    // The status must be the localized finished message, not the partial-failure
                    // one.
                    Assert.Equal(Torlalor.UpdateManager.Localization.Strings.InstallationFinishedMessage, status);
                    // The installation history file records both updates by name.
                    string history = File.ReadAllText(Path.Combine(UpdateManagerConstants.SettingsFolder, UpdateManagerConstants.InstallationHistoryFile));
                    Assert.Contains("Sample file 1", history);
                    Assert.Contains("Sample file 2", history);
                    // Each installed file must hold the content served for its product, replacing
                    // the "old" text.
                    Assert.Equal(File.ReadAllText(Path.Combine(Samples, "internet", "Product1", "Sample1.txt")), File.ReadAllText(Path.Combine(insiteFolder, "CIMData", "Sample1.txt")));
                    Assert.Equal(File.ReadAllText(Path.Combine(Samples, "internet", "Product2", "Sample2.txt")), File.ReadAllText(Path.Combine(insiteFolder, "CIMData", "Sample2.txt")));
                }
            }
            finally
            {
                Unregister(channel, installer);
            }
        }

        [Fact]
        public void UpdateProcess_RejectsADownloadWhoseHashDoesNotMatchAndInstallsNothing()
        {
            File.Copy(Path.Combine(Samples, "internet", UpdateManagerConstants.UpdatesDefinitionLocation), Path.Combine(UpdateManagerConstants.SettingsFolder, UpdateManagerConstants.UpdatesDefinitionLocation), true);
            using (new UpdateServer(Path.Combine(Samples, "internet"), ServerPrefix))
            {
                Update file = UpdateProvider.GetAvailableUpdates(new UpdateRequest(ProductTypes.All, UpdateLocation.Internet, false, false), out _)
                    .Cast<ParentUpdate>().SelectMany(group => group.ChildUpdates).First();
                file.PrimaryFile.SHA1Hash = new string('0', 40);

                // Only the one file with the altered hash is processed.
                string status = RunUpdateProcess(new List<Update> { file });

                // The hash mismatch ends in the partial-failure status.
                Assert.Equal(Torlalor.UpdateManager.Localization.Strings.SomeUpdatesFailedMessage, status);
                // The installed file still holds the "old" content written by the constructor.
                Assert.Equal("old", File.ReadAllText(Path.Combine(insiteFolder, "CIMData", file.PrimaryFile.FileName)));
            }
        }

        [Fact]
        public void UpdateProcess_StartsAgainOnceTheFirstRunHasFinished()
        {
            File.Copy(Path.Combine(Samples, "internet", UpdateManagerConstants.UpdatesDefinitionLocation), Path.Combine(UpdateManagerConstants.SettingsFolder, UpdateManagerConstants.UpdatesDefinitionLocation), true);
            using (new UpdateServer(Path.Combine(Samples, "internet"), ServerPrefix))
            {
                Update file = UpdateProvider.GetAvailableUpdates(new UpdateRequest(ProductTypes.All, UpdateLocation.Internet, false, false), out _)
                    .Cast<ParentUpdate>().SelectMany(group => group.ChildUpdates).First();
                file.PrimaryFile.SHA1Hash = new string('0', 40);
                // One manager serves both runs; RunUpdateProcess adds a fresh
                // UpdateProcessFinished handler to it each time.
                UpdateProcessManager manager = new UpdateProcessManager();

                Assert.Equal(Torlalor.UpdateManager.Localization.Strings.SomeUpdatesFailedMessage, RunUpdateProcess(new List<Update> { file }, manager));
                // The second run must reach the same status, so the manager has to accept a new
                // process once the first has finished.
                Assert.Equal(Torlalor.UpdateManager.Localization.Strings.SomeUpdatesFailedMessage, RunUpdateProcess(new List<Update> { file }, manager));
            }
        }

        [Fact]
        public void Update_TargetVersionRulesMatchListsRangesAndWildcards()
        {
            Update update = new Update();

            // An empty rule applies to any version.
            Assert.True(update.TargetProductUpdateApplies(string.Empty, "9.0.0.0"));
            // A comma list matches when one entry equals the version.
            Assert.True(update.TargetProductUpdateApplies("8.0.0.0,9.0.0.0", "9.0.0.0"));
            Assert.True(update.TargetProductUpdateApplies("8.5.*-9.*", "9.0.0.0"));
            Assert.False(update.TargetProductUpdateApplies("7.0-8.0", "9.0.0.0"));
            Assert.True(update.TargetProductUpdateApplies("9.*", "9.1.2.3"));
            // A wildcard fixes the leading parts, so "8.*" does not match a 9.x version.
            Assert.False(update.TargetProductUpdateApplies("8.*", "9.1.2.3"));
        }

        [Fact]
        public void Update_TargetVersionListMatchesWholeVersionsAndAnOpenRangeEnd()
        {
            Update update = new Update();

            Assert.False(update.TargetProductUpdateApplies("9.0.0.10,8.0.0.0", "9.0.0.1"));
            Assert.True(update.TargetProductUpdateApplies("8.0.0.0-9.**", "9.1.2.3"));
        }

        [Fact]
        public void GenericProduct_NotInstalledTakesAnUpdateOfAnyVersion()
        {
            // A product whose installation is not found (no detection in its definition).
            Assert.True(new GenericProduct().UpdateApplies(new Update { CurrentProductVersion = "1.0.0.0" }));
        }

        [Fact]
        public void GenericProduct_FileMissingBelowItsSpecialFolderIsNotInstalled()
        {
            ProductXmlDefinition definition = new ProductXmlDefinition();
            // Detects the installation by a file path relative to a special folder.
            definition.InstalledVerInformation.productRegInfo.ProductVersionDetection = CheckType.EnvironmentVariableCheck;
            definition.InstalledVerInformation.productRegInfo.EnvironmentVariable = SpecialFolders.CommonApplicationData;
            // The GUID keeps the folder below CommonApplicationData from existing.
            definition.InstalledVerInformation.productRegInfo.RelativeFilePath = Path.Combine("Missing-" + Guid.NewGuid().ToString("N"), "App.exe");
            GenericProduct product = new GenericProduct(definition);

            Assert.False(product.IsInstalled());
            // A product that is not found reports the literal "Not Installed" as its version.
            Assert.Equal("Not Installed", product.GetInstalledVersion());
        }

        [Fact]
        public void GenericProduct_LockHoldsEveryMutexOrNoneAfterTheRunningCheck()
        {
            // GUID-based names keep these mutexes from clashing with any other run.
            string first = "GP-" + Guid.NewGuid().ToString("N"), second = "GP-" + Guid.NewGuid().ToString("N");
            ProductXmlDefinition definition = new ProductXmlDefinition();
            // The product counts as running through these two named mutexes.
            definition.InstalledVerInformation.ProgramRunningIdentifier = new List<string> { first, second };
            GenericProduct product = new GenericProduct(definition);
            bool running = true, locked = false, createdNew;
            // Each call runs on a thread that then ends: under Mono a named mutex outlives its closed
            // handles while the thread that owns it runs.
            Action<Action> onThread = call => { Thread thread = new Thread(() => call()); thread.Start(); thread.Join(); };

            // Not running: the lock that follows the check holds the product's mutexes.
            onThread(() => running = product.Running);
            // Lock runs only after the running check found the product stopped.
            onThread(() => locked = product.Lock());
            Assert.False(running);
            Assert.True(locked);
            // Opening the first mutex finds that it already exists, so the lock holds it.
            using (new Mutex(false, first, out createdNew))
            {
                Assert.False(createdNew);
            }
            // Unlock releases the mutexes before the second case.
            product.Unlock();

            // The product holds its second mutex: the lock fails and keeps none of the mutexes it opened.
            using (Mutex productRunning = new Mutex(true, second))
            {
                // The test thread owns the second mutex, so the lock cannot take it.
                onThread(() => locked = product.Lock());
                Assert.False(locked);
                using (new Mutex(false, first, out createdNew))
                {
                    // createdNew true shows the first mutex no longer exists: the failed lock
                    // closed what it had opened.
                    Assert.True(createdNew);
                }
                // ReleaseMutex must run on the owning thread, which is this one, before the using
                // block disposes the mutex.
                productRunning.ReleaseMutex();
            }
        }

        [Fact]
        public void UpdateDefinitions_ReadsTheDefinitionOfTheNumericallyHighestVersion()
        {
            // {0} fills both the Location attribute and the language text, and {{P}} escapes to a
            // literal {P} product id.
            string definition = "<UpdateDefinition Location=\"{0}\"><CheckFor ProductName=\"P\" ProductID=\"{{P}}\"><SpecificLanguage Language=\"All\" ShowError=\"true\">{0}</SpecificLanguage></CheckFor></UpdateDefinition>";
            string xml = "<UpdateDefinitions>" + string.Format(definition, "8.9.0.0") + string.Format(definition, "8.10.0.0") + "</UpdateDefinitions>";

            // The parser keeps one definition, the numerically highest; Single fails if it returns
            // more.
            Assert.Equal("8.10.0.0", UpdateDefinitionsXmlParser.GetUpdateDefinitions(xml).Single().Location);
        }

        [Fact]
        public void InstallationHistory_RowKeepsTheUpdatesOwnResult()
        {
            // The GUID makes the name unique in a history file shared by all tests.
            string name = "Result " + Guid.NewGuid().ToString("N");
            using (CsvWriter writer = new CsvWriter())
            {
                // The writer is disposed before the file is read.
                writer.WriteInstallationHistory(new Update { Name = name, UpdateResult = UpdateResult.Success }, "INSITE", false);
            }

            // The row is found by its leading name and a comma; the name holds no comma, so the
            // split below keeps the columns in place.
            string row = File.ReadAllLines(Path.Combine(UpdateManagerConstants.SettingsFolder, UpdateManagerConstants.InstallationHistoryFile)).Single(l => l.StartsWith(name + ","));
            // The fourth column holds the update's own result.
            Assert.Equal(UpdateResult.Success.ToString(), row.Split(',')[3]);
        }

        [Fact]
        public void PushApp_StartGateOnTheHiddenLibraryNameStaysShut()
        {
            // Main is private and static, so it is found by reflection on the loaded PushApp
            // assembly.
            MethodInfo main = Assembly.Load("PushApp").GetType("Torlalor.UpdateManager.PushApp.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);

            // MethodInfo.Invoke wraps whatever Main throws in a TargetInvocationException.
            TargetInvocationException start = Assert.Throws<TargetInvocationException>(() => main.Invoke(null, new object[] { new[] { UpdateManagerConstants.PushAppArguments } }));

            // IsType requires exactly SystemException, not a subclass.
            Assert.IsType<SystemException>(start.InnerException);
        }

        [Fact]
        public void PushApp_ControllerServesPingNotificationAndExitOverIpc()
        {
            ManualResetEvent exit = new ManualResetEvent(false);
            PushAppController controller = new PushAppController(exit);
            // The same channel setup as RegisterUpdateInstaller, but with the PushUI channel and
            // port names, serving the controller.
            IpcChannel channel = new IpcChannel(new Hashtable { ["name"] = RemotingConstants.PushUIAppChannelName, ["portName"] = RemotingConstants.PushUIAppPortName }, null, new BinaryServerFormatterSinkProvider());
            ChannelServices.RegisterChannel(channel, false);
            RemotingServices.Marshal(controller, RemotingConstants.PushUIName);
            // Mono keeps named mutexes inside one process: the code's own test switches tell that the PushApp runs.
            RemotingProvider._runningUnderTestEnvironment = true;
            RemotingProvider._isPushRunningTest = true;
            try
            {
                IPushApp client = RemotingProvider.GetProvider<IPushApp>();
                // The proxy is disposed at the end of the block through IDisposable.
                using ((IDisposable)client)
                {
                    client.Ping();
                    // Marshal published this controller, so the ping over IPC sets its
                    // PingReceived flag.
                    Assert.True(controller.PingReceived);

                    Update update = new Update { Name = "Sample", ProductId = UpdateManagerConstants.INSITEProductID, PushInformation = new PushInformation() };
                    // The timer first fires after 500 ms and then every 200 ms on a pool thread,
                    // pressing yesBtn once the notification form is visible; the call below
                    // returns the choice made.
                    Timer answer = new Timer(state => ClickWhenShown<NotificationForm>("yesBtn"), null, 500, 200);
                    DialogResult choice = client.ShowNotificationDialog(PushNotificationFormType.YesNo, update, 0);
                    // Disposed once the dialog has returned, so no further clicks are tried.
                    answer.Dispose();
                    Assert.Equal(DialogResult.Yes, choice);

                    client.ExitPushUI();
                    // WaitOne(0) checks the event without waiting: ExitPushUI must have set it
                    // before returning.
                    Assert.True(exit.WaitOne(0));
                }
            }
            finally
            {
                Unregister(channel, controller);
            }
        }

        [Fact]
        public void PushApp_ProductRunningDialogShownAgainStartsWithoutTheEarlierCancel()
        {
            PushAppController controller = new PushAppController(new ManualResetEvent(false));
            // No IPC here; the controller is called directly.
            controller.ShowProductRunningDialog("INSITE");
            controller.CancelFromProductRunningForm();
            // The cancel is recorded for the dialog that was shown.
            Assert.Equal(DialogResult.Cancel, controller.ProductRunningFormCancelled());

            controller.ShowProductRunningDialog("INSITE");

            // Showing the dialog again clears the earlier cancel, so the answer is None.
            Assert.Equal(DialogResult.None, controller.ProductRunningFormCancelled());
        }

        [Fact]
        public void PushApp_PushCheckReadsTheLocationItsSettingsNameAndEndsWithNoPushUpdates()
        {
            // The silent checks' location in the Update Manager's settings defaults to Internet: the update server.
            File.Copy(Path.Combine(Samples, "internet", UpdateManagerConstants.UpdatesDefinitionLocation), Path.Combine(UpdateManagerConstants.SettingsFolder, UpdateManagerConstants.UpdatesDefinitionLocation), true);
            using (new UpdateServer(Path.Combine(Samples, "internet"), ServerPrefix))
            {
                PushAppController controller = new PushAppController(new ManualResetEvent(false));

                // The push check also returns, through pushFrequency, when the next check is due.
                List<Update> updates = controller.GetAvailablePushUpdates(out TimeSpan pushFrequency);

                // The samples hold no push updates; the definitions set the next check a day later
                // and the products are known by name for the notifications.
                Assert.Empty(updates);
                // The sample definitions set a one-day interval.
                Assert.Equal(TimeSpan.FromDays(1), pushFrequency);
                Assert.Equal(Torlalor.UpdateManager.Localization.Strings.INSITEName, controller.GetProductName(UpdateManagerConstants.INSITEProductID));
            }
        }

        [Fact]
        public void PushManager_NetworkCopiesThatFailAreEachTriedOnce()
        {
            // Two push updates of a product not installed, whose files on the network drive are missing.
            UpdateProvider.ProductList["{P}"] = new GenericProduct();
            // Both jobs are for a GenericProduct with no definition, which counts as not
            // installed, so their updates apply; their files cannot be copied.
            RunPushManager((manager, jobs) =>
            {
                foreach (string name in new[] { "A", "B" })
                {
                    // Each job's LocalDirectory is its own folder below insiteFolder, and its
                    // file's Location points at a folder that does not exist.
                    jobs.Add(new PushUpdateJob(new Update { Name = name, ProductId = "{P}", CurrentProductVersion = "1.0.0.0", PushInformation = new PushInformation(), UpdateLocation = UpdateLocation.NetworkDrive, IsOnNetworkDrive = true,
                        LocalDirectory = Path.Combine(insiteFolder, name) + Path.DirectorySeparatorChar, Files = { new FileInformation { FileName = name, Location = Path.Combine(insiteFolder, "missing") } } }));
                }
                // The private _pushUI field is set by reflection, so UI calls go to a controller
                // in this process.
                typeof(PushManager).GetField("_pushUI", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(manager, new PushAppController(new ManualResetEvent(false)));
                // While processing runs, the timer presses the accept button of any visible
                // ErrorReminderDialog through BeginInvoke on the form's own thread, so error
                // reminders do not block the run.
                using (new Timer(state =>
                {
                    Form reminder = Application.OpenForms.OfType<ErrorReminderDialog>().FirstOrDefault(f => f.Visible);
                    reminder?.BeginInvoke(new MethodInvoker(() => reminder.AcceptButton.PerformClick()));
                }, null, 500, 200))
                {
                    // The private ProcessAllPushUpdates runs synchronously on the test thread; the
                    // timer is disposed after it returns.
                    typeof(PushManager).GetMethod("ProcessAllPushUpdates", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(manager, null);
                }
            });

            // The second copy was tried too: it made its folder before it failed.
            Assert.True(Directory.Exists(Path.Combine(insiteFolder, "B")));
        }

        [Fact]
        public void PushManager_OrderingPrerequisitesKeepsTheJobsDownload()
        {
            // A job reloaded from the cache with its unfinished download, and the prerequisite it waits for.
            SharpBits.Base.BitsJob download = new SharpBits.Base.BitsManager().CreateJob("B", SharpBits.Base.JobType.Download);
            // Job B lists prerequisite id "A" and carries that BITS job.
            PushUpdateJob job = new PushUpdateJob(new Update { Name = "B", Prerequisites = { new Update() }, PrerequisitesId = { "A" }, PushInformation = new PushInformation() }) { BitsJob = download };
            RunPushManager((manager, jobs) =>
            {
                jobs.Add(job);
                // A is added after B and marked as a prerequisite.
                jobs.Add(new PushUpdateJob(new Update { Name = "A", UpdateId = "A", IsPrerequisite = true, PushInformation = new PushInformation() }));

                // UpdatePrerequisites reorders the shared job cache in place.
                typeof(PushManager).GetMethod("UpdatePrerequisites", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(manager, new object[] { job, jobs });

                // A now comes first, ahead of the job that waits for it.
                Assert.Equal("A", jobs[0].Update.Name);
                // The reordering keeps B's BitsJob as the same instance.
                Assert.Same(download, job.BitsJob);
            });
        }

        [Fact]
        public void PushManager_UIThatCannotCheckNowDelaysThePushWithoutAnError()
        {
            // The push UI answers that no check can be made now (no Internet connection); an error dialog is recorded, not shown.
            PushUIStandIn ui = new PushUIStandIn(new Dictionary<string, object> { ["CanCheckForUpdates"] = false, ["ShowErrorReminderDialog"] = null });
            TimeSpan? delay = null;
            RunPushManager((manager, jobs) =>
            {
                // The handler records the delay the manager asks for.
                manager.PushDelayRequested += (s, e) => delay = e.Delay;
                // The transparent proxy implements IPushApp and routes every call through
                // PushUIStandIn.Invoke.
                typeof(PushManager).GetField("_pushUI", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(manager, ui.GetTransparentProxy());

                manager.Process();
            });

            // The delay equals PushSchedulerDelayTime taken as minutes.
            Assert.Equal(TimeSpan.FromMinutes(PushManager.PushSchedulerDelayTime), delay);
            // Calls is read under the same lock Invoke takes while recording.
            lock (ui.Calls)
            {
                Assert.DoesNotContain("ShowErrorReminderDialog", ui.Calls);
            }
        }

        [Fact]
        public void PushManager_PingThreadEndsWhenThePushUIIsGone()
        {
            // The push UI connection that the end of processing has disposed while the ping thread runs.
            PushAppRemotingProxy ui = new PushAppRemotingProxy();
            // Disposed before use, as it is once processing has ended.
            ui.Dispose();
            RunPushManager((manager, jobs) =>
            {
                typeof(PushManager).GetField("_pushUI", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(manager, ui);

                // PingThreadProc runs on the test thread and must return instead of looping on the
                // disposed connection.
                typeof(PushManager).GetMethod("PingThreadProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(manager, null);
                // _pushUI is cleared again before the manager is disposed.
                typeof(PushManager).GetField("_pushUI", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(manager, null);
            });
        }

        [Fact]
        public void PushManager_EachStopRequestWaitsUntilTheDownloadIsCancelled()
        {
            // Two push downloads from a server that cannot be reached, one after the other, each stopped.
            RunPushManager((manager, jobs) =>
            {
                foreach (string name in new[] { "A", "B" })
                {
                    // Each job downloads one file from a port where nothing answers, into its own
                    // folder below insiteFolder.
                    PushUpdateJob job = new PushUpdateJob(new Update { Name = name, PushInformation = new PushInformation(), LocalDirectory = Path.Combine(insiteFolder, name) + Path.DirectorySeparatorChar,
                        Files = { new FileInformation { FileName = name, Location = "http://127.0.0.1:1/" + name } } });
                    object downloaded = null;
                    // DownloadAndValidate runs on its own thread so the test thread can stop it;
                    // its return value is kept.
                    Thread download = new Thread(() => downloaded = typeof(PushManager).GetMethod("DownloadAndValidate", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(manager, new object[] { job }));
                    download.Start();
                    // Polls every 20 ms until the download has set its private _updateJob, or
                    // until the thread has already ended.
                    while (Field(manager, "_updateJob") == null && download.IsAlive)
                    {
                        Thread.Sleep(20);
                    }

                    // StopPushDownload is called while the download is in progress.
                    manager.StopPushDownload();

                    // The download was cancelled before the stop returned.
                    Assert.Null(Field(manager, "_updateJob"));
                    download.Join();
                    // A cancelled download returns false; the cast boxes it so Equal compares the
                    // two objects.
                    Assert.Equal((object)false, downloaded);
                }
            });
        }

        /// <summary>Runs a push manager on an empty job cache, and deletes the cache that it saves.</summary>
        private static void RunPushManager(Action<PushManager, PushUpdateJobCache> run)
        {
            // The cache file is deleted before the manager starts and again afterwards, so each
            // run starts from an empty cache.
            string cache = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\Torlalor\InvalidCache.Bin";
            File.Delete(cache);
            try
            {
                // A manager built with a null argument; Initialize runs before the cache field is
                // read, and the manager is disposed before the cache file is deleted.
                using (PushManager manager = new PushManager(null))
                {
                    manager.Initialize();
                    // The private job cache is handed to the test so it can add jobs and inspect
                    // their order.
                    run(manager, (PushUpdateJobCache)Field(manager, "_pushUpdateJobs"));
                }
            }
            finally
            {
                File.Delete(cache);
            }
        }

        /// <summary>
        /// A push UI that gives the listed answers by method name and leaves the other calls to a
        /// PushApp controller; it records the calls made.
        /// </summary>
        private sealed class PushUIStandIn : RealProxy
        {
            /// <summary>
            /// Receives every call without a listed answer.
            /// </summary>
            private readonly PushAppController controller = new PushAppController(new ManualResetEvent(false));
            private readonly Dictionary<string, object> answers;

            /// <summary>
            /// The proxied type is IPushApp, so GetTransparentProxy returns an object castable to
            /// it.
            /// </summary>
            public PushUIStandIn(Dictionary<string, object> answers)
                : base(typeof(IPushApp))
            {
                this.answers = answers;
            }

            public List<string> Calls { get; } = new List<string>();

            /// <summary>
            /// Every call is recorded by method name first, under a lock because the test reads the
            /// list under the same lock.
            /// </summary>
            public override IMessage Invoke(IMessage message)
            {
                IMethodCallMessage call = (IMethodCallMessage)message;
                lock (Calls)
                {
                    Calls.Add(call.MethodName);
                }
                // Answers are looked up by method name alone, so overloads share one answer; a
                // listed answer returns with no out arguments, and anything else runs on the
                // controller through ExecuteMessage.
                return answers.TryGetValue(call.MethodName, out object answer) ? new ReturnMessage(answer, null, 0, call.LogicalCallContext, call) : RemotingServices.ExecuteMessage(controller, call);
            }
        }

        /// <summary>Presses the named button of the form once it is shown.</summary>
        private static void ClickWhenShown<TForm>(string button)
            where TForm : Form
        {
            // If no such form is visible yet, nothing happens; the timers that call this fire
            // again.
            TForm form = Application.OpenForms.OfType<TForm>().FirstOrDefault(f => f.Visible);
            // BeginInvoke runs the click on the form's own UI thread; the button is read from the
            // form's private field of that name.
            form?.BeginInvoke(new MethodInvoker(() => ((Button)Field(form, button)).PerformClick()));
        }

        /// <summary>
        /// Runs the update process window on a UI thread; once the process is complete, presses its
        /// OK button as the user does, and returns the status it showed (null if it did not finish).
        /// </summary>
        private static string RunUpdateProcess(List<Update> downloads, UpdateProcessManager manager = null)
        {
            // Written on the UI thread and read only after Join.
            string status = null;
            Exception error = null;
            // Windows Forms needs an STA thread; this one pumps messages with DoEvents instead of
            // Application.Run.
            Thread ui = new Thread(() =>
            {
                try
                {
                    bool finished = false;
                    manager = manager ?? new UpdateProcessManager();
                    manager.UpdateProcessFinished += (s, e) => finished = true;
                    // Starting the process opens the UpdateProcessView that the next line requires
                    // to be the only one open.
                    manager.StartUpdateProcess(downloads, new List<Update>(), 2, null);
                    UpdateProcessView view = Application.OpenForms.OfType<UpdateProcessView>().Single();
                    // Worked: with a deadline two minutes ahead and a 20 ms sleep per pass, the
                    // loop pumps messages up to about 6000 times; it also ends once
                    // UpdateProcessFinished has fired.
                    for (DateTime deadline = DateTime.Now.AddMinutes(2); !finished && DateTime.Now < deadline; Thread.Sleep(20))
                    {
                        Application.DoEvents();
                        // The status is read once, when the view's private _complete flag first
                        // turns true, and then the OK button is pressed as a user would.
                        if (status == null && (bool)Field(view, "_complete"))
                        {
                            status = ((Label)Field(view, "_statusLabel")).Text;
                            ((Button)Field(view, "_okCancelButton")).PerformClick();
                        }
                    }
                    // The view is disposed even when the deadline ended the loop.
                    view.Dispose();
                }
                catch (Exception ex)
                {
                    // An exception on the UI thread is kept here and rethrown on the test thread.
                    error = ex;
                }
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            ui.Join();
            if (error != null)
            {
                throw error;
            }
            return status;
        }

        /// <summary>
        /// Reads a private instance field by name from the object's runtime type; private fields
        /// declared in base classes are not found this way, and a missing field ends in a
        /// NullReferenceException.
        /// </summary>
        private static object Field(object target, string name)
        {
            return target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }
    }
}
