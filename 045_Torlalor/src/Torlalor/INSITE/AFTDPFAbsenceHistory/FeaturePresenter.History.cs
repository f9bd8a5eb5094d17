using System;
using System.Collections.Generic;
using System.Globalization;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Localization;

namespace Torlalor.INSITE.AFTDPFAbsenceHistory
{
    /// <summary>
    /// The presenter's part that loads the history into the view, and the error display and
    /// string provider it is set up with.
    /// </summary>
    public partial class FeaturePresenter
    {
        /// <summary>
        /// The total-over-life-of-engine rows: the requested parameters other than the cooldown
        /// and cleaning timestamps, in the order the model requests them.
        /// </summary>
        private static readonly int[] TotalOverLifeOfEngineParameterIds = { 20, 21, 2076, 2544, 16170 };

        /// <summary>
        /// Fills the total-over-life grid (name and raw value of each parameter) and the recent
        /// DPF absence event grid from the ECM, then starts the monitoring of the cooldown and
        /// cleaning timestamps.
        /// </summary>
        public void LoadHistoryAbsence()
        {
            view.SetUpTotalOverLifeOfEngineGrid();
            liParameterDisplayInfo.Clear();
            for (int row = 0; row < TotalOverLifeOfEngineParameterIds.Length; row++)
            {
                int parameterId = TotalOverLifeOfEngineParameterIds[row];
                ParameterDisplayInfo displayInfo = model.GetParameterDisplayInfo(parameterId.ToString(CultureInfo.InvariantCulture));
                liParameterDisplayInfo.Add(displayInfo);
                view.PoulateTotalOverLifeOfEngineGrid(row, displayInfo.DisplayName, displayInfo.DisplayUnits ?? string.Empty);
                view.UpdateTOLOEParameterValue(row, model.GetParameterRawValue(parameterId));
            }

            List<FeatureLogParameters> events = new List<FeatureLogParameters>(model.InternalReadRDPFAEIParmArray());
            view.SetUpRPDFAEInfoGridRows(events.Count);
            for (int index = 0; index < events.Count; index++)
            {
                view.UpdateLogOccurrence(index, events[index].Occurrence);
                view.PolulateRPDFAEInfoGridData(index, events[index].EngineHours, events[index].Duration);
            }

            StartMonitoring();
        }

        /// <summary>
        /// The common layer's error display; the errors go to the one the page gives (Init's
        /// error display value) where there is one.
        /// </summary>
        private object GetCurrentItem()
        {
            return new ErrorDisplay();
        }
    }

    /// <summary>
    /// Makes the part's string provider, over its resources.
    /// </summary>
    internal static class LSP
    {
        internal static object LSC1()
        {
            return new LocalizedStringProvider { StringTable = global::AFTDPFAbsenceHistory.Properties.Resources.ResourceManager };
        }
    }

    /// <summary>
    /// The error display's call the presenter makes.
    /// </summary>
    internal static class ErrorDisplayExtensions
    {
        /// <summary>
        /// Shows the error on the status bar display when it is an error display, else on this one.
        /// </summary>
        internal static void ShowErrorMessage(this IErrorDisplay errorDisplay, object error, object statusBarDisplay, bool modal)
        {
            (statusBarDisplay as IErrorDisplay ?? errorDisplay).ShowError(error);
        }
    }
}
