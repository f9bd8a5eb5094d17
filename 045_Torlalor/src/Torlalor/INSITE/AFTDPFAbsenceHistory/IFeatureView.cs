using System;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.CNL.Help;
using C1.Win.C1FlexGrid;

namespace Torlalor.INSITE.AFTDPFAbsenceHistory
{
    /// <summary>
    /// View contract; grid row indexes passed in are expected to match rows already created by the
    /// matching SetUp call.
    /// </summary>
    public interface IFeatureView
    {
        void SetTitle(string title);
        
        void SetSubtitle(string subTitle);

        void SetButtonText(string helpButtonText);

        void PoulateTotalOverLifeOfEngineGrid(int row, string displayName, string unit);

        void SetUpTotalOverLifeOfEngineGrid();

        /// <summary>
        /// Fills only the value cell of a row already added by PoulateTotalOverLifeOfEngineGrid.
        /// </summary>
        void UpdateTOLOEParameterValue(int row, string value);

        void SetTOLOEGridHeader(string Heading);

        void SetRDPFAbsenceEventInfoGridHeader(string Heading);

        /// <summary>
        /// Sizes the event grid; later PolulateRPDFAEInfoGridData and UpdateLogOccurrence calls
        /// must stay below rowCount.
        /// </summary>
        void SetUpRPDFAEInfoGridRows(int rowCount);

        void UpdateLogOccurrence(int row, string displayOccurrence);

        void PolulateRPDFAEInfoGridData(int index, string engineHours, string duration);

        /// <summary>
        /// Sets up the rows of the DPF absence grid: cooldown and cleaning start and end.
        /// </summary>
        void CreateGridRowCollection();

        /// <summary>
        /// Sets up the columns of the DPF absence grid and their headers.
        /// </summary>
        void CreateGridColCollection();

        /// <summary>
        /// Has the absence history read into the grids.
        /// </summary>
        void LoadHistoryAbsence();

        void SetCooldownStart(string value);

        void SetCooldownEnd(string value);

        void SetCleanStart(string value);

        void SetCleanEnd(string value);

        event Action OnLoadUIPage;
        event Action OnUnload;
        event Action<IFeatureModel> SetModel;
        event Action<string, IErrorDisplay, object> OnInit;
    }
}
