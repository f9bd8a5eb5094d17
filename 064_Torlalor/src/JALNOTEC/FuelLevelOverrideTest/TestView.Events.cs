using System;

namespace Torlalor.JALNOTEC.FuelLevelOverrideTest
{
    public sealed partial class TestView
    {
        #region Event Handlers

        private void fuelLevelOverrideTestView_SizeChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The entered fuel level is kept by the presenter; Apply sends it. A blank box keeps none.
        /// </summary>
        private void minValueNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (presenter != null && stepValueNumericUpDown.Value.HasValue)
            {
                presenter.SetUserInput((int)stepValueNumericUpDown.Value.Value);
            }
        }

        private void setMinValueTextBox_KeyPress(object sender, System.Windows.Forms.KeyEventArgs e)
        { }

        /// <summary>
        /// The apply button's enabled state is set from outside through UpdateApplyButtonState.
        /// </summary>
        private void applyButton_Click(object sender, EventArgs e)
        {
            presenter.ApplyNewValue();
        }

        #endregion
    }
}
