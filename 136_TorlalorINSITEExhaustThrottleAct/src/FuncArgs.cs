/*
 * Event data a handler fills with a yes-or-no answer, true by default.
 */
using System;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Localization;

namespace Torlalor.INSITE.ExhaustThrottleActuatorTest
{
    public class FuncArgs : EventArgs
    {
        public bool RequestStatus { get; set;} = true;
    }
}
