/*
 * Embedded interop enum of grid line styles numbered implicitly in order, so flexGridNone is 0 and
 * flexGridDataGrid is 14.
 */
using System.Runtime.InteropServices;

namespace VSFlex8U
{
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
