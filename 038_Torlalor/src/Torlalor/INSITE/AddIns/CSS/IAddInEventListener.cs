using Torlalor.INSITE.AddIns.CSS.Helper;
using Torlalor.JALNOTEC.AddIns.CSS.Helper;

namespace Torlalor.INSITE.AddIns.CSS;

/// <summary>
/// Receives the request event raised through IAddInEventPublisher; the handler name carries the
/// interface prefix so it can be told apart from other listener methods on one class.
/// </summary>
public interface IAddInEventListener
{
	/// <summary>
	/// This method is called in response to the reception of an IAddInEventPublisher::CSSRequestReceived
	/// event.
	/// </summary>
	/// <param name="sender">The publisher of the event</param>
	/// <param name="e">Provide data for the event</param>
	void IAddInEventListener_OnCSSRequestReceived(object sender, CSSRequestReceivedEventArgs e);
}
