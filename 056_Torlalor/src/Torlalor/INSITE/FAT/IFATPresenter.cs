/*
 * Declares the FAT presenter's contract: attaching a model and host kernel, loading and unloading
 * the UI page, running a test, and reacting to ECM connection changes, progress and button clicks.
 */
using Torlalor.INSITE.AddIns.FAT.FATAddin.Presenter;
using Torlalor.INSITE.CNL.AddInFramework.PresenterInterfaces.ConMan;


namespace Torlalor.INSITE.FAT
{
    public interface IFATPresenter
    {

        /// <summary>
        ///  Signal the view to Load the UI page for the FAT.
        /// </summary>
        void LoadUIPage();
        void SetModel(IFATModel fatModel);
        void Unload();
        object Kernel { get; set; }
        void InitApplication(object application);
        bool IsFATAddinMenuAvailable();
        void ShowFATAddin();
        void StartTest();
        /// <summary>
        /// Callers that omit the argument pass false; the default is compiled into each caller, so
        /// changing it here leaves already-built callers unchanged.
        /// </summary>
        void StopTest(bool isAbortRequired = false);
        void OnShowClick();
        void OnPercentUpdate(int percentValue);
        void ECMConnectionEstablished(string connectionId, CONMANEVENTSLib.ConnectionStatusEnum status);
        void ECMConnectionTerminated(string connectionId);
        void OnBackButtonClick();
        void SetStoppedState(bool state);
    }

}
