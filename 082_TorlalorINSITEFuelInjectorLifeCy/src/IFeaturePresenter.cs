using System;
using System.Collections.Generic;

namespace Torlalor.INSITE.FuelInjectorLifeCycleMonitor
{
    /// <summary>
    /// Joins the fuel injector life cycle page and its model: the page creates it, hands it the
    /// model and then initializes it; it fills the page's grid from the module information the
    /// model reads and gives the feature's data for printing.
    /// </summary>
    public interface IFeaturePresenter
    {
        /// <summary>
        /// Occurs when the calibration lacks parameters the page shows.
        /// </summary>
        event EventHandler CalibrationLackingParameters;

        /// <summary>
        /// Must come before Init, which reads the module information through the model.
        /// </summary>
        void SetModel(IFeatureModel featureModel);

        /// <summary>
        /// Keeps the error display and the kernel (the shell's frame, IKernel) and reads the
        /// module information.
        /// </summary>
        void Init(string regKeyPath, object errorDisplayValue, object kernel);

        /// <summary>
        /// Fills the grid (value, unit, label) and the module description.
        /// </summary>
        void LoadUIPage();

        void Unload();

        /// <summary>
        /// The feature's data as the lines of a tool print.
        /// </summary>
        List<string> GetSpecialFeatureDataForToolPrint(object kernel, string connectionId, int moduleId);

        /// <summary>
        /// The feature's data as a text, its lines separated by SpecialFeatureFileLayout.LineBreak.
        /// </summary>
        string GetSpecialFeatureDataForTextPrint(object kernel, string connectionId, int moduleId);
    }
}
