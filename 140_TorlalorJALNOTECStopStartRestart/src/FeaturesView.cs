/*
 * Hosts the stop/start restart history page as a COM-visible ECM property page and turns host
 * calls and clicks into events for the presenter built in the constructor. Init, SetHelper and
 * UnLoad from the base page raise OnInit, SetModel and OnUnload, and the panel's load and the
 * Reset and Save buttons raise the rest. The presenter drives the page back through the
 * IFeaturesView setters, which write straight into the designer's controls. LoadUIPage uses the
 * texts loaded on OnInit and the model given on SetModel, so both must be raised before the panel
 * loads.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Torlalor.JALNOTEC.StopStartRestartHistory
{
    /// <summary>
    /// The stop/start restart history page: the event log grid, Reset and Save, the monitor grid
    /// and the status area. The presenter handles the page's events.
    /// </summary>
    [ComVisible(true)]
    [ProgId("Torlalor.StopStartRestartHistoryView.1")]
    [Guid("C3A9140E-6F2D-4B87-A51C-9E0D7B140F26")]
    [ClassInterface(ClassInterfaceType.None)]
    [System.ComponentModel.DesignerCategory("Form")]
    public partial class FeaturesView : CNL.SpecialFeatures.ECMPropertyPage, IFeaturesView
    {
        /// <summary>
        /// Joins this page and its model.
        /// </summary>
        private readonly IFeaturesPresenter presenter;

        public FeaturesView()
        {
            InitializeComponent();
            // The presenter subscribes to all six page events in its own constructor; each raise
            // below uses ?. and is skipped when no handler is attached.
            presenter = new FeaturesPresenter(this);
        }

        #region Events

        public event EventHandler OnResetButtonClicked;

        public event EventHandler OnSaveButtonClicked;

        public event EventHandler OnLoadUIPage;

        public event EventHandler OnUnload;

        public event EventHandler<ModelArgs> SetModel;

        public event EventHandler<InitArgs> OnInit;

        #endregion

        #region ECMPropertyPage Methods

        protected override void Init(string regKeyPath)
        {
            // The presenter keeps only the registry path and loads its texts here; the error
            // display and kernel are passed but not kept.
            OnInit?.Invoke(this, new InitArgs(regKeyPath, errorDisplay, Kernel));
        }

        protected override void SetHelper(object pUnkHelper)
        {
            // The helper is the feature's model too.
            SetModel?.Invoke(this, new ModelArgs(GetDocument<IFeaturesModel>(pUnkHelper)));
        }

        protected override void UnLoad()
        {
            // The presenter unhooks its model events and drops the model, so monitor updates stop
            // reaching the grid.
            OnUnload?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region IFeaturesView Methods

        public void SetTitle(string title)
        {
            titleLabel.Text = title;
        }

        public void SetSubtitle(string subTitle)
        {
            subtitleLabel.Text = subTitle;
        }

        public void SetButtonText(string helpButtonText, string resetButtonText, string saveButtonText)
        {
            helpButton.Text = helpButtonText;
            resetButton.Text = resetButtonText;
            saveButton.Text = saveButtonText;
        }

        public void SetStatusBoxHeading(string statusBoxHeading)
        {
            statusGroupBox.Text = statusBoxHeading;
        }

        /// <summary>
        /// Save is on while the log holds records.
        /// </summary>
        public void SetButtonState(bool v)
        {
            saveButton.Enabled = v;
        }

        public void SetLogGridHeader(string Heading, string header1, string header2, string header3, string header4, string header5, string header6, string header7, string header8, string header9, string header10, string header11, string header12, string header13)
        {
            logGroupBox.Text = Heading;
            string[] headers = { header1, header2, header3, header4, header5, header6, header7, header8, header9, header10, header11, header12, header13 };
            // The designer gives the log grid 13 columns, one for each header, in the order of the
            // presenter's column list.
            for (int column = 0; column < headers.Length; column++)
            {
                logGrid.Columns[column].HeaderText = headers[column];
            }
        }

        /// <summary>
        /// The monitor grid's heading and its parameter, value and unit columns.
        /// </summary>
        public void SetResetGridHeader(string Heading, string header1, string header2, string header3)
        {
            monitorGroupBox.Text = Heading;
            // Column 0 holds the parameter name, 1 its value and 2 its unit, the layout
            // UpdateMonitorGrid and UpdateMonitorGridParameterValue write into.
            monitorGrid.Columns[0].HeaderText = header1;
            monitorGrid.Columns[1].HeaderText = header2;
            monitorGrid.Columns[2].HeaderText = header3;
        }

        public void SetUPLogGrid(int rowCount)
        {
            // Clearing first drops the earlier rows, so after a reset the log is shown again with
            // its new row count.
            logGrid.Rows.Clear();
            for (int row = 0; row < rowCount; row++)
            {
                logGrid.Rows.Add();
            }
        }

        public void UpdateLogEventHistory(int row, string displayOccurrence)
        {
            logGrid.Rows[row].Cells[0].Value = displayOccurrence;
        }

        public void UpdateLogGridValues(int row, string aotoStopTimestamp, string restartTimestamp, string desiredFuelState, string minRestartVoltage, string maxRestartCurrent, string ElectrificationConsumption, string autoStopSOC, string restartSOC, string stopDuration, string restartFailureTimestamp, string restartRequestSource, string restartDenySource)
        {
            // SetValues rewrites the whole row, so cell 0 is read back to keep the occurrence
            // text; UpdateLogEventHistory must run first for the row, as ShowLog does, e.g. row 0
            // keeps "Occurrence 1" and gets the record's twelve fields in columns 1 to 12.
            logGrid.Rows[row].SetValues(logGrid.Rows[row].Cells[0].Value, aotoStopTimestamp, restartTimestamp, desiredFuelState, minRestartVoltage, maxRestartCurrent,
                ElectrificationConsumption, autoStopSOC, restartSOC, stopDuration, restartFailureTimestamp, restartRequestSource, restartDenySource);
        }

        /// <summary>
        /// The log grid holds the no-data text alone.
        /// </summary>
        public void UpdateUI(string noData)
        {
            logGrid.Rows.Clear();
            // One value fills only the first column of a single row.
            logGrid.Rows.Add(noData);
        }

        public void UpdateStatusArea(string status)
        {
            statusTextBox.Text = status;
        }

        public void ShowKeyOffMessage()
        {
            // A new string provider is made here rather than taken from the presenter; the caption
            // is whatever SetTitle last wrote.
            MessageBox.Show(this, FeaturesPresenter.CreateStringProvider().GetString("KeyOffMessage"), titleLabel.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public void SetMonitorGridRowCount(int rowCount)
        {
            monitorGrid.Rows.Clear();
            for (int row = 0; row < rowCount; row++)
            {
                // Rows stay blank until LoadUIPage writes each supported parameter into the row
                // named by its key.
                monitorGrid.Rows.Add();
            }
        }

        public void UpdateMonitorGrid(int row, string displayName, string unit)
        {
            monitorGrid.Rows[row].Cells[0].Value = displayName;
            monitorGrid.Rows[row].Cells[2].Value = unit;
        }

        public void UpdateMonitorGridParameterValue(int row, string value)
        {
            // Also called on each monitor update the model raises, for every supported parameter
            // whose id matches the update.
            monitorGrid.Rows[row].Cells[1].Value = value;
        }

        /// <summary>
        /// Reset is turned off.
        /// </summary>
        public void DisableUI()
        {
            // Save is left as SetButtonState last set it.
            resetButton.Enabled = false;
        }

        #endregion

        #region Event Handlers

        private void OnPanelLoadUIPage(object sender, EventArgs e)
        {
            // The designer wires the panel's load to this, which starts LoadUIPage in the
            // presenter.
            OnLoadUIPage?.Invoke(this, e);
        }

        private void OnResetButtonClick(object sender, EventArgs e)
        {
            OnResetButtonClicked?.Invoke(this, e);
        }

        private void OnSaveButtonClick(object sender, EventArgs e)
        {
            OnSaveButtonClicked?.Invoke(this, e);
        }

        private void OnHelpButtonClick(object sender, EventArgs e)
        {
            DisplayHelp();
        }

        #endregion
    }
}
