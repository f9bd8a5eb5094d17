/*
 * Holds the page's controls and passes calls between the shell and the presenter. SetHelper hands
 * the model to the presenter, OnLoad initializes the presenter and then the model, and UnLoad
 * closes any busy window before unloading the presenter. ReadForLoop stores a row limit for each
 * module, which CheckIfParameterSupported then tests. SetValueInGrid writes cells below the header
 * row. SetBusyIndicator keeps at most one refresh window open, and changes to the check box are
 * raised as DAQRateChanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.MessageLogger;
using Torlalor.INSITE.Shared.Types;

namespace Torlalor.INSITE.FuelInjectorLifeCycleMonitor
{
    /// <summary>
    /// The fuel injector life cycle page: the grid of the module's information (value, unit,
    /// label), the module's description and the check box that holds the ECM's data acquisition
    /// rate. The presenter fills it; the page is the frame (IKernel) the presenter places and the
    /// caller the refresh window blocks.
    /// </summary>
    [ComVisible(true)]
    [ProgId("Torlalor.FuelInjectorLifeCycleMonitorView.1")]
    [Guid("6F60A6D0-15B2-4317-BACF-F67BB4418559")]
    [ClassInterface(ClassInterfaceType.None)]
    [DesignerCategory("Form")]
    public sealed class FeatureView : ECMPropertyPage, IFeatureView, IKernel, IRefresh
    {
        /// <summary>
        /// The grid's rows below its header.
        /// </summary>
        private const int GridRowCount = 16;

        private IContainer components;

        private Panel contentPanel;

        private Label titleLabel;

        private RichTextBox informationTextBox;

        private Button descriptionButton;

        private C1FlexGrid informationGrid;

        private CheckBox daqRateCheckBox;

        private readonly FeaturePresenter presenter;

        private IFeatureModel model;

        /// <summary>
        /// Null while no busy window is shown; only SetBusyIndicator creates and clears it.
        /// </summary>
        private RefreshWindow refreshWindow;

        /// <summary>
        /// The number of parameters of each module of the last ReadForLoop.
        /// </summary>
        private int[] parameterCounts = new int[0];

        /// <summary>
        /// Raised on each CheckedChanged of the check box. The initial checked state is set before
        /// the handler is attached, so construction raises nothing.
        /// </summary>
        public event EventHandler DAQRateChanged;

        public FeatureView()
        {
            InitializeComponent();
            // Created after InitializeComponent, so the controls exist when the presenter is given
            // the page.
            presenter = new FeaturePresenter(this);
        }

        #region ECMPropertyPage

        protected override void SetHelper(object pUnkHelper)
        {
            // The helper is the feature's model.
            model = GetDocument<IFeatureModel>(pUnkHelper);
            // The presenter must have the model before OnLoad calls its Init.
            presenter.SetModel(model);
        }

        /// <summary>
        /// The presenter is initialized once the page has loaded (its Load gives the presenter the
        /// grid's layout); then the model is initialized on its connection.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Init runs after base.OnLoad and before InitializeFeature, so the presenter is set up
            // before the model raises Initialized.
            presenter.Init(RegistryKeyPath, errorDisplay, this);
            model.InitializeFeature();
        }

        protected override void UnLoad()
        {
            // Closes a busy window that is still shown and re-enables the panel; with no window
            // shown this does nothing.
            SetBusyIndicator(false);
            presenter.Unload();
        }

        #endregion

        #region IFeatureView

        public bool DaqRateCheckBoxState
        {
            get { return daqRateCheckBox.Checked; }
        }

        public string EmpyString
        {
            get { return string.Empty; }
        }

        public void ShowWaitCursor()
        {
            UseWaitCursor = true;
        }

        public void HideWaitCursor()
        {
            UseWaitCursor = false;
        }

        public void SetBusyIndicator(bool busy, string text = null)
        {
            // A second busy call while the window is shown is ignored, its text included; a false
            // call with no window shown does nothing.
            if (busy && refreshWindow == null)
            {
                // The window is placed at a quarter of the page's width and a third of its height,
                // in screen coordinates: a 600 by 500 page puts it at 150, 166 from the page's
                // client top-left.
                refreshWindow = new RefreshWindow(this) { Text = text, Size = new Size(300, 80), Location = PointToScreen(new Point(Width / 4, Height / 3)) };
                refreshWindow.Show(this);
            }
            else if (!busy && refreshWindow != null)
            {
                refreshWindow.Close();
                refreshWindow = null;
                // The panel is re-enabled here because BlockActions disables it and no other code
                // enables it again.
                contentPanel.Enabled = true;
            }
        }

        public void LogMessage(string message, MessageType messageType)
        {
            Logger.Log(Torlalor.INSITE.MessageLogger.MessageType.Diagnostic, message);
        }

        public void ReadForLoop(int[] modules, int parameterCount)
        {
            parameterCounts = new int[modules.Length];
            for (int index = 0; index < modules.Length; index++)
            {
                // Every module gets the same limit, capped at the grid's 16 rows: a parameterCount
                // of 20 gives 16, so parameter indexes up to 15 are supported.
                parameterCounts[index] = Math.Min(parameterCount, GridRowCount);
            }
            // Row 0 keeps its header, and every cell below it is cleared for the new read.
            for (int row = 1; row < informationGrid.Rows.Count; row++)
            {
                for (int column = 0; column < informationGrid.Cols.Count; column++)
                {
                    informationGrid[row, column] = null;
                }
            }
        }

        public bool CheckIfParameterSupported(int moduleIndex, int parameterIndex)
        {
            // A module index outside the last ReadForLoop's array gives false, as does a parameter
            // index at or past that module's limit. Before any ReadForLoop the array is empty, so
            // every call gives false.
            return moduleIndex >= 0 && moduleIndex < parameterCounts.Length && parameterIndex < parameterCounts[moduleIndex];
        }

        public void SetValueInGrid(int row, int column, string text, int alignment = 0)
        {
            // Row 0 of the grid is its header.
            informationGrid[row + 1, column] = text;
            // Only HorizontalAlignment.Center (2) centers the cell; every other value, right
            // included, aligns it left.
            informationGrid.GetCellRange(row + 1, column).StyleNew.TextAlign = (HorizontalAlignment)alignment == HorizontalAlignment.Center ? TextAlignEnum.CenterCenter : TextAlignEnum.LeftCenter;
        }

        public void ShowInformationText(string text)
        {
            informationTextBox.Text = text;
        }

        #endregion

        #region IKernel, IRefresh

        public void SetStatus(FormPosition position)
        {
            // Center uses the base page's centering; any other position puts the page at the
            // top-left corner of the working area of the screen it is on.
            if (position == FormPosition.Center)
            {
                SetCenterLocation();
                return;
            }
            Rectangle area = Screen.FromControl(this).WorkingArea;
            Location = new Point(area.X, area.Y);
        }

        public void BlockActions()
        {
            contentPanel.Enabled = false;
        }

        #endregion

        private void OnDaqRateCheckBoxCheckedChanged(object sender, EventArgs e)
        {
            DAQRateChanged?.Invoke(this, EventArgs.Empty);
        }

        private void OnDescriptionButtonClick(object sender, EventArgs e)
        {
            using (var dialog = new ShowInstructionsDialog())
            {
                // The dialog shows the current title and description text, with a localized OK
                // caption.
                dialog.Display(titleLabel.Text, informationTextBox.Text, GlobalObjects.CommonLocalizedStringProvider.GetLocalizedString("OK"));
                dialog.Size = new Size(400, 300);
                // The dialog opens modally at the page's client top-left on screen, and the using
                // block disposes it once it is closed.
                dialog.Location = PointToScreen(Point.Empty);
                dialog.ShowDialog(this);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls in code with localized texts: a grid of three columns with one
        /// header row and 16 data rows. Grid initialization and layout stay suspended until every
        /// control is set up.
        /// </summary>
        private void InitializeComponent()
        {
            var texts = GlobalObjects.CommonLocalizedStringProvider;
            this.components = new Container();
            this.contentPanel = new Panel();
            this.titleLabel = new Label();
            this.informationTextBox = new RichTextBox();
            this.descriptionButton = new Button();
            this.informationGrid = new C1FlexGrid();
            this.daqRateCheckBox = new CheckBox();
            ((ISupportInitialize)this.informationGrid).BeginInit();
            this.contentPanel.SuspendLayout();
            this.SuspendLayout();
            //
            // titleLabel
            //
            this.titleLabel.Location = new Point(12, 9);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new Size(540, 20);
            this.titleLabel.Text = texts.GetLocalizedString("Title");
            this.titleLabel.Font = new Font(this.Font, FontStyle.Bold);
            //
            // informationTextBox
            //
            this.informationTextBox.Location = new Point(12, 34);
            this.informationTextBox.Name = "informationTextBox";
            this.informationTextBox.ReadOnly = true;
            this.informationTextBox.BorderStyle = BorderStyle.None;
            this.informationTextBox.BackColor = SystemColors.Control;
            this.informationTextBox.Size = new Size(450, 60);
            this.informationTextBox.TabStop = false;
            //
            // descriptionButton
            //
            this.descriptionButton.Location = new Point(472, 34);
            this.descriptionButton.Name = "descriptionButton";
            this.descriptionButton.Size = new Size(80, 23);
            this.descriptionButton.TabIndex = 1;
            this.descriptionButton.Text = texts.GetLocalizedString("Description");
            this.descriptionButton.Click += this.OnDescriptionButtonClick;
            //
            // informationGrid: value, unit, label
            //
            this.informationGrid.AllowEditing = false;
            this.informationGrid.Cols.Count = 3;
            this.informationGrid.Rows.Count = 1 + GridRowCount;
            this.informationGrid.Rows.DefaultSize = 19;
            this.informationGrid.Cols.DefaultSize = 100;
            this.informationGrid.Cols[2].Width = 340;
            this.informationGrid.Location = new Point(12, 100);
            this.informationGrid.Name = "informationGrid";
            this.informationGrid.Size = new Size(540, 330);
            this.informationGrid.TabIndex = 2;
            this.informationGrid[0, 0] = texts.GetLocalizedString("Value");
            this.informationGrid[0, 1] = texts.GetLocalizedString("Unit");
            this.informationGrid[0, 2] = texts.GetLocalizedString("Parameter");
            //
            // daqRateCheckBox: the rate is held once the page is initialized.
            //
            this.daqRateCheckBox.Checked = true;
            this.daqRateCheckBox.Location = new Point(12, 440);
            this.daqRateCheckBox.Name = "daqRateCheckBox";
            this.daqRateCheckBox.Size = new Size(540, 20);
            this.daqRateCheckBox.TabIndex = 3;
            this.daqRateCheckBox.Text = texts.GetLocalizedString("HoldDAQRate");
            this.daqRateCheckBox.CheckedChanged += this.OnDaqRateCheckBoxCheckedChanged;
            //
            // contentPanel
            //
            this.contentPanel.Controls.Add(this.titleLabel);
            this.contentPanel.Controls.Add(this.informationTextBox);
            this.contentPanel.Controls.Add(this.descriptionButton);
            this.contentPanel.Controls.Add(this.informationGrid);
            this.contentPanel.Controls.Add(this.daqRateCheckBox);
            this.contentPanel.Dock = DockStyle.Fill;
            this.contentPanel.Name = "contentPanel";
            //
            // FeatureView
            //
            this.ClientSize = new Size(566, 472);
            this.Controls.Add(this.contentPanel);
            this.Name = "FeatureView";
            this.StartPosition = FormStartPosition.Manual;
            this.Text = texts.GetLocalizedString("Title");
            ((ISupportInitialize)this.informationGrid).EndInit();
            this.contentPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
