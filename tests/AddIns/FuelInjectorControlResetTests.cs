using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Threading;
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
    /// 133, fuel injector control reset: after its Yes/No confirmation the page's Reset runs the
    /// ECM's operation 213 and reports the outcome (a success with the key-off message); at the
    /// Basic tool level (also the level when the shell names none, as the host example does) Reset
    /// is disabled.
    /// </summary>
    public class FuelInjectorControlResetTests
    {
        private const string ViewProgId = "Torlalor.FuelInjectorControlResetView.1";
        private const string ModelProgId = "Torlalor.FuelInjectorControlResetModel.1";
        private const string Title = "Fuel Injector Control Reset";
        private const string Operation = "FUEL_INJECTOR_CONTROL_RESET";

        /// <summary>The sample ECM's fuel injector control adaptation, which the reset clears.</summary>
        private const uint Adaptation = 0x01330001;

        /// <summary>
        /// The shell's kernel: the kernel, and the tool security level of the shell's user
        /// (ToolSecurityServicesAPILib.IToolLevelRegistration, an embedded interop type of the
        /// library that the tests cannot name, so the class is made at run time).
        /// </summary>
        internal static ECMServices ShellKernel(string toolLevel)
        {
            Type registration = typeof(ECMServices).Assembly.GetType("ToolSecurityServicesAPILib.IToolLevelRegistration", true);
            ModuleBuilder module = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("ShellKernel"), AssemblyBuilderAccess.Run).DefineDynamicModule("ShellKernel");
            TypeBuilder type = module.DefineType("ShellKernel", TypeAttributes.Public | TypeAttributes.Sealed, typeof(ECMServices), new[] { registration });
            MethodBuilder method = type.DefineMethod("GetCurrentToolLevel",
                MethodAttributes.Public | MethodAttributes.Virtual | MethodAttributes.Final | MethodAttributes.HideBySig | MethodAttributes.NewSlot, typeof(string), Type.EmptyTypes);
            ILGenerator il = method.GetILGenerator();
            il.Emit(OpCodes.Ldstr, toolLevel);
            il.Emit(OpCodes.Ret);
            type.DefineMethodOverride(method, registration.GetMethod("GetCurrentToolLevel"));
            return (ECMServices)Activator.CreateInstance(type.CreateType());
        }

        /// <summary>
        /// Answers each notice the page shows with OK, as a user would: the one it shows as it
        /// loads comes before the host's Open returns, so it is answered from a thread of its own.
        /// The ConMan worker's key-off message (titled with the product name) is answered and
        /// counted apart.
        /// </summary>
        private sealed class Notices : IDisposable
        {
            private volatile bool stopped;

            public int Answered;

            public int KeyOffMessages;

            public Notices()
            {
                string product = Application.ProductName;
                new Thread(() =>
                {
                    while (!stopped)
                    {
                        Form notice = null;
                        try
                        {
                            notice = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.GetType().Name == "MessageBoxForm" && (form.Text == Title || form.Text == product));
                        }
                        catch (InvalidOperationException)
                        {
                            // The open forms changed while they were read: look again.
                        }
                        if (notice != null)
                        {
                            notice.Invoke((MethodInvoker)delegate
                            {
                                var ok = Find(notice, "OK") as Button;
                                if (ok != null && notice.Visible)
                                {
                                    ok.PerformClick();
                                    if (notice.Text == Title)
                                    {
                                        Answered++;
                                    }
                                    else
                                    {
                                        KeyOffMessages++;
                                    }
                                }
                            });
                        }
                        Thread.Sleep(100);
                    }
                }) { IsBackground = true }.Start();
            }

            public void Dispose()
            {
                stopped = true;
            }
        }

        /// <summary>
        /// The page (this one unless others are named) opened by the host on a second simulator
        /// connection of a shell whose user has the given tool level.
        /// </summary>
        internal static Form OpenAt(string toolLevel, out IConnection connection, string viewProgId = ViewProgId, string modelProgId = ModelProgId)
        {
            string root = UpdateManagerTests.RepositoryRoot();
            string metadata = Path.Combine(root, "123_TorlalorINSITEKernelMetadataServ", "data");
            ECMServices kernel = ShellKernel(toolLevel);
            kernel.Initialize(Path.Combine(metadata, "Metadata.SQLite"), Path.Combine(metadata, "xml"), null,
                Path.Combine(root, "032_EcuModuleAccess", "data"), Path.Combine(root, "148_ConfigMetadataCaching", "data", "Sample.pcfg"), null, null);
            connection = kernel.Connections.Add(ConnectionType.Simulator, true);
            ((ISystemConnector)connection).Connect(new SimulatorConnectionConfiguration());
            return Host.Open(kernel, connection, viewProgId, modelProgId, new ErrorDisplay());
        }

        private static string Status(Form page)
        {
            return page.Controls.Find("_statusTextBox", true).Single().Text;
        }

        private static void Reset(Form page, string answer)
        {
            Answer(answer);
            ((Button)Find(page, "Reset")).PerformClick();
        }

        [Fact]
        public void ResetRunsTheEcmOperationOnceConfirmedAndReportsItsSuccess()
        {
            using (var notices = new Notices())
            {
                OnPage(ViewProgId, ModelProgId, (hostPage, device, hostConnection) =>
                {
                    IConnection connection;
                    Form page = OpenAt("Advanced", out connection);
                    try
                    {
                        Assert.True(PumpUntil(() => notices.Answered == 2));
                        Assert.NotNull(Find(page, Title));
                        Assert.NotNull(Find(page, "Status"));
                        Assert.True(Find(page, "Reset").Enabled);
                        Assert.Equal("4", device.DataManager.GetStringParameterValue(Adaptation));

                        Reset(page, "No");
                        Assert.Equal(0, ControlRequests(device, Operation));
                        Assert.Equal(string.Empty, Status(page));

                        Reset(page, "Yes");
                        Assert.Equal(1, ControlRequests(device, Operation));
                        Assert.Equal("0", device.DataManager.GetStringParameterValue(Adaptation));
                        Assert.StartsWith("The fuel injector control reset is complete.", Status(page));
                        Assert.Equal(1, notices.KeyOffMessages);

                        // The ECM adapts again; a second reset clears that too.
                        device.DataManager.SetParameterValue(Adaptation, "-7", null);
                        Reset(page, "Yes");
                        Assert.Equal(2, ControlRequests(device, Operation));
                        Assert.Equal("0", device.DataManager.GetStringParameterValue(Adaptation));
                    }
                    finally
                    {
                        page.Close();
                        connection.Disconnect(false);
                    }
                });
            }
        }

        [Fact]
        public void AResetThatCannotReachTheEcmIsReportedAsFailed()
        {
            using (var notices = new Notices())
            {
                OnPage(ViewProgId, ModelProgId, (hostPage, device, hostConnection) =>
                {
                    IConnection connection;
                    Form page = OpenAt("Advanced", out connection);
                    try
                    {
                        connection.Disconnect(false);
                        Reset(page, "Yes");
                        Assert.Equal("The fuel injector control reset failed. Check the connection to the ECM and try again.", Status(page).Trim());
                        Assert.Equal(0, notices.KeyOffMessages);
                        Assert.Equal(0, ControlRequests(device, Operation));
                        Assert.Equal("4", device.DataManager.GetStringParameterValue(Adaptation));
                    }
                    finally
                    {
                        page.Close();
                    }
                });
            }
        }

        [Fact]
        public void AtTheBasicToolLevelOrWithNoneNamedTheResetIsDisabled()
        {
            using (new Notices())
            {
                OnPage(ViewProgId, ModelProgId, (hostPage, device, hostConnection) =>
                {
                    // The host example's kernel names no tool level: the page takes Basic.
                    Assert.False(Find(hostPage, "Reset").Enabled);
                    ((Button)Find(hostPage, "Reset")).PerformClick();
                    Assert.Equal(0, ControlRequests(device, Operation));

                    IConnection connection;
                    Form page = OpenAt("Basic", out connection);
                    try
                    {
                        Assert.False(Find(page, "Reset").Enabled);
                        Assert.NotNull(Find(page, Title));
                    }
                    finally
                    {
                        page.Close();
                        connection.Disconnect(false);
                    }
                });
            }
        }
    }
}
