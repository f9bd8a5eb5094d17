/*
 * Exposes one event asking listeners to refresh the menu bar state.
 */
namespace Torlalor.INSITE.AddIns.SNAPLDR.SNAPLDRAddin.Presenter
{
    using System;

    public interface IPresenterEventPublisher
    {
        event EventHandler MenuBarStateRefreshRequested;
    }
}
