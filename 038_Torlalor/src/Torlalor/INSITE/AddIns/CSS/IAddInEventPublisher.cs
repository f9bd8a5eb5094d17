using System;
using Torlalor.INSITE.AddIns.CSS.Helper;
using Torlalor.JALNOTEC.AddIns.CSS.Helper;

namespace Torlalor.INSITE.AddIns.CSS;

/// <summary>
/// Raises CSSRequestReceived when the user starts the send operation; listeners implement
/// IAddInEventListener.
/// </summary>
public interface IAddInEventPublisher
{
	/// <summary>
	/// The Command object fires this event when the user initiates the send to CSS operation
	/// </summary>
	event EventHandler<CSSRequestReceivedEventArgs> CSSRequestReceived;
}
