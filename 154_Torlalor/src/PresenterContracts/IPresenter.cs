/*
 * A presenter gets a provider id, localized strings and the add-in base when its view is
 * initialized, and is then told about messages, connection status changes, refreshes, tab changes
 * and closing.
 */
using Torlalor.INSITE.CNL.AddInFramework;
using Torlalor.INSITE.CNL.Localization;
using CONMANEVENTSLib;

namespace PresenterContracts
{
    internal interface IPresenter
    {
        void InitializeView(int providerId, ILocalizedStringProvider languageProvider, AddInBase base_addin);
        void SetMessageId(int id);
        void OnConnectionStatusChanged(string mesg, ConnectionStatusEnum connectionStatus);
        void Refresh();
        void Close();
        void PrepareDisplayForProduct();
        void SetActiveTab(int id);
    }
}
