using System;
using Torlalor.INSITE.AddIns.CSS.Helper;
using Torlalor.JALNOTEC.AddIns.CSS.Helper;

namespace Torlalor.INSITE.AddIns.CSS.Presenter;

/// <summary>
/// Handlers are named after the publisher interface, not this listener.
/// </summary>
public interface IPresenterEventListener
{
	/// <summary>
	/// This method is called in response to the reception of the 
	/// IPresenterEventPublisher::MenuBarStateRefreshRequested event.
	/// </summary>
	/// <param name="sender">The publisher of the event</param>
	/// <param name="e">Provide data for the event</param>
	void IPresenterEventPublisher_MenuBarStateRefreshRequested(object sender, EventArgs e);

	/// <summary>
	/// This method is called in response to the reception of the 
	/// IPresenterEventPublisher::CSSJobIdAccepted event.
	/// </summary>
	/// <param name="sender">The publisher of the event</param>
	/// <param name="e">Provide data for the event</param>
	void IPresenterEventPublisher_CSSJobIdAccepted(object sender, CSSRequestReceivedEventArgs e);
}
