using System;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ADDINFACTORYAPILib;
using APPLICATIONAPILib;
using CONMANEVENTSLib;
using ECMTESTAPILib;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Events;
using Torlalor.INSITE.CNL.Events.Proxies;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.Kernel.ECMServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.AddInHost
{
    /// <summary>
    /// The host example: starts the kernel with the shipped metadata, opens a simulator connection
    /// (a simulated ECM must already run; the host starts none) and shows an add-in's page on it,
    /// the engine start/stop override unless other ProgIds are given. Errors go to the common
    /// layer's error display.
    /// </summary>
    public static class AddInHost
    {
        public const string ViewProgId = "Torlalor.EngineStartStopOverrideView.1";

        public const string ModelProgId = "Torlalor.EngineStartStopOverrideModel.1";

        /// <summary>
        /// The registry key the add-in's settings live under.
        /// </summary>
        public const string RegistryPath = @"Software\Torlalor\INSITE\AddIns";

        /// <summary>
        /// Arguments: the repository root (else found from the program's folder), then the view's
        /// and the model's ProgIds (an empty model ProgId: the view's is an AddInBase add-in's).
        /// </summary>
        [STAThread]
        public static int Main(string[] args)
        {
            Application.EnableVisualStyles();
            IErrorDisplay errorDisplay = new ErrorDisplay();
            try
            {
                string root = args.Length > 0 ? args[0] : FindRepositoryRoot(AppDomain.CurrentDomain.BaseDirectory);
                ECMServices kernel = CreateKernel(root);
                IConnection connection = kernel.Connections.Add(ConnectionType.Simulator, true);
                ((ISystemConnector)connection).Connect(new SimulatorConnectionConfiguration());
                Application.Run(Open(kernel, connection, args.Length > 1 ? args[1] : ViewProgId, args.Length > 2 ? args[2] : ModelProgId, errorDisplay));
                return 0;
            }
            catch (Exception ex)
            {
                errorDisplay.ShowError(ex);
                // The error display's dialog stays open without waiting; the host ends when it is closed.
                if (Application.OpenForms.Count > 0)
                {
                    Application.Run(Application.OpenForms[0]);
                }
                return 1;
            }
        }

        /// <summary>
        /// The kernel, initialized with the metadata shipped in the repository.
        /// </summary>
        public static ECMServices CreateKernel(string root)
        {
            string metadata = Path.Combine(root, "123_TorlalorINSITEKernelMetadataServ", "data");
            var kernel = new ECMServices();
            kernel.Initialize(Path.Combine(metadata, "Metadata.SQLite"), Path.Combine(metadata, "xml"), null,
                Path.Combine(root, "032_EcuModuleAccess", "data"), Path.Combine(root, "148_ConfigMetadataCaching", "data", "Sample.pcfg"), null, null);
            return kernel;
        }

        /// <summary>
        /// The host's part: creates the add-in's model (its page helper) and view by ProgId, hands
        /// them the kernel, the open connection and its primary ECU and the error display, advises a
        /// model that is a connection-lost sink to the connection's events, and shows the page.
        /// Closing the page unloads both. With no model ProgId the view's is an AddInBase add-in's.
        /// </summary>
        public static Form Open(IECMServices kernel, IConnection connection, string viewProgId, string modelProgId, IErrorDisplay errorDisplay)
        {
            if (string.IsNullOrEmpty(modelProgId))
            {
                return OpenAddIn(kernel, connection, viewProgId);
            }
            IECMPropertyPageHelper helper = (IECMPropertyPageHelper)CNL_Factory.Singleton.CreateObject(modelProgId);
            IECMPropertyPage page = (IECMPropertyPage)CNL_Factory.Singleton.CreateObject(viewProgId);

            helper.SetKernel(RegistryPath, kernel, connection.ConnectionId.ToString(CultureInfo.InvariantCulture), connection.Systems[0].PrimaryECUId);
            helper.Init(RegistryPath);
            page.SetKernel(kernel, null, errorDisplay);
            page.SetHelper(helper);
            page.Init(RegistryPath);
            var connectionEvents = new ConnectionEventsSource(connection);
            if (helper is IConnectionLostEvents sink)
            {
                connectionEvents.Advise(sink);
            }

            Form form = (Form)page;
            if (page is IECMTestPageOperation test)
            {
                // The shell starts and stops a test page from its own bar.
                var bar = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36 };
                var start = new Button { Text = "Start" };
                var stop = new Button { Text = "Stop" };
                start.Click += delegate { test.StartTest(); };
                stop.Click += delegate { test.StopTest(); };
                bar.Controls.AddRange(new Control[] { start, stop });
                form.Controls.Add(bar);
                form.Height += bar.Height;
            }
            form.FormClosed += delegate
            {
                connectionEvents.Dispose();
                page.UnLoad();
                helper.UnLoad();
            };
            form.Show();
            return form;
        }

        /// <summary>
        /// An AddInBase add-in: created by its ProgId, initialized with the cookie under which the
        /// host keeps the kernel, loaded, and its view created in a form by its view creator; the
        /// connection's events are published to the add-ins. Closing the form unloads it.
        /// </summary>
        public static Form OpenAddIn(IECMServices kernel, IConnection connection, string progId)
        {
            var addIn = (IAddIn)CNL_Factory.Singleton.CreateObject(progId);
            int cookie = GlobalInterfaceTable.RegisterInterfaceInGlobal(kernel);
            var connectionEvents = new ConnectionEventsSource(connection);
            connectionEvents.ConnectionEstablished += (sender, e) => new EventPublisher().Publish(e);
            connectionEvents.ConnectionTerminated += (sender, e) => new EventPublisher().Publish(e);
            addIn.Init(cookie);
            addIn.Load();
            IntPtr creator = ((IAddinInterfaceProvider)addIn).GetInterface(typeof(IViewCreator).GUID);
            var form = new Form { Text = progId, Width = 900, Height = 650 };
            ((IViewCreator)Marshal.GetObjectForIUnknown(creator)).CreateView(form.Handle.ToInt64());
            Marshal.Release(creator);
            form.FormClosed += delegate
            {
                connectionEvents.Dispose();
                addIn.Unload();
                GlobalInterfaceTable.RevokeInterfaceFromGlobal(cookie);
            };
            form.Show();
            return form;
        }

        /// <summary>
        /// The first folder up from the given one that holds the shipped metadata.
        /// </summary>
        private static string FindRepositoryRoot(string folder)
        {
            string current = Path.GetFullPath(folder);
            while (!Directory.Exists(Path.Combine(current, "123_TorlalorINSITEKernelMetadataServ")))
            {
                string parent = Path.GetDirectoryName(current.TrimEnd(Path.DirectorySeparatorChar));
                if (string.IsNullOrEmpty(parent) || parent == current)
                {
                    throw new DirectoryNotFoundException("No repository with the shipped metadata above " + folder + "; give its root as the first argument.");
                }
                current = parent;
            }
            return current;
        }
    }
}
