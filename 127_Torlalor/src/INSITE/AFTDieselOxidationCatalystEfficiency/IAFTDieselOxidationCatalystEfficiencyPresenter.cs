namespace Torlalor.INSITE.AFTDieselOxidationCatalystEfficiency
{
    #region Using Directives

    using System;

    using Torlalor.INSITE.CNL.Errors;

    #endregion

    /// <summary>
    /// Defines the interface for the AFT Diesel Oxidation Catalyst Efficiency Presenter
    /// </summary>
    public interface IAFTDieselOxidationCatalystEfficiencyPresenter
    {
        #region Methods

        //Features will wire up to CNL Presenter State machine events here
        //  for example OnInit and OnUnload
        void Init(string regKeyPath, Object errorDisplayValue, Object kernel);
        void LoadUIPage();
        /// <summary>
        /// The model is supplied through this call, separately from Init.
        /// </summary>
        void SetModel(IAFTDieselOxidationCatalystEfficiencyModel featureModel);
        void Unload();

        #endregion
    }
}
