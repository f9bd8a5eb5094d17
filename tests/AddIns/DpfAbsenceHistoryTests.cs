/*
 * Checks the DPF absence history page against the simulated ECM through OnPage. Rows returns each
 * grid's data rows below the header as string arrays, so a whole grid compares in one assertion.
 * The first test checks the three grids and that a changed parameter reaches the absence grid. The
 * second loads a sample calibration file missing some lines and waits for the absence grid to show
 * Not Available. It then reloads the events through the page's IFeatureView and checks the single
 * reported error.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.AFTDPFAbsenceHistory;
using Torlalor.INSITE.CNL.Errors.Dialogs;
using Xunit;
using static Torlalor.Tests.AddInHostTests;

namespace Torlalor.Tests
{
    /// <summary>
    /// 045, the aftertreatment DPF absence history (its page written here), opened by the host
    /// example on a simulated ECM: the total-over-life, DPF absence and recent event grids show
    /// what the ECM holds, and the cooldown and cleaning time stamps follow it.
    /// </summary>
    public class DpfAbsenceHistoryTests
    {
        private const string ViewProgId = "Torlalor.AFTDPFAbsenceHistoryView.1";
        private const string ModelProgId = "Torlalor.AFTDPFAbsenceHistoryModel.1";

        private static string[][] Rows(Form page, string grid)
        {
            C1FlexGrid flexGrid = (C1FlexGrid)page.Controls.Find(grid, true).Single();
            // Row 0 is skipped as the header; a grid holding only its header yields an empty
            // array, which the empty-events check relies on.
            return Enumerable.Range(1, flexGrid.Rows.Count - 1)
                .Select(row => Enumerable.Range(0, flexGrid.Cols.Count).Select(col => Convert.ToString(flexGrid[row, col])).ToArray()).ToArray();
        }

        [Fact]
        public void HostOpensThePageWhichShowsTheEcmsHistoryAndFollowsTheTimeStamps()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Assert.Equal(new[]
                {
                    new[] { "Alternator Measured Field Current", "4", "" },
                    new[] { "DPF Absence History 21", "2", "" },
                    new[] { "DPF Absence History 2076", "14400", "" },
                    new[] { "DPF Absence History 2544", "3", "" },
                    new[] { "DPF Absence History 16170", "1", "" },
                }, Rows(page, "gridTotalOverLife"));
                Assert.Equal(new[]
                {
                    new[] { "Cooldown Start", "4500000" },
                    new[] { "Cooldown End", "4503600" },
                    new[] { "Cleaning Start", "4507200" },
                    new[] { "Cleaning End", "4514400" },
                }, Rows(page, "gridAbsence"));
                // The ECM's five slots hold three events; the empty slots are not shown.
                Assert.Equal(new[]
                {
                    new[] { "1", "1250", "00:10:20" },
                    new[] { "2", "1300", "01:02:05" },
                    new[] { "3", "1321", "00:01:30" },
                }, Rows(page, "gridEvents"));

                // Parameter 2074 feeds the third absence row, Cleaning Start, as the wait below
                // checks.
                device.DataManager.SetParameterValue(2074, "4600000", null);
                Assert.True(PumpUntil(() => Rows(page, "gridAbsence")[2][1] == "4600000"));
            });
        }

        [Fact]
        public void WhatTheEcmCannotGiveIsNotAvailableAndAnEventLogThatCannotBeReadIsReported()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // An ECM that keeps no cooldown start and no recent events.
                string cbf = Path.GetTempFileName();
                try
                {
                    File.WriteAllLines(cbf, File.ReadAllLines(Path.Combine(UpdateManagerTests.RepositoryRoot(), "170_NemesisCore", "data", "Sample.cbf"))
                        .Where(line => !line.StartsWith("2071;", StringComparison.Ordinal) && !line.StartsWith("0x0045", StringComparison.Ordinal)));
                    device.DataManager.LoadCbfFile(cbf);
                }
                finally
                {
                    File.Delete(cbf);
                }
                // Row 0, Cooldown Start, falls back to Not Available once the file is loaded,
                // while row 1 keeps its value.
                Assert.True(PumpUntil(() => Rows(page, "gridAbsence")[0][1] == "Not Available"));
                Assert.Equal("4503600", Rows(page, "gridAbsence")[1][1]);

                ((IFeatureView)page).LoadHistoryAbsence();
                Assert.Empty(Rows(page, "gridEvents"));
                // The dialog can appear after the call returns, so the loop is pumped until one is
                // open.
                Assert.True(PumpUntil(() => Application.OpenForms.OfType<ErrorDialog>().Any()));
                ErrorDialog[] errors = Application.OpenForms.OfType<ErrorDialog>().ToArray();
                Assert.Equal(new[] { "FailedToReadParameterData (48000)" }, errors.Select(error => error.Controls["lblMessage"].Text));
                // Each dialog is closed so none stays open after the test.
                foreach (ErrorDialog error in errors)
                {
                    error.Close();
                }
            });
        }
    }
}
