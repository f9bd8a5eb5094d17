/*
 * Event payload carrying a single RunOperationEventError that is fixed at construction, because
 * its setter is private.
 */
using System;
using System.Runtime.CompilerServices;

namespace Torlalor.INSITE.DEFPumpFilterLifeMonitor
{
    public class RunOperationEventArgs : EventArgs
    {
        private RunOperationEventError error;

        public RunOperationEventError Error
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

        /// <summary>
        /// The error is stored exactly as given, with no validation or default value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RunOperationEventArgs(RunOperationEventError error)
        {
            Error = error;
        }
    }
}
