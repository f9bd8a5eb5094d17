namespace Torlalor.INSITE.ChargeSessionHistory {
    using System;
    using System.Collections.Generic;
    using Torlalor.INSITE.CNL.Localization;

    /// <summary>
    /// Joins the charge session history page and its model.
    /// </summary>
    public interface IFeaturesPresenter : IDisposable {
        /// <summary>
        /// Called first, so the calls that follow have a view to fill.
        /// </summary>
        void SetView(IFeaturesView featureView);

        void Initialize(string regKeyPath);

        void LoadLocalizedStrings(ILocalizedStringProvider localizedStringProvider);

        void Init(string regKeyPath, object errorDisplayValue, object kernel);

        void SetModel(IFeaturesModel featureModel);

        void LoadUIPage();

        void Unload();

        string PopulateDataForTextPrint(object pKernel, string bstrConnectionId, int ModuleID);

        /// <summary>
        /// One string a line, while the text print is one string.
        /// </summary>
        List<string> PopulateDataForToolPrint(object pKernel, string bstrConnectionId, int ModuleID);
    }
}
