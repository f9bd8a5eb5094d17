/*
 * Declares the feature's numeric error codes and the presenter contract. A presenter is set up
 * with a registry path, an error display value and a kernel, is given a model, and handles page
 * load, unload and print output.
 */
using Torlalor.JALNOTEC.CNL.Errors;
using Torlalor.JALNOTEC.CNL.Localization;
using System.Collections.Generic;

namespace Torlalor.JALNOTEC.LOMMetricHistory
{
    /// <summary>
    /// Error Codes For LOM Metric History
    /// </summary>
    public enum FeatureError
    {
        /// <summary>
        /// Zero is the default for this enum, so an unset FeatureError reads as None.
        /// </summary>
        None = 0,
        FailedToReadParameterData = 48000,
        FailedToReadFeatureStatusEnum = 48001,
    }

    public interface IFeaturesPresenter
    {
        void Init(string regKeyPath, object errorDisplayValue, object kernel);
        void SetModel(IFeaturesModel featureModel);
        void LoadUIPage();
        void Unload();
        /// <summary>
        /// The print methods take their own kernel, connection id and module id on each call. Tool
        /// print returns a list of strings, while text print returns one string.
        /// </summary>
        List<string> PopulateDataForToolPrint(object pKernel, string bstrConnetionId, int ModuleID);
        string PopulateDataForTextPrint(object pKernel, string bstrConnetionId, int ModuleID);
    }
}
