/*
 * Embedded COM enum for the grid's GridLines property. TypeIdentifier makes it equivalent to the
 * library's type, and its member order fixes the values 0 through 14.
 */
using System.Runtime.InteropServices;

namespace VSFlex8U {

    [TypeIdentifier("c115893a-a3bf-43af-b28d-69db846077f3", "VSFlex8U.GridStyleSettings")]
    public enum GridStyleSettings
    {
        flexGridNone,
        flexGridFlat,
        flexGridInset,
        flexGridRaised,
        flexGridFlatHorz,
        flexGridInsetHorz,
        flexGridRaisedHorz,
        flexGridSkipHorz,
        flexGridFlatVert,
        flexGridInsetVert,
        flexGridRaisedVert,
        flexGridSkipVert,
        flexGridExplorer,
        flexGridExcel,
        flexGridDataGrid
    }
}
