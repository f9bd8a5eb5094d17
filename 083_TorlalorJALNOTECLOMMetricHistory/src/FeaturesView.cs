/*
 * The host drives this property page through the overridden Init, SetHelper and UnLoad hooks, and
 * the panel's load event and the Reset Log button are its other inputs; each is passed on as an
 * event the presenter subscribed to when the page was built. The presenter answers by calling the
 * setters here, which only write texts and grid rows. LoadUIPage needs both the texts made in Init
 * and the model given in SetHelper, so both must come before the panel loads. The Show button
 * works alone: it toggles the instructions without the presenter.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Torlalor.JALNOTEC.LOMMetricHistory
{
    /// <summary>
    /// The LOM metric history page: the instructions (shown on request), the log grid (occurrence,
    /// key-on time, ECM real time, average LOM), Reset Log and the status area. The presenter
    /// handles the page's events.
    /// </summary>
    [ComVisible(true)]
    [ProgId("Torlalor.LOMMetricHistoryView.1")]
    [Guid("6C1F0A52-93D7-4E2B-8A5E-3B0830F1D7C4")]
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
            // The presenter subscribes to this page's events in its own constructor, so every host
            // call after construction reaches a handler.
            presenter = new FeaturesPresenter(this);
        }

        #region Events

        public event EventHandler OnResetButtonClicked;

        public event EventHandler OnLoadUIPage;

        public event EventHandler OnUnload;

        public event EventHandler<ModelArgs> SetModel;

        public event EventHandler<InitArgs> OnInit;

        #endregion

        #region ECMPropertyPage Methods

        protected override void Init(string regKeyPath)
        {
            // The presenter keeps only the path and creates its string provider here; without this
            // call LoadUIPage would read texts from a null provider.
            OnInit?.Invoke(this, new InitArgs(regKeyPath, errorDisplay, Kernel));
        }

        protected override void SetHelper(object pUnkHelper)
        {
            // The helper is the feature's model too.
            SetModel?.Invoke(this, new ModelArgs(GetDocument<IFeaturesModel>(pUnkHelper)));
        }

        protected override void UnLoad()
        {
            // The presenter detaches from the model's error event and drops the model, so model
            // errors no longer reach the status area.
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

        public void SetButtonText(string helpButtonText, string resetButtonText, string showButtonText)
        {
            helpButton.Text = helpButtonText;
            resetButton.Text = resetButtonText;
            showButton.Text = showButtonText;
        }

        public void InitializeUI(string instructionsGridHeader, string instructionText, string logGridHeader, string statusText)
        {
            instructionsGroupBox.Text = instructionsGridHeader;
            instructionsLabel.Text = instructionText;
            logGroupBox.Text = logGridHeader;
            statusTextBox.Text = statusText;
        }

        /// <summary>
        /// The grid's column at the index and the two after it take the headers.
        /// </summary>
        public void SetLogGridHeader(int index, string header2, string header3, string header4)
        {
            // With index 0 the headers go on columns 0 to 2 (key-on time, ECM real time, average
            // LOM); the occurrence has no column because it is the row header.
            logGrid.Columns[index].HeaderText = header2;
            logGrid.Columns[index + 1].HeaderText = header3;
            logGrid.Columns[index + 2].HeaderText = header4;
        }

        public void SetUPLogGrid(int rowCount)
        {
            // Clearing first makes the reread after a reset replace the rows instead of adding to
            // them; a count of 0 leaves the grid empty.
            logGrid.Rows.Clear();
            for (int row = 0; row < rowCount; row++)
            {
                logGrid.Rows.Add();
            }
        }

        /// <summary>
        /// The occurrence is the row's header.
        /// </summary>
        public void UpdateLogOccurrence(int row, string displayOccurrence)
        {
            logGrid.Rows[row].HeaderCell.Value = displayOccurrence;
        }

        public void UpdateLogGridValues(int row, string keyOnTime, string ecmRealTime, string avgLOM)
        {
            // SetValues fills the cells in column order, so the values must match the column
            // order.
            logGrid.Rows[row].SetValues(keyOnTime, ecmRealTime, avgLOM);
        }

        public void UpdateStatusArea(string status)
        {
            statusTextBox.Text = status;
        }

        public void ShowKeyOffMessage()
        {
            // The view keeps no string provider, so it makes one; the caption is the title that
            // LoadUIPage set.
            MessageBox.Show(this, FeaturesPresenter.CreateStringProvider().GetString("KeyOffMessage"), titleLabel.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// The grid holds the no-data text alone.
        /// </summary>
        public void UpdateUI(string noData)
        {
            logGrid.Rows.Clear();
            // The text lands in the first column, key-on time, and clearing first removes any
            // earlier log rows.
            logGrid.Rows.Add(noData);
        }

        public void DisableUI()
        {
            // Only Reset Log is turned off, and this class never turns it back on.
            resetButton.Enabled = false;
        }

        #endregion

        #region Event Handlers

        private void OnPanelLoadUIPage(object sender, EventArgs e)
        {
            OnLoadUIPage?.Invoke(this, e);
        }

        private void OnResetButtonClick(object sender, EventArgs e)
        {
            OnResetButtonClicked?.Invoke(this, e);
        }

        private void OnShowButtonClick(object sender, EventArgs e)
        {
            // The designer starts the instructions hidden, so the first click shows them.
            instructionsGroupBox.Visible = !instructionsGroupBox.Visible;
        }

        private void OnHelpButtonClick(object sender, EventArgs e)
        {
            DisplayHelp();
        }

        #endregion
    }
}
