/*
 * Receives a publisher's request to refresh the menu bar state.
 */
namespace Torlalor.INSITE.AddIns.SNAPLDR.SNAPLDRAddin.Presenter
{
    using System;

    public interface IPresenterEventListener
    {
        void IPresenterEventPublisher_MenuBarStateRefreshRequested(object sender, EventArgs e);
    }
}
