/*
 * Declares, for .NET callers, part of a COM grid control's automation interface together with two
 * of its enums, each matched to the type library by GUID and name through TypeIdentifier. Every
 * member of IVSFlexGrid is implemented by the runtime and forwarded to the COM object, so no
 * managed code runs here. Each member carries its DispId, and the get and set sides of one
 * property share the same id. TextMatrix and Cell take index arguments, so they appear as explicit
 * get_/set_ method pairs.
 */
namespace VSFlex8U
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.CustomMarshalers;

    /// <summary>
    /// Values follow declaration order, flexAutoSizeColWidth 0 and flexAutoSizeRowHeight 1, and the
    /// control receives these integers, so reordering members changes what is sent.
    /// </summary>
    [TypeIdentifier("c115893a-a3bf-43af-b28d-69db846077f3", "VSFlex8U.AutoSizeSettings")]
    public enum AutoSizeSettings
    {
        flexAutoSizeColWidth,
        flexAutoSizeRowHeight
    }

    /// <summary>
    /// Values run 0 to 14 in declaration order, flexGridNone being 0 and flexGridDataGrid 14;
    /// inserting a member shifts every later value the control receives.
    /// </summary>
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
    /// <summary>
    /// Keep each member's DispId as it stands, since it names that member in the control's dispatch
    /// interface.
    /// </summary>
    [ComImport, Guid("8951B2CE-ED39-4CF9-AA53-EFE34AE4A24E"), TypeIdentifier]
    public interface IVSFlexGrid
    {
        [DispId(7)]
        int Rows { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(7)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(7)] set; }
        [DispId(8)]
        int Cols { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(8)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(8)] set; }
        [DispId(11)]
        int FixedRows { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(11)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(11)] set; }
        [DispId(12)]
        int FixedCols { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(12)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(12)] set; }
        /// <summary>
        /// DispId 0 is the standard COM DISPID_VALUE, making Text the default member; strings cross
        /// as BSTRs, and the setter's In marks the value as one-way.
        /// </summary>
        [DispId(0)]
        string Text { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x19)]
        bool WordWrap { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x19)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x19)] set; }
        [DispId(0x29)]
        GridStyleSettings GridLines { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x29)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x29)] set; }
        [DispId(0x58)]
        bool ExtendLastCol { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x58)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x58)] set; }
        /// <summary>
        /// DispId -515 is the standard COM DISPID_HWND stock property; it is read-only and holds
        /// the window handle as a 32-bit int.
        /// </summary>
        [DispId(-515)]
        int hWnd { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(-515)] get; }
        [DispId(0x5d)]
        AutoSizeSettings AutoSizeMode { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x5d)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x5d)] set; }
        /// <summary>
        /// IndexerName turns this indexer into get_ColAlignment and set_ColAlignment, which match
        /// the COM property name, while C# callers still write grid[col].
        /// </summary>
        [DispId(0x77), IndexerName("ColAlignment")]
        AlignmentSettings this[int Col] { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x77)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x77)] set; }
        /// <summary>
        /// C# can declare only one indexer per type and it is already used for ColAlignment, so the
        /// TextMatrix property with Row and Col becomes a SpecialName get_/set_ pair sharing DispId
        /// 130.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(130)] [return: MarshalAs(UnmanagedType.BStr)]
        string get_TextMatrix(int Row, int Col);
        /// <summary>
        /// Following the COM put convention, the new text comes after the Row and Col index
        /// arguments.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(130)]
        void set_TextMatrix(int Row, int Col, [In, MarshalAs(UnmanagedType.BStr)] string pVal);
        /// <summary>
        /// Only Col1 is required; the other arguments are optional objects marshaled as VARIANTs,
        /// so AutoSize(1) sends Col2, Equal and ExtraSpace as missing values.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x93)]
        void AutoSize(int Col1, [Optional, MarshalAs(UnmanagedType.Struct)] object Col2, [Optional, MarshalAs(UnmanagedType.Struct)] object Equal, [Optional, MarshalAs(UnmanagedType.Struct)] object ExtraSpace);
        /// <summary>
        /// Reads the property chosen by Setting over a cell range; Row1, Col1, Row2 and Col2 are
        /// optional VARIANTs, and the result comes back as a VARIANT boxed in object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(0x9e)] [return: MarshalAs(UnmanagedType.Struct)]
        object get_Cell(CellPropertySettings Setting, [Optional, MarshalAs(UnmanagedType.Struct)] object Row1, [Optional, MarshalAs(UnmanagedType.Struct)] object Col1, [Optional, MarshalAs(UnmanagedType.Struct)] object Row2, [Optional, MarshalAs(UnmanagedType.Struct)] object Col2);
        /// <summary>
        /// Shares DispId 0x9e with get_Cell; the value to store, pVal, comes last, after the
        /// setting and range arguments.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(0x9e)]
        void set_Cell(CellPropertySettings Setting, [Optional, MarshalAs(UnmanagedType.Struct)] object Row1, [Optional, MarshalAs(UnmanagedType.Struct)] object Col1, [Optional, MarshalAs(UnmanagedType.Struct)] object Row2, [Optional, MarshalAs(UnmanagedType.Struct)] object Col2, [In, MarshalAs(UnmanagedType.Struct)] object pVal);
    }
}
