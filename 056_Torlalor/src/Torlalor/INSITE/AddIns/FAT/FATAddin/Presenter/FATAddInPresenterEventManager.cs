using System;
using System.Linq;
using Torlalor.INSITE.CNL.Common.Exceptions;

namespace Torlalor.INSITE.AddIns.FAT.FATAddin.Presenter
{
    /// <summary>
    /// Publishes events from the presenter to its listeners.
    /// </summary>
    public interface IPresenterEventPublisher
    {
        /// <summary>
        /// Raised when the Menubar state refresh is requested.
        /// </summary>
        event EventHandler MenuBarStateRefreshRequested;
    }

    /// <summary>
    /// Listens for events from the presenter.
    /// </summary>
    public interface IPresenterEventListener
    {
        /// <summary>
        /// Event handler method for Menubar state refresh requested.
        /// </summary>
        /// <param name="sender">Instance that raised the event.</param>
        /// <param name="e">Information about the event.</param>
        void IPresenterEventPublisher_MenuBarStateRefreshRequested(object sender, EventArgs e);
    }
}
