/*
 * Declares what the history page must offer: text setters for the title, instructions, section
 * captions and buttons, row-count setters and row-keyed cell writers for each grid, and calls that
 * enable the external device grid or disable the UI. Its events mirror the presenter's Init,
 * LoadUIPage, SetModel and Unload, though OnInit passes an IErrorDisplay where Init takes an
 * object.
 */
#region NameSpace
using System;
#endregion

namespace Torlalor.INSITE.AutomaticEngineStopInhibitHistory
{
    #region Interface AESIH View
    /// <summary>
    /// Interface for the Automatic Engine Stop Inhibit History view.
    /// </summary>
    public interface IAESIHView
    {
        void SetTitle(string title);
        void SetSubtitle(string subTitle);
        void SetIntructionHeader(string insructionHeader);
        void SetIntructions(string insructions);
        void SetAutoEngineStopInfo(string autoEngineStopInfo);
        void SetShortTermInhibitInfoEngine(string shortTermInhibitInfoEng);
        void SetShortTermInhibitInfoExternalDevice(string shortTermInhibitInfoExternal);
        void SetServiceResetInfo(string serviceResetInfo);
        void SetUpGridHrader();
        void SetButtonText(string helpButtonText);
        void SetShowButtonText(string showButtonText);
        void SetResetButtonText(string resetButtonText);
        /// <summary>
        /// Writes only a row's name and unit; that row's short-term and long-term values are
        /// written separately by PopulateAutoEngineStopInfoShortValue and
        /// PopulateAutoInfoGridLongValue.
        /// </summary>
        void PopulateAutoEngineStopInfoGrid(int row, string paramName, string unit);
        void SetAutoInfoGridRowCount(int rowCount);
        void PopulateAutoInfoGridLongValue(int row, string value);
        /// <summary>
        /// Takes only the reason name; its value is written separately by
        /// PopulateShortTermInfoEngineValue.
        /// </summary>
        void PopulateShortTermInfoEngineGrid(int row, string paramName);
        void SetShortTermInfoEngineGridRowCount(int rowCount);
        /// <summary>
        /// Writes the name and unit here; the value is written later by
        /// PopulateServiceResetInfoValue.
        /// </summary>
        void PopulateServiceResetInfoGrid(int row, string paramName, string unit);
        void SetServiceResetInfoGridRowCount(int rowCount);
        /// <summary>
        /// Unlike the other grids, this one gets a whole row in one call: the device and its count.
        /// </summary>
        void PopulateSIExternalDeviceGrid(int row, string deviceValue, string numResetValue);
        void PopulateAutoEngineStopInfoShortValue(int row, string value);
        void PopulateShortTermInfoEngineValue(int row, string value);
        void PopulateServiceResetInfoValue(int row, string value);
        void SetSIExternalDeviceGridRowCount(int rowCount);
        void EnableExternalDeviceGrid();
        void DisableUI();

        /// <summary>
        /// EventHandler to setup page
        /// </summary>
        event Action OnLoadUIPage;

        /// <summary>
        /// EventHandler to Unload page
        /// </summary>
        event Action OnUnload;

        /// <summary>
        /// EventHandler to Set Model to Presenter
        /// </summary>
        event Action<IAESIHModel> SetModel;

        /// <summary>
        /// EventHandler to Init Presenter
        /// </summary>
        event Action<string, Torlalor.INSITE.CNL.Errors.IErrorDisplay, object> OnInit;
    }
    #endregion
}
