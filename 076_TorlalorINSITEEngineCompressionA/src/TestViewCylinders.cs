using System;
using System.Globalization;
using Torlalor.INSITE.CNL.Common;

namespace Torlalor.INSITE.EngineCompressionAndAirHandlingSystemTest
{
    /// <summary>
    /// The members the presenter calls on the page: the cylinders' rows of the monitor grid and
    /// the results grid.
    /// </summary>
    public sealed partial class TestView
    {
        /// <summary>
        /// The cylinders the page has a row for (CCV01 to CCV20).
        /// </summary>
        private const int CylinderLabelCount = 20;

        public void SetupCylinderLabels()
        {
            this.SetMonitorsGridColumnHeader("Parameter", "Value", "Unit");
            this.SetResultsGridColumnHeader("Cylinder", "Result");
            this.SetMonitorGridRowCount(1);
            for (int i = 1; i <= CylinderLabelCount; i++)
            {
                this.PopulateMonitorGrid(i - 1, "CCV" + i.ToString("D2", CultureInfo.InvariantCulture), string.Empty);
            }
        }

        /// <summary>
        /// Clears the cylinders' values.
        /// </summary>
        public void UpdateCylinderLabels()
        {
            for (int row = 0; row < CylinderLabelCount; row++)
            {
                this.UpdateMonitorGridParameterValue(row, string.Empty);
            }
        }

        public void UpdateCylinderLabels(ByteArray data)
        {
            string[] update = data.ToString().Split('=');
            for (int row = 1; row < this.flexGridMonitors.Rows.Count; row++)
            {
                if (update.Length == 2 && update[0].Equals(this.flexGridMonitors[row, TestConstants.NameColumnIndex]))
                {
                    this.UpdateMonitorGridParameterValue(row - 1, update[1]);
                }
            }
        }

        /// <summary>
        /// The shell's Start and Stop follow IsTestActive; the page has no buttons of its own and
        /// is redrawn.
        /// </summary>
        public void UpdateButtons()
        {
            this.Invalidate(true);
        }

        public void UpdateTestResult(string results)
        {
            this.SetResultGridRowCount(1);
            if (string.IsNullOrEmpty(results))
            {
                return;
            }

            string[] values = results.Split(',');
            for (int i = 0; i < values.Length; i++)
            {
                this.PopulateResultGrid(i, (i + 1).ToString(CultureInfo.InvariantCulture), values[i]);
            }
        }

        public int GetCompressionLabelCount()
        {
            return CylinderLabelCount;
        }

        private void TestView_Load(object sender, EventArgs e)
        {
            this.LoadUIPage?.Invoke();
        }
    }
}
