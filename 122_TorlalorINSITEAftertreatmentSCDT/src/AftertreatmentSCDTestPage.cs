/*
 * Shows an aftertreatment SCD test as a Windows Forms page with a status box, progress bar and
 * error grid, and passes the host's start and stop requests to the test logic object. The host
 * first gives the page its logic through SetHelper, which hands it the page's parameter list and
 * sets up help and localized strings. Init then connects the error log, the logic's error event
 * and the test status event to the page. SetHelper therefore has to run before Init and before any
 * error arrives, because both read the string provider it creates. Calls from other threads are
 * moved onto the UI thread, with Invoke for start and stop and BeginInvoke for errors. Monitor
 * updates cycle the progress bar, and when the stop-record monitor completes the page goes back to
 * Stopped.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.CNL.SpecialFeatures;
using ECMTESTAPILib;
using Torlalor.INSITE.CNL.Common;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Events;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Help;
using Torlalor.INSITE.CNL.Localization;

namespace Torlalor.INSITE.AftertreatmentSCDTest
{
    /// <summary>
    /// This class contains the test page implementation.
    /// </summary>
    [ComVisible(true), ClassInterface(ClassInterfaceType.None),
    DesignerCategory("Form"),
    ProgId("Torlalor.AftertreatmentSCDTestPage.1"),
    Guid("96C01203-489D-4915-A1C2-8311860F1557")]
    public sealed partial class AftertreatmentSCDTestPage : ECMTestPage, IHelpInformation, IECMTestPageOperation2, IECMTestPageOperation
    {
        /// <summary>
        /// Set in Init as a cast of TestLogic, so it stays null until then; IsTestActive, StopTest
        /// and EndTestThreading check it for null.
        /// </summary>
        private AftertreatmentSCDTestLogic mScdTestLogic;
        private ILocalizedStringProvider localizedStringProvider;
        private IErrorDisplay scdTestErrorList;
        private IEventPublisher eventPublisher;
        private TestState testState;
        /// <summary>
        /// Set true at the end of Init and false in UnLoad, so Init can run again only after an
        /// unload.
        /// </summary>
        private bool initialized;
        private IContextSensitiveHelpProvider helpProvider;
        private IContainer components;
        private GroupBox groupBoxTestName;
        private GroupBox groupBoxTestStatus;
        private RichTextBox statusTextBox;
        private ProgressBar progressBar;
        private C1FlexGrid errorGrid;

        #region CONSTRUCTION
        /// <summary>
        /// Constructor.
        /// </summary>
        public AftertreatmentSCDTestPage()
            : base()
        {
            // required for Windows Forms Designer support
            InitializeComponent();

            // The test's errors are shown in the page's error grid: the base class error display is
            // the grid's until the host hands the page its own.
            errorDisplay = new FlexGridErrorDisplay(errorGrid);
            // Both fields refer to the same display object; OnScdTestErrorAdded casts it back to
            // FlexGridErrorDisplay to add entries.
            scdTestErrorList = (FlexGridErrorDisplay)errorDisplay;

            // CenterPage scales from Size, which InitializeComponent has already derived from the
            // 537x500 client size, so this call has to come after it.
            CenterPage();

            parameterList = PopulateParameterList();
            // The table holds one entry, which wraps the progress bar, so only monitor index 0
            // moves the bar in OnEvtMonitorUpdated; later indexes fail the length check there.
            monitorTable = new MonitorProgress[] { new MonitorProgress(progressBar) };
        }
        #endregion

        #region METHODS

        #region DESIGNER GENERATED
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The status group is docked at the top with a height of 110, and the error group fills
        /// the space below it; the titles come from the resource strings.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupBoxTestName = new System.Windows.Forms.GroupBox();
            this.groupBoxTestStatus = new System.Windows.Forms.GroupBox();
            this.statusTextBox = new System.Windows.Forms.RichTextBox();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.errorGrid = new C1.Win.C1FlexGrid.C1FlexGrid();
            ((System.ComponentModel.ISupportInitialize)(this.errorGrid)).BeginInit();
            this.groupBoxTestName.SuspendLayout();
            this.groupBoxTestStatus.SuspendLayout();
            this.SuspendLayout();
            this.groupBoxTestName.Controls.Add(this.errorGrid);
            this.groupBoxTestStatus.Controls.Add(this.statusTextBox);
            this.groupBoxTestStatus.Controls.Add(this.progressBar);
            this.Controls.Add(this.groupBoxTestName);
            this.Controls.Add(this.groupBoxTestStatus);
            this.groupBoxTestName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxTestName.Text = Resources.ResourceManager.GetString(Resources.IDS_TEST_NAME);
            this.groupBoxTestStatus.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxTestStatus.Height = 110;
            this.groupBoxTestStatus.Text = Resources.ResourceManager.GetString(Resources.IDS_TEST_STATUS);
            this.statusTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.statusTextBox.ReadOnly = true;
            this.progressBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.errorGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ClientSize = new System.Drawing.Size(537, 500);
            this.Text = Resources.ResourceManager.GetString(Resources.IDS_TEST_NAME);
            ((System.ComponentModel.ISupportInitialize)(this.errorGrid)).EndInit();
            this.groupBoxTestName.ResumeLayout(false);
            this.groupBoxTestStatus.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #region IECMTestPageOperation2
        void IECMTestPageOperation2.CanExitTest(out bool vbCanExit)
        {
            // Exit is allowed at every moment, including while the test is running.
            vbCanExit = true;
        }

        bool IECMTestPageOperation2.IsTestActive()
        {
            // Reports active only after Init has assigned the logic, and then only while the logic
            // says it is running.
            return (null != mScdTestLogic) && mScdTestLogic.IsRunning;
        }


        void IECMTestPageOperation2.StartTest()
        {
            StartTest();
        }

        void IECMTestPageOperation2.StopTest()
        {
            StopTest();
        }
        #endregion

        #region ECMTestPage Overrides
        System.Guid IHelpInformation.GUID
        {
            get
            {
                // This matches the Guid attribute on the class.
                System.Guid guid = new System.Guid("96C01203-489D-4915-A1C2-8311860F1557");
                return guid;
            }
        }

        protected override void SetHelper(object pUnkHelper)
        {
            // the logic retrieves the page's parameters; the host's help and the page's texts
            ((AftertreatmentSCDTestLogic)pUnkHelper).ParameterList = parameterList;
            // This is null when the shell lacks the help interface, and DisplayHelp checks for
            // that before showing help.
            helpProvider = Shell as IContextSensitiveHelpProvider;
            // Version 1.0 of the string provider is requested, and its table is pointed at this
            // assembly's resources so that IDS_ keys resolve.
            localizedStringProvider = (ILocalizedStringProvider)CNL_Factory.Singleton.CreateObject(ClassIDs.LocalizedStringProvider, new Version(1, 0));
            localizedStringProvider.StringTable = Resources.ResourceManager;
        }

        protected override void DisplayHelp()
        {
            if (null != helpProvider)
            {
                helpProvider.ShowHelp(this);
            }
        }

        protected override void Init(string regKeyPath)
        {
            // refuse to initialize more than once
            if (initialized)
            {
                // The message uses the string provider, so SetHelper must already have run.
                throw new System.InvalidOperationException(localizedStringProvider.GetLocalizedString(Resources.IDS_INITIALIZE));
            }

            // get interface to access logged errors
            Error err = new Error();
            // The handler is attached before ClearLog, so a data-read failure logged later can
            // stop the test.
            err.ErrorOccurred += new Error.ErrorOccurredHandler(OnEvtErrorAdded);
            err.ClearLog();

            // set the test status
            SetTestStatus(TestState.Starting);

            // False is passed here and true only after Start succeeds in StartTestWorker.
            SetVisibleStatus(false);

            // The cast fails with an exception if the host's logic is of another type.
            this.mScdTestLogic = (AftertreatmentSCDTestLogic)this.TestLogic;
            ((IProvideEventPublisher)TestLogic).GetEventPublisher().RegisterEventSubscriber(new AftertreatmentSCDTestEvent(this));

            TestStatusUpdated += OnEvtTestStatus;
            mScdTestLogic.ErrorOccurred += new SCDTestErrorEventHandler(OnScdTestErrorAdded);

            initialized = true;
        }

        protected override void UnLoad()
        {
            initialized = false;
            base.UnLoad();
        }

        protected override void StartTest()
        {
            if (this.InvokeRequired)
            {
                // Invoke blocks until the UI thread has run the start sequence.
                Invoke(new EventHandler(StartTestThreading));
            }
            else
            {
                StartTestWorker();
            }
        }

        protected override void StopTest()
        {
            if (this.InvokeRequired)
            {
                // This cross-thread path also clears the error grid, which the same-thread path
                // below does not.
                Invoke(new EventHandler(EndTestThreading));
            }
            else
            {

                if (null != mScdTestLogic)
                {
                    mScdTestLogic.ResetLogic();
                }
                SetTestStatus(TestState.Stopped);
            }
        }

        // start the test daemon
        private void StartTestThreading(Object o, EventArgs s)
        {
            StartTestWorker();
        }

        // stop the test daemon
        private void EndTestThreading(Object o, EventArgs s)
        {
            scdTestErrorList.ClearTable();
            if (null != mScdTestLogic)
            {
                mScdTestLogic.ResetLogic();
            }
            SetTestStatus(TestState.Stopped);
        }

        private void StartTestWorker()
        {
            bool result = false;

            scdTestErrorList.ClearTable();

            // Each stage writes its own status text, so the box shows where a failure happened.
            DisplayTestStatus(Resources.IDS_PREPARING);

            // The monitor logic must initialize before Start is tried, and a failure here skips
            // Start altogether.
            result = ((AftertreatmentSCDTestLogic)TestLogic).InitializeMonitorLogic();

            if (result)
            {
                DisplayTestStatus(Resources.IDS_STARTING_TEST);

                // start retrieving parameter values
                result = ((AftertreatmentSCDTestLogic)TestLogic).Start();
                
                if (result)
                {
                    SetVisibleStatus(true);
                    DisplayTestStatus(Resources.IDS_RUNNING_TEST);
                }
                else
                {
                    DisplayTestStatus(Resources.IDS_FAILED_ECM_ACCESS);
                    SetTestStatus(TestState.Stopped);
                    return;
                }
            }
            else
            {
                DisplayTestStatus(Resources.IDS_FAILED_MONITOR_INITIALIZE);
                SetTestStatus(TestState.Stopped);
            }
        }

        // process the error generated by SCD test
        private void OnScdTestErrorAdded(AftertreatmentSCDTestString errorEntry)
        {
            if (InvokeRequired)
            {
                // BeginInvoke queues the call and returns at once, and the method runs again on
                // the UI thread, where it takes the else branch.
                BeginInvoke(new SCDTestErrorEventHandler(OnScdTestErrorAdded), new object[] { errorEntry });
            }
            else
            {
                ((FlexGridErrorDisplay)scdTestErrorList).AddError(errorEntry);
            }
        }

        // auto size the test page and center it on the INSITE frame
        private void CenterPage()
        {
            SetCenterLocation();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;

            float baseFormSize = 13.0F;
            // Worked example: a 1074x1000 size gives ratios of 2 and 2, so currentSize is 8.25 * 2
            // = 16.5. The client and minimum sizes then become 537 * 16.5 / 13 = 681 and 500 *
            // 16.5 / 13 = 634 after truncation.
            float x = (float)Size.Width / 537.0F;
            float xRatio = x;
            float y = (float)Size.Height / 500.0F;
            float yRatio = y;
            // The smaller of the two ratios is used, so the page keeps its shape and fits both
            // dimensions.
            float currentSize = 8.25F * (xRatio < yRatio ? xRatio : yRatio);
            this.ClientSize = new Size((int)(537 * currentSize / baseFormSize),
                (int)(500 * currentSize / baseFormSize));
            this.MinimumSize = new Size((int)(537 * currentSize / baseFormSize),
                (int)(500 * currentSize / baseFormSize));
        }

        private void ECMTestPage_CanStartTest()
        {
        }
        #endregion ECMTestPage Overrides

        #region System Control Event Handlers
        // handle when the run test button is clicked
        private void BtnRunTest_MouseClick(object o, MouseEventArgs s)
        {
            SetTestStatus(TestState.Starting);
        }
        #endregion System Control Event Handlers

        #region Other Event Handlers
        // handle a SCD test error
        private void OnEvtErrorAdded(object o, ErrorOccurredEventArgs s)
        {
            // Only a GetDataFailed error stops the test here; the handler ignores every other
            // error number.
            if (s.ErrorNumber == (int) EventIDs.GetDataFailed)
            {
                SetTestStatus(TestState.Stopped);
                DisplayTestStatus(localizedStringProvider.GetLocalizedString(Resources.IDS_FAILED_ECM));
            }
        }

        // handle a test status change
        private void OnEvtTestStatus(object o, TestStatusUpdatedEventArgs s)
        {
            DisplayTestStatus(s.UpdatedString);
        }

        // handle a monitor change
        private void OnEvtMonitorUpdated(object o, MonitorUpdatedEventArgs s)
        {
            // GetUpperBound(0) + 1 is the array length, so an empty monitor array changes nothing.
            if ((null != monitorTable) && (0 < s.Monitors.GetUpperBound(0) + 1))
            {
                // The branch is chosen by the first monitor's ID alone, and every monitor in the
                // event is then handled that way.
                if (s.Monitors[0].MonitorID == (int) MonitorId.RetrieveData)
                {
                    if (null != monitorTable)
                    {
                        for (int i = 0; i <= s.Monitors.GetUpperBound(0); i++)
                        {
                            if (i < monitorTable.Length)
                            {
                                if (MonitorStatus.Running == s.Monitors[i].MonitorStatus)
                                {
                                    monitorTable[i].AllowProgress = false;
                                    monitorTable[i].Minimum = 0;
                                    monitorTable[i].Maximum = 10;

                                    // Worked example: a running monitor moves the value 8, 9, 10
                                    // with progress allowed. The next update resets it to 0 with
                                    // progress off, so the bar cycles within 0..10.
                                    if (10 <= monitorTable[i].Value)
                                    {
                                        monitorTable[i].Value = 0;
                                    }
                                    else
                                    {
                                        monitorTable[i].Value = monitorTable[i].Value + 1;
                                        monitorTable[i].AllowProgress = true;
                                    }
                                }
                                else if (MonitorStatus.Complete == s.Monitors[i].MonitorStatus)
                                {
                                    // A completed monitor steps the bar once instead of setting
                                    // the value directly.
                                    monitorTable[i].AllowProgress = true;
                                    monitorTable[i].StepValue();
                                }
                            }
                        }
                    }
                }
                else
                {
                    for (int index = 0; index < s.Monitors.GetUpperBound(0) + 1; ++index)
                    {
                        if (index < monitorTable.Length)
                        {
                            if (s.Monitors[index].MonitorStatus == MonitorStatus.Complete)
                            {
                                monitorTable[index].AllowProgress = true;
                                monitorTable[index].StepValue();
                            }
                            else if (MonitorStatus.Running == s.Monitors[index].MonitorStatus)
                            {
                                monitorTable[index].AllowProgress = false;
                                monitorTable[index].Minimum = 0;
                                monitorTable[index].Maximum = 100;

                                // Worked example: the value goes 0, 10 and so on up to 90 in steps
                                // of 10. The next running update resets it to 0, so it never goes
                                // past 90 in the 0..100 range.
                                if (90 <= monitorTable[index].Value)
                                {
                                    monitorTable[index].Value = 0;
                                }
                                else
                                {
                                    monitorTable[index].Value = monitorTable[index].Value + 10;
                                    monitorTable[index].AllowProgress = true;
                                }
                            }

                            // This check runs after the progress handling, so a completed
                            // stop-record monitor first steps the bar.
                            if (s.Monitors[index].MonitorID == (int) MonitorId.StopRecord)
                            {
                                // When 'stop record' is complete change to 'stop'  
                                if (MonitorStatus.Complete == s.Monitors[index].MonitorStatus)
                                {
                                    SetTestStatus(TestState.Stopped);
                                    // This reset lets the monitor run again, and a later start
                                    // goes through StartTestWorker once more.
                                    mScdTestLogic.ResetLogic(); //Resets monitor to false so it can be run again
                                    DisplayTestStatus(localizedStringProvider.GetLocalizedString(Resources.IDS_TEST_NOT_RUNNING));
                                }
                            }
                        }
                    }
                }
            }
        }

        // show test progress
        private void OnProgressBarValueChanged(object sender, EventArgs e)
        {
            // When the value reaches 10, the maximum is set to 10, the same top as the
            // RetrieveData range.
            if (progressBar.Value == 10)
            {
                progressBar.Maximum = 10;
            }
        }       

        private void DisableStartButtonDelegateMethod(bool isTestListen, bool isTestStarted)
        {
            // Whatever the two flags are, the page goes to Stopped and shows the not-running text.
            SetTestStatus(TestState.Stopped);
            DisplayTestStatus(Resources.IDS_TEST_NOT_RUNNING);
        }
        #endregion Other Event Handlers

        #endregion METHODS

    }//class
}
