/*
 * Declares the presenter and view contracts plus the message ids used for displayed text. The
 * view's events line up with the presenter's methods (start, stop, load, unload, init, set model),
 * and its setters fill the title, status area and a monitor grid of parameter, value and unit
 * rows.
 */
using System;
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.CNL.Common;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Help;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.CNL.SpecialFeatures.ViewModels;
using Torlalor.INSITE.EGRDeltaPressureAutoZeroTest.Util;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.EGRDeltaPressureAutoZeroTest
{
    public interface ITestPresenter
    {
        void StartTest();
        void StopTest();
        void Init(string regKeyPath, object errorDisplayValue, object kernel);
        void LoadUIPage();
        void SetModel(ITestModel testModel);
        void Unload();
    }

    public interface ITestView
    {
        void UpdateStatusArea(string status);
        void InitializeUI(string statusHeader, string monitorsHeader);
        void SetTitle(string title);
        void SetSubtitle(string subTitle);
        void PopulateMonitorGrid(int row, string displayName, string unit);
        /// <summary>
        /// Rows are addressed by the same integer index that PopulateMonitorGrid uses, within the
        /// count set by SetMonitorGridRowCount.
        /// </summary>
        void UpdateMonitorGridParameterValue(int row, string value);
        event EventHandler<FuncArgs> CanExitRequested;
        event EventHandler<FuncArgs> TestActiveRequested;
        event EventHandler OnStartTest;
        event EventHandler OnStopTest;
        event EventHandler LoadUIPage;
        event EventHandler UnloadUIPage;
        event EventHandler<SetModelArgs> SetModel;
        event EventHandler<InitArgs> Initialize;
        void SetMonitorGridRowCount(int rowCount);
        void UpdateGridHeader(string parameter, string value, string unit);
    }

    /// <summary>
    /// Unset members continue from the previous value: Subtitle is 522, Instructions 523,
    /// ShowButton 6, UnitText 212. Inactive, StopTest and TestInactive all equal 529, so they are
    /// the same value and converting 529 back to a name can yield any of them.
    /// </summary>
    internal enum MessageIDs
    {
        Title = 521,
        Subtitle,
        Instructions,
        StatusHeader = 4,
        MonitorsHeader = 421,
        InstructionsHeader = 5,
        ShowButton,
        ParameterText = 208,
        ValueText = 211,
        UnitText,
        Active = 524,
        Inactive = 529,
        EngineSpeedDetected = 526,
        FaultConditionsDetected = 527,
        StopTest = 529,
        TestPassed = 525,
        TestFailed = 530,
        TestInactive = 529,
        InvalidArgument = 528,
        WarningInvalidApplication = 388,
        ReadOperationFailed = 36,
    };
}
