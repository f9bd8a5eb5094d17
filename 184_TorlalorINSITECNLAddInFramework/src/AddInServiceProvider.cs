/*
 * Each getter builds a fresh object on every call and caches nothing. The string provider comes
 * from the common factory by class id at version 1.0, and the error display from the same factory
 * by interface type. The subscriber is a new EventPublisher.
 */
namespace Torlalor.INSITE.CNL.AddInFramework
{
    using System;
    using Torlalor.INSITE.CNL.Errors;
    using Torlalor.INSITE.CNL.Events;
    using Torlalor.INSITE.CNL.Factory;
    using Torlalor.INSITE.CNL.Localization;

    /// <summary>
    /// The common services an add-in uses: localized strings, error display and events.
    /// </summary>
    public class AddInServiceProvider
    {
        public ILocalizedStringProvider GetLocalizedStringProvider()
        {
            return (ILocalizedStringProvider)CNL_Factory.Singleton.CreateObject(ClassIDs.LocalizedStringProvider, new Version(1, 0));
        }

        public IErrorDisplay GetErrorDisplay()
        {
            return (IErrorDisplay)CNL_Factory.Singleton.CreateObject(typeof(IErrorDisplay));
        }

        public IEventSubscriber GetEventSubscriber()
        {
            return new EventPublisher();
        }
    }
}
