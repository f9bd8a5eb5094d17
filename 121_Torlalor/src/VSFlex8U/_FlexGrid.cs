/*
 * Declares interop enums and a COM interface that let managed code drive a native flex grid
 * control through embedded type identities rather than a referenced interop assembly. The enums
 * are the value types of the interface's typed properties, covering borders, alignment, resizing,
 * editing, outline bars, auto-sizing and explorer-bar behaviour. Every interface member is an
 * InternalCall with no body, so the runtime's COM interop supplies the implementation and these
 * declarations carry only layout, dispatch ids and marshalling rules.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace VSFlex8U {
    /// <summary> 
    ///VsFlexGridLib missing classes. 
    /// </summary> 
    [TypeIdentifier("c115893a-a3bf-43af-b28d-69db846077f3", "VSFlex8U.GridStyleSettings")]
    public enum GridStyleSettings {
        /// <summary>
        /// Each value is sent to the native control as the enum's underlying int, so changing a
        /// number changes which setting the control receives.
        /// </summary>
        flexGridNone = 0,
        flexGridFlat = 1,
        flexGridInset = 2,
        flexGridRaised = 3,
        /// <summary>
        /// By name, 4 to 7 are the horizontal-only variants and 8 to 11 the vertical-only ones.
        /// </summary>
        flexGridFlatHorz = 4,
        flexGridInsetHorz = 5,
        flexGridRaisedHorz = 6,
        flexGridSkipHorz = 7,
        flexGridFlatVert = 8,
        flexGridInsetVert = 9,
        flexGridRaisedVert = 10,
        flexGridSkipVert = 11,
        flexGridExplorer = 12,
        flexGridExcel = 13,
        flexGridDataGrid = 14

    }


    /// <summary>
    /// The scope GUID and type name together form the identity used for type equivalence, so this
    /// local enum unifies with another definition carrying the same pair.
    /// </summary>
    [TypeIdentifier("c115893a-a3bf-43af-b28d-69db846077f3", "VSFlex8U.AlignmentSettings")]
    public enum AlignmentSettings {
        /// <summary>
        /// Values 0 to 8 follow horizontal index times three plus vertical index, e.g. 7 is
        /// RightCenter = 3*2 + 1 and 4 is CenterCenter = 3*1 + 1.
        /// </summary>
        flexAlignLeftTop = 0,
        flexAlignLeftCenter = 1,
        flexAlignLeftBottom = 2,
        flexAlignCenterTop = 3,
        flexAlignCenterCenter = 4,
        flexAlignCenterBottom = 5,
        flexAlignRightTop = 6,
        flexAlignRightCenter = 7,
        flexAlignRightBottom = 8,
        /// <summary>
        /// The General alignments, 9 to 12, sit outside that three-by-three block.
        /// </summary>
        flexAlignGeneral = 9,
        flexAlignGeneralTop = 10,
        flexAlignGeneralCenter = 11,
        flexAlignGeneralBottom = 12

    }
    [TypeIdentifier("c115893a-a3bf-43af-b28d-69db846077f3", "VSFlex8U.AllowUserResizeSettings")]
    public enum AllowUserResizeSettings {
        flexResizeNone = 0,
        flexResizeColumns = 1,
        flexResizeRows = 2,
        flexResizeBoth = 3,
        flexResizeBothUniform = 4

    }
    [TypeIdentifier("c115893a-a3bf-43af-b28d-69db846077f3", "VSFlex8U.EditableSettings")]
    public enum EditableSettings {
        flexEDNone = 0,
        flexEDKbd = 1,
        flexEDKbdMouse = 2

    }
    [TypeIdentifier("c115893a-a3bf-43af-b28d-69db846077f3", "VSFlex8U.OutlineBarSettings")]
    public enum OutlineBarSettings {
        flexOutlineBarNone = 0,
        flexOutlineBarComplete = 1,
        flexOutlineBarSimple = 2,
        flexOutlineBarSymbols = 3,
        flexOutlineBarCompleteLeaf = 4,
        flexOutlineBarSimpleLeaf = 5,
        flexOutlineBarSymbolsLeaf = 6

    }
    [TypeIdentifier("c115893a-a3bf-43af-b28d-69db846077f3", "VSFlex8U.AutoSizeSettings")]
    public enum AutoSizeSettings {
        flexAutoSizeColWidth = 0,
        flexAutoSizeRowHeight = 1

    }

    [TypeIdentifier("c115893a-a3bf-43af-b28d-69db846077f3", "VSFlex8U.ExplorerBarSettings")]
    public enum ExplorerBarSettings {
        /// <summary>
        /// Values combine as bits: 3 is Sort (1) plus Move (2), and 7 is 1 + 2 + 4 where 4 adds
        /// Show; 4 and 6 on their own are not declared.
        /// </summary>
        flexExNone = 0,
        flexExSort = 1,
        flexExMove = 2,
        flexExSortAndMove = 3,
        flexExSortShow = 5,
        flexExSortShowAndMove = 7,
        flexExMoveRows = 8

    }
    /// <summary>
    /// For a ComImport interface, member declaration order sets the vtable slot each early-bound
    /// call uses, while DispId values serve late-bound dispatch, so reordering members or editing
    /// an id changes which native member a call reaches.
    /// </summary>
    [ComImport, TypeIdentifier, Guid("8951B2CE-ED39-4CF9-AA53-EFE34AE4A24E")]
    public interface IVSFlexGrid {
        /// <summary>
        /// Setters take the value marked [param: In], meaning it flows only into the native object.
        /// </summary>
        [DispId(7)]
        int Rows {[MethodImpl(MethodImplOptions.InternalCall), DispId(7)] get;[MethodImpl(MethodImplOptions.InternalCall), DispId(7)] [param: In] set; }

        [DispId(8)]
        int Cols {
             [MethodImpl(MethodImplOptions.InternalCall), DispId(8)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(8)] [param: In] set; }

        [DispId(11)]
        int FixedRows {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(11)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(11)] [param: In] set; }

        [DispId(12)]
        int FixedCols {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(12)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(12)] [param: In] set; }

        [DispId(17)]
        int Row {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(17)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(17)] [param: In] set; }

        [DispId(18)]
        int Col {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(18)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(18)] [param: In] set; }

        /// <summary>
        /// DispId 0 makes Text the default member for late-bound calls.
        /// </summary>
        [DispId(0)]
        string Text {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(25)]
        bool WordWrap {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(25)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(25)] [param: In] set; }

        [DispId(41)]
        GridStyleSettings GridLines {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(41)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(41)] [param: In] set; }

        [DispId(47)]
        AlignmentSettings CellAlignment {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(47)] get;[MethodImpl(MethodImplOptions.InternalCall), DispId(47)] [param: In] set; }

        [DispId(53)]
        bool CellFontBold {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(53)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(53)] [param: In] set; }

        [DispId(66)]
        AllowUserResizeSettings AllowUserResizing {
             [MethodImpl(MethodImplOptions.InternalCall), DispId(66)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(66)] [param: In] set; }

        [DispId(71)]
        EditableSettings Editable {
             [MethodImpl(MethodImplOptions.InternalCall), DispId(71)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(71)] [param: In] set; }

        [DispId(82)]
        OutlineBarSettings OutlineBar {
             [MethodImpl(MethodImplOptions.InternalCall), DispId(82)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(82)] [param: In] set; }

        [DispId(85)]
        bool AutoResize {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(85)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(85)] [param: In] set; }

        /// <summary>
        /// Only a getter is declared, so the window handle can be read but never assigned from
        /// managed code.
        /// </summary>
        [DispId(-515)]
        int hWnd {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(-515)] get; }

        /// <summary>
        /// IndexerName exposes the indexer in metadata as ColAlignment instead of Item, so
        /// grid[col] reads or sets a single column's alignment, e.g. grid[2] =
        /// AlignmentSettings.flexAlignCenterCenter.
        /// </summary>
        [IndexerName("ColAlignment"), DispId(0x77)]
        AlignmentSettings this[int Col] {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x77)] get; 
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x77)] [param: In] set; }

        /// <summary>
        /// C# cannot declare a named parameterized property, so ColWidth is split into get_ and
        /// set_ methods that share DispId 120, as are IsSubtotal and RowOutlineLevel below.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(120)]
        int get_ColWidth(int Col);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(120)]
        void set_ColWidth(int Col, [In] int pVal);

        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x86)]
        bool get_IsSubtotal(int Row);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x86)]
        void set_IsSubtotal(int Row, [In] bool pVal);

        [DispId(93)]
        AutoSizeSettings AutoSizeMode {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(93)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(93)] [param: In] set; }

        /// <summary>
        /// The three optional parameters are marshalled as VARIANTs; leaving them out passes
        /// Type.Missing in their place.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(147)]
        void AutoSize(int Col1, [Optional, MarshalAs(UnmanagedType.Struct)] object Col2, [Optional, MarshalAs(UnmanagedType.Struct)] object Equal, [Optional, MarshalAs(UnmanagedType.Struct)] object ExtraSpace);

        /// <summary>
        /// The outline level is a 16-bit short, so values above 32767 cannot be passed.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(166)]
        short get_RowOutlineLevel(int Row);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(166)]
        void set_RowOutlineLevel(int Row, [In] short pVal);

        /// <summary>
        /// 0x6f is dispatch id 111.
        /// </summary>
        [DispId(0x6f)]
        ExplorerBarSettings ExplorerBar {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6f)] get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6f)] [param: In] set; }
    }
} 
