using System;
using Torlalor.INSITE.CNL.Common;
using Torlalor.INSITE.CNL.Events;

namespace Torlalor.INSITE.AftertreatmentSCDTest
{
    /// <summary>
    /// Implemented by the test's logic: the publisher of its events.
    /// </summary>
    public interface IProvideEventPublisher
    {
        SCDTestEventPublisher GetEventPublisher();
    }

    /// <summary>
    /// Publishes the test logic's events (EventIDs.MonitorUpdated, EventIDs.TestStatusUpdated)
    /// through the common event facility to the page's subscriber, which hears this publisher's
    /// events only.
    /// </summary>
    public sealed class SCDTestEventPublisher : EventPublisher
    {
        public void RegisterEventSubscriber(AftertreatmentSCDTestPage.AftertreatmentSCDTestEvent subscriber)
        {
            Subscribe(subscriber, EventIDs.MonitorUpdated, new EventHandler<MonitorUpdatedEventArgs>((sender, e) =>
            {
                if (sender == this)
                {
                    subscriber.MonitorUpdated(e);
                }
            }));
            Subscribe(subscriber, EventIDs.TestStatusUpdated, new EventHandler<TestStatusUpdatedEventArgs>((sender, e) =>
            {
                if (sender == this)
                {
                    subscriber.TestStatusUpdated(e);
                }
            }));
        }
    }
}
