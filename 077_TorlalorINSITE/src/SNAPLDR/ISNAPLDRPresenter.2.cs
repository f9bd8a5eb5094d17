/*
 * Takes a model and kernel, loads and unloads the UI page, shows the add-in menu when available,
 * and handles back navigation and ECM connection changes.
 */
namespace Torlalor.INSITE.SNAPLDR
{
    using CONMANEVENTSLib;
    using System.Windows.Forms;

    public interface ISNAPLDRPresenter
    {
        void LoadUIPage();

        void SetModel(ISNAPLDRModel SNAPLDRModel);

        void Unload();

        object Kernel { get; set; }

        void InitApplication(object application);

        bool IsSNAPLDRAddinMenuAvailable();

        void ShowSNAPLDRAddin();

        void OnBackButtonClick();

        void ECMConnectionEstablished(string connectionId, ConnectionStatusEnum status);

        void ECMConnectionTerminated(string connectionId);
    }
}
