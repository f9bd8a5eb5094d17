using System;
using Torlalor.INSITE.AddIns.CSS.Helper;
using Torlalor.JALNOTEC.AddIns.CSS.Helper;

namespace Torlalor.INSITE.AddIns.CSS.Presenter;

/// <summary>
/// CSSJobIdAccepted reuses the request-received event args.
/// </summary>
public interface IPresenterEventPublisher
{
	/// <summary>
	/// The CSSPresenter fires this event when the menu bar and toolbar state should be refreshed.
	/// </summary>
	event EventHandler MenuBarStateRefreshRequested;

	/// <summary>
	/// The CSSPresenter fires this event when a CSS Job ID has been accepted.
	/// </summary>
	event EventHandler<CSSRequestReceivedEventArgs> CSSJobIdAccepted;
}
