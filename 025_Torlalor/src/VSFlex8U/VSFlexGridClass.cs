// Stand-in for the VSFlexGrid control's class (VSFlex8U.VSFlexGridClass) and the FlexGridHelper
// class (FLEXGRIDHELPERLib.FlexGridHelperClass), third-party COM classes that cannot be had: the grid
// is the C1FlexGrid stand-in (stubs/C1FlexGrid) driven through the VSFlexGrid interface that the
// library builds (121's VSFlex8U.IVSFlexGrid), so it lives beside its one user, the charge session
// history page (025), not in stubs/. Only the members the page calls do anything; the other
// settings of the interface are kept and not drawn.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

namespace VSFlex8U {
    /// <summary>
    /// A VSFlexGrid: rows and columns of cell texts, the first row and column fixed, a current
    /// cell (Row, Col) whose text is Text.
    /// </summary>
    public class VSFlexGridClass : C1FlexGrid, IVSFlexGrid {
        private readonly Dictionary<string, object> settings = new Dictionary<string, object>();
        private int row;
        private int col;

        public VSFlexGridClass() {
            Dock = DockStyle.Fill;
        }

        int IVSFlexGrid.Rows { get { return Rows.Count; } set { Rows.Count = value; } }

        int IVSFlexGrid.Cols { get { return Cols.Count; } set { Cols.Count = value; } }

        int IVSFlexGrid.FixedRows { get { return Rows.Fixed; } set { Rows.Fixed = value; } }

        int IVSFlexGrid.FixedCols { get { return Cols.Fixed; } set { Cols.Fixed = value; } }

        int IVSFlexGrid.Row { get { return row; } set { row = value; } }

        int IVSFlexGrid.Col { get { return col; } set { col = value; } }

        string IVSFlexGrid.Text { get { return Convert.ToString(this[row, col]); } set { this[row, col] = value; } }

        bool IVSFlexGrid.WordWrap { get { return Get<bool>("WordWrap"); } set { settings["WordWrap"] = value; } }

        GridStyleSettings IVSFlexGrid.GridLines { get { return Get<GridStyleSettings>("GridLines"); } set { settings["GridLines"] = value; } }

        AlignmentSettings IVSFlexGrid.CellAlignment { get { return Get<AlignmentSettings>("CellAlignment"); } set { settings["CellAlignment"] = value; } }

        bool IVSFlexGrid.CellFontBold { get { return Get<bool>("CellFontBold"); } set { settings["CellFontBold"] = value; } }

        AllowUserResizeSettings IVSFlexGrid.AllowUserResizing { get { return Get<AllowUserResizeSettings>("AllowUserResizing"); } set { settings["AllowUserResizing"] = value; } }

        EditableSettings IVSFlexGrid.Editable { get { return Get<EditableSettings>("Editable"); } set { settings["Editable"] = value; } }

        OutlineBarSettings IVSFlexGrid.OutlineBar { get { return Get<OutlineBarSettings>("OutlineBar"); } set { settings["OutlineBar"] = value; } }

        bool IVSFlexGrid.AutoResize { get { return AutoResize; } set { AutoResize = value; } }

        int IVSFlexGrid.hWnd { get { return Handle.ToInt32(); } }

        AlignmentSettings IVSFlexGrid.this[int column] { get { return Get<AlignmentSettings>("ColAlignment" + column); } set { settings["ColAlignment" + column] = value; } }

        int IVSFlexGrid.get_ColWidth(int column) { return Get<int>("ColWidth" + column); }

        void IVSFlexGrid.set_ColWidth(int column, int pVal) { settings["ColWidth" + column] = pVal; }

        bool IVSFlexGrid.get_IsSubtotal(int gridRow) { return Get<bool>("IsSubtotal" + gridRow); }

        void IVSFlexGrid.set_IsSubtotal(int gridRow, bool pVal) { settings["IsSubtotal" + gridRow] = pVal; }

        AutoSizeSettings IVSFlexGrid.AutoSizeMode { get { return Get<AutoSizeSettings>("AutoSizeMode"); } set { settings["AutoSizeMode"] = value; } }

        void IVSFlexGrid.AutoSize(int Col1, object Col2, object Equal, object ExtraSpace) { }

        short IVSFlexGrid.get_RowOutlineLevel(int gridRow) { return Get<short>("RowOutlineLevel" + gridRow); }

        void IVSFlexGrid.set_RowOutlineLevel(int gridRow, short pVal) { settings["RowOutlineLevel" + gridRow] = pVal; }

        ExplorerBarSettings IVSFlexGrid.ExplorerBar { get { return Get<ExplorerBarSettings>("ExplorerBar"); } set { settings["ExplorerBar"] = value; } }

        private T Get<T>(string name) {
            object value;
            return settings.TryGetValue(name, out value) ? (T)value : default(T);
        }
    }

    /// <summary>
    /// TextMatrix, the text of a cell by row and column, which 121's built VSFlexGrid interface
    /// leaves out: through the current cell.
    /// </summary>
    public static class VSFlexGridTextMatrix {
        public static string get_TextMatrix(this IVSFlexGrid grid, int row, int col) {
            grid.Row = row;
            grid.Col = col;
            return grid.Text;
        }

        public static void set_TextMatrix(this IVSFlexGrid grid, int row, int col, string value) {
            grid.Row = row;
            grid.Col = col;
            grid.Text = value;
        }
    }
}

namespace FLEXGRIDHELPERLib {
    /// <summary>
    /// Hands out a licensed grid: a new VSFlexGrid.
    /// </summary>
    public class FlexGridHelperClass : IFlexGridHelper {
        public void GetLicensedFlexGrid(out object pUnkVsFlexGrid) {
            pUnkVsFlexGrid = new VSFlex8U.VSFlexGridClass();
        }
    }
}
