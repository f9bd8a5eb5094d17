/*
 * Declares the managed view of a COM grid control: one interface with row, column, text, merge,
 * sizing and cell-style members, plus two enums for its sizing and grid-line settings. Every
 * interface member carries a DispId, and every accessor and method is marked InternalCall with no
 * body, so calls are forwarded to the COM object through the runtime's wrapper instead of running
 * managed code. Properties that take arguments appear as paired get_ and set_ methods, and enum
 * values cross the COM boundary as plain integers. The TypeIdentifier attributes let the runtime
 * treat these types as equivalent to other types with the same identity, so grid objects can be
 * passed between code built against separate interop definitions.
 */
using System;

namespace VSFlex8U
{
    /// <summary>
    /// The interface identity comes from this Guid, so changing it makes the cast of a grid object
    /// to IVSFlexGrid fail with an InvalidCastException, because the COM object no longer answers
    /// for that identifier.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("8951B2CE-ED39-4CF9-AA53-EFE34AE4A24E")]
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    public interface IVSFlexGrid
    {
        /// <summary>
        /// The getter and setter share dispatch id 7 because COM property get and put use one id
        /// and differ only by invoke kind; the same pairing holds for every property below.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        int Rows
        {
            [System.Runtime.InteropServices.DispIdAttribute(7)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(7)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }

        /// <summary>
        /// Cols has the same get and put pairing as Rows, under its own id; if the two accessor ids
        /// differed, reads and writes would reach different members of the control.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        int Cols
        {
            [System.Runtime.InteropServices.DispIdAttribute(8)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(8)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }

        /// <summary>
        /// The value is a plain int with no range check on this side, so any limit relative to Rows
        /// is enforced, if at all, by the COM object.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(11)]
        int FixedRows
        {
            [System.Runtime.InteropServices.DispIdAttribute(11)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(11)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }

        [System.Runtime.InteropServices.DispIdAttribute(12)]
        int FixedCols
        {
            [System.Runtime.InteropServices.DispIdAttribute(12)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(12)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }

        /// <summary>
        /// Dispatch id 0 makes Text the default member under IDispatch, so late-bound code that
        /// reads the object's value without naming a member reaches this property; the string
        /// crosses as a BSTR in both directions.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(0)]
        string Text
        {
            [System.Runtime.InteropServices.DispIdAttribute(0)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(0)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// By the COM interop default, a bool on this interface marshals as a VARIANT_BOOL, so true
        /// crosses as -1 and false as 0.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(25)]
        bool WordWrap
        {
            [System.Runtime.InteropServices.DispIdAttribute(25)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(25)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }

        /// <summary>
        /// Only the integer behind the GridStyleSettings value crosses to the control, so setting
        /// flexGridExcel sends 13.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(41)]
        GridStyleSettings GridLines
        {
            [System.Runtime.InteropServices.DispIdAttribute(41)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(41)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }

        [System.Runtime.InteropServices.DispIdAttribute(62)]
        MergeSettings MergeCells
        {
            [System.Runtime.InteropServices.DispIdAttribute(62)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(62)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }

        /// <summary>
        /// Only a getter is declared, so assigning this property does not compile; the handle comes
        /// back as a 32-bit int.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(-515)]
        int hWnd
        {
            [System.Runtime.InteropServices.DispIdAttribute(-515)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Takes an AutoSizeSettings value, sent as 0 for the column-width member or 1 for the
        /// row-height member.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(93)]
        AutoSizeSettings AutoSizeMode
        {
            [System.Runtime.InteropServices.DispIdAttribute(93)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(93)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }

        /// <summary>
        /// C# gives all of a type's indexers one name and has no other way to declare a property
        /// with arguments, so only column alignment is exposed as an indexer; IndexerName gives it
        /// the COM name ColAlignment, and callers write grid[col] to read or change the setting for
        /// column col.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("ColAlignment")]
        [System.Runtime.InteropServices.DispIdAttribute(119)]
        AlignmentSettings this[int Col]
        {
            [System.Runtime.InteropServices.DispIdAttribute(119)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(119)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }

        /// <summary>
        /// The other parameterised COM properties are spelled out as get_ and set_ method pairs;
        /// SpecialName marks them as property accessors, and each pair shares one DispId, just as
        /// ordinary accessors do.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(120)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        int get_ColWidth(int Col);

        /// <summary>
        /// The new value comes last, after the column index, following the COM convention that a
        /// property put takes its value as the final argument; the later set_ methods follow the
        /// same order.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(120)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        void set_ColWidth(int Col, [System.Runtime.InteropServices.InAttribute()] int pVal);

        /// <summary>
        /// This is a per-row flag, and set_MergeRow writes the same flag; get_MergeCol and
        /// set_MergeCol do the same per column, and these bools also cross as VARIANT_BOOL.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(122)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        bool get_MergeRow(int Row);

        [System.Runtime.InteropServices.DispIdAttribute(122)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        void set_MergeRow(int Row, [System.Runtime.InteropServices.InAttribute()] bool pVal);

        [System.Runtime.InteropServices.DispIdAttribute(123)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        bool get_MergeCol(int Col);

        [System.Runtime.InteropServices.DispIdAttribute(123)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        void set_MergeCol(int Col, [System.Runtime.InteropServices.InAttribute()] bool pVal);

        /// <summary>
        /// The row index comes before the column index, so swapping the two reads a different cell:
        /// (2, 0) is row 2 of column 0, while (0, 2) is row 0 of column 2.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(130)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string get_TextMatrix(int Row, int Col);

        /// <summary>
        /// Row and column come first and the BSTR text last, so a call such as set_TextMatrix(1, 0,
        /// "x") writes "x" to row 1, column 0.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(130)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        void set_TextMatrix(int Row, int Col, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string pVal);

        /// <summary>
        /// Only Col1 is required; the other three are optional VARIANTs, so C# callers may leave
        /// them out, and the interop layer then passes them as missing and leaves their handling to
        /// the control.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(147)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void AutoSize(int Col1, [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object Col2, [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object Equal, [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object ExtraSpace);

        /// <summary>
        /// Setting selects which cell property to read, and the four optional VARIANT arguments
        /// bound the rows and columns; the result is a VARIANT unboxed to object, so callers must
        /// cast it to whatever type that setting yields.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(158)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object get_Cell(CellPropertySettings Setting, [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object Row1, [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object Col1, [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object Row2, [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object Col2);

        /// <summary>
        /// pVal follows all four optional bounds, so a positional call must supply or skip every
        /// bound before it; naming the pVal argument in C# avoids putting the value into a bound's
        /// slot.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(158)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        void set_Cell(CellPropertySettings Setting, [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object Row1, [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object Col1, [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object Row2, [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object Col2, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object pVal);
    }

    /// <summary>
    /// When a scope GUID and a type name are given, equivalence is matched on this pair rather than
    /// on a Guid attribute, so the name string must stay VSFlex8U.AutoSizeSettings even if the enum
    /// is renamed or moved.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifierAttribute("c115893a-a3bf-43af-b28d-69db846077f3", "VSFlex8U.AutoSizeSettings")]
    public enum AutoSizeSettings
    {
        /// <summary>Sizes the width of the columns to fit their contents.</summary>
        flexAutoSizeColWidth = 0,

        /// <summary>Sizes the height of the rows to fit their contents.</summary>
        flexAutoSizeRowHeight = 1,
    }

    /// <summary>
    /// These values, 0 through 14, are what the control receives through GridLines, so members must
    /// keep their numbers; adding a member here does not give the control a new style.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifierAttribute("c115893a-a3bf-43af-b28d-69db846077f3", "VSFlex8U.GridStyleSettings")]
    public enum GridStyleSettings
    {
        /// <summary>No grid lines.</summary>
        flexGridNone = 0,

        /// <summary>Flat grid lines along all borders.</summary>
        flexGridFlat = 1,

        /// <summary>Inset grid along all borders.</summary>
        flexGridInset = 2,

        /// <summary>Raised grid lines along all borders.</summary>
        flexGridRaised = 3,

        /// <summary>Flat horizontal dividing grid lines only.</summary>
        flexGridFlatHorz = 4,

        /// <summary>Inset horizontal dividing grid lines only.</summary>
        flexGridInsetHorz = 5,

        /// <summary>Raised horizontal dividing grid lines only.</summary>
        flexGridRaisedHorz = 6,

        /// <summary>Skip grid lines between fixed and scrollable cells,
        /// horizontally only.</summary>
        flexGridSkipHorz = 7,

        /// <summary>Flat vertical dividing grid lines only.</summary>
        flexGridFlatVert = 8,

        /// <summary>Inset vertical dividing grid lines only.</summary>
        flexGridInsetVert = 9,

        /// <summary>Raised vertical dividing grid lines only.</summary>
        flexGridRaisedVert = 10,

        /// <summary>Skip grid lines between fixed and scrollable cells,
        /// vertically only.</summary>
        flexGridSkipVert = 11,

        /// <summary>Flat Horizontal lines and flat vertical lines beginning
        /// at the second column.</summary>
        flexGridExplorer = 12,

        /// <summary>Single-colored horizontal lines and lines on every third column.</summary>
        flexGridExcel = 13,

        /// <summary>Raised lines on rows and columns.</summary>
        flexGridDataGrid = 14,
    }
}
