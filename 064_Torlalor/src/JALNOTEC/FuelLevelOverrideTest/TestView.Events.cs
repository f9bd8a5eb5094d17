using System;

namespace Torlalor.JALNOTEC.FuelLevelOverrideTest
{
    public sealed partial class TestView
    {
        #region Event Handlers

        private void fuelLevelOverrideTestView_SizeChanged(object sender, EventArgs e)
        {
        }

        private void minValueNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
        }

        private void setMinValueTextBox_KeyPress(object sender, System.Windows.Forms.KeyEventArgs e)
        { }

        /// <summary>
        /// The apply button's enabled state is set from outside through UpdateApplyButtonState.
        /// </summary>
        private void applyButton_Click(object sender, EventArgs e)
        {
        }

        #endregion
    }
}
