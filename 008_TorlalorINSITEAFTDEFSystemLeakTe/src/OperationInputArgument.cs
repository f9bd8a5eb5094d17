/*
 * Internal two-value enum: by default numbering, Start is 0 and Stop is 1.
 */
namespace Torlalor.INSITE.AFTDEFSystemLeakTest
{
    internal enum OperationInputArgument
    {
        Start,
        Stop
    }
}
