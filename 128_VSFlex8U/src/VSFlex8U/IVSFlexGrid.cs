/*
 * Declares an embedded COM interop view of a grid control, with each member bound to a dispatch
 * ID. Plain properties cover size, fixed rows and columns, text, word wrap, grid lines and
 * alignment. Per-column and per-cell members take index arguments, so they appear as an indexer or
 * as paired get_/set_ methods.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace VSFlex8U
{
	[ComImport]
	[Guid("8951B2CE-ED39-4CF9-AA53-EFE34AE4A24E")]
	[TypeIdentifier]
	public interface IVSFlexGrid
	{
		[DispId(7)]
		int Rows { [DispId(7)] get; [DispId(7)] [param: In] set; }

		[DispId(8)]
		int Cols { [DispId(8)] get; [DispId(8)] [param: In] set; }

		[DispId(11)]
		int FixedRows { [DispId(11)] get; [DispId(11)] [param: In] set; }

		[DispId(12)]
		int FixedCols { [DispId(12)] get; [DispId(12)] [param: In] set; }

		/// <summary>
		/// Dispatch ID 0 is the COM default member, so Text is the control's default value
		/// property.
		/// </summary>
		[DispId(0)]
		string Text { [DispId(0)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }

		[DispId(25)]
		bool WordWrap { [DispId(25)] get; [DispId(25)] [param: In] set; }

		[DispId(41)]
		GridStyleSettings GridLines { [DispId(41)] get; [DispId(41)] [param: In] set; }

		[DispId(47)]
		AlignmentSettings CellAlignment { [DispId(47)] get; [DispId(47)] [param: In] set; }

		/// <summary>
		/// Dispatch ID -515 is the standard OLE ID for a control's window handle.
		/// </summary>
		[DispId(-515)]
		int hWnd { [DispId(-515)] get; }

		/// <summary>
		/// Exposed in C# as an indexer over column numbers, while IndexerName keeps the COM-facing
		/// name ColAlignment.
		/// </summary>
		[DispId(119)]
		[IndexerName("ColAlignment")]
		AlignmentSettings this[int Col] { [DispId(119)] get; [DispId(119)] [param: In] set; }

		/// <summary>
		/// Parameterized COM property split into get_/set_ methods sharing dispatch ID 120, since
		/// C# properties cannot take arguments.
		/// </summary>
		[SpecialName]
		[DispId(120)]
		int get_ColWidth(int Col);

		[SpecialName]
		[DispId(120)]
		void set_ColWidth(int Col, [In] int pVal);

		[SpecialName]
		[DispId(130)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string get_TextMatrix(int Row, int Col);

		[SpecialName]
		[DispId(130)]
		void set_TextMatrix(int Row, int Col, [In] [MarshalAs(UnmanagedType.BStr)] string pVal);

		[SpecialName]
		[DispId(158)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object get_Cell(CellPropertySettings Setting, [Optional] [MarshalAs(UnmanagedType.Struct)] object Row1, [Optional] [MarshalAs(UnmanagedType.Struct)] object Col1, [Optional] [MarshalAs(UnmanagedType.Struct)] object Row2, [Optional] [MarshalAs(UnmanagedType.Struct)] object Col2);

		/// <summary>
		/// The new value comes last, after the optional Row1, Col1, Row2 and Col2 variants that
		/// select the cell range.
		/// </summary>
		[SpecialName]
		[DispId(158)]
		void set_Cell(CellPropertySettings Setting, [Optional] [MarshalAs(UnmanagedType.Struct)] object Row1, [Optional] [MarshalAs(UnmanagedType.Struct)] object Col1, [Optional] [MarshalAs(UnmanagedType.Struct)] object Row2, [Optional] [MarshalAs(UnmanagedType.Struct)] object Col2, [In] [MarshalAs(UnmanagedType.Struct)] object pVal);
	}
}
