/*
 * Opens the features and parameters page on the simulated ECM and finds grid rows by the trimmed
 * text in column 0. Column 1 holds the value, columns 3 and 4 the limits, and column 5 the lock
 * state. Edit goes through the grid's own editor, as a user's typing would. Writes counts the
 * write requests in the device's incoming request table, so an unchanged count proves a refused
 * edit sent nothing. The tool level is set on the "FNP" ToolSecurity instance before the page
 * opens. Two tests build FnPModel directly, with no page.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Nemesis;
using Torlalor.INSITE.CNL.Security;
using Torlalor.Insite.AddIns.FeaturesAndParameters.Model;
using Xunit;
using static Torlalor.Tests.AddInHostTests;

namespace Torlalor.Tests
{
    /// <summary>
    /// 134, features and parameters: the tree grid shows the ECM's features, sub-features and
    /// parameters with their values, limits and lock state; an edited value within its limits is
    /// written to the ECM, one outside them refused, and nothing is written at a tool level that
    /// may not write.
    /// </summary>
    public class FeaturesAndParametersTests
    {
        private const string ViewProgId = "Torlalor.FeaturesAndParametersView.1";
        private const string ModelProgId = "Torlalor.FeaturesAndParametersModel.1";
        private const uint IdleSpeed = 0x00120003;

        private static int Row(C1FlexGrid grid, string name)
        {
            // First throws when no row holds the name, which fails the test rather than returning
            // a wrong row.
            return Enumerable.Range(0, grid.Rows.Count).First(row => Convert.ToString(grid[row, 0]).Trim() == name);
        }

        private static string Status(Form page)
        {
            // The status is the last Label among the children of the page's first control.
            return page.Controls[0].Controls.OfType<Label>().Last().Text;
        }

        /// <summary>Edits the value cell as a user would; an edit the page refuses is then cancelled.</summary>
        private static void Edit(C1FlexGrid grid, int row, string value)
        {
            // Column 1 is the value column. Editing must begin there, or the edit below means
            // nothing.
            Assert.True(grid.StartEditing(row, 1));
            grid.Editor.Text = value;
            // FinishEditing returns false when the page refuses the value. FinishEditing(true)
            // then cancels the edit so the grid leaves edit mode and the next Edit can start.
            if (!grid.FinishEditing())
            {
                grid.FinishEditing(true);
            }
        }

        private static int Writes(ProtocolSimDevice device)
        {
            // Counts are summed because one table row can stand for a request repeated several
            // times.
            return device.IncomingRequestTable.Rows.Cast<DataRow>().Where(row => Convert.ToString(row["RqstType"]).Contains("Write")).Sum(row => Convert.ToInt32(row["Count"]));
        }

        [Fact]
        public void TheTreeShowsTheEcmsParametersAndAValidEditIsWrittenToTheEcm()
        {
            // The level is set before OnPage, so the page opens at Pro. The Basic test sets its
            // own level the same way.
            ToolSecurity.GetInstance("FNP").ToolLevelChanged("Pro");
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                C1FlexGrid grid = FindGrid(page);
                Assert.Equal("Features and Parameters", page.Text);
                int idle = Row(grid, "IDLE_SPEED_SETPOINT");
                Assert.Equal(new[] { "700", "500", "1200", "Unlocked" }, new[] { grid[idle, 1], grid[idle, 3], grid[idle, 4], grid[idle, 5] }.Select(Convert.ToString));
                // Row order shows the nesting: the feature, then its sub-feature, then the
                // parameter.
                Assert.True(Row(grid, "Idle Speed Control") < Row(grid, "Idle Speed") && Row(grid, "Idle Speed") < idle);
                Assert.True(Row(grid, "Fan Control") > 0);

                Edit(grid, idle, "750");
                Assert.Equal("750", device.DataManager.GetStringParameterValue(IdleSpeed));
                Assert.Equal("750", Convert.ToString(grid[idle, 1]));
                Assert.True(Writes(device) > 0);

                // A value that is no number, or outside the limits the kernel gives, is refused by the page.
                int writes = Writes(device);
                // The value holds the letter O, not zeros, so it is not a number.
                Edit(grid, idle, "7OO");
                Assert.Equal("'7OO' is not a value of IDLE_SPEED_SETPOINT; nothing was written.", Status(page));
                Assert.Equal(writes, Writes(device));
                Edit(grid, idle, "5000");
                // The limits in the message, 500 to 1200, are the ones the grid showed in columns
                // 3 and 4.
                Assert.Equal("5000 is outside the limits 500 to 1200 rpm; nothing was written.", Status(page));
                Assert.Equal(writes, Writes(device));
                Assert.Equal("750", Convert.ToString(grid[idle, 1]));
                Assert.Equal("750", device.DataManager.GetStringParameterValue(IdleSpeed));
            });
        }

        [Fact]
        public void AModuleIndexTheModelHoldsNoModuleForGivesTheEcm()
        {
            IFnPModel model = new FnPModel(ToolSecurity.GetInstance("FNP"));
            // Indexes 1, 2 and 3 all give 1 on a model that holds no modules.
            Assert.Equal(new[] { 1, 1, 1 }, new[] { 1, 2, 3 }.Select(model.GetModuleId));
        }

        [Fact]
        public void AKernelThatKeepsNoConnectionsGivesNoConnectionType()
        {
            IFnPModel model = new FnPModel(ToolSecurity.GetInstance("FNP"));
            // A plain object stands as the kernel, so the model finds no connections.
            model.Initialize(new object(), null);
            Assert.Equal(Torlalor.Insite.AddIns.FeaturesAndParameters.ConnectionType.None, model.GetConnectionType("1"));
        }

        [Fact]
        public void AtTheBasicToolLevelNothingIsWritten()
        {
            ToolSecurity.GetInstance("FNP").ToolLevelChanged("Basic");
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                C1FlexGrid grid = FindGrid(page);
                Edit(grid, Row(grid, "IDLE_SPEED_SETPOINT"), "750");
                Assert.Equal("The tool level 'Basic' does not allow writing to the ECM.", Status(page));
                // The refused edit leaves the ECM at its starting 700, and no write request of any
                // kind was made.
                Assert.Equal("700", device.DataManager.GetStringParameterValue(IdleSpeed));
                Assert.Equal(0, Writes(device));
            });
        }
    }
}
