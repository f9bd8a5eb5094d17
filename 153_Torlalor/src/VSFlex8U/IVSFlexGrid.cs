/*
 * Typed view of the grid's COM interface. It covers row and column counts, fixed rows and columns,
 * cell text, word wrap, grid lines, the window handle, auto-sizing, column alignment and width, a
 * text matrix and cell properties. Each member is bound by its DispId and implemented by the
 * runtime's COM call path, so only signatures are declared. The Guid and TypeIdentifier attributes
 * let the runtime treat this local declaration as the library's own interface.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using TypeIdentifierAttribute = System.Runtime.InteropServices.TypeIdentifierAttribute;

namespace VSFlex8U {
    /// <summary>
    /// ComImport with this Guid sends calls to the COM object's interface of that identifier, so
    /// each DispId here must match the library's definition.
    /// </summary>
    [ComImport]
    [TypeIdentifier]
    [Guid("8951B2CE-ED39-4CF9-AA53-EFE34AE4A24E")]
    public interface IVSFlexGrid
    {
        [DispId(7)]
        int Rows
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(7)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [DispId(7)]
            set;
        }

        [DispId(8)]
        int Cols
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(8)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [DispId(8)]
            set;
        }

        [DispId(11)]
        int FixedRows
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(11)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [DispId(11)]
            set;
        }

        [DispId(12)]
        int FixedCols
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(12)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [DispId(12)]
            set;
        }

        /// <summary>
        /// DispId 0 is the COM default member, so Text is the value a late-bound caller gets from
        /// the grid itself; the string crosses as a BSTR in both directions.
        /// </summary>
        [DispId(0)]
        string Text
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(0)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            [DispId(0)]
            set;
        }

        [DispId(25)]
        bool WordWrap
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(25)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [DispId(25)]
            set;
        }

        [DispId(41)]
        GridStyleSettings GridLines
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(41)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [DispId(41)]
            set;
        }

        /// <summary>
        /// DispId -515 is the standard dispatch id for a window handle; only a getter is declared,
        /// so the handle is read-only here and held as a 32-bit int.
        /// </summary>
        [DispId(-515)]
        int hWnd
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(-515)]
            get;
        }

        [DispId(93)]
        AutoSizeSettings AutoSizeMode
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(93)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [DispId(93)]
            set;
        }

        /// <summary>
        /// IndexerName gives this indexer the metadata name ColAlignment while C# callers write
        /// grid[col]; the index is a column number.
        /// </summary>
        [IndexerName("ColAlignment")]
        [DispId(119)]
        AlignmentSettings this[int Col]
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(119)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [DispId(119)]
            set;
        }

        /// <summary>
        /// ColWidth takes a column argument, which a named C# property cannot, so its accessors are
        /// SpecialName methods sharing DispId 120, called as get_ColWidth(col) and
        /// set_ColWidth(col, width).
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(120)]
        int get_ColWidth(int Col);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(120)]
        void set_ColWidth(int Col, [In] int pVal);
        /// <summary>
        /// TextMatrix follows the same pattern, addressed by row and then column; the setter takes
        /// the new text last, after the indexes.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(130)]
        string get_TextMatrix(int Row, int Col);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(130)]
        void set_TextMatrix(int Row, int Col, [In] [MarshalAs(UnmanagedType.BStr)] string pVal);

        /// <summary>
        /// The trailing arguments are optional and marshaled as VARIANTs, so only Col1 is required
        /// and Col2, Equal and ExtraSpace may be left out.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(147)]
        void AutoSize(int Col1, [Optional] [MarshalAs(UnmanagedType.Struct)] object Col2, [Optional] [MarshalAs(UnmanagedType.Struct)] object Equal, [Optional] [MarshalAs(UnmanagedType.Struct)] object ExtraSpace);

        /// <summary>
        /// Reads the property chosen by Setting for the cells named by Row1, Col1, Row2 and Col2,
        /// each an optional VARIANT; the result also comes back as a VARIANT.
        /// </summary>
        [DispId(158)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        object get_Cell(CellPropertySettings Setting, [Optional] [MarshalAs(UnmanagedType.Struct)] object Row1, [Optional] [MarshalAs(UnmanagedType.Struct)] object Col1, [Optional] [MarshalAs(UnmanagedType.Struct)] object Row2, [Optional] [MarshalAs(UnmanagedType.Struct)] object Col2);

        /// <summary>
        /// The setter repeats the getter's arguments and appends pVal, the value to store, as its
        /// last parameter.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(158)]
        void set_Cell(CellPropertySettings Setting, [Optional] [MarshalAs(UnmanagedType.Struct)] object Row1, [Optional] [MarshalAs(UnmanagedType.Struct)] object Col1, [Optional] [MarshalAs(UnmanagedType.Struct)] object Row2, [Optional] [MarshalAs(UnmanagedType.Struct)] object Col2, [In] [MarshalAs(UnmanagedType.Struct)] object pVal);
    }
}
