/*
 * Declares an empty class in the feature's namespace; it has no members.
 */
namespace Torlalor.INSITE.FuelInjectorControlReset
{
    class FeaturesEnums
    {
    }
}
