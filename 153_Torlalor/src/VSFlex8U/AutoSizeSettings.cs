/*
 * Embedded COM enum used by IVSFlexGrid.AutoSizeMode to choose column-width or row-height sizing.
 */
using System.Runtime.InteropServices;

namespace VSFlex8U {

    [TypeIdentifier("c115893a-a3bf-43af-b28d-69db846077f3", "VSFlex8U.AutoSizeSettings")]
    public enum AutoSizeSettings
    {
        flexAutoSizeColWidth,
        flexAutoSizeRowHeight
    }
}
