/*
 * Start is 0 and Stop is 1, the reverse of EngineStartStopOverrideButton, so casting between the
 * two swaps them.
 */
using System.Runtime.CompilerServices;
using Torlalor.INSITE.CNL.Factory;
using System.Resources;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.EngineStartStopOverride
{
    public enum OperationArgument
    {
        Start,
        Stop
    }
}
