/*
 * Event data for feature status updates: one InjectorResetStatus plus an int that the reset logic
 * fills with an injector number, -1, 0 or a service return code.
 */
using System;

namespace Torlalor.INSITE.FuelInjectorReset
{
    public class FeatureStatusUpdatedEventArgs : EventArgs
    {
        private InjectorResetStatus _status;
        private int _injectorNumber;

        public InjectorResetStatus Status { get => _status; set => _status = value; }
        public int InjectorNumber { get => _injectorNumber; set => _injectorNumber = value; }

        public FeatureStatusUpdatedEventArgs(InjectorResetStatus status, int injectorNumber)
        {
            _status = status;
            _injectorNumber = injectorNumber;
        }
    }
}
