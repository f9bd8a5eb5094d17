/*
 * Defines two event payloads: one carries a FeatureError, the other pairs an integer parameter id
 * with a value held as a string. Both assign their properties only in their constructors, because
 * the setters are private, so handlers can read but not reassign what the raiser supplied.
 */
using System;
using System.Runtime.CompilerServices;

namespace Torlalor.INSITE.DEFPumpFilterLifeMonitor
{
    public class ErrorOccurredEventArgs : EventArgs
    {
        private FeatureError error;

        public FeatureError Error
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return error;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                error = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ErrorOccurredEventArgs(FeatureError error)
        {
            Error = error;
        }
    }
    /// <summary>
    /// Value is stored as passed, null included, and no parsing or range check is applied to either
    /// argument.
    /// </summary>
    public class MonitorUpdatedEventArgs : EventArgs
    {
        private string value;

        private int parameterId;

        public string Value
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                // The this qualifier is required because the setter's implicit value parameter
                // hides the field of the same name.
                this.value = value;
            }
        }

        public int ParameterId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return parameterId;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                parameterId = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MonitorUpdatedEventArgs(int parameterId, string value)
        {
            ParameterId = parameterId;
            Value = value;
        }
    }
}
