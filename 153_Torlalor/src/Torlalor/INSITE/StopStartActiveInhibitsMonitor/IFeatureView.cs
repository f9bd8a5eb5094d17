/*
 * View contract for the feature. The view raises events for load, unload, model setup and print
 * requests, and the presenter answers through the setters. Those setters fill the titles and
 * headers and, row by row, the monitor, inhibits and external inhibit grids, writing names and
 * values with separate calls.
 */
using Torlalor.INSITE.CNL.Errors;
using System;

namespace Torlalor.INSITE.StopStartActiveInhibitsMonitor
{
    /// <summary>
    /// Interface View class of the feature
    /// </summary>
    public interface IFeatureView
    {
        event Action OnLoadUIPage;
        event Action OnUnload;
        event Action OnPopulateDataForTextPrint;
        event Action InitModel;

        void SetTitle(string title);
        void SetSubtitle(string subTitle);
        void SetMonitorsHeader(string monitorHeader);
        void SetInhibitsHeader(string inhibitsHeader);
        void SetUpGridView();
      
        event Action OnGetInhibitsParametersValuesForImagePrint;
        event Action OnGetMoniterParametersValuesForImagePrint;
        event Action<IFeatureModel> SetModel;
        /// <summary>
        /// Carries the registry key path, the error display and the kernel, in the same order as
        /// the presenter's Init arguments.
        /// </summary>
        event Action<string, IErrorDisplay, object> OnInit;
        void UpdateMonitorGrid(int row, string displayName);
        void UpdateInhibitsGrid(int row, string displayName, bool displayLatsRow);
        void PopulateExternalInhibitGrid(int row, string deviceValue, string numResetValue);
        void UpdateMonitorGridParameterValue(int row, string value);
        void UpdateInhibitsGridParameterValue(int row, string value);
        void SetExternalInhibitGridRowCount(int rowCount);
        void EnableExternalInhibitsGrid();
        void SetExternalInhibitDeviceHeader(string externalInhibitsHeader);
    }
}
