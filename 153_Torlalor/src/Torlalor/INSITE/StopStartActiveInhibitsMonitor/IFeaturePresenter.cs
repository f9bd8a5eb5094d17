/*
 * Presenter contract for the stop/start monitor feature. It takes its model through SetModel, is
 * set up from a registry key path, an error display value and a kernel, then loads, monitors and
 * unloads the page, and builds data for text and image printing.
 */
using Torlalor.INSITE.CNL.Errors;
using System.Collections.Generic;

namespace Torlalor.INSITE.StopStartActiveInhibitsMonitor
{
    /// <summary>
    /// Interface Presenter class of the feature
    /// </summary>
    public interface IFeaturePresenter
    {
        void Init(string regKeyPath, object errorDisplayValue, object kernel);
        void LoadUIPage();
        void SetModel(IFeatureModel featureModel);
        void Unload();
        void BeginMonitoring();
        void InitModel(object pKernel, string bstrConnetionId, int ModuleID);
        string PopulateDataForTextPrint(object pKernel, string bstrConnetionId, int ModuleID);
        Dictionary<FeatureParameterDisplayInfo, string> GetMoniterParametersValuesForImagePrint();
        Dictionary<FeatureParameterDisplayInfo, string> GetInhibitsParametersValuesForImagePrint();

        /// <summary>
        /// Unlike the two methods above, this result is keyed by plain strings rather than by
        /// parameter display info.
        /// </summary>
        Dictionary<string, string> GetActiveInhibitsParametersValuesForImagePrint();
    }
}
