/*
 * Runs at most one update process at a time. StartUpdateProcess checks its arguments, creates a
 * controller and a view bound to it, subscribes to the controller's Finished, RestartRequired and
 * ExitRequired events, and starts it. When the controller finishes, both references are cleared so
 * a new process may start, and UpdateProcessFinished is raised; restart and exit requests are
 * passed on as this class's own events. The static Logger starts as Logger.DefaultInstance and is
 * also used by UpdateProcessInstaller, which checks it for null first.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using Torlalor.UpdateManager.Utilities;
using Torlalor.UpdateManager.UpdateModel;

namespace Torlalor.UpdateManager.UpdateProcess
{
    /// <summary>
    /// Encapsulates methods for performing the UpdateProcedure. This will initiate the UI dialog and begin the process of Downloading and Installing the given Update requests
    /// </summary>
    public class UpdateProcessManager : DisposableObject
    {
        #region private variables
        /// <summary>
        /// Shared by all instances; its setter is internal, so code in the same assembly may
        /// replace it or set it to null.
        /// </summary>
        private static ILogger automaticallyInitializedLogger;
        /// <summary>
        /// A non-null Controller or View marks a running process, and StartUpdateProcess refuses to
        /// start while either one is set.
        /// </summary>
        private IUpdateProcessController Controller;
        private IUpdateProcessView View;
        private EventHandler _updateProcessFinished;
        private EventHandler _restartRequired;
        private EventHandler _exitRequired;
        /// <summary>
        /// Guards the handler fields and the Controller and View pair; the On... raisers copy the
        /// field to a local instead of locking.
        /// </summary>
        private object _syncRoot = new object();
        #endregion
        #region Properties

        public static ILogger Logger
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return automaticallyInitializedLogger;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set
            {
                automaticallyInitializedLogger = value;
            }
        }

        #endregion
        #region Events

        public event EventHandler UpdateProcessFinished
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                lock (_syncRoot)
                {
                    _updateProcessFinished += value;
                }
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                lock (_syncRoot)
                {
                    _updateProcessFinished -= value;
                }
            }
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnUpdateProcessFinished()
        {
            EventHandler handler = _updateProcessFinished;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public event EventHandler RestartRequired
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                lock (_syncRoot)
                {
                    _restartRequired += value;
                }
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                lock (_syncRoot)
                {
                    _restartRequired -= value;
                }
            }
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnRestartRequired()
        {
            EventHandler handler = _restartRequired;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public event EventHandler ExitRequired
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                lock (_syncRoot)
                {
                    _exitRequired += value;
                }
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                lock (_syncRoot)
                {
                    _exitRequired -= value;
                }
            }
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnExitRequired()
        {
            EventHandler handler = _exitRequired;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        static UpdateProcessManager()
        {
            automaticallyInitializedLogger = Torlalor.UpdateManager.Utilities.Logger.DefaultInstance;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UpdateProcessManager()
        {
            Controller = null;
            View = null;
        }

        /// <summary>
        /// Begins the update process to download and install the requested updates
        /// </summary>
        /// <param name="updatesRequiringDownload">Download these updates</param>
        /// <param name="updatesReadyToInstall">Install these updates.</param>
        /// <param name="maxDownloads">The maximum number of concurrent downloads.</param>
        /// <param name="updateQuery">Update Query List</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void StartUpdateProcess(IList<Update> updatesRequiringDownload, IList<Update> updatesReadyToInstall, int maxDownloads, IUpdateQuery updateQuery)
        {
            // The whole check-and-create runs under the lock, so two concurrent calls cannot both
            // see the pair as null and start two processes.
            lock (_syncRoot)
            {
                if (updatesRequiringDownload == null)
                {
                    throw new ArgumentNullException("updatesRequiringDownload");
                }

                if (updatesReadyToInstall == null)
                {
                    throw new ArgumentNullException("updatesReadyToInstall");
                }

                // Empty lists are allowed when a query is given: two empty lists with a null
                // updateQuery throw, while the same lists with a non-null query pass.
                if (updatesReadyToInstall.Count == 0 && updatesRequiringDownload.Count == 0 && updateQuery == null)
                {
                    throw new ArgumentException("Must contain atleast 1 updates");
                }

                if (maxDownloads <= 0)
                {
                    throw new ArgumentException("MaxDownload has to be a number greater than 0");
                }

                // The pair is cleared again only by Controller_Finished or Cleanup.
                if (View != null || Controller != null)
                {
                    throw new InvalidOperationException("Cannot start the Process while it is already running!");
                }

                Controller = CreateController();
                View = CreateView(Controller);

                // Attached before the controller starts, so no event raised during the start is
                // missed. If Finished comes on another thread while this call holds the lock, its
                // handler waits for the lock.
                Controller.Finished += new EventHandler(Controller_Finished);
                Controller.RestartRequired += new EventHandler<EventArgs>(Controller_RestartRequired);
                Controller.ExitRequired += new EventHandler<ExitRequiredEventArgs>(Controller_ExitRequired);

                Controller.StartUpdateProcess(updatesRequiringDownload, updatesReadyToInstall, maxDownloads, updateQuery);
            }
        }

		/// <summary>
		/// Public and virtual so another view can be supplied; the controller passed in must not be
		/// null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        public virtual IUpdateProcessView CreateView(IUpdateProcessController controller)
        {
            if (controller == null)
            {
                throw new ArgumentNullException("controller");
            }

            UpdateProcessView view = new UpdateProcessView();

            view.SetController(controller);

            return view;
        }

        /// <summary>
        /// Internal and virtual, so only code inside the assembly can override it to supply another
        /// controller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual IUpdateProcessController CreateController()
        {
            return new UpdateProcessController();
        }

        /// <summary>
        /// Clears the pair under the lock but raises UpdateProcessFinished outside it, so
        /// subscribers run without the lock held and may start a new process.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void Controller_Finished(object sender, EventArgs e)
        {
            lock (_syncRoot)
            {
                Controller = null;
                View = null;
            }
            OnUpdateProcessFinished();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void Controller_RestartRequired(object sender, EventArgs e)
        {
            OnRestartRequired();
        }

        /// <summary>
        /// The ExitRequiredEventArgs are dropped and subscribers receive EventArgs.Empty, so none
        /// of their contents reach this class's listeners.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void Controller_ExitRequired(object sender, ExitRequiredEventArgs e)
        {
            OnExitRequired();
        }

        /// <summary>
        /// Clears the pair under the lock, which would let StartUpdateProcess run again, then
        /// forces a full garbage collection.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Cleanup()
        {
            lock (_syncRoot)
            {
                Controller = null;
                View = null;
            }
            GC.Collect();
        }
    }
}
