/*
 * The vehicle range page builds its controls and then creates a presenter that subscribes to this
 * page's events. Host callbacks (Init, SetHelper, UnLoad), page load, grid key presses and Apply
 * are forwarded to the presenter through those events or direct calls. The presenter calls back
 * through IFeatureView to fill the grids and show messages. Radio buttons and input rows are
 * matched to CalculationMethod by position: row and button index equal the method's value minus
 * one.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.VehicleRange
{
    /// <summary>
    /// The vehicle range page: the calculation methods, the input grid (distance, fuel, time) with
    /// Apply, and the calculation output grid. The presenter made here listens to its events.
    /// </summary>
    [ProgId("Torlalor.INSITE.VehicleRangeView.1")]
    [Guid("387B43D0-CE63-4CA1-B519-6DEDC6ED24A7")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [System.ComponentModel.DesignerCategory("Form")]
    public partial class FeatureView : ECMPropertyPage, IFeatureView
    {
        private readonly IFeaturePresenter featurePresenter;

        public event Action<Keys> validateCell;
        public event Action OnLoadUIPage;
        public event Action OnUnload;
        public event Action<string, IErrorDisplay, object> OnInit;
        public event Action<IFeatureModel> SetModel;

        /// <summary>
        /// Constructor; public for COM registration.
        /// </summary>
        public FeatureView()
        {
            InitializeComponent();
            // Created after InitializeComponent and before any host callback, so every event
            // raised later already has the presenter's handlers attached.
            featurePresenter = new FeaturePresenter(this);
        }

        protected override void Init(string regKeyPath)
        {
            OnInit?.Invoke(regKeyPath, errorDisplay, Kernel);
        }

        protected override void SetHelper(object pUnkHelper)
        {
            // The presenter's LoadUIPage reads this model, so it must have arrived before the page
            // loads.
            SetModel?.Invoke(GetDocument<IFeatureModel>(pUnkHelper));
        }

        protected override void UnLoad()
        {
            OnUnload?.Invoke();
        }

        public CalculationMethod SelectedCalculationMethod
        {
            get
            {
                RadioButton[] methods = Methods;
                // FindIndex returns the button's position, or -1 when none is checked, so the cast
                // below gives the value 0, lower than any button's value.
                int index = Array.FindIndex(methods, method => method.Checked);
                return (CalculationMethod)(index + 1);
            }
        }

        public bool TooltipState { get; private set; }

        private RadioButton[] Methods
        {
            // A new array is built on each call, in the same order as the designer's button loop,
            // which the index arithmetic depends on.
            get { return new[] { rbDistance, rbFuel, rbTime, rbTotalAverage, rbInstantaneousAverage }; }
        }

        /// <summary>
        /// This is the inverse of SelectedCalculationMethod: a method of value 3 maps to row 2 and
        /// to the third radio button.
        /// </summary>
        public int GetRowId(CalculationMethod method)
        {
            return (int)method - 1;
        }

        public void SetTitle(string title) { lblTitle.Text = title; }

        public void SetSubtitle(string subTitle) { lblSubtitle.Text = subTitle; }

        public void SetInstructions(string instructions) { lblInstructions.Text = instructions; }

        public void SetGridColumnHeader()
        {
            foreach (DataGridView grid in new[] { gridInput, gridOutput })
            {
                grid.Columns[0].HeaderText = "Parameter";
                grid.Columns[1].HeaderText = "Value";
                grid.Columns[2].HeaderText = "Unit";
            }
        }

        public void SetGroupBoxHeader(string instructionHeader, string showButtonText) { gbxMethod.Text = instructionHeader; }

        public void SetButtonText(string helpButtonText, string startButtonText)
        {
            btnHelp.Text = helpButtonText;
            btnApply.Text = startButtonText;
        }

        /// <summary>
        /// Only the row of the chosen method takes a value.
        /// </summary>
        public void EnableRow(int row)
        {
            foreach (DataGridViewRow gridRow in gridInput.Rows)
            {
                // Every row except the chosen one becomes read-only.
                gridRow.ReadOnly = gridRow.Index != row;
            }
            // The chosen row's name and unit cells are locked again, so only its value cell
            // (column 1) can be edited.
            gridInput.Rows[row].Cells[0].ReadOnly = gridInput.Rows[row].Cells[2].ReadOnly = true;
        }

        public void EnableRadioButton(int row) { Methods[row].Enabled = true; }

        public void ShowToolTip(int row, string msg)
        {
            lblMessage.Text = msg;
            toolTip.Show(msg, gridInput);
            // The presenter's validateCell handler uses this flag to hide the tooltip at the next
            // key press in the input grid.
            TooltipState = true;
        }

        public void HideToolTip()
        {
            toolTip.Hide(gridInput);
            TooltipState = false;
        }

        public void PopulateCalulationtGrid(int row, string paramName, string value, string unit)
        {
            Populate(gridInput, row, paramName, value, unit);
            // Each input row stays locked until selecting a method unlocks its row through
            // EnableRow.
            gridInput.Rows[row].ReadOnly = true;
        }

        public void PopulateCalulationOutputGrid(int row, string paramName, string value, string unit)
        {
            Populate(gridOutput, row, paramName, value, unit);
        }

        /// <summary>
        /// The output's first row: the vehicle range.
        /// </summary>
        public void UpdateCalculationOutputGrid(string value) { gridOutput.Rows[0].Cells[1].Value = value; }

        public void ApplyNewValue(CalculationMethod _selctedCalMethod, string value)
        {
            gridInput.Rows[GetRowId(_selctedCalMethod)].Cells[1].Value = value;
        }

        public void DisableUI() { Enabled = false; }

        public void DisableGridAndApplyButton() { gridInput.Enabled = btnApply.Enabled = false; }

        public void DisableSecondThirdGrid() { gridOutput.Enabled = false; }

        public void DisplaySuccessMessage() { lblMessage.Text = "The value was written to the ECM."; }

        public void DisplayFailureMessage() { lblMessage.Text = "The value could not be written to the ECM."; }

        public void DisplayReadFailureMessage() { lblMessage.Text = "A parameter could not be read from the ECM."; }

        public void DisplayEngineSpeedMessage() { lblMessage.Text = "Stop the engine to write the value."; }

        public void DisplayValidateMessage() { lblMessage.Text = "Choose a method with an input and enter a number."; }

        public void ShowKeyOffMessage() { lblMessage.Text = "Turn the key on."; }

        private static void Populate(DataGridView grid, int row, string paramName, string value, string unit)
        {
            // Rows are added until the index exists; for example, row 2 on an empty grid adds
            // three rows.
            while (grid.Rows.Count <= row)
            {
                grid.Rows.Add();
            }
            grid.Rows[row].SetValues(paramName, value, unit);
        }

        private void FeatureView_Load(object sender, EventArgs e)
        {
            OnLoadUIPage?.Invoke();
        }

        private void rbMethod_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires on both the button being cleared and the one being checked;
            // acting only on the checked one writes CalSel once per change.
            if (((RadioButton)sender).Checked)
            {
                featurePresenter.SetCalculationMethodParm(SelectedCalculationMethod);
            }
        }

        private void gridInput_KeyDown(object sender, KeyEventArgs e)
        {
            validateCell?.Invoke(e.KeyCode);
        }

        /// <summary>
        /// Writes the value typed into the chosen method's row.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            // Commits an edit still in progress, so the typed text is in the cell's Value before
            // it is read.
            gridInput.EndEdit();
            CalculationMethod method = SelectedCalculationMethod;
            // Only methods from Distance to Time have an input row; any other method sends null,
            // which the presenter rejects with the validation message.
            string value = method >= CalculationMethod.Distance && method <= CalculationMethod.Time
                ? Convert.ToString(gridInput.Rows[GetRowId(method)].Cells[1].Value) : null;
            featurePresenter.WriteInputParameter(method, value);
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            DisplayHelp();
        }
    }
}
