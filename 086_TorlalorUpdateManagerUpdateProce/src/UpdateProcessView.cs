/*
 * Windows Forms view that shows an update run in two Xceed grids, one row per update for downloads
 * and one for installs, and turns controller events into row changes. SetController must be called
 * once; it subscribes every Controller_ handler, and each handler that can be raised off the UI
 * thread re-enters itself there through Invoke or BeginInvoke before touching controls. Update
 * objects are tied to their grid rows through two dictionaries, and row 0 of the download grid
 * holds the aggregate rate text and the pause/resume link. The flags _paused, _cancelled and
 * _complete decide whether rate text may be written and whether closing hides the form to the tray
 * or finishes the run. When the schedule setting AutomaticallyInstallUpdates is on, several
 * handlers skip the grids and instead prune the shared
 * UpdateProcessController.updateInstallingStatus table, exiting the application once no entry in
 * it is false.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using Torlalor.UpdateManager.Errors;
using Torlalor.UpdateManager.UpdateModel;
using Torlalor.UpdateManager.Utilities;
using Xceed.Grid;
using Xceed.Grid.Viewers;
using Xceed.Grid.Editors;
using System.Drawing;
using Torlalor.UpdateManager.Localization;
using Torlalor.UpdateManager.UpdateProcess.Properties;
using System.Diagnostics;
using Torlalor.UpdateManager.Remoting;
using System.Text;

namespace Torlalor.UpdateManager.UpdateProcess
{
    /// <summary>
    /// Implements the view for the update process.
    ///
    /// This class basically takes the generic interface provided by
    /// <see cref="IUpdateProcessView"/> and optionally assigned within the
    /// process, and completes the implementation using standard Windows forms.
    ///
    /// This class can be inherited and overridden per-case, if testing requires
    /// it.
    /// </summary>
    public class UpdateProcessView : LocationSavingForm, IUpdateProcessView
    {
        /// <summary>
        /// Message box option that keeps the message box on top (MB_TOPMOST).
        /// </summary>
        private const MessageBoxOptions TopMostOption = (MessageBoxOptions)0x40000;

        /// <summary>
        /// Schedule settings read through UpdateScheduleInfo; AutomaticallyInstallUpdates chooses
        /// between the grid-driven display and the silent path. It is read in the constructor and
        /// read again at the top of the install-cancelled, installed and downloaded handlers, so
        /// those handlers act on the current setting while the others use whatever value was last
        /// read.
        /// </summary>
        private ScheduleInfo scheduleInfo;
        /// <summary>
        /// The controller that will control actions on this view.
        /// </summary>
        protected IUpdateProcessController _controller;

        /// <summary>
        /// Keeps track of which row represents a particular update in the download grid.
        ///
        /// Must be a dictionary because of the non-deterministic order in which
        /// information will be presented.
        /// </summary>
        protected Dictionary<Update, DataRow> _updateToDownloadRowMap;

        /// <summary>
        /// Keeps track of which row represents a particular update in the install grid.
        ///
        /// Must be a dictionary because of the non-deterministic order in which
        /// information will be presented.
        /// </summary>
        protected Dictionary<Update, DataRow> _updateToInstallRowMap;

        /// <summary>
        /// Indicates whether the update process is paused. This is used solely to
        /// ensure that the "Downloading at" message does not conflict with
        /// a paused state.
        /// </summary>
        protected bool _paused;

        /// <summary>
        /// Indicates whether the update process was cancelled. This is used solely to
        /// ensure that the "Downloading at" message does not conflict with
        /// a cancel state.
        /// </summary>
        protected bool _cancelled;

        /// <summary>
        /// Indicates whether the update process is complete.
        /// </summary>
        protected bool _complete;

        /// <summary>
        /// The link label that acts as a pause/resume button.
        /// </summary>
        protected LinkLabel _pauseLabel;

        /// <summary>
        /// The thread that handles the progress bar refresh.
        ///
        /// As it turns out, the Xceed grid does not automatically smooth out the animation
        /// on a progressbar, which means that as the progress updates, it causes jittery
        /// whole-ticks to occur, which is visually displeasing. To remedy this, we will
        /// periodically refresh the progress bar within a cell.
        /// </summary>
        protected Thread _progressBarRefreshThread;

        /// <summary>
        /// The progress values hashtable, used to ensure that the progress
        /// bars are updated correctly and are able to be restored on
        /// progress refresh prompt.
        /// </summary>
        protected Dictionary<Update, int> _cachedDownloadProgress;

        /// <summary>
        /// The update that is current being installed, and that should be centered at
        /// all times.
        /// </summary>
        protected Update _installingUpdate;

        /// <summary>
        /// A count of updates that are downloading. This is used
        /// to determine whether the "Pause" label can be enabled.
        /// </summary>
        protected int _downloadingUpdatesCount;

        /// <summary>
        /// Associates link labels with error codes, for error dialog display
        /// purposes.
        /// </summary>
        protected Dictionary<LinkLabel, int> _linkLabelToErrorCode;

        /// <summary>
        ///  The downloadSize.
        /// </summary>
        protected long _downloadSize;

        /// <summary>
        /// The Product Running Form.
        /// </summary>
        protected ProductRunningForm _productRunningForm;

        /// <summary>
        /// Container for the components that need disposal, here the tray icon and the tooltip;
        /// Dispose releases it when disposing is true.
        /// </summary>
        private IContainer components;
        internal Label _statusLabel;
        internal SplitContainer _splitContainer;
        internal GroupBox _downloadStatusBox;
        internal GroupBox _installStatusBox;
        internal GroupBox _lineGroupBox;
        internal Label _updateManagerLabel;
        internal GridControl _downloadGrid;
        internal GridControl _installGrid;
        internal Button _okCancelButton;
        /// <summary>
        /// The grids use dataRow1 and dataRow2 as their DataRowTemplate, and the group-by and
        /// column-manager rows are kept invisible so that only data rows are shown.
        /// </summary>
        private DataRow dataRow1;
        private GroupByRow groupByRow1;
        private ColumnManagerRow columnManagerRow1;
        private DataRow dataRow2;
        private GroupByRow groupByRow2;
        private ColumnManagerRow columnManagerRow2;
        /// <summary>
        /// Tray icon shown in place of the form when the window is closed before the run is
        /// complete; double-clicking it brings the form back.
        /// </summary>
        private NotifyIcon installIcon;
        /// <summary>
        /// Shows the downloaded size against the total, written only by
        /// Controller_DownloadSizeCalculated.
        /// </summary>
        internal Label _downloadStatusLabel;
        private ToolTip toolTip1;

        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateProcessView"/> class.
        /// </summary>
        public UpdateProcessView()
        {
            // Schedule settings are needed before any controller event arrives, because many
            // handlers branch on AutomaticallyInstallUpdates.
            UpdateScheduleInfo updateScheduleHelper = new UpdateScheduleInfo();
            scheduleInfo = updateScheduleHelper.scheduleInfo;
            // No controller yet: SetController accepts exactly one later, and
            // SubscribeToControllerEvents throws until that has happened.
            this._controller = null;
            _updateToDownloadRowMap = new Dictionary<Update, DataRow>();
            _updateToInstallRowMap = new Dictionary<Update, DataRow>();
            _paused = false;
            _complete = false;
            _cancelled = false;
            _cachedDownloadProgress = new Dictionary<Update, int>();
            _linkLabelToErrorCode = new Dictionary<LinkLabel, int>();
            // Starts at zero so the pause link stays disabled until the first download reports
            // that it is running.
            _downloadingUpdatesCount = 0;
            _downloadSize = 0;

            // The grid license key is set only when the configured constant is non-empty; the
            // value first passes through Cryption.Crypt.
            if (false == string.IsNullOrEmpty(UpdateManagerConstants.XceedGridLicenseKey))
            {
                string key = UpdateManager.Utilities.Cryption.Crypt(UpdateManagerConstants.XceedGridLicenseKey, 13);
                Xceed.Grid.Licenser.LicenseKey = key;
                Xceed.Grid.Licenser.LicenseKey = key;
            }

            // Order matters: InitializeComponent creates the controls that LoadLocalizedStrings
            // and InitializeGrids then write to, so both must run after it.
            InitializeComponent();
            LoadLocalizedStrings();
            InitializeGrids();
        }

        /// <summary>
        /// Initializes the grids' columns and loads the localized column headers.
        /// </summary>
        protected void InitializeGrids()
        {
            //Initialize Download grid columns and properties
            _downloadGrid.Columns.Add(new Column("File", typeof(string)));
            // The download Status column is typed object because its cells hold either status text
            // or an int progress value that a progress-bar viewer draws.
            _downloadGrid.Columns.Add(new Column("Status", typeof(object)));
            _downloadGrid.Columns[0].HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
            _downloadGrid.Columns[1].HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
            // Both columns are fixed, and UpdateGridColumnWidths splits the grid width between
            // them.
            _downloadGrid.Columns[0].Fixed = true;
            _downloadGrid.Columns[1].Fixed = true;

            //Initialize Install grid columns and properties
            _installGrid.Columns.Add(new Column("File", typeof(string)));
            // Install statuses are always text; the marquee bar set by SetInstallRowToProgressBar
            // animates without a cell value.
            _installGrid.Columns.Add(new Column("Status", typeof(string)));
            _installGrid.Columns[0].HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
            _installGrid.Columns[1].HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
            _installGrid.Columns[0].Fixed = true;
            _installGrid.Columns[1].Fixed = true;

            // put the first row in the download grid.
            DataRow downloadRateRow = _downloadGrid.DataRows.AddNew();
            ((CellRow)downloadRateRow).Cells[0].Value = Strings.DownloadRate;
            ((GridElement)((CellRow)downloadRateRow).Cells[0]).ReadOnly = true;

            // Row 0, added just above, is reserved for the aggregate rate text, so every download
            // row sits below it and the rate handlers address DataRows[0]. The pause link starts
            // disabled until UpdatePauseLabelStatus sees at least one running download.
            _pauseLabel = new LinkLabel();
            _pauseLabel.Enabled = false;
            _pauseLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            _pauseLabel.Text = Strings.PauseAllDownloads;
            _pauseLabel.Click += new EventHandler(pauseLabel_Click);

            // The same LinkLabel instance backs both the viewer and the editor of the rate row's
            // status cell, so the link drawn in the grid is the one whose Click raises
            // pauseLabel_Click.
            CellViewerManager cvm = new CellViewerManager(_pauseLabel, string.Empty);
            CellEditorManager cem = new CellEditorManager(_pauseLabel, string.Empty, true, true);

            ((CellRow)downloadRateRow).Cells[1].CellEditorManager = cem;
            ((CellRow)downloadRateRow).Cells[1].CellViewerManager = cvm;

            ((GridElementStyle)downloadRateRow.HotVisualStyle).OverrideUIStyle = true;

            ((CellRow)downloadRateRow).EndEdit();

            // Sets the initial half-and-half split now that both grids have columns.
            UpdateGridColumnWidths();
        }
        /// <summary>
        /// Updates the column widths based on the size of the grids.
        /// </summary>
        protected virtual void UpdateGridColumnWidths()
        {
            // Headers are columns themselves.
            if (_downloadGrid.Columns.Count > 0)
            {
                // Worked example: an 899-pixel grid gives column 0 (int)449.5 = 449 and column 1
                // the remaining 450, so the rounding loss goes to the status column and the two
                // widths always add up to the grid width.
                _downloadGrid.Columns[0].Width = (int)(_downloadGrid.Width * 0.50);
                _downloadGrid.Columns[1].Width = _downloadGrid.Width - _downloadGrid.Columns[0].Width;
            }

            // The Count checks let this run from SizeChanged while a grid still has no columns.
            if (_installGrid.Columns.Count > 0)
            {
                _installGrid.Columns[0].Width = (int)(_installGrid.Width * 0.50);
                _installGrid.Columns[1].Width = _installGrid.Width - _installGrid.Columns[0].Width;
            }
        }

        /// <summary>
        /// Loads the localized strings into the interface.
        /// </summary>
        protected void LoadLocalizedStrings()
        {
            // Replaces the placeholder texts set in InitializeComponent with localized ones; the
            // button starts as Cancel and is switched to the OK image and tooltip by the
            // completion and cancel handlers.
            this.Text = Strings.UpdateDialogTitle;
            _downloadStatusBox.Text = Strings.DownloadStatus;
            _installStatusBox.Text = Strings.InstallStatus;
            _updateManagerLabel.Text = Strings.UpdateManagerTitle;
            toolTip1.SetToolTip(_okCancelButton, Strings.Cancel);
            _okCancelButton.Image = Properties.Resources.Cancel_UM;
        }

        /// <summary>
        /// Sets the controller for this view.
        /// </summary>
        public void SetController(IUpdateProcessController controller)
        {
            // A null controller is rejected, and so is any second call, so the view is bound to
            // the first controller for its whole lifetime.
            if (controller == null)
            {
                throw new ArgumentNullException("controller");
            }

            if (this._controller != null)
            {
                throw new InvalidOperationException(Strings.InvalidOperationExceptionText);
            }

            this._controller = controller;
            // Subscription comes only after the field is set, because SubscribeToControllerEvents
            // reads _controller and throws when it is null.
            this.SubscribeToControllerEvents();
        }
        /// <summary>
        /// Subscribes to the controller's events.
        /// </summary>
        protected virtual void SubscribeToControllerEvents()
        {
            // Guards a derived override or a direct call made before SetController has supplied a
            // controller.
            if (this._controller == null)
            {
                throw new InvalidOperationException(Strings.InvalidOperationExceptionText);
            }

            // Each controller event is routed to its Controller_ handler. Any of them may be
            // raised on a controller thread and marshal itself to the UI thread, and this list
            // must stay in step with UnsubscribeFromControllerEvents.
            this._controller.DownloadListPopulated += new EventHandler<UpdateListPopulatedEventArgs>(Controller_DownloadListPopulated);
            this._controller.DownloadRateUpdated += new EventHandler<DownloadRateUpdatedEventArgs>(Controller_DownloadRateUpdated);
            this._controller.InstallListPopulated += new EventHandler<UpdateListPopulatedEventArgs>(Controller_InstallListPopulated);
            this._controller.UpdateDownloaded += new EventHandler<UpdateStatusEventArgs>(Controller_UpdateDownloaded);
            this._controller.UpdateDownloading += new EventHandler<UpdateEventArgs>(Controller_UpdateDownloading);
            this._controller.UpdateDownloadPaused += new EventHandler<UpdateEventArgs>(Controller_UpdateDownloadPaused);
            this._controller.UpdateDownloadProgressUpdated += new EventHandler<UpdateDownloadProgressUpdatedEventArgs>(Controller_UpdateDownloadProgressUpdated);
            this._controller.UpdateDownloadResumed += new EventHandler<UpdateEventArgs>(Controller_UpdateDownloadResumed);
            this._controller.UpdateInstalled += new EventHandler<UpdateStatusEventArgs>(Controller_UpdateInstalled);
            this._controller.UpdateInstalling += new EventHandler<UpdateEventArgs>(Controller_UpdateInstalling);
            this._controller.UpdateProcessCancelled += new EventHandler(Controller_UpdateProcessCancelled);
            this._controller.UpdateProcessCompleted += new EventHandler<UpdateProcessCompletedEventArgs>(Controller_UpdateProcessCompleted);
            this._controller.UpdateProcessStarted += new EventHandler(Controller_UpdateProcessStarted);
            this._controller.UpdateInstallCancelled += new EventHandler<UpdateEventArgs>(Controller_UpdateInstallCancelled);
            this._controller.UpdateDownloadCancelled += new EventHandler<UpdateEventArgs>(Controller_UpdateDownloadCancelled);
            this._controller.ProductCloseRequired += new EventHandler<ProductCloseRequiredEventArgs>(Controller_ProductCloseRequired);
            this._controller.ProductRunningDialogCloseRequired += new EventHandler<EventArgs>(Controller_ProductRunningDialogCloseRequired);
            this._controller.ErrorOccurred += new EventHandler<ErrorOccurredEventArgs>(Controller_ErrorOccurred);
            this._controller.NoConnectionOnResumeFromSystemStandby += new EventHandler(Controller_NoConnectionOnResumeFromSystemStandby);
            this._controller.SelfUpdateInstalling += new EventHandler(Controller_SelfUpdateInstalling);
            this._controller.ExitRequired += new EventHandler<ExitRequiredEventArgs>(Controller_ExitRequired);
            this._controller.DownloadSizeCalculated += new EventHandler<DownloadSizeCalculatedEventArgs>(Controller_DownloadSizeCalculated);
            this._controller.RestartRequired += new EventHandler<EventArgs>(Controller_RestartRequired);
            this._controller.SelfUpdateInstallingRestartRequired += new EventHandler(Controller_SelfUpdateInstallingRestartRequired);
            this._controller.UpdateInstallingRestartRequired += new EventHandler(Controller_UpdateInstallingRestartRequired);
        }

        /// <summary>
        /// Unsubscribes from the controller's events.
        /// </summary>
        protected virtual void UnsubscribeFromControllerEvents()
        {
            // Removal works with fresh delegate instances because delegates compare equal by
            // target and method. It is called from the close path once the run is complete, so no
            // further controller events reach the hidden form.
            if (this._controller != null)
            {
                this._controller.DownloadListPopulated -= new EventHandler<UpdateListPopulatedEventArgs>(Controller_DownloadListPopulated);
                this._controller.DownloadRateUpdated -= new EventHandler<DownloadRateUpdatedEventArgs>(Controller_DownloadRateUpdated);
                this._controller.InstallListPopulated -= new EventHandler<UpdateListPopulatedEventArgs>(Controller_InstallListPopulated);
                this._controller.UpdateDownloaded -= new EventHandler<UpdateStatusEventArgs>(Controller_UpdateDownloaded);
                this._controller.UpdateDownloading -= new EventHandler<UpdateEventArgs>(Controller_UpdateDownloading);
                this._controller.UpdateDownloadPaused -= new EventHandler<UpdateEventArgs>(Controller_UpdateDownloadPaused);
                this._controller.UpdateDownloadProgressUpdated -= new EventHandler<UpdateDownloadProgressUpdatedEventArgs>(Controller_UpdateDownloadProgressUpdated);
                this._controller.UpdateDownloadResumed -= new EventHandler<UpdateEventArgs>(Controller_UpdateDownloadResumed);
                this._controller.UpdateInstalled -= new EventHandler<UpdateStatusEventArgs>(Controller_UpdateInstalled);
                this._controller.UpdateInstalling -= new EventHandler<UpdateEventArgs>(Controller_UpdateInstalling);
                this._controller.UpdateProcessCancelled -= new EventHandler(Controller_UpdateProcessCancelled);
                this._controller.UpdateProcessCompleted -= new EventHandler<UpdateProcessCompletedEventArgs>(Controller_UpdateProcessCompleted);
                this._controller.UpdateProcessStarted -= new EventHandler(Controller_UpdateProcessStarted);
                this._controller.UpdateInstallCancelled -= new EventHandler<UpdateEventArgs>(Controller_UpdateInstallCancelled);
                this._controller.UpdateDownloadCancelled -= new EventHandler<UpdateEventArgs>(Controller_UpdateDownloadCancelled);
                this._controller.ProductCloseRequired -= new EventHandler<ProductCloseRequiredEventArgs>(Controller_ProductCloseRequired);
                this._controller.ProductRunningDialogCloseRequired -= new EventHandler<EventArgs>(Controller_ProductRunningDialogCloseRequired);
                this._controller.ErrorOccurred -= new EventHandler<ErrorOccurredEventArgs>(Controller_ErrorOccurred);
                this._controller.NoConnectionOnResumeFromSystemStandby -= new EventHandler(Controller_NoConnectionOnResumeFromSystemStandby);
                this._controller.SelfUpdateInstalling -= new EventHandler(Controller_SelfUpdateInstalling);
                this._controller.ExitRequired -= new EventHandler<ExitRequiredEventArgs>(Controller_ExitRequired);
                this._controller.DownloadSizeCalculated -= new EventHandler<DownloadSizeCalculatedEventArgs>(Controller_DownloadSizeCalculated);
                this._controller.RestartRequired -= new EventHandler<EventArgs>(Controller_RestartRequired);
                this._controller.SelfUpdateInstallingRestartRequired -= new EventHandler(Controller_SelfUpdateInstallingRestartRequired);
                this._controller.UpdateInstallingRestartRequired -= new EventHandler(Controller_UpdateInstallingRestartRequired);
            }
        }

        /// <summary>
        /// Occurs when [exit required]
        /// </summary>
        protected void Controller_ExitRequired(object sender, ExitRequiredEventArgs e)
        {
            // Controller threads re-enter through a synchronous Invoke and block until the UI
            // thread has run the handler.
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler<ExitRequiredEventArgs>(Controller_ExitRequired), new object[] { sender, e });
            }
            else
            {
                // Marking the run complete makes any later close, including the one just below,
                // take the finishing path in UpdateProcessView_BeforeClose rather than hiding to
                // the tray.
                _complete = true;
                if (e.ForceExit)
                {
                    this.Close();
                }
            }
        }

        /// <summary>
        /// Occurs when updating its own files.
        /// </summary>
        protected virtual void Controller_SelfUpdateInstalling(object sender, EventArgs e)
        {
            // When marshaled through Invoke, the controller thread waits until the user dismisses
            // this OK notice.
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(Controller_SelfUpdateInstalling), new object[] { sender, e });
            }
            else
            {
                string message = Strings.SelfUpdateExitNotice;
                UpdateProcessView.ShowMessage(message, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        /// <summary>
        /// Asks the user whether to restart and reports the answer as
        /// SelfUpdateRestartRequiredStatusEventArgs(true) for Yes or (false) for any other button,
        /// through SelfUpdateRestartRequiredStatus on a newly created UpdateProcessController
        /// rather than on _controller.
        /// </summary>
        protected virtual void Controller_SelfUpdateInstallingRestartRequired(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(Controller_SelfUpdateInstallingRestartRequired), new object[] { sender, e });
            }
            else
            {
                string message = Strings.SelfUpdateRestartRequiredMsg;
                if (DialogResult.Yes == UpdateProcessView.ShowMessageBox(message, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk))
                {
                    SelfUpdateRestartRequiredStatusEventArgs selfUpdateRestartRequiredEventArgs = new SelfUpdateRestartRequiredStatusEventArgs(true);
                    UpdateProcessController updateProcessController = new UpdateProcessController();
                    updateProcessController.SelfUpdateRestartRequiredStatus(this, selfUpdateRestartRequiredEventArgs);
                }
                else
                {
                    SelfUpdateRestartRequiredStatusEventArgs selfUpdateRestartRequiredEventArgs = new SelfUpdateRestartRequiredStatusEventArgs(false);
                    UpdateProcessController updateProcessController = new UpdateProcessController();
                    updateProcessController.SelfUpdateRestartRequiredStatus(this, selfUpdateRestartRequiredEventArgs);
                }
            }
        }

        protected virtual void Controller_UpdateInstallingRestartRequired(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(Controller_UpdateInstallingRestartRequired), new object[] { sender, e });
            }
        }

        /// <summary>
        /// Raised when the machine resumes from standby without a connection; it shows a warning,
        /// then puts the view into the paused state so that the link offers Resume and rate updates
        /// stop being written.
        /// </summary>
        private void Controller_NoConnectionOnResumeFromSystemStandby(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(Controller_NoConnectionOnResumeFromSystemStandby), new object[] { sender, e });
            }
            else
            {
                string message = Strings.WaitingForResumeText;

                UpdateProcessView.ShowMessage(message, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                // Only the view state changes here and PauseDownloads is not called, so the next
                // click on the link calls ResumeDownloads.
                _paused = true;
                _pauseLabel.Text = Strings.ResumeAllDownloads;
            }
        }

        /// <summary>
        /// Shows message box with given details.
        /// </summary>
        /// <param name="message">Shows message using the message box.</param>
        /// <param name="button">MessageBox buttons to be used.</param>
        /// <param name="icon">MessageBox icon to be used.</param>
        public static void ShowMessage(string message, MessageBoxButtons button, MessageBoxIcon icon)
        {
            // No owner window is passed; TopMostOption keeps the box above other windows, and the
            // shared product title is used as the caption.
            MessageBox.Show(
                message, 
                Strings.UpdateManagerTitle,
                button, 
                icon, 
                MessageBoxDefaultButton.Button1, 
                TopMostOption);
        }

        /// <summary>
        /// Shows message box with given details.
        /// </summary>
        /// <param name="message">Shows message using the message box.</param>
        /// <param name="button">MessageBox buttons to be used.</param>
        /// <param name="icon">MessageBox icon to be used.</param>
        public static DialogResult ShowMessageBox(string message, MessageBoxButtons button, MessageBoxIcon icon)
        {
            // Same call as ShowMessage, but the pressed button is returned for callers that ask a
            // Yes/No question.
            return MessageBox.Show(
                message,
                Strings.UpdateManagerTitle,
                button,
                icon,
                MessageBoxDefaultButton.Button1,
                TopMostOption);
        }

        /// <summary>
        /// Occurs if a controller error is reported.
        /// </summary>
        protected virtual void Controller_ErrorOccurred(object sender, ErrorOccurredEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler<ErrorOccurredEventArgs>(Controller_ErrorOccurred), new object[] { sender, e });
            }
            else
            {
                // The error number is turned into localized description and details through
                // LocaleManager before ErrorDialog shows them modally over this form.
                string errorDescription = LocaleManager.GetErrorDescription(e.Error.ErrorNumber);
                string errorDetails = LocaleManager.GetErrorDetails(e.Error.ErrorNumber);

                ErrorDialog.Show(
                    this,
                    e.Error.ErrorNumber,
                    errorDescription,
                    errorDetails);
            }
        }

        /// <summary>
        /// Occurs when the controller requests that the product close prior to update.
        /// </summary>
        protected virtual void Controller_ProductCloseRequired(object sender, ProductCloseRequiredEventArgs e)
        {
            // a BeginInvoke is used instead to avoid deadlocking.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler<ProductCloseRequiredEventArgs>(Controller_ProductCloseRequired), new object[] { sender, e });
            }
            else
            {
                // ShowDialog runs a modal message loop on the UI thread, so marshaled calls such
                // as Controller_ProductRunningDialogCloseRequired still run and can close the
                // dialog through _productRunningForm, which is assigned before the loop starts.
                // The cancel event is hooked before showing so that a cancel chosen in the dialog
                // reaches productRunningForm_updateProcessCancelled.
                _productRunningForm = new ProductRunningForm(e.ProductName);
                _productRunningForm.UpdateProcessCancelledFromProductRunningForm += new EventHandler<CancelEventArgs>(productRunningForm_updateProcessCancelled);
                _productRunningForm.ShowDialog();
            }
        }

        /// <summary>
        /// Occurs when the controller wants to close the ProductRunning dialog.
        /// </summary>
        protected virtual void Controller_ProductRunningDialogCloseRequired(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler<EventArgs>(Controller_ProductRunningDialogCloseRequired), new object[] { sender, e });
            }
            else
            {
                // _productRunningForm is assigned only in Controller_ProductCloseRequired, so this
                // event has to follow that one.
                _productRunningForm.CloseDialog();
            }
        }

        /// <summary>
        /// Occurs when a download is cancelled.
        /// </summary>
        protected virtual void Controller_UpdateDownloadCancelled(object sender, UpdateEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler<UpdateEventArgs>(Controller_UpdateDownloadCancelled), new object[] { sender, e });
            }
            else
            {
                // The count is clamped at zero so that a cancel for an update never counted as
                // downloading cannot leave it negative; a negative count would keep the pause link
                // disabled after the next download starts.
                _downloadingUpdatesCount--;

                if (_downloadingUpdatesCount < 0)
                {
                    _downloadingUpdatesCount = 0;
                }

                UpdatePauseLabelStatus();
                this.UpdateDownloadRow(e.Update, Strings.DownloadCancelled, Color.Black);
            }
        }

        /// <summary>
        /// Occurs when an installation is cancelled.
        /// </summary>
        protected virtual void Controller_UpdateInstallCancelled(object sender, UpdateEventArgs e)
        {
            // Schedule settings are re-read on every call, before the UI-thread check, so a
            // marshaled call reads them a second time.
            UpdateScheduleInfo updateScheduleHelper = new UpdateScheduleInfo();
            scheduleInfo = updateScheduleHelper.scheduleInfo;
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler<UpdateEventArgs>(Controller_UpdateInstallCancelled), new object[] { sender, e });
            }
            else
            {
                // Manual mode marks the row cancelled. Automatic mode drops the update from the
                // shared status table and exits the application once no remaining entry is false,
                // which also holds when the table becomes empty.
                if(!scheduleInfo.AutomaticallyInstallUpdates)
                {
                    UpdateInstallRow(e.Update, Strings.InstallationCancelled, Color.Black);
                }
                else
                {
                    if (UpdateProcessController.updateInstallingStatus.ContainsKey(e.Update))
                    {
                        UpdateProcessController.updateInstallingStatus.Remove(e.Update);
                    }
                    if(!UpdateProcessController.updateInstallingStatus.ContainsValue(false))
                    {
                        Application.Exit();
                    }
                }
            }
        }

        /// <summary>
        /// Occurs when the update process is started.
        /// </summary>
        protected virtual void Controller_UpdateProcessStarted(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(Controller_UpdateProcessStarted), new object[] { sender, e });
            }
            else
            {
                // The button stays disabled from InitializeComponent until this point; the form is
                // shown only once the run has started.
                _statusLabel.Text = Strings.UpdatesInstallingPleaseWait;
                _okCancelButton.Enabled = true;

                this.Show();
            }
        }

        /// <summary>
        /// Occurs when the update process is completed.
        /// </summary>
        protected virtual void Controller_UpdateProcessCompleted(object sender, UpdateProcessCompletedEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler<UpdateProcessCompletedEventArgs>(Controller_UpdateProcessCompleted), new object[] { sender, e });
            }
            else
            {
                // AnyFailed only chooses the status message; in both cases the button becomes OK,
                // and _complete makes the next click or close finish the run.
                if (e.AnyFailed)
                {
                    _statusLabel.Text = Strings.SomeUpdatesFailedMessage;
                }
                else
                {
                    _statusLabel.Text = Strings.InstallationFinishedMessage;
                }

                _okCancelButton.Enabled = true;
                toolTip1.SetToolTip(_okCancelButton, Strings.OK);
                _okCancelButton.Image = Properties.Resources.Ok_UM_v3;

                _complete = true;
            }
        }

        /// <summary>
        /// Occurs when the update process is cancelled.
        /// </summary>
        protected virtual void Controller_UpdateProcessCancelled(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(Controller_UpdateProcessCancelled), new object[] { sender, e });
            }
            else
            {
                // Cancellation uses the same OK-and-complete switch as completion and differs only
                // in the status text.
                _statusLabel.Text = Strings.UpdateProcessCancelledMessage;
                _okCancelButton.Enabled = true;
                toolTip1.SetToolTip(_okCancelButton, Strings.OK);
                _okCancelButton.Image = Properties.Resources.Ok_UM_v3;

                _complete = true;
            }
        }

        /// <summary>
        /// Occurs when an update is being installed.
        /// </summary>
        protected virtual void Controller_UpdateInstalling(object sender, UpdateEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler<UpdateEventArgs>(Controller_UpdateInstalling), new object[] { sender, e });
            }
            else
            {
                // In manual mode the row gets a marquee bar and is remembered in
                // _installingUpdate, so MoveInstallRowToCenter keeps it in view here and after
                // later download completions.
                if (!scheduleInfo.AutomaticallyInstallUpdates)
                {
                    SetInstallRowToProgressBar(e.Update);
                    
                    _installingUpdate = e.Update;
                    MoveInstallRowToCenter(_installingUpdate);
                }
            }
        }

        /// <summary>
        /// Occurs when an update is installed.
        /// </summary>
        protected virtual void Controller_UpdateInstalled(object sender, UpdateStatusEventArgs e)
        {
            // Settings are re-read before the UI-thread check, as in the other install and
            // download outcome handlers.
            UpdateScheduleInfo updateScheduleHelper = new UpdateScheduleInfo();
            scheduleInfo = updateScheduleHelper.scheduleInfo;

            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler<UpdateStatusEventArgs>(Controller_UpdateInstalled), new object[] { sender, e });
            }
            else
            {
                if (!scheduleInfo.AutomaticallyInstallUpdates)
                {
                    // For this one product ID combined with installer result code 1603, the run is
                    // marked complete and restartTLSProcess shows a notice, relaunches this
                    // executable and exits; otherwise the row update below still runs.
                    if (1603==e.ErrorCode && e.Update.ProductId == "TLS760")
                    {
                     _complete = true;
                                restartTLSProcess();
                    }

                    // Success shows green text; a failure shows the result code in red through the
                    // overload that may turn the cell into an error-details link.
                    if (e.Success)
                    {
                        UpdateInstallRow(e.Update, Strings.InstallationSuccessful, Color.Green);
                    }
                    else
                    {
                        UpdateInstallRow(e.Update, string.Format(CultureInfo.InvariantCulture, Strings.InstallationFailed, e.ErrorCode.ToString(CultureInfo.InvariantCulture)), Color.Red, e.ErrorCode);
                    }
                }
                else
                {
                    // Automatic mode: a successful install flips its entry to true by
                    // remove-and-add, but only if the update is present; a failed one is removed.
                    // Example: {A:false, B:false}; A succeeds giving {A:true, B:false} and nothing
                    // more happens; B then fails giving {A:true}, which holds no false, so the run
                    // is marked complete and the application exits.
                    if (e.Success)
                    {
                        if (UpdateProcessController.updateInstallingStatus.ContainsKey(e.Update))
                        {
                            UpdateProcessController.updateInstallingStatus.Remove(e.Update);
                            UpdateProcessController.updateInstallingStatus.Add(e.Update, true);
                        }
                    }
                    else
                    {
                        if (UpdateProcessController.updateInstallingStatus.ContainsKey(e.Update))
                        {
                            UpdateProcessController.updateInstallingStatus.Remove(e.Update);
                        }
                    }
                    if (!UpdateProcessController.updateInstallingStatus.ContainsValue(false))
                    {
                        _complete = true;
                        Application.Exit();
                    }
                }

                // Clears the centering target once its install finishes, so
                // MoveInstallRowToCenter, which ignores null, stops scrolling to it.
                if (_installingUpdate == e.Update)
                {
                    _installingUpdate = null;
                }
            }
        }

        /// <summary>
        /// Occurs when a download is resumed.
        /// </summary>
        protected virtual void Controller_UpdateDownloadResumed(object sender, UpdateEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler<UpdateEventArgs>(Controller_UpdateDownloadResumed), new object[] { sender, e });
            }
            else
            {
                // Switches the row back to a progress bar at 0 percent; the next progress event
                // sets the real value.
                UpdateDownloadRow(e.Update, 0);
            }
        }

        /// <summary>
        /// Occurs when an update's download progress is updated within the media.
        /// </summary>
        protected virtual void Controller_UpdateDownloadProgressUpdated(object sender, UpdateDownloadProgressUpdatedEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler<UpdateDownloadProgressUpdatedEventArgs>(Controller_UpdateDownloadProgressUpdated), new object[] { sender, e });
            }
            else
            {
                // Automatic mode shows no download progress and leaves the cache untouched.
                if(!scheduleInfo.AutomaticallyInstallUpdates)
                { 
                    // PercentageComplete is scaled from a fraction and truncated by the cast:
                    // 0.427 becomes 42, which fits the bar's 0 to 100 range.
                    int progress = (int)(e.PercentageComplete * 100);
                    UpdateDownloadRow(e.Update, progress);
                    // cache the progress
                    _cachedDownloadProgress[e.Update] = progress;
                }
            }
        }

        /// <summary>
        /// Occurs when a download is paused.
        /// </summary>
        protected virtual void Controller_UpdateDownloadPaused(object sender, UpdateEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler<UpdateEventArgs>(Controller_UpdateDownloadPaused), new object[] { sender, e });
            }
            else
            {
                // Passing text rather than a number removes the progress-bar viewer, so the row
                // shows the paused status as plain text.
                UpdateDownloadRow(e.Update, Strings.Paused, Color.Black);
            }
        }

        /// <summary>
        /// Occurs when a download is starting.
        /// </summary>
        protected virtual void Controller_UpdateDownloading(object sender, UpdateEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler<UpdateEventArgs>(Controller_UpdateDownloading), new object[] { sender, e });
            }
            else
            {
                // Counted in both modes; only manual mode refreshes the pause link and turns the
                // row into a progress bar.
                _downloadingUpdatesCount++;

                if (!scheduleInfo.AutomaticallyInstallUpdates)
                {
                    UpdatePauseLabelStatus();
                    UpdateDownloadRow(e.Update, 0);
                }
            }
        }

        /// <summary>
        /// Occurs when an update is finished downloading.
        /// </summary>
        protected virtual void Controller_UpdateDownloaded(object sender, UpdateStatusEventArgs e)
        {
            // Settings are re-read before the UI-thread check so both manual and automatic
            // branches see the current mode.
            UpdateScheduleInfo updateScheduleHelper = new UpdateScheduleInfo();
            scheduleInfo = updateScheduleHelper.scheduleInfo;
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler<UpdateStatusEventArgs>(Controller_UpdateDownloaded), new object[] { sender, e });
            }
            else
            {
                if (!scheduleInfo.AutomaticallyInstallUpdates)
                {

                    // On success the row moves from the download grid to the install grid as
                    // queued, while _updateToDownloadRowMap keeps its entry. On failure the row
                    // shows the error code in red, possibly as an error-details link.
                    if (e.Success)
                    {
                        RemoveDownloadRow(e.Update);
                        AddInstallRow(e.Update, e.Update.Name,
                            Strings.QueuedForInstallation,
                            Color.Black);
                    }
                    else
                    {
                        UpdateDownloadRow(e.Update, string.Format(CultureInfo.InvariantCulture, Strings.DownloadFailed, e.ErrorCode.ToString(CultureInfo.InvariantCulture)), Color.Red, e.ErrorCode);
                    }

                    // The count drops whether or not the download succeeded; the pause link and
                    // the centred install row are then refreshed, since adding an install row can
                    // change what is in view.
                    _downloadingUpdatesCount--;
                    UpdatePauseLabelStatus();
                    MoveInstallRowToCenter(_installingUpdate);
                }
                else
                {
                    // Automatic mode only drops failed downloads from the shared status table and
                    // lowers the running count.
                    if (!e.Success)
                    {
                        if(UpdateProcessController.updateInstallingStatus.ContainsKey(e.Update))
                        {
                            UpdateProcessController.updateInstallingStatus.Remove(e.Update);
                        }
                    }
                    _downloadingUpdatesCount--;
                }
            }
        }

        /// <summary>
        /// Occurs when the controller wants to update the download rate for a given
        /// download.
        /// </summary>
        protected virtual void Controller_DownloadRateUpdated(object sender, DownloadRateUpdatedEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler<DownloadRateUpdatedEventArgs>(Controller_DownloadRateUpdated), new object[] { sender, e });
            }
            else
            {
                // For downloads larger than 4GB in total size .NET 3.5 and lower will
                // report the download size as a negative number.
                // Workaround is to show no download rate at that point
                double downloadRate = e.DownloadRate;
                if (downloadRate < 0)
                {
                    downloadRate = 0;
                }
                StringBuilder builder = new StringBuilder();
                builder.Append(Strings.DownloadRate);
                builder.Append(' ');

                // The unit is chosen on the clamped value but printed from e.DownloadRate with one
                // decimal and invariant grouping. Worked examples: 512 gives 512.0 bytes per
                // second; 1024 gives 1,024.0 bytes per second because the bound is inclusive; 2048
                // gives 2048 / 1024 = 2.0 kilobytes per second.
                if (downloadRate == 0)
                {
                    builder.Append('-');
                }
                else if (downloadRate <= 1024)
                {
                    builder.Append(e.DownloadRate.ToString("N1", CultureInfo.InvariantCulture));
                    builder.Append(' ');
                    builder.Append(Strings.BytesPerSecond);
                }
                else if (downloadRate <= 1048576) //1024 * 1024
                {
                    builder.Append((e.DownloadRate / 1024).ToString("N1", CultureInfo.InvariantCulture));
                    builder.Append(' ');
                    builder.Append(Strings.KilobytesPerSecond);
                }
                else
                {
                    // Above 1048576 the rate is shown in megabytes: 3145728 / 1048576 prints 3.0.
                    builder.Append((e.DownloadRate / 1048576).ToString("N1", CultureInfo.InvariantCulture));
                    builder.Append(' ');
                    builder.Append(Strings.MegabytesPerSecond);
                }

                // The text is always built but written to the rate row only when not paused, not
                // cancelled and not in automatic mode, so the dash placeholders written on pause
                // and cancel stay visible.
                if (!_paused && !_cancelled && !scheduleInfo.AutomaticallyInstallUpdates)
                {
                    _downloadGrid.DataRows[0].Cells[0].Value = builder.ToString();
                }
            }
        }

        /// <summary>
        /// Occurs when the controller provides information on the updates that will become
        /// the install list.
        /// </summary>
        protected virtual void Controller_InstallListPopulated(object sender, UpdateListPopulatedEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler<UpdateListPopulatedEventArgs>(Controller_InstallListPopulated), new object[] { sender, e });
            }
            else
            {
                // Each Update becomes a queued row; AddInstallRow may skip some InSite updates,
                // and a duplicate Update throws from the dictionary Add.
                foreach (Update update in e.Updates)
                {
                    AddInstallRow(update, update.Name, Strings.QueuedForInstallation, Color.Black);
                }
            }
        }

        /// <summary>
        /// Occurs when the controller provides information on the updates that will become
        /// the download list.
        /// </summary>
        protected virtual void Controller_DownloadListPopulated(object sender, UpdateListPopulatedEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler<UpdateListPopulatedEventArgs>(Controller_DownloadListPopulated), new object[] { sender, e });
            }
            else
            {
                // Rows are appended after the rate row in list order; a duplicate Update throws
                // from _updateToDownloadRowMap.Add.
                foreach (Update update in e.Updates)
                {
                    AddDownloadRow(update, update.Name, Strings.QueuedForDownload, Color.Black);
                }
            }
        }

        /// <summary>
        /// Occurs when the downloadsize is calculated
        /// </summary>
        protected virtual void Controller_DownloadSizeCalculated(object sender, DownloadSizeCalculatedEventArgs e)
        {
            if (this.InvokeRequired)
            {
                // BeginInvoke lets the controller carry on without waiting for the label update.
                this.BeginInvoke(new EventHandler<DownloadSizeCalculatedEventArgs>(Controller_DownloadSizeCalculated), new object[] { sender, e });
            }
            else
            {
                // _downloadSize accumulates the per-event sizes into a running sum, while
                // TotalDownloadSize arrives complete with each event.
                _downloadSize = _downloadSize + e.DownloadSize;

                // Each branch tests whether a size divided by 1048576 is zero to choose kilobyte
                // or megabyte figures: when the total test is zero both are shown in kilobytes,
                // when only the running sum is under a megabyte the sum is in kilobytes and the
                // total in megabytes, and otherwise both are in megabytes. Example: a sum of
                // 512000 against a total of 3145728 takes the middle branch and shows 500 and 3.
                if (e.TotalDownloadSize / 1048576 == 0)
                {
                    _downloadStatusLabel.Text = String.Format(CultureInfo.InvariantCulture, Strings.DownloadSizeStatus1, _downloadSize / 1024, e.TotalDownloadSize / 1024);
                }
                else if (_downloadSize / 1048576 == 0)
                {
                    _downloadStatusLabel.Text = String.Format(CultureInfo.InvariantCulture, Strings.DownloadSizeStatus2, _downloadSize / 1024, e.TotalDownloadSize / 1048576);
                }
                else
                {
                    _downloadStatusLabel.Text = String.Format(CultureInfo.InvariantCulture, Strings.DownloadSizeStatus3, _downloadSize / 1048576, e.TotalDownloadSize / 1048576);
                }
            }
        }

        /// <summary>
        /// Occurs when the controller provides information that a restart of the Update Manager is required.
        /// </summary>
        protected virtual void Controller_RestartRequired(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                // BeginInvoke keeps the controller from waiting; the form is only hidden, not
                // closed, so UpdateProcessView_BeforeClose does not run.
                this.BeginInvoke(new EventHandler<EventArgs>(Controller_RestartRequired), new object[] { sender, e });
            }
            else
            {
                this.Hide();
            }
        }
        /// <summary>
        /// Occurs when the shown.
        /// </summary>
        private void UpdateProcessView_Shown(object sender, EventArgs e)
        {
            // The refresh thread starts when the form is shown; it is a below-normal background
            // thread, so it does not keep the process alive after the UI exits.
            _progressBarRefreshThread = new Thread(new ThreadStart(RefreshProgressBars));
            _progressBarRefreshThread.Name = "SMU_ProgressThread";
            _progressBarRefreshThread.Priority = ThreadPriority.BelowNormal;
            _progressBarRefreshThread.IsBackground = true;
            _progressBarRefreshThread.Start();
        }

        /// <summary>
        /// Occurs when the before close.
        /// </summary>
        private void UpdateProcessView_BeforeClose(object sender, FormClosingEventArgs e)
        {
            // Complete run: hide the form, stop the refresh thread, tell the controller through
            // Complete, and cancel the close so the form object stays alive; unsubscribing last
            // means no controller event reaches the hidden form afterwards.
            if (this._complete)
            {
                this.Hide();
                this._progressBarRefreshThread.Abort();
                _controller.Complete();
                e.Cancel = true;
                this.UnsubscribeFromControllerEvents();
            }
            else
            {
                // Unfinished run: the close is cancelled and the form is hidden to the tray with a
                // 5000 ms balloon, while the update process carries on.
                e.Cancel = true;
                this.Visible = false;
                this.installIcon.Visible = true;
                this.installIcon.ShowBalloonTip(5000, Strings.UpdateManagerTitle, Strings.BalloonTooltipText, ToolTipIcon.Info);
            }
        }

        /// <summary>
        /// Occurs when the size changed.
        /// Resizes the columns horizontally.
        /// </summary>
        private void UpdateProcessView_SizeChanged(object sender, System.EventArgs e)
        {
            // Keeps the two columns filling each grid's width as the form is resized.
            UpdateGridColumnWidths();
        }

        /// <summary>
        /// Occurs when the pauseLabel is clicked.
        /// </summary>
        private void pauseLabel_Click(object sender, System.EventArgs e)
        {
            // _paused holds the link's state; flipping it also decides whether
            // Controller_DownloadRateUpdated may overwrite the rate row.
            if (_paused)
            {
                _pauseLabel.Text = Strings.PauseAllDownloads;
                _controller.ResumeDownloads();
                _paused = false;
            }
            else
            {
                _pauseLabel.Text = Strings.ResumeAllDownloads;
                _controller.PauseDownloads();
                _paused = true;

                // On pause the rate row shows its label followed by a dash, which stays because
                // rate updates are suppressed while _paused is true.
                StringBuilder builder = new StringBuilder();
                builder.Append(Strings.DownloadRate);
                builder.Append(" -");
                _downloadGrid.DataRows[0].Cells[0].Value = builder.ToString();
            }
        }

        /// <summary>
        /// Occures when cell is clicked
        /// </summary>
        private void link_Click(object sender, System.EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler<ErrorOccurredEventArgs>(link_Click), new object[] { sender, e });
            }
            else
            {
                if (sender != null)
                {
                    // The sender is a LinkLabel created by UpdateRow, whose error code was stored
                    // in _linkLabelToErrorCode when it was made; a label missing from the map
                    // would throw KeyNotFoundException.
                    int errorCode = _linkLabelToErrorCode[sender as LinkLabel];
                    string errorDescription = LocaleManager.GetErrorDescription(errorCode);
                    string errorDetails = LocaleManager.GetErrorDetails(errorCode);

                    ErrorDialog.Show(
                        this,
                        errorCode,
                        errorDescription,
                        errorDetails);
                }
            }
        }

        /// <summary>
        /// Handles the Click event of the cancel button
        /// </summary>
        private void CancelClick(object sender, System.EventArgs e)
        {
            // Once _complete is set the button acts as OK and Close goes through the finishing
            // path in UpdateProcessView_BeforeClose; before that it requests cancellation.
            if (_complete)
            {
                this.Close();
            }
            else
            {
                // Both controls are disabled so cancellation cannot be requested twice; the button
                // comes back as OK through the process-cancelled or completed handler.
                _okCancelButton.Enabled = false;
                _pauseLabel.Enabled = false;
                _controller.Cancel();
                // _cancelled stops later rate updates from replacing the dash placeholder written
                // below.
                _cancelled = true;

                StringBuilder builder = new StringBuilder();
                builder.Append(Strings.DownloadRate);
                builder.Append(" -");
                _downloadGrid.DataRows[0].Cells[0].Value = builder.ToString();
            }
        }

        /// <summary>
        /// Occurs when installIcon is double-clicked.
        /// </summary>
        private void installIcon_DoubleClick(object sender, System.EventArgs e)
        {
            // Restores the form that the close handler hid and removes the tray icon again.
            this.Visible = true;
            installIcon.Visible = false;
        }

        /// <summary>
        /// Updates the pause label status.
        /// </summary>
        protected virtual void UpdatePauseLabelStatus()
        {
            // Pause is offered only while at least one download is counted as running.
            if (_downloadingUpdatesCount > 0)
            {
                _pauseLabel.Enabled = true;
            }
            else
            {
                _pauseLabel.Enabled = false;
            }
        }

        /// <summary>
        /// Returns the English region name for the current thread culture, such as United States
        /// for en-US; a culture name that RegionInfo rejects, such as a neutral one like en, raises
        /// ArgumentException and yields an empty string, which then matches no country check.
        /// </summary>
        private string GetUserRegisteredCountryName()
        {
            string countryName = string.Empty;
            try
            {
                countryName = new RegionInfo(Thread.CurrentThread.CurrentCulture.Name).EnglishName;
            }
            catch (ArgumentException)
            {
            }
            return countryName;
        }

        /// <summary>
        /// Adds a row to the install grid, previously marked as queued.
        /// </summary>
        protected virtual void AddInstallRow(Update update, string title, string status, Color statusColor)
        {
            // Null title or status is rejected before a row is created, so the grid and the map
            // never get a half-filled row.
            if (title == null)
            {
                throw new ArgumentNullException("title");
            }

            if (status == null)
            {
                throw new ArgumentNullException("status");
            }

            // InSite software updates are filtered: a row is added only when
            // CheckInsiteProductVersion on a new UpdateProcessController accepts the update and
            // its name contains the rules file name for the user's region, the Chinese one when
            // the upper-cased country name equals COUNTRY_CHINA and the general one otherwise.
            // Filtered updates get no row and no entry in _updateToInstallRowMap; every other
            // update type always gets a row.
            if (update.Type == UpdateType.InSiteSoftware)
            {
                UpdateProcessController controller = new UpdateProcessController();
                if (controller.CheckInsiteProductVersion(update))
                {
                    if (GetUserRegisteredCountryName().ToUpper() == UpdateManagerConstants.COUNTRY_CHINA)
                    {
                        if (update.Name.Contains(UpdateManagerConstants.INSITE_ChineseRulesFileName))
                        {
                            DataRow row = _installGrid.DataRows.AddNew();
                            ((CellRow)row).Cells[0].Value = title;
                            ((CellRow)row).Cells[1].Value = status;
                            ((GridElement)((CellRow)row).Cells[1]).ForeColor = statusColor;
                            ((GridElementStyle)(row).HotVisualStyle).OverrideUIStyle = true;
                            ((GridElement)row).ReadOnly = true;
                            ((CellRow)row).EndEdit();

                            // Add throws on a duplicate Update, so each update has at most one
                            // install row.
                            _updateToInstallRowMap.Add(update, row);
                        }
                    }
                    else
                    {
                        if (update.Name.Contains(UpdateManagerConstants.INSITE_RulesFileName))
                        {
                            DataRow row = _installGrid.DataRows.AddNew();
                            ((CellRow)row).Cells[0].Value = title;
                            ((CellRow)row).Cells[1].Value = status;
                            ((GridElement)((CellRow)row).Cells[1]).ForeColor = statusColor;
                            ((GridElementStyle)(row).HotVisualStyle).OverrideUIStyle = true;
                            ((GridElement)row).ReadOnly = true;
                            ((CellRow)row).EndEdit();

                            _updateToInstallRowMap.Add(update, row);
                        }
                    }
                }
            }
            else
            {

                DataRow row = _installGrid.DataRows.AddNew();
                ((CellRow)row).Cells[0].Value = title;
                ((CellRow)row).Cells[1].Value = status;
                ((GridElement)((CellRow)row).Cells[1]).ForeColor = statusColor;
                ((GridElementStyle)(row).HotVisualStyle).OverrideUIStyle = true;
                ((GridElement)row).ReadOnly = true;
                ((CellRow)row).EndEdit();

                _updateToInstallRowMap.Add(update, row);
            }
        }

        /// <summary>
        /// Updates the specified install list update status whether success or fail
        /// </summary>
        protected virtual void UpdateInstallRow(Update update, string status, Color statusColor)
        {
            // The indexer throws KeyNotFoundException for an update that has no install row, for
            // example one filtered out by AddInstallRow.
            DataRow row = _updateToInstallRowMap[update];
            ((CellRow)row).BeginEdit();
            // Dropping the viewer removes the marquee bar set by SetInstallRowToProgressBar, so
            // the plain status text shows.
            if (((CellRow)row).Cells[1].CellViewerManager != null)
            {
                ((CellRow)row).Cells[1].CellViewerManager = null;
            }

            ((CellRow)row).Cells[1].Value = status;
            ((GridElement)((CellRow)row).Cells[1]).ForeColor = statusColor;

            ((CellRow)row).EndEdit();
        }

        /// <summary>
        /// Updates the specified install list update status if failed
        /// </summary>
        protected virtual void UpdateInstallRow(Update update, string status, Color statusColor, int errorCode)
        {
            DataRow row = _updateToInstallRowMap[update];
            // Failure statuses share UpdateRow with the download grid, which chooses between plain
            // text and an error link.
            this.UpdateRow(row, update, status, statusColor, errorCode);

        }

        /// <summary>
        /// Sets the install row to an indeterminant progress bar.
        /// </summary>
        protected virtual void SetInstallRowToProgressBar(Update update)
        {
            DataRow row = _updateToInstallRowMap[update];
            ((CellRow)row).BeginEdit();

            // The bar is attached only once; a Marquee bar animates by itself, so no cell value is
            // set.
            if (((CellRow)row).Cells[1].CellViewerManager == null)
            {
                ProgressBar pb = new ProgressBar();
                pb.Style = ProgressBarStyle.Marquee;

                ((CellRow)row).Cells[1].CellViewerManager = new CellViewerManager(pb, string.Empty);
            }

            ((CellRow)row).EndEdit();
        }

        /// <summary>
        /// Centers the install row.
        /// </summary>
        protected virtual void MoveInstallRowToCenter(Update update)
        {
            // A null update, as after the current install has finished, leaves the scroll position
            // alone.
            if (update != null)
            {
                // Worked example: a 200-pixel grid with 20-pixel rows gives maxRowCount 10 and a
                // half of 5. Row index 3 is below 5, so the grid scrolls to the top; with 20 rows,
                // index 16 is at least 20 - 1 - 5 = 14, so it scrolls to the bottom. Row 0
                // supplies the height, so at least one row must exist, which the map lookup
                // implies.
                int totalHeight = _installGrid.Height;
                int rowHeight = _installGrid.DataRows[0].Height;
                int maxRowCount = totalHeight / rowHeight;

                DataRow row = _updateToInstallRowMap[update];
                if (maxRowCount / 2 > row.Index)
                {
                    // we are near the top - scroll to top.
                    _installGrid.Scroll(ScrollDirection.DocumentStart);
                }
                else if (_installGrid.DataRows.Count - 1 - (maxRowCount / 2) <= row.Index)
                {
                    // we are near the bottom - scroll to bottom.
                    _installGrid.Scroll(ScrollDirection.DocumentEnd);
                }
                else
                {
                    // Example: with a half of 5 and the row at index 10 of 30, targetRowIndex is
                    // 10 - 5 = 5, the row half a screen above it; scrolling to the end first makes
                    // the grid move upward to bring that row into view.
                    int targetRowIndex = row.Index - (maxRowCount / 2);

                    _installGrid.Scroll(ScrollDirection.DocumentEnd);
                    _installGrid.DataRows[targetRowIndex].BringIntoView();
                }
            }
        }

        /// <summary>
        /// Adds a row to the download grid, previously marked as queued.
        /// </summary>
        protected virtual void AddDownloadRow(Update update, string title, string status, Color statusColor)
        {
            if (title == null)
            {
                throw new ArgumentNullException("title");
            }

            if (status == null)
            {
                throw new ArgumentNullException("status");
            }

            // Rows are appended after the rate row and earlier rows; colour, hot style and
            // read-only flag are set before EndEdit commits the row.
            DataRow row = _downloadGrid.DataRows.AddNew();
            ((CellRow)row).Cells[0].Value = title;
            ((CellRow)row).Cells[1].Value = status;
            ((GridElement)((CellRow)row).Cells[1]).ForeColor = statusColor;
            ((GridElementStyle)(row).HotVisualStyle).OverrideUIStyle = true;
            ((GridElement)row).ReadOnly = true;
            ((CellRow)row).EndEdit();

            // Add throws on a duplicate Update, so each update has at most one download row.
            _updateToDownloadRowMap.Add(update, row);
        }

        /// <summary>
        /// Removes a row in the download grid.
        /// </summary>
        protected virtual void RemoveDownloadRow(Update update)
        {
            // Only the grid row is removed; _updateToDownloadRowMap keeps its entry.
            DataRow row = _updateToDownloadRowMap[update];
            _downloadGrid.DataRows.Remove(row);
        }

        /// <summary>
        /// Updates the specified download row's status.
        /// </summary>
        protected virtual void UpdateDownloadRow(Update update, string status, Color statusColor)
        {
            // The indexer throws KeyNotFoundException for an update that was never added to the
            // download grid.
            DataRow row = _updateToDownloadRowMap[update];

            ((CellRow)row).BeginEdit();
            // Clearing the viewer removes a progress bar left over from downloading, so the text
            // status is shown; the editor manager is left as it is here.
            if (((CellRow)row).Cells[1].CellViewerManager != null)
            {
                ((CellRow)row).Cells[1].CellViewerManager = null;
            }

            ((CellRow)row).Cells[1].Value = status;
            ((GridElement)((CellRow)row).Cells[1]).ForeColor = statusColor;

            ((CellRow)row).EndEdit();
        }

        /// <summary>
        /// Updates the specified download row's status.
        /// </summary>
        protected virtual void UpdateDownloadRow(Update update, string status, Color statusColor, int errorCode)
        {
            DataRow row = _updateToDownloadRowMap[update];
            // Failure statuses share UpdateRow with the install grid, which chooses between plain
            // text and an error link.
            this.UpdateRow(row, update, status, statusColor, errorCode);
        }

        /// <summary>
        /// Updates the specified row's status.
        /// </summary>
        protected virtual void UpdateRow(DataRow row, Update update, string status, Color statusColor, int errorCode)
        {
            ((CellRow)row).BeginEdit();
            // An error link is used only when the colour is red and LocaleManager has details for
            // the code other than the not-found text; anything else takes the plain-text branch.
            // Example: a red failure whose GetErrorDetails returns an empty string is shown as
            // plain red text.
            if (Color.Red != statusColor
                || string.IsNullOrEmpty(LocaleManager.GetErrorDetails(errorCode))
                || Strings.ErrorDetailsNotFoundText == LocaleManager.GetErrorDetails(errorCode))
            {
                // If we're assigning a non-Error status (for example the operation has
                // been cancelled or the error code does not point us to any error details
                // or these details can not be found), remove the cell viewer manager
                // and cell editor manager associated with the given cell earlier
                // (if necessary). It's only the error status that will have the additional
                // link label, all other statuses will simply be shown as plain text
                if (((CellRow)row).Cells[1].CellViewerManager != null || ((CellRow)row).Cells[1].CellEditorManager != null)
                {
                    ((CellRow)row).Cells[1].CellViewerManager = null;
                    ((CellRow)row).Cells[1].CellEditorManager = null;
                }
                ((CellRow)row).Cells[1].Value = status;
            }
            else
            {
                // Instead of showing plain text, show an Error-status-specific
                // link label that opens an Error Dialog with error details (error
                // description and troubleshooting tips) on a request
                LinkLabel link = new LinkLabel();
                // A new LinkLabel is made per error; its Click opens ErrorDialog through
                // link_Click using the code stored below.
                link.Enabled = true;
                link.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                link.Text = status;
                link.LinkColor = statusColor;
                link.Click += new EventHandler(link_Click);

                // The same label is used as both viewer and editor, as for the pause link, so
                // clicking the drawn link raises its Click; the row is made editable below for
                // that reason.
                CellViewerManager cvm = new CellViewerManager(link, string.Empty);
                CellEditorManager cem = new CellEditorManager(link, string.Empty, true, true);

                ((CellRow)row).Cells[1].CellEditorManager = cem;
                ((CellRow)row).Cells[1].CellViewerManager = cvm;

                // Maps this label to its error code so that link_Click can look it up from the
                // sender.
                _linkLabelToErrorCode[link] = errorCode;
            }

            ((GridElement)((CellRow)row).Cells[1]).ForeColor = statusColor;
            ((GridElement)row).ReadOnly = false;

            ((CellRow)row).EndEdit();
        }

        /// <summary>
        /// Updates the specified download row's status with a progress bar.
        /// </summary>
        protected virtual void UpdateDownloadRow(Update update, int progress)
        {
            // The indexer throws KeyNotFoundException for an update with no download row.
            DataRow row = _updateToDownloadRowMap[update];

            ((CellRow)row).BeginEdit();
            // A Continuous 0 to 100 bar is attached once and then reused; later calls only set the
            // cell value, which the viewer shows as the bar position.
            if (((CellRow)row).Cells[1].CellViewerManager == null)
            {
                ProgressBar progressBar = new ProgressBar();
                progressBar.Style = ProgressBarStyle.Continuous;
                progressBar.Minimum = 0;
                progressBar.Maximum = 100;

                ((CellRow)row).Cells[1].CellViewerManager = new CellViewerManager(progressBar, "Progress");
            }

            ((CellRow)row).Cells[1].Value = progress;

            ((CellRow)row).EndEdit();
        }

        /// <summary>
        /// Refreshes the progress bars by forcing a paint on the grids. This
        /// removes jittery geometry and evens out tick animations in progress bars.
        /// </summary>
        protected virtual void RefreshProgressBars()
        {
            // Loops until the thread is aborted in UpdateProcessView_BeforeClose, posting an
            // invalidate about every 33 ms, roughly 30 times a second. BeginInvoke posts without
            // waiting, so this thread never blocks on the UI thread.
            while (true)
            {
                BeginInvoke(new MethodInvoker(InvalidateGrids));
                Thread.Sleep(33);
            }
        }

        /// <summary>
        /// Invalidates both grids so that they are repainted.
        /// </summary>
        private void InvalidateGrids()
        {
            // Invalidating only marks the grids for repainting; they paint on the UI thread in
            // their next paint pass.
            _downloadGrid.Invalidate();
            _installGrid.Invalidate();
        }

        /// <summary>
        /// Cancels the process.
        /// </summary>
        private void productRunningForm_updateProcessCancelled(object sender, CancelEventArgs e)
        {
            // Only a confirmed cancel from the product-running dialog acts: it sets _cancelled,
            // cancels through the controller's dialog-specific method and puts the dash
            // placeholder into the rate row.
            if (e.Cancel)
            {
                _cancelled = true;
                _controller.CancelFromProductRunningForm();

                StringBuilder builder = new StringBuilder();
                builder.Append(Strings.DownloadRate);
                builder.Append(" -");
                _downloadGrid.DataRows[0].Cells[0].Value = builder.ToString();
            }
        }

        /// <summary>
        /// Released all of the resources used by the UpdateProcess.
        /// </summary>
        /// <param name="disposing">True if managed and unmanaged resources should
        /// be disposed, otherwise False - if we are disposing from within a finalizer.</param>
        protected override void Dispose(bool disposing)
        {
            // components holds the tray icon and tooltip; disposing the NotifyIcon also removes it
            // from the notification area.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void restartTLSProcess()
        {
            // Shows the notice first, then starts a hidden cmd.exe that relaunches this executable
            // with UMRestartForTLSArguments, kills the processes with the name tested below and
            // exits this instance.
            ShowMessage(Strings.UpdateManagerRestartForTLS, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            Process process = new Process();
            ProcessStartInfo startInfo = new ProcessStartInfo();
            startInfo.WindowStyle = ProcessWindowStyle.Hidden;
            startInfo.CreateNoWindow = true;
            // A single /C command line: the ping to the loopback address runs first and the &
            // chains the relaunch after it; the executable path is quoted so paths with spaces
            // stay one argument.
            startInfo.Arguments = "/C ping 127.0.0.1 -n 1 -w 5000 > Nul & \"" + Application.ExecutablePath + "\" " + UpdateManagerConstants.UMRestartForTLSArguments;
            startInfo.FileName = "cmd.exe";

            process.StartInfo = startInfo;
            process.Start();

            // The name comparison uses ordinary string equality, so it is exact and
            // case-sensitive.
            foreach (Process proc in Process.GetProcesses())
            {
                if ("TLS760REDIST" == proc.ProcessName)
                {
                    proc.Kill();
                }
            }
            // Exits this instance once the relaunch has been started and the matching processes
            // have been killed.
            Application.Exit();
        }
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UpdateProcessView));
            this._statusLabel = new System.Windows.Forms.Label();
            this._splitContainer = new System.Windows.Forms.SplitContainer();
            this._downloadStatusBox = new System.Windows.Forms.GroupBox();
            this._downloadGrid = new Xceed.Grid.GridControl();
            this.dataRow1 = new Xceed.Grid.DataRow();
            this.groupByRow1 = new Xceed.Grid.GroupByRow();
            this.columnManagerRow1 = new Xceed.Grid.ColumnManagerRow();
            this._installStatusBox = new System.Windows.Forms.GroupBox();
            this._installGrid = new Xceed.Grid.GridControl();
            this.dataRow2 = new Xceed.Grid.DataRow();
            this.groupByRow2 = new Xceed.Grid.GroupByRow();
            this.columnManagerRow2 = new Xceed.Grid.ColumnManagerRow();
            this._lineGroupBox = new System.Windows.Forms.GroupBox();
            this._updateManagerLabel = new System.Windows.Forms.Label();
            this._okCancelButton = new System.Windows.Forms.Button();
            this.installIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this._downloadStatusLabel = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this._splitContainer)).BeginInit();
            this._splitContainer.Panel1.SuspendLayout();
            this._splitContainer.Panel2.SuspendLayout();
            this._splitContainer.SuspendLayout();
            this._downloadStatusBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._downloadGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRow1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).BeginInit();
            this._installStatusBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._installGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRow2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow2)).BeginInit();
            this.SuspendLayout();
            // 
            // _statusLabel
            // 
            this._statusLabel.AutoSize = true;
            this._statusLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._statusLabel.Location = new System.Drawing.Point(16, 11);
            this._statusLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._statusLabel.Name = "_statusLabel";
            this._statusLabel.Size = new System.Drawing.Size(0, 20);
            this._statusLabel.TabIndex = 0;
            // 
            // _splitContainer
            // 
            this._splitContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._splitContainer.Location = new System.Drawing.Point(16, 64);
            this._splitContainer.Margin = new System.Windows.Forms.Padding(4);
            this._splitContainer.Name = "_splitContainer";
            this._splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // _splitContainer.Panel1
            // 
            this._splitContainer.Panel1.Controls.Add(this._downloadStatusBox);
            // 
            // _splitContainer.Panel2
            // 
            this._splitContainer.Panel2.Controls.Add(this._installStatusBox);
            this._splitContainer.Size = new System.Drawing.Size(907, 448);
            this._splitContainer.SplitterDistance = 253;
            this._splitContainer.SplitterWidth = 5;
            this._splitContainer.TabIndex = 97;
            // 
            // _downloadStatusBox
            // 
            this._downloadStatusBox.Controls.Add(this._downloadGrid);
            this._downloadStatusBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._downloadStatusBox.ForeColor = System.Drawing.Color.Blue;
            this._downloadStatusBox.Location = new System.Drawing.Point(0, 0);
            this._downloadStatusBox.Margin = new System.Windows.Forms.Padding(4);
            this._downloadStatusBox.Name = "_downloadStatusBox";
            this._downloadStatusBox.Padding = new System.Windows.Forms.Padding(4);
            this._downloadStatusBox.Size = new System.Drawing.Size(907, 253);
            this._downloadStatusBox.TabIndex = 0;
            this._downloadStatusBox.TabStop = false;
            this._downloadStatusBox.Text = "File / Status";
            // 
            // _downloadGrid
            // 
            this._downloadGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._downloadGrid.DataRowTemplate = this.dataRow1;
            this._downloadGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._downloadGrid.FixedColumnSplitter.Visible = false;
            this._downloadGrid.FixedHeaderRows.Add(this.groupByRow1);
            this._downloadGrid.FixedHeaderRows.Add(this.columnManagerRow1);
            this._downloadGrid.GridLineBackColor = System.Drawing.SystemColors.Window;
            this._downloadGrid.GridLineColor = System.Drawing.SystemColors.Window;
            this._downloadGrid.InactiveSelectionBackColor = System.Drawing.SystemColors.Window;
            this._downloadGrid.InactiveSelectionForeColor = System.Drawing.SystemColors.WindowText;
            this._downloadGrid.Location = new System.Drawing.Point(4, 19);
            this._downloadGrid.Margin = new System.Windows.Forms.Padding(4);
            this._downloadGrid.Name = "_downloadGrid";
            this._downloadGrid.ReadOnly = false;
            this._downloadGrid.RowSelectorPane.Visible = false;
            this._downloadGrid.ScrollBars = Xceed.Grid.GridScrollBars.Vertical;
            this._downloadGrid.SelectionBackColor = System.Drawing.SystemColors.Window;
            this._downloadGrid.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            this._downloadGrid.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this._downloadGrid.SelectionVisualStyle.BackColor = System.Drawing.SystemColors.Window;
            this._downloadGrid.SelectionVisualStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            this._downloadGrid.ShowFocusRectangle = false;
            this._downloadGrid.ShowTreeLines = false;
            this._downloadGrid.SingleClickEdit = true;
            this._downloadGrid.Size = new System.Drawing.Size(899, 230);
            this._downloadGrid.TabIndex = 99;
            this._downloadGrid.TabStop = false;
            this._downloadGrid.TreeLineColor = System.Drawing.SystemColors.Window;
            this._downloadGrid.UIVirtualizationMode = Xceed.Grid.UIVirtualizationMode.RowsAndColumns;
            // 
            // groupByRow1
            // 
            this.groupByRow1.Visible = false;
            // 
            // columnManagerRow1
            // 
            this.columnManagerRow1.Visible = false;
            // 
            // _installStatusBox
            // 
            this._installStatusBox.Controls.Add(this._installGrid);
            this._installStatusBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._installStatusBox.ForeColor = System.Drawing.Color.Blue;
            this._installStatusBox.Location = new System.Drawing.Point(0, 0);
            this._installStatusBox.Margin = new System.Windows.Forms.Padding(4);
            this._installStatusBox.Name = "_installStatusBox";
            this._installStatusBox.Padding = new System.Windows.Forms.Padding(4);
            this._installStatusBox.Size = new System.Drawing.Size(907, 190);
            this._installStatusBox.TabIndex = 0;
            this._installStatusBox.TabStop = false;
            this._installStatusBox.Text = "Install Status";
            // 
            // _installGrid
            // 
            this._installGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._installGrid.DataRowTemplate = this.dataRow2;
            this._installGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._installGrid.FixedColumnSplitter.Visible = false;
            this._installGrid.FixedHeaderRows.Add(this.groupByRow2);
            this._installGrid.FixedHeaderRows.Add(this.columnManagerRow2);
            this._installGrid.GridLineBackColor = System.Drawing.SystemColors.Window;
            this._installGrid.GridLineColor = System.Drawing.SystemColors.Window;
            this._installGrid.InactiveSelectionBackColor = System.Drawing.SystemColors.Window;
            this._installGrid.InactiveSelectionForeColor = System.Drawing.SystemColors.WindowText;
            this._installGrid.Location = new System.Drawing.Point(4, 19);
            this._installGrid.Margin = new System.Windows.Forms.Padding(4);
            this._installGrid.Name = "_installGrid";
            this._installGrid.ReadOnly = true;
            this._installGrid.RowSelectorPane.Visible = false;
            this._installGrid.ScrollBars = Xceed.Grid.GridScrollBars.Vertical;
            this._installGrid.SelectionBackColor = System.Drawing.SystemColors.Window;
            this._installGrid.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            this._installGrid.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this._installGrid.SelectionVisualStyle.BackColor = System.Drawing.SystemColors.Window;
            this._installGrid.SelectionVisualStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            this._installGrid.ShowFocusRectangle = false;
            this._installGrid.ShowTreeLines = false;
            this._installGrid.SingleClickEdit = true;
            this._installGrid.Size = new System.Drawing.Size(899, 167);
            this._installGrid.TabIndex = 99;
            this._installGrid.TabStop = false;
            this._installGrid.TreeLineColor = System.Drawing.SystemColors.Window;
            this._installGrid.UIVirtualizationMode = Xceed.Grid.UIVirtualizationMode.RowsAndColumns;
            // 
            // groupByRow2
            // 
            this.groupByRow2.Visible = false;
            // 
            // columnManagerRow2
            // 
            this.columnManagerRow2.Visible = false;
            // 
            // _lineGroupBox
            // 
            this._lineGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._lineGroupBox.Location = new System.Drawing.Point(256, 535);
            this._lineGroupBox.Margin = new System.Windows.Forms.Padding(4);
            this._lineGroupBox.Name = "_lineGroupBox";
            this._lineGroupBox.Padding = new System.Windows.Forms.Padding(4);
            this._lineGroupBox.Size = new System.Drawing.Size(667, 12);
            this._lineGroupBox.TabIndex = 8;
            this._lineGroupBox.TabStop = false;
            // 
            // _updateManagerLabel
            // 
            this._updateManagerLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._updateManagerLabel.AutoSize = true;
            this._updateManagerLabel.ForeColor = System.Drawing.SystemColors.ControlDark;
            this._updateManagerLabel.Location = new System.Drawing.Point(16, 535);
            this._updateManagerLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._updateManagerLabel.Name = "_updateManagerLabel";
            this._updateManagerLabel.Size = new System.Drawing.Size(222, 17);
            this._updateManagerLabel.TabIndex = 9;
            this._updateManagerLabel.Text = "Torlalor™ Update Manager";
            // 
            // _okCancelButton
            // 
            this._okCancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this._okCancelButton.BackColor = System.Drawing.Color.Transparent;
            this._okCancelButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this._okCancelButton.Enabled = false;
            this._okCancelButton.FlatAppearance.BorderSize = 0;
            this._okCancelButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this._okCancelButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._okCancelButton.Image = global::Torlalor.UpdateManager.UpdateProcess.Properties.Resources.Cancel_UM;
            this._okCancelButton.Location = new System.Drawing.Point(437, 553);
            this._okCancelButton.Margin = new System.Windows.Forms.Padding(4);
            this._okCancelButton.Name = "_okCancelButton";
            this._okCancelButton.Size = new System.Drawing.Size(64, 59);
            this._okCancelButton.TabIndex = 0;
            this._okCancelButton.UseVisualStyleBackColor = false;
            this._okCancelButton.Click += new System.EventHandler(this.CancelClick);
            // 
            // installIcon
            // 
            this.installIcon.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.installIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("installIcon.Icon")));
            this.installIcon.DoubleClick += new System.EventHandler(this.installIcon_DoubleClick);
            // 
            // _downloadStatusLabel
            // 
            this._downloadStatusLabel.AutoSize = true;
            this._downloadStatusLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._downloadStatusLabel.Location = new System.Drawing.Point(16, 39);
            this._downloadStatusLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._downloadStatusLabel.Name = "_downloadStatusLabel";
            this._downloadStatusLabel.Size = new System.Drawing.Size(0, 20);
            this._downloadStatusLabel.TabIndex = 98;
            // 
            // toolTip1
            // 
            this.toolTip1.AutomaticDelay = 250;
            this.toolTip1.AutoPopDelay = 10000;
            this.toolTip1.InitialDelay = 250;
            this.toolTip1.IsBalloon = true;
            this.toolTip1.ReshowDelay = 50;
            // 
            // UpdateProcessView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(939, 618);
            this.Controls.Add(this._downloadStatusLabel);
            this.Controls.Add(this._okCancelButton);
            this.Controls.Add(this._updateManagerLabel);
            this.Controls.Add(this._lineGroupBox);
            this.Controls.Add(this._splitContainer);
            this.Controls.Add(this._statusLabel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MinimumSize = new System.Drawing.Size(954, 654);
            this.Name = "UpdateProcessView";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "UpdateProcess";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.UpdateProcessView_BeforeClose);
            this.Shown += new System.EventHandler(this.UpdateProcessView_Shown);
            this.SizeChanged += new System.EventHandler(this.UpdateProcessView_SizeChanged);
            this._splitContainer.Panel1.ResumeLayout(false);
            this._splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._splitContainer)).EndInit();
            this._splitContainer.ResumeLayout(false);
            this._downloadStatusBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._downloadGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRow1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).EndInit();
            this._installStatusBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._installGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRow2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
