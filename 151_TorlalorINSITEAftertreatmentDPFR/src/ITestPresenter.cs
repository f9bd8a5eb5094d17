/*
 * Contract for the presenter that sits between ITestView and ITestModel. It is set up with Init
 * and SetModel, handles start and stop requests, and fills and prints the grids.
 */
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.CNL.Errors;

namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer
{
    public interface ITestPresenter
    {
        void StartTest();
        void StopTest();
        #region Methods

        #region Public Methods

        /// <summary>
        /// errorDisplayValue and kernel are typed object, so their types are not checked at compile
        /// time.
        /// </summary>
        void Init(string regKeyPath,object errorDisplayValue,object kernel);
        void LoadUIPage();
        void SetModel(ITestModel testModel);

        void Unload();
        void OnPercentUpdate(int percentValue);
        bool CheckConnection();

        #endregion
        #endregion
        bool IsFileParsed();
        void PopulateMonitorGrid();
        C1.Win.C1FlexGrid.C1FlexGrid prepareOfflineGrid(C1.Win.C1FlexGrid.C1FlexGrid testResultsGrid);
        void Print(C1.Win.C1FlexGrid.C1FlexGrid testResultsGrid);
    }
}
