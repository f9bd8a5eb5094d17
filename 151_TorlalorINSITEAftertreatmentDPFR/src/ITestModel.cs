/*
 * Contract for the test model. StartTest and StopTest drive the test and report the resulting
 * TestState, and CheckTestStatus reads the device's TestStatus. Progress, status text, monitor
 * values, results and errors reach listeners through the events below rather than through return
 * values. The contract also covers history-log reads, disk-space and simulator checks, and
 * printing of a results grid.
 */
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer.Common;
using Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer.Helper;
using Torlalor.INSITE.CNL.Localization;
using System;
using System.Collections.Generic;
namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer
{

    public interface ITestModel
    {
        #region Methods

      #region Public Methods
        /// <summary>
        /// The returned state is also exposed through CurrentTestState.
        /// </summary>
        TestState StartTest();
        TestState StopTest();
        ParameterDisplayInfo GetParameterDisplayInfo(string parameterId);
        string GetDisplayValue(string tokenId);
        TestStatus CheckTestStatus();
         
        #endregion
        #endregion

        #region Events
        event EventHandler<StatusMessageDisplayEventArgs> StatusMessageUpdated;
        /// <summary>
        /// Raised with the generated analysis results; CompleteAnalysisResultForCSVHeader holds a
        /// list of the same Parameter_TestResults type.
        /// </summary>
        event EventHandler<TestResultGeneratedEventArgs> CompleteAnalysisTestResultGenerated;
        event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;
        event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;
        /// <summary>
        /// Uses RunOperationEventArgs, which differ from the ErrorOccurredEventArgs of
        /// ErrorOccurred above.
        /// </summary>
        event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;
        event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;
        event EventHandler TestStopped;
        event EventHandler ShowProgressBar;
        event EventHandler CloseProgressBar;   
        event EventHandler<TestPercentageUpdatedEventArgs> PercentageUpdated;
        event EventHandler ShowMarqueeProgressBar;
        event EventHandler<ToggleButtonStateEventArgs> ToggleButtonState;
        event EventHandler<ResponseCodeDisplayEventArgs> InvalidAppMessageUpdated;
      
        #endregion 

        #region Properties
        /// <summary>
        /// Both are settable, so callers outside the model can also change the status and state.
        /// </summary>
        TestStatus TestStatus { get; set; }
        TestState CurrentTestState { get; set; }
        #endregion

        bool CheckForLowDiskSpace();

        ILocalizedStringProvider StringProvider { get; set; }

        bool IsSimulatorConnection();
        List<AFTHistoryParameters> InternalReadAFTHistoryLogArray();
        ICollection<AFTDOCDHistoryParameters> InternalReadAFTDOCDHistoryLogArray();

        List<Parameter_TestResults> CompleteAnalysisResultForCSVHeader { get; set; }

        List<string> SupportedMonitorParametersList { get; }

        Boolean IsFileParsed { get; }

        /// <summary>
        /// Takes the grid control itself, which couples the model to the C1FlexGrid type.
        /// </summary>
        void PrintGrid(C1FlexGrid _testResultsGrid);
    }
}
