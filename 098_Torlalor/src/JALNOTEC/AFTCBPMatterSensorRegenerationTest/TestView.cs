/*
 * Hosts the test's page in the shell and turns each shell call into an event. These calls are
 * model handoff, init, unload, start, stop and the exit and active queries, and the presenter
 * built in the constructor handles the events. The presenter answers through the ITestView
 * methods, which set texts, the status, the progress bar and the monitor grid. Updates to the
 * status, the progress bar and the monitor values may arrive off the page's thread, so they are
 * moved onto it. Texts set at load are written directly.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ECMTESTAPILib;
using Torlalor.INSITE.AFTCBPMatterSensorRegenerationTest;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.JALNOTEC.CNL.Common;
using Torlalor.JALNOTEC.CNL.Events;
using Torlalor.JALNOTEC.CNL.Factory;
using Torlalor.JALNOTEC.CNL.SpecialFeatures;

namespace Torlalor.JALNOTEC.AFTCBPMatterSensorRegenerationTest
{
   /// <summary>
   /// The test's page: title, the precondition (instructions and Show), the status, a progress
   /// bar while the test runs and the monitor grid (name, value, units). The shell starts and
   /// stops the test through the page's test operations; the page's events go to the presenter it
   /// makes.
   /// </summary>
   [Guid("08F5AE55-6F5E-41BD-8056-980F56CF3DA1")]
   [ComVisible(true)]
   [ProgId("Torlalor.AFTCBPMatterSensorRegenerationTestView.1")]
   [ClassInterface(ClassInterfaceType.None)]
   [System.ComponentModel.DesignerCategory("Form")]
   public partial class TestView : ECMTestPage, IECMTestPageOperation2, ITestView
   {
      private readonly ITestPresenter presenter;

      public TestView()
      {
         this.InitializeComponent();
         // Built after InitializeComponent, so the view handed to the presenter already has all
         // its controls.
         this.presenter = new TestPresenter(this);
      }

      public event Func<bool> CanExitRequested;

      public event Func<bool> TestActiveRequested;

      public event Action OnStartTest;

      public event Action OnStopTest;

      public event Action LoadUIPage;

      public event Action UnloadUIPage;

      public event Action<ITestModel> SetModel;

      public event Action<string, IErrorDisplay, object> Initialize;

      #region ECMTestPage

      /// <summary>
      /// The helper is the test's model; it goes to the presenter.
      /// </summary>
      protected override void SetHelper(object pUnkHelper)
      {
         // With no subscriber, the model the shell supplies is dropped and never reaches the
         // presenter.
         this.SetModel?.Invoke(this.GetDocument<ITestModel>(pUnkHelper));
      }

      protected override void Init(string regKeyPath)
      {
         // The error display and kernel come from the base page, so the presenter gets the shell's
         // own instances alongside the registry path.
         this.Initialize?.Invoke(regKeyPath, this.errorDisplay, this.Kernel);
      }

      protected override void UnLoad()
      {
         this.UnloadUIPage?.Invoke();
      }

      protected override void StartTest()
      {
         this.OnStartTest?.Invoke();
      }

      protected override void StopTest()
      {
         this.OnStopTest?.Invoke();
      }

      protected override void Dispose(bool disposing)
      {
         if (disposing && this.components != null)
         {
            this.components.Dispose();
         }

         base.Dispose(disposing);
      }

      #endregion

      #region IECMTestPageOperation2

      void IECMTestPageOperation2.CanExitTest(out bool vbCanExit)
      {
         // With no subscriber the page may always be exited. Because the event is a Func<bool>,
         // with several subscribers only the last handler's return value counts.
         vbCanExit = this.CanExitRequested == null || this.CanExitRequested();
      }

      bool IECMTestPageOperation2.IsTestActive()
      {
         // With no subscriber the test is reported as not active, the opposite default to
         // CanExitTest, so an unwired page never blocks the shell.
         return this.TestActiveRequested != null && this.TestActiveRequested();
      }

      void IECMTestPageOperation2.StartTest()
      {
         // Both shell paths reach the same protected override, so the interface call and the base
         // page's call raise OnStartTest alike.
         this.StartTest();
      }

      void IECMTestPageOperation2.StopTest()
      {
         this.StopTest();
      }

      #endregion

      #region ITestView

      public void UpdateStatusArea(string status)
      {
         // Status text may come from a model thread, so it goes through OnPageThread, unlike the
         // title and instruction setters below, which must be called on the page's thread.
         this.OnPageThread(() => this.rtbStatus.Text = status);
      }

      public void InitializeUI(string statusHeader, string monitorsHeader)
      {
         this.gbxStatus.Text = statusHeader;
         this.gbxMonitors.Text = monitorsHeader;
      }

      public void SetTitle(string title)
      {
         this.Text = title;
         this.lblTitle.Text = title;
      }

      public void SetSubtitle(string subTitle)
      {
         this.lblSubtitle.Text = subTitle;
      }

      public void ShowProgressBar()
      {
         this.OnPageThread(() => this.prgTest.Visible = true);
      }

      public void CloseProgressBar()
      {
         this.OnPageThread(() => this.prgTest.Visible = false);
      }

      public void SetInstructions(string instructionsHeader, string instructions, string showButtonText)
      {
         this.gbxPrecondition.Text = instructionsHeader;
         this.lblInstructions.Text = instructions;
         this.btnShow.Text = showButtonText;
      }

      public void PopulateMonitorGrid(int row, string displayName, string unit)
      {
         // Grows the grid so the row exists. For example, with 2 rows and row 4, Rows.Count
         // becomes 5. The value cell is left for UpdateMonitorGridParameterValue.
         if (this.gridMonitors.Rows.Count <= row)
         {
            this.gridMonitors.Rows.Count = row + 1;
         }

         this.gridMonitors[row, TestConstants.NameColumnIndex] = displayName;
         this.gridMonitors[row, TestConstants.UnitsColumnIndex] = unit;
      }

      public void UpdateMonitorGridParameterValue(int row, string value)
      {
         this.OnPageThread(() => this.gridMonitors[row, TestConstants.ValueColumnIndex] = value);
      }

      #endregion

      private void OnPageThread(MethodInvoker update)
      {
         if (this.InvokeRequired)
         {
            // BeginInvoke queues the update and returns at once, so the caller does not wait for
            // the control to change.
            this.BeginInvoke(update);
            return;
         }

         update();
      }

      private void TestView_Load(object sender, EventArgs e)
      {
         this.LoadUIPage?.Invoke();
      }

      /// <summary>
      /// Show: the user asks for the precondition again, through the common events.
      /// </summary>
      private void btnShow_Click(object sender, EventArgs e)
      {
         // Published as common user input instead of calling the presenter, so whoever listens to
         // that event decides what Show does.
         GetSingleFactory<IEventPublisher>.Instance().Create().Publish(EventIDs.UserInput);
      }
   }
}
