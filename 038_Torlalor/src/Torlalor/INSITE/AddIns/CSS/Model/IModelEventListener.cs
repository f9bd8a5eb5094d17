using System;
using Torlalor.INSITE.CNL.FaultDataProvider;

namespace Torlalor.INSITE.AddIns.CSS.Model;

/// <summary>
/// Receives the model's FCA events, data received and data consumed.
/// </summary>
public interface IModelEventListener
{
	/// <summary>
	/// This method is called in response to the reception of the IModelEventPublisher::FCADataReceived event
	/// </summary>
	/// <param name="sender">The publisher of the event</param>
	/// <param name="e">Provide data for the event</param>
	void IModelEventListener_OnFCADataReceived(object sender, FCADataArgs e);

	/// <summary>
	/// This method is called in response to the reception of the IModelEventPublisher::FCADataConsumed event
	/// </summary>
	/// <param name="sender">The publisher of the event</param>
	/// <param name="e">System.EventArgs</param>
	void IModelEventListener_OnFCADataConsumed(object sender, EventArgs e);
}
