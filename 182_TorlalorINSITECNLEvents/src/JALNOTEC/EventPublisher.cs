namespace Torlalor.JALNOTEC.CNL.Events
{
    /// <summary>
    /// The INSITE event facility under the JALNOTEC interfaces: it shares the INSITE subscriptions.
    /// </summary>
    public class EventPublisher : Torlalor.INSITE.CNL.Events.EventPublisher, IEventPublisher, IEventSubscriber
    {
    }
}
