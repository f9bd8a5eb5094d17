/*
 * OnViewLoaded matches the EventHandler signature, so a listener can subscribe to ViewLoaded
 * directly.
 */
using System;


namespace Torlalor.INSITE.AddIns.J1939DatalinkMessages.View
{
    public interface IViewEventPublisher
    {
        event EventHandler ViewLoaded;
    }

    public interface IViewEventListener
    {
        void OnViewLoaded(object sender, EventArgs e);
    }
}
