/*
 * Declares an empty internal type with no members, so it carries no data.
 */
namespace Torlalor.INSITE.TorqueOverBoostOffsetTableTest.View
{
    internal class PaintEventArgs
    {
    }
}
