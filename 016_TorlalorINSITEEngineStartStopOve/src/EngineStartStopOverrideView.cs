using System;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Reflection;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.CNL.Help;
using Torlalor.INSITE.CNL.Factory;
using ECMSERVICESAPILib;
using CONMANEVENTSLib;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.CNL.Monitors;
using Torlalor.INSITE.MessageLogger;
using Torlalor.INSITE.CNL;
using System.Resources;
using C1.Win.C1FlexGrid;

namespace Torlalor.INSITE.EngineStartStopOverride
{
    /// <summary>
    /// COM registration and activation use this class's ProgId and Guid. Changing either breaks
    /// existing registrations.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Torlalor.EngineStartStopOverrideView.1")]
    [Guid("54F06AF9-A83D-48B9-9A1A-6FC99688403C")]
    [System.ComponentModel.DesignerCategory("Form")]
    public partial class EngineStartStopOverrideView : ECMPropertyPage, IEngineStartStopOverrideView, IHelpInformation
    {
        // FIXED PACKAGE ID
        public System.Guid GUID
        {
            // Returns a fixed package id. It must stay the same across builds, and a new Guid
            // object is made on each read.
            get { return new Guid("12B4DF42-0334-40c1-8ECA-22CAD1265EFC"); }
        }
        private ILocalizedStringProvider LocalizedStringProvider;
        private IContextSensitiveHelpProvider helpProvider = null;

        private IEngineStartStopOverrideController controller;

        private System.ComponentModel.IContainer components = null;

        private Torlalor.INSITE.EngineStartStopOverride.View.ESSOShowInstructionDlg esShowInstruEngineStartStopOverrideView;

        private System.Windows.Forms.GroupBox gbxEngineStartStopOverrideState;
        private System.Windows.Forms.RichTextBox rtbInstructionOEM;
        private System.Windows.Forms.PictureBox picStatus;
        private System.Windows.Forms.RichTextBox rtbInstructionDataLink;
        private System.Windows.Forms.GroupBox gbxCommandStatus;
        private System.Windows.Forms.Button btnShowInstructions;
        private System.Windows.Forms.GroupBox gbxInstructions;
        private System.Windows.Forms.GroupBox gbxButtons;
        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.Label lblEngineRunningTimeRemaining;
        private System.Windows.Forms.RichTextBox rtbStatus;
        private C1.Win.C1FlexGrid.C1FlexGrid gridInfomation;
        private System.Windows.Forms.Button btnShowadditionalInfo;
        private CustomPanel pnlParent;

        /// <summary>
        /// Constructor
        /// 
        /// has to be public for COM register to work
        /// </summary>
        public EngineStartStopOverrideView()
            : base()
        {
            InitializeComponent();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        protected override void Init(string regKeyPath)
        {
            // The page's texts come from the feature's resource table, named as the control texts.
            LocalizedStringProvider = CNL_Factory.Singleton.CreateObject(ClassIDs.LocalizedStringProvider, new Version(1, 0)) as ILocalizedStringProvider;
            LocalizedStringProvider.StringTable = EngineStartStopOverrideResources.ResourceManager;

            this.Text = GetText(EngineStartStopOverrideControlText.Title);
            this.gbxInstructions.Text = GetText(EngineStartStopOverrideControlText.InstructionBox);
            this.rtbInstructionOEM.Text = GetText(EngineStartStopOverrideControlText.Instructions);
            this.rtbInstructionDataLink.Text = GetText(EngineStartStopOverrideControlText.StopMessage);
            this.btnShowInstructions.Text = GetText(EngineStartStopOverrideControlText.Show);
            this.gbxEngineStartStopOverrideState.Text = GetText(EngineStartStopOverrideControlText.EngineStartStopState);
            this.btnShowadditionalInfo.Text = GetText(EngineStartStopOverrideControlText.Monitors);
            this.gbxCommandStatus.Text = GetText(EngineStartStopOverrideControlText.Status);
            this.btnStart.Text = GetText(EngineStartStopOverrideControlText.Start);
            this.btnStop.Text = GetText(EngineStartStopOverrideControlText.Stop);

            // The monitor grid: a heading row, then one row for each monitored value.
            this.gridInfomation[EngineStartStopOverrideConstants.HeadingRow, EngineStartStopOverrideConstants.ColumnIndexZero] = GetText(EngineStartStopOverrideControlText.Monitors);
            this.gridInfomation[EngineStartStopOverrideConstants.HeadingRow, EngineStartStopOverrideConstants.ColumnIndexOne] = GetText(EngineStartStopOverrideControlText.Value);
            this.gridInfomation[EngineStartStopOverrideConstants.HeadingRow, EngineStartStopOverrideConstants.ColumnIndexTwo] = GetText(EngineStartStopOverrideControlText.Unit);
            this.gridInfomation[EngineStartStopOverrideConstants.EngineStartStopOverrideStateRow, EngineStartStopOverrideConstants.ColumnIndexZero] = GetText(EngineStartStopOverrideControlText.EngineStartStopState);
            this.gridInfomation[EngineStartStopOverrideConstants.EngineRunningTimeRemainingRow, EngineStartStopOverrideConstants.ColumnIndexZero] = GetText(EngineStartStopOverrideControlText.EngineRunningTimeRemaining);
            this.gridInfomation[EngineStartStopOverrideConstants.EngineRunningTimeRemainingRow, EngineStartStopOverrideConstants.ColumnIndexOne] = EngineStartStopOverrideConstants.EngineRunningTimeZero;

            this.esShowInstruEngineStartStopOverrideView = new Torlalor.INSITE.EngineStartStopOverride.View.ESSOShowInstructionDlg(
                GetText(EngineStartStopOverrideControlText.InstructionBox),
                GetText(EngineStartStopOverrideControlText.Instructions) + Environment.NewLine + Environment.NewLine + GetText(EngineStartStopOverrideControlText.StopMessage),
                GetText(EngineStartStopOverrideControlText.OkButtonText));
        }

        /// <summary>
        /// The text of a control from the feature's resource table.
        /// </summary>
        private string GetText(EngineStartStopOverrideControlText controlText)
        {
            return LocalizedStringProvider.GetLocalizedString(controlText.ToString());
        }

        /// <summary>
        /// Sets the helper.
        /// </summary>
        /// <param name="pUnkHelper">The helper.</param>
        protected override void SetHelper(object pUnkHelper)
        {
            // The helper is the feature's model; the controller carries the page's events to it.
            controller = CNL_Factory.Singleton.CreateObject(typeof(EngineStartStopOverrideController)) as IEngineStartStopOverrideController;
            controller.SetModel(GetDocument<IEngineStartStopOverrideModel>(pUnkHelper));
        }

        /// <summary>
        /// Handles the Load event of the EngineStartStopOverrideView control.
        /// </summary>
        /// <param name="o">The o.</param>
        /// <param name="s">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void EngineStartStopOverrideView_Load(object o, System.EventArgs s)
        {
            // The controller gets this view first, then the initial monitor data is loaded, so it
            // has a view to update.
            controller.Init(this);

            controller.PopulateMonitorInitialData();

            System.Diagnostics.Debug.WriteLine(System.DateTime.Now.ToString("hh:mm:ss.ffff") + " " + base.DataDescription + " EngineStartStopOverrideView has been initialized");
        }

        /// <summary>
        /// Handles the Click event of the btnStart control.
        /// </summary>
        /// <param name="o">The o.</param>
        /// <param name="s">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnStart_Click(object o, System.EventArgs s)
        {
            // start the override request
            controller.StartFeature();
        }

        /// <summary>
        /// Handles the Click event of the btnStop control.
        /// </summary>
        /// <param name="o">The o.</param>
        /// <param name="s">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnStop_Click(object o, System.EventArgs s)
        {
            // stop the override request
            controller.StopFeature();
        }

        /// <summary>
        /// Called when [show inst button activated_ event].
        /// </summary>
        /// <param name="o">The o.</param>
        /// <param name="s">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnShowInstButtonActivated_Event(object o, System.EventArgs s)
        {
            // show the instructions in their dialog
            this.esShowInstruEngineStartStopOverrideView.ShowDialog(this);
        }

        /// <summary>
        /// Called when [show additional info button activated_ event].
        /// </summary>
        /// <param name="o">The o.</param>
        /// <param name="s">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnShowAdditionalInfoButtonActivated_Event(object o, System.EventArgs s)
        {
            // show or hide the monitor grid
            this.gridInfomation.Visible = !this.gridInfomation.Visible;
        }

        /// <summary>
        /// Updates the button.
        /// </summary>
        /// <param name="button">The button.</param>
        public void UpdateButton(EngineStartStopOverrideButton button)
        {
            // Only enables and focuses the named button. Disabling the other button is left to
            // other code; any other enum value does nothing.
            switch (button)
            {
                case EngineStartStopOverrideButton.Start:
                    this.btnStart.Enabled = true;
                    this.btnStart.Focus();
                    break;
                case EngineStartStopOverrideButton.Stop:
                    this.btnStop.Enabled = true;
                    this.btnStop.Focus();
                    break;
            }
        }

        /// <summary>
        /// Updates the status.
        /// </summary>
        /// <param name="statusText">The status text.</param>
        public void UpdateStatus(String statusText)
        {
            this.rtbStatus.Text = statusText;
        }

        /// <summary>
        /// Updates the engine running time remaining.
        /// </summary>
        /// <param name="engineRunningTimeRemainingValue">The engine running time remaining value.</param>
        /// <param name="engineRunningTimeRemainingUnit">The engine running time remaining unit.</param>
        public void UpdateEngineRunningTimeRemaining(String engineRunningTimeRemainingValue, 
                                                     String engineRunningTimeRemainingUnit)
        {
            String ertArray = "";
            // Value and unit are joined with one space, e.g. "12" and "min" give "12 min". A null
            // argument adds nothing to the text.
            ertArray = engineRunningTimeRemainingValue + " " + engineRunningTimeRemainingUnit;
            this.lblEngineRunningTimeRemaining.Text = ertArray;
        }

        /// <summary>
        /// Updates the engine start stop override state.
        /// </summary>
        /// <param name="engineStartStopOverrideState">State of the engine start stop override.</param>
        public void UpdateEngineStartStopOverrideState(String engineStartStopOverrideState)
        {
            // create a for loop to go through all rows in column 0
            C1.Win.C1FlexGrid.Row row;

            // Scans every row and stops at the first whose column 0 equals the state text. When no
            // row matches, the selection ends up cleared, so no stale state stays highlighted.
            for (int i = 0; i < gridInfomation.Rows.Count; i++)
            {
                row = this.gridInfomation.Rows[i];
                // A row with an empty cell 0 (a blank row) is no match. The match is exact and
                // case-sensitive, so the text must equal the grid's own cell text.
                if (Equals(row[0], engineStartStopOverrideState))
                {
                    // Selects the matching row from column 0 through column 3.
                    this.gridInfomation.Select(i, 3);
                    break;
                }
                else
                {
                    // Runs for each row that is not a match. A later match still selects its row,
                    // since the loop breaks right after selecting it.
                    this.gridInfomation.Select(-1, -1);
                }
            }
        }

        /// <summary>
        /// Shows a value under its label: the operator intent in the status box, any other value
        /// in the monitor grid, in the row named by the label or in a new row for a label the grid
        /// does not hold yet.
        /// </summary>
        /// <param name="label">The name of the value.</param>
        /// <param name="value">The value.</param>
        /// <param name="unit">The unit of the value; none when null.</param>
        public void UpdateLabel(string label, string value, string unit = null)
        {
            // Model updates come from the monitor's thread as well; they are posted to the UI
            // thread without waiting, since the model raises them under its state lock.
            if (this.InvokeRequired)
            {
                this.BeginInvoke((MethodInvoker)delegate { this.UpdateLabel(label, value, unit); });
                return;
            }
            if (label == EngineStartStopOverrideResources.OperatorIntent)
            {
                this.UpdateStatus(value);
                return;
            }
            int rowIndex = EngineStartStopOverrideConstants.EngineStartStopOverrideStateRow;
            while (rowIndex < this.gridInfomation.Rows.Count && !Equals(this.gridInfomation[rowIndex, EngineStartStopOverrideConstants.ColumnIndexZero], label))
            {
                rowIndex++;
            }
            if (rowIndex == this.gridInfomation.Rows.Count)
            {
                this.gridInfomation.Rows.Add();
                this.gridInfomation[rowIndex, EngineStartStopOverrideConstants.ColumnIndexZero] = label;
            }
            this.gridInfomation[rowIndex, EngineStartStopOverrideConstants.ColumnIndexOne] = value;
            this.gridInfomation[rowIndex, EngineStartStopOverrideConstants.ColumnIndexTwo] = unit;
        }

        /// <summary>
        /// The page is ready for a new request: Start is enabled; Stop only while a request runs.
        /// </summary>
        public void EnableButtons()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke((MethodInvoker)this.EnableButtons);
                return;
            }
            this.btnStart.Enabled = true;
            this.btnStop.Enabled = false;
        }

        /// <summary>
        /// A request runs: Start is locked and Stop stays available to end the request.
        /// </summary>
        public void DisableButtons()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke((MethodInvoker)this.DisableButtons);
                return;
            }
            this.btnStart.Enabled = false;
            this.UpdateButton(EngineStartStopOverrideButton.Stop);
        }

        /// <summary>
        /// Shows the status picture while a request is in progress.
        /// </summary>
        /// <param name="inProgress">Whether a request is in progress.</param>
        public void UpdateProgressBar(bool inProgress)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke((MethodInvoker)delegate { this.UpdateProgressBar(inProgress); });
                return;
            }
            this.picStatus.Visible = inProgress;
        }

        /// <summary>
        /// Populates the monitor initial data.
        /// </summary>
        public void PopulateMonitorInitialData()
        {
            // Marshals onto the UI thread when called from another thread, so controller work that
            // touches controls runs where WinForms allows it. Any exception is only written to
            // debug output and never reaches the caller.
            try
            {
                if (this.InvokeRequired)
                {
                    // Invoke blocks until the re-entered call finishes on the UI thread; on that
                    // thread InvokeRequired is false, so the recursion stops after one level.
                    this.Invoke((MethodInvoker)delegate { this.PopulateMonitorInitialData(); });
                }
                else
                {
                    this.controller.PopulateMonitorInitialData();
                }
            }
            catch (Exception exc)
            {
                Debug.WriteLine(exc.Message);
            }
        }

        /// <summary>
        /// Shows the message.
        /// </summary>
        /// <param name="message">The message.</param>
        public void ShowMessage(string message)
        {
            // The message goes to the display the host gave the page.
            errorDisplay.Show(message, this.Text);
        }

        /// <summary>
        /// Uns the load.
        /// </summary>
        protected override void UnLoad()
        {
            // notify the controller that this view is being unloaded
            if (this.controller != null)
            {
                // The controller is told of the unload before its view reference is cleared, so it
                // can still reach this view while it shuts down.
                this.controller.OnUnLoad();

                // clear the reference to the view within the controller
                // the monitors will delete the controllers.
                this.controller.SetView(null);
                // After this the view holds no controller. Handlers that call the controller would
                // throw if they ran after unload.
                this.controller = null;
            }
        }

        /// <summary>
        /// Uns the load.
        /// </summary>
        private void EngineStartStopOverrideView_UnLoad()
        {
            // clear the reference to the view within the controller
            if (this.controller != null)
            {
                // Only the controller's view reference is cleared here. The controller itself is
                // kept and is not notified.
                this.controller.SetView(null);
            }
        }
    }
}
