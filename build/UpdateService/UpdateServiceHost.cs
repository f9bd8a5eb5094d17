/*
 * Runs UpdateService under the service manager, or in the foreground in console mode. Each start
 * loads the service into a fresh AppDomain, so a restart loads its code anew. Start, stop, custom
 * commands and restart all hold syncRoot, so they do not interleave. A stop unloads the domain
 * even when the service's OnStop throws. The callback proxy stays in the host's domain across
 * restarts and carries the service's restart requests back out.
 */
using System;
using System.Linq;
using System.ServiceProcess;
using System.Threading;
using Torlalor.UpdateManager.UpdateServiceShared;

namespace Torlalor.UpdateManager.UpdateService
{
    /// <summary>
    /// The Windows service that runs UpdateService: started by the service manager or mono-service, or
    /// in the foreground with --console [command] (stops on Enter or Ctrl+C).
    /// </summary>
    public sealed class UpdateServiceHost : ServiceBase
    {
        private readonly object syncRoot = new object();
        /// <summary>
        /// Created once and handed to every service instance that starts, so the restart hook below
        /// survives each reload.
        /// </summary>
        private readonly UpdateServiceCallbackProxy callback = new UpdateServiceCallbackProxy();
        private AppDomain domain;
        private IUpdateService service;

        public UpdateServiceHost()
        {
            ServiceName = UpdateManagerConstants.ServiceName;
            // Lets OnShutdown run at system shutdown, where it stops the service just as OnStop
            // does.
            CanShutdown = true;
            // Restarted from a thread of the host: the callback comes from a thread inside the domain that is unloaded.
            callback.RestartRequired += (sender, e) => new Thread(() => Restart(e.Command)).Start();
        }

        protected override void OnStart(string[] args) => StartService(args);

        protected override void OnStop() => StopService();

        protected override void OnShutdown() => StopService();

        protected override void OnCustomCommand(int command)
        {
            lock (syncRoot)
            {
                // A command that arrives while no service is loaded is dropped.
                service?.OnCustomCommand(command);
            }
        }

        /// <summary>Starts UpdateService in a domain of its own, so that a restart loads it anew.</summary>
        private void StartService(string[] args)
        {
            lock (syncRoot)
            {
                // Reuses the current setup information, so the new domain resolves assemblies and
                // configuration as the host does.
                domain = AppDomain.CreateDomain(ServiceName, null, AppDomain.CurrentDomain.SetupInformation);
                // Returns a proxy from the other domain; every IUpdateService call below crosses
                // the domain boundary.
                service = (IUpdateService)domain.CreateInstanceAndUnwrap(typeof(UpdateService).Assembly.FullName, typeof(UpdateService).FullName);
                service.OnStart(args, callback);
            }
        }

        private void StopService()
        {
            lock (syncRoot)
            {
                if (service == null)
                {
                    return;
                }
                try
                {
                    service.OnStop();
                }
                finally
                {
                    // Runs even when OnStop throws, so the domain is always unloaded; the
                    // exception then reaches the caller.
                    service = null;
                    AppDomain.Unload(domain);
                    domain = null;
                }
            }
        }

        private void Restart(int command)
        {
            lock (syncRoot)
            {
                // The lock is re-entrant on this thread, so both calls take it again without
                // blocking. Holding it across both keeps a custom command from landing between
                // stop and start.
                StopService();
                // The restart command becomes the sole start argument, for example 3 becomes "3".
                StartService(new[] { command.ToString() });
            }
        }

        public static void Main(string[] args)
        {
            // Any first argument other than exactly "--console" runs the process as a Windows
            // service.
            if (args.Length == 0 || args[0] != "--console")
            {
                ServiceBase.Run(new UpdateServiceHost());
                return;
            }
            UpdateServiceHost host = new UpdateServiceHost();
            host.StartService(args.Skip(1).ToArray());
            ManualResetEvent stop = new ManualResetEvent(false);
            // Cancelling the default termination keeps the process alive, so the stop below still
            // runs.
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
            // The background thread does not keep the process alive. At end of input ReadLine
            // returns null and sets nothing, so only Ctrl+C stops the host.
            new Thread(() => { if (Console.ReadLine() != null) stop.Set(); }) { IsBackground = true }.Start();
            Console.WriteLine(host.ServiceName + " is running; press Enter or Ctrl+C to stop.");
            stop.WaitOne();
            try
            {
                // A failure while stopping is printed and turns the exit code to 1.
                host.StopService();
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
                Environment.ExitCode = 1;
            }
        }
    }
}
