using VSPrinter8Lib;
using Torlalor.JALNOTEC.CNL.Errors;

namespace Torlalor.JALNOTEC.KnockCountReset
{
    /// <summary>
    /// Contract for the presenter that sits between the knock count reset view and its model. Init
    /// must run before SetModel so the registry path, error display and kernel are available when
    /// the model is wired up. Unload releases what those set up. Print takes the kernel, connection
    /// id and printer from the print toolbar, while ContextMenuPrint uses the presenter's own
    /// state.
    /// </summary>
    public interface IKnockCountResetPresenter
    {
        /// <summary>
        /// Init to initiate all Variables 
        /// </summary>
        /// <param name="regKeyPath"></param>
        /// <param name="errorDisplayValue"></param>
        /// <param name="kernel"></param>
        void Init(string regKeyPath, object errorDisplayValue, object kernel);

        /// <summary>
        /// This function sets the feature model
        /// </summary>
        /// <param name="featureModel"></param>
        void SetModel(IKnockCountResetModel featureModel);

        /// <summary>
        /// This function is used to unload all the initialize variables
        /// </summary>
        void Unload();

        /// <summary>
        /// This function helps to push the active data for published data to Print Server
        /// </summary>
        void ContextMenuPrint();

        /// <summary>
        /// This method allows print(s) active data
        /// </summary>
        /// <param name="pKernel"></param>
        /// <param name="bstrConnetionId"></param>
        /// <param name="ModuleID"></param>
        /// <param name="pPrinter"></param>
        /// <param name="lFeatureID"></param>
        void Print(object pKernel, string bstrConnetionId, int ModuleID, VSPrinter pPrinter, int lFeatureID);

        /// <summary>
        /// Function to reset knock count.
        /// </summary>
        void KnockCountReset();

        /// <summary>
        /// Function to reset knock derate.
        /// </summary>
        void KnockDerateReset();

        /// <summary>
        /// Function to reset Left Bank HKD counts.
        /// </summary>
        void OnLeftBankHKDCountReset();

        /// <summary>
        /// Function to reset Right Bank HKD counts.
        /// </summary>
        void OnRightBankHKDCountReset();

        /// <summary>
        /// Function to show instructions dialog box.
        /// </summary>
        void ShowInstructionsDialog();

        /// <summary>
        /// Function to load UI page.
        /// </summary>
        void LoadUIPage();
    }
}
