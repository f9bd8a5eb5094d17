/*
 * Defines the view contract. The view raises events for initialising, loading and unloading the
 * page and for supplying a model. It exposes setters for the title, subtitle, button text, group
 * box headers and column headers. It also sizes and fills three event grids, with a separate
 * row-count, occurrence, populate and update method for each grid.
 */
using System;

namespace Torlalor.INSITE.NOxControlDiagnosticHistory
{
    public interface IFeaturesView
    {
        event EventHandler OnLoadUIPage;
        event EventHandler OnUnload;
        /// <summary>
        /// The model travels inside ModelArgs, so a listener gets it from the event arguments
        /// rather than through a direct method call.
        /// </summary>
        event EventHandler<ModelArgs> SetModel;
        event EventHandler<InitArgs> OnInit;
        void SetTitle(string title);
        void SetSubtitle(string subTitle);
        void SetButtonText(string helpButtonText);
        void SetUpselectiveCatalystReductantErrorEventGridRows(int Count);
        void SetUpDiselExhaustFluidQualitySensorErrorEventGridRows(int Count);
        void SetUpDiselExhaustFluidTankManagerErrorEventGridRows(int Count);
        void UpdateLogOccurrence1(int row, string displayOccurrence);
        void UpdateLogOccurrence2(int row, string displayOccurrence);
        void UpdateLogOccurrence3(int row, string displayOccurrence);
        /// <summary>
        /// The three values arrive as strings, so any number or time formatting is done before
        /// these calls.
        /// </summary>
        void PolulateSelectiveCatalystReductantErrorEventGridData(int index, string engineHours, string activeTime, string EventCounts);
        void PolulateDiselExhaustFluidQualitySensorErrorEventGridData(int index, string engineHours, string activeTime, string EventCounts);
        void PolulateDiselExhaustFluidTankManagerErrorEventGridData(int index, string engineHours, string activeTime, string EventCounts);
        void UpdateUIforSCR(string NoDataAvl);
        void UpdateUIforDEFSensor(string NoDataAvl);
        void UpdateUIforDEFTank(string NoDataAvl);
        void SetGroupboxHeaderNames(string scrGridHeader, string defqsGridHeader, string deftmGridHeader);
        void SetGridColumnHeader(string occurenceColumnHeader, string engineHoursColumnHeader, string activeTimeColumnHeader, string eventCountColumnHeader);
    }
}
