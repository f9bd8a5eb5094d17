using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Monitors;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.PowerGenTuningTest
{
    /// <summary>
    /// The test's page: a grid of the tunable parameters (name, unit, original, current and new
    /// value; the limits and a lock's dependency as tool tips of the new value) read through the
    /// logic, Write to send the new values, and the status the logic reports. The shell starts and
    /// stops the test; the logic's questions are put to the user here and answered back.
    /// </summary>
    [Guid("52DCB5E5-B943-488c-864A-17D52EEC6142")]
    [ComVisible(true)]
    [ProgId("Torlalor.PowerGenTuningTestView.1")]
    [ClassInterface(ClassInterfaceType.None)]
    [System.ComponentModel.DesignerCategory("Form")]
    public partial class PowerGenTuningTestView : ECMTestPage
    {
        private IPowerGenTuningTestLogic logic;

        /// <summary>
        /// Has to be public for COM register to work.
        /// </summary>
        public PowerGenTuningTestView()
        {
            InitializeComponent();
        }

        #region ECMTestPage

        protected override void SetHelper(object pUnkHelper)
        {
            logic = GetDocument<IPowerGenTuningTestLogic>(pUnkHelper);
            if (logic != null)
            {
                logic.ErrorOccurred += OnErrorOccurred;
                logic.StatusUpdated += OnStatusUpdated;
                logic.ParameterUpdated += OnParameterUpdated;
                logic.MonitorDataChanged += OnMonitorDataChanged;
                logic.UserInputNeeded += OnUserInputNeeded;
            }
        }

        /// <summary>
        /// Fills the grid with the tunable parameters as the logic reads them from the ECM.
        /// </summary>
        protected override void Init(string regKeyPath)
        {
            if (logic == null)
            {
                return;
            }
            string[] tokens = PowerGenTuningTestTokens.TunableParameters;
            for (int i = 0; i < tokens.Length; i++)
            {
                ParameterDisplayInfo info = logic.ReadParameterDisplayInfo(tokens[i]);
                ParameterLimits limits = logic.GetParameterLimits(tokens[i]);
                string original = logic.GetOriginalParameterValue(i);
                int row = gridParameters.Rows.Add(info == null ? tokens[i] : info.DisplayName, info == null ? string.Empty : info.Unit, original, original, null);
                DataGridViewCell newValue = gridParameters.Rows[row].Cells[colNew.Index];
                string dependency = logic.GetDependencyTooltipMsg(i);
                newValue.ReadOnly = dependency != null;
                newValue.ToolTipText = dependency ?? (limits == null ? string.Empty
                    : string.Format(CultureInfo.CurrentCulture, "Limits: {0} to {1}", limits.Minimum, limits.Maximum));
                gridParameters.Rows[row].Tag = tokens[i];
            }
        }

        protected override void UnLoad()
        {
            if (logic != null)
            {
                logic.ErrorOccurred -= OnErrorOccurred;
                logic.StatusUpdated -= OnStatusUpdated;
                logic.ParameterUpdated -= OnParameterUpdated;
                logic.MonitorDataChanged -= OnMonitorDataChanged;
                logic.UserInputNeeded -= OnUserInputNeeded;
            }
        }

        /// <summary>
        /// Starts the test once its preconditions are met (the logic tells why they are not).
        /// </summary>
        protected override void StartTest()
        {
            if (logic != null && logic.CheckPreconditions())
            {
                logic.StartTest();
            }
        }

        protected override void StopTest()
        {
            if (logic != null)
            {
                logic.StopTest();
            }
        }

        #endregion

        private void btnWrite_Click(object sender, EventArgs e)
        {
            gridParameters.EndEdit();
            string[] values = new string[gridParameters.Rows.Count];
            for (int i = 0; i < values.Length; i++)
            {
                values[i] = Convert.ToString(gridParameters.Rows[i].Cells[colNew.Index].Value, CultureInfo.CurrentCulture);
            }
            logic.WriteParameters(values);
        }

        private void OnErrorOccurred(object sender, ErrorOccurredEventArgs e)
        {
            if (errorDisplay != null)
            {
                errorDisplay.ShowError(e.Error);
            }
        }

        private void OnStatusUpdated(object sender, StatusUpdatedEventArgs e)
        {
            rtbStatus.Text = e.Message;
        }

        /// <summary>
        /// A value written: it is the parameter's current value, and its new value is cleared.
        /// </summary>
        private void OnParameterUpdated(object sender, ParameterUpdatedEventArgs e)
        {
            DataGridViewRow row = FindRow(e.ParameterId);
            if (row != null)
            {
                row.Cells[colCurrent.Index].Value = e.NewValue;
                row.Cells[colNew.Index].Value = null;
            }
        }

        private void OnMonitorDataChanged(object sender, MonitorDataChangedEventArgs e)
        {
            DataGridViewRow row = FindRow(e.ParameterToken);
            if (row != null)
            {
                row.Cells[colCurrent.Index].Value = Convert.ToString(e.Value, CultureInfo.CurrentCulture);
            }
        }

        private void OnUserInputNeeded(object sender, UserInputNeededEventArgs e)
        {
            logic.LastUserInput = MessageBox.Show(this, e.DialogText, e.DialogTitle, e.Buttons, e.Icon);
        }

        private DataGridViewRow FindRow(string parameterId)
        {
            foreach (DataGridViewRow row in gridParameters.Rows)
            {
                if (parameterId == (string)row.Tag)
                {
                    return row;
                }
            }
            return null;
        }
    }
}
