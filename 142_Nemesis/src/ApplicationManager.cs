using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Remoting.Lifetime;
using NemesisCore;
using global::System.Threading;
using global::System.CodeDom.Compiler;
using global::System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;


namespace Nemesis
{
    #region Namespace Doc Comment
    /// 
    /// <summary>
    /// The ApplicationManager class performs initial application setup during startup and
    /// shutdown of the nemesis application.  It is implemented as a single instance
    /// class (or Singleton) that can be accessed as shown:
    /// 
    /// ApplicationManager.Instance.
    /// 
    /// </summary>
    #endregion

    public class ApplicationManager
    {
        private static ApplicationManager instance;

        private Language language; 

        private DatalinkConfiguration datalinkConfiguration;

        #region Member Data 
        private IpcServerChannel serverChannel = null;
        private IpcServerChannel mockServerChannel = null;

        private string nemesisVariableName;
        private string mockServerEnabledValue;
        #endregion

        ///
        /// <summary>
        /// Default ctor.  Since Nemesis Client side is a Singleton anyway and there
        /// isn't any differentiation between the CAN or RP-1210 version of the client
        /// we don't have to pass in any object that makes that distinction. 
        /// </summary>
        ///
        public static ApplicationManager Instance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (instance == null)
                {
                    instance = new ApplicationManager();
                }
                return instance;
            }
        }


        /// <summary>
        /// Performs basic application startup and initialization operations
        /// Main creation point for Singleton classes where the Instance property is
        /// used to get a pointer inside the Singleton.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Initialize()
        {
            #region DiagTool Trace

            // Turn on Tracing for DM debug...
            NemesisPCLTraceMessage.EnableDebugTraceLog();
            NemesisPCLTraceMessage.UpdateLog("Application Manager", "Started Logger and Trace Modules");

            DatalinkManager.Initialize();
            Trace.WriteLine("DIAG ENABLED");

            String nemEnv = (String)Environment.GetEnvironmentVariable(this.nemesisVariableName, EnvironmentVariableTarget.Machine);

            if (0 == String.Compare(nemEnv, this.mockServerEnabledValue))
            {
                ConnectionManager.InitializeSerial();
            }
            else
            {
                ConnectionManager.Initialize();
            }

            #endregion

            #region Remote Nemesis
            try
            {
                {
                    BinaryServerFormatterSinkProvider serverProvider = new BinaryServerFormatterSinkProvider();
                    serverProvider.TypeFilterLevel = System.Runtime.Serialization.Formatters.TypeFilterLevel.Low;
                    // Create Hashtable to set port
                    Hashtable htIPC = new Hashtable();

                    // Assign port (I know needs to be 'secured'
                    htIPC["portName"] = "DatalinkServerHooks";

                    // Setup to use ipc
                    htIPC["name"] = "ipc";

                    if (0 == String.Compare(nemEnv, this.mockServerEnabledValue))
                    {
                        this.mockServerChannel = new IpcServerChannel(htIPC, serverProvider);

                        // Register Channel
                        ChannelServices.RegisterChannel(this.mockServerChannel, true);
                        RemotingConfiguration.RegisterWellKnownServiceType
                        (
                            typeof(TorroVia.SerialMockServer),
                            StringResources.ugxg8JNWu(282),
                            WellKnownObjectMode.Singleton
                        );
                    }
                    else
                    {
                        this.serverChannel = new IpcServerChannel(htIPC, serverProvider);

                        // Register Channel
                        ChannelServices.RegisterChannel(this.serverChannel, true);
                        RemotingConfiguration.RegisterWellKnownServiceType
                        (
                            typeof(Briridex.RP1210MockServer),
                            "MockServer",
                            WellKnownObjectMode.Singleton
                        );
                    }

                    // Lease Time so we don't lose connection with client
                    // We do this with sponsorship and registration in the 
                    // Instance of the datalink.
                    LifetimeServices.LeaseTime = TimeSpan.Zero;

                }
            }
            catch (NemesisException ex)
            {
                throw new NemesisException(
                    ex.Message,  // Message
                    NemesisExceptionCode_t.FRAME_UNINITIALIZED,
                    NemesisErrorType_t.NEMESIS_ERROR,
                    ex.getFileName(),
                    ex.getLineNumber()
                );
            }
            catch (SystemException ex) 
            {
                StackFrame sf = new StackFrame(1, true);
				String fileName = sf.GetMethod().ToString();
				uint fileLine = (uint)sf.GetFileLineNumber();
                
                throw new NemesisException(
					ex.Message,   // Error Message
					 NemesisExceptionCode_t.FRAME_UNINITIALIZED,
					 NemesisErrorType_t.NEMESIS_ERROR,
					 "IpcServerChannel - " + fileName,
					 fileLine
				);

            }

            #endregion

            NemesisPCLTraceMessage.UpdateLog("Application Manager", StringResources.ugxg8JNWu(426));
        }

        /// <summary>
        /// Performs basic application shutdown and initialization operations
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Uninitialize()
        {
            #region DiagTool Trace
            NemesisPCLTraceMessage.UpdateLog("Application Manager", "Uninitialize");
            #endregion

            ConnectionManager.Uninitialize();
            DatalinkManager.Uninitialize();

            #region Remote Nemesis
            String nemEnv = (String)Environment.GetEnvironmentVariable(nemesisVariableName, EnvironmentVariableTarget.Machine);
            if (0 == String.Compare(nemEnv, mockServerEnabledValue))
            {
                ChannelServices.UnregisterChannel(this.mockServerChannel);
                this.mockServerChannel = null;
            }
            else
            {
                ChannelServices.UnregisterChannel(this.serverChannel);
                this.serverChannel = null;
            }
            #endregion
        }

        public DatalinkConfiguration DatalinkConfiguration
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (datalinkConfiguration == null)
                {
                    datalinkConfiguration = DatalinkConfiguration.CreateInstance();
                }
                return datalinkConfiguration;
            }
        }

        public Language Language
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return language;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private ApplicationManager()
        {
            // RP1210 Mock Server Variables...
            this.nemesisVariableName = "NEMESIS";
            this.mockServerEnabledValue = "NemesisMockServerEnabled";

            // Connect language information to nemesis here.
            this.language = Language.CreateInstance(LanguageType.English);
        }
    }
}
