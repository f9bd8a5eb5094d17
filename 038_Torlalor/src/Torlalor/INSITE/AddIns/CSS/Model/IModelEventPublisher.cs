using System;
using Torlalor.INSITE.CNL.FaultDataProvider;

namespace Torlalor.INSITE.AddIns.CSS.Model;

/// <summary>
/// FCADataConsumed takes plain EventArgs and carries no data.
/// </summary>
public interface IModelEventPublisher
{
	/// <summary>
	/// The CSSModel fires this event the FCA data is received
	/// </summary>
	event EventHandler<FCADataArgs> FCADataReceived;

	/// <summary>
	/// The CSSModel fires this event the FCA data is consumed by the subscribers
	/// </summary>
	event EventHandler FCADataConsumed;
}
