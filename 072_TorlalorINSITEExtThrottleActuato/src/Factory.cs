using System;
using Torlalor.INSITE.CNL.Events;
using Torlalor.INSITE.CNL.Factory;

namespace Torlalor.INSITE.ExtThrottleActuatorInstallCalibrateTest
{
    /// <summary>
    /// The common-layer objects the presenter takes by name (CNLObject).
    /// </summary>
    internal enum CNLObject
    {
        LocalizedStringProvider,
        EventPublisher
    }

    /// <summary>
    /// Gives the presenter the common layer's objects: the string provider from the common-layer
    /// factory and the process's event publisher.
    /// </summary>
    internal sealed class Factory
    {
        private static readonly Factory instance = new Factory();

        private Factory()
        {
        }

        public static Factory Instance
        {
            get { return instance; }
        }

        public object GetObject(CNLObject cnlObject)
        {
            if (cnlObject == CNLObject.LocalizedStringProvider)
            {
                return CNL_Factory.Singleton.CreateObject(ClassIDs.LocalizedStringProvider, new Version(1, 0));
            }

            return new EventPublisher();
        }
    }
}
