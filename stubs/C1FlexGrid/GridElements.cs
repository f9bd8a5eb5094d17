// Stand-in for ComponentOne FlexGrid for WinForms (C1.Win.C1FlexGrid.dll), a third-party control
// that cannot be had: the rows, columns, collections, cell styles and ranges, hit-test result,
// event arguments and enums that the add-in views use, with only the members they call.
// C1FlexGrid.cs holds the control that keeps and draws them, Editing.cs its cell editor.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;

namespace C1.Win.C1FlexGrid
{
    /// <summary>Base of a grid row and column.</summary>
    public abstract class RowCol
    {
        internal C1FlexGrid Grid;

        internal RowCol(C1FlexGrid grid)
        {
            Grid = grid;
        }
    }

    /// <summary>One row: its cell values and styles.</summary>
    public class Row : RowCol
    {
        private readonly Dictionary<int, object> _data = new Dictionary<int, object>();
        private readonly Dictionary<int, CellStyle> _cellStyles = new Dictionary<int, CellStyle>();
        private CellStyle _style;

        internal Row(C1FlexGrid grid) : base(grid)
        {
        }

        /// <summary>The value of the cell in column <paramref name="col"/>; null when empty.</summary>
        public object this[int col]
        {
            get
            {
                CheckCol(col);
                object value;
                return _data.TryGetValue(col, out value) ? value : null;
            }
            set
            {
                CheckCol(col);
                if (value == null)
                {
                    _data.Remove(col);
                }
                else
                {
                    _data[col] = value;
                }
                Grid?.Invalidate();
            }
        }

        /// <summary>The style of the whole row; null when it has none.</summary>
        public CellStyle Style
        {
            get { return _style; }
            set { _style = value; Grid?.ContentChanged(); }
        }

        internal CellStyle GetCellStyle(int col)
        {
            CellStyle style;
            return _cellStyles.TryGetValue(col, out style) ? style : null;
        }

        internal void SetCellStyle(int col, CellStyle style)
        {
            if (style == null)
            {
                _cellStyles.Remove(col);
            }
            else
            {
                _cellStyles[col] = style;
            }
        }

        /// <summary>Drops the values and styles of the columns from <paramref name="count"/> on.</summary>
        internal void TrimColumns(int count)
        {
            foreach (int col in new List<int>(_data.Keys))
            {
                if (col >= count)
                {
                    _data.Remove(col);
                }
            }
            foreach (int col in new List<int>(_cellStyles.Keys))
            {
                if (col >= count)
                {
                    _cellStyles.Remove(col);
                }
            }
        }

        private void CheckCol(int col)
        {
            if (Grid != null && (col < 0 || col >= Grid.Cols.Count))
            {
                throw new ArgumentOutOfRangeException("col", col, "The grid has no such column.");
            }
        }
    }

    /// <summary>One column: caption, width, visibility, data type.</summary>
    public class Column : RowCol
    {
        private int _width = -1;
        private bool _visible = true;
        private string _caption;

        internal Column(C1FlexGrid grid) : base(grid)
        {
            AllowEditing = true;
        }

        internal CellStyle Style { get; set; }

        internal int Index
        {
            get { return Grid == null ? -1 : Grid.Cols.IndexOf(this); }
        }

        /// <summary>The column's title: the text of its cell in row 0 when the grid has a fixed row.</summary>
        public string Caption
        {
            get
            {
                if (Grid != null && Grid.Rows.Fixed > 0 && Grid.Rows.Count > 0)
                {
                    return Convert.ToString(Grid[0, Index]);
                }
                return _caption;
            }
            set
            {
                _caption = value;
                if (Grid != null && Grid.Rows.Fixed > 0 && Grid.Rows.Count > 0)
                {
                    Grid[0, Index] = value;
                }
            }
        }

        /// <summary>Width in pixels; a negative value gives the collection's default width.</summary>
        public int Width
        {
            get { return _width < 0 && Grid != null ? Grid.Cols.DefaultSize : _width; }
            set { _width = value; Grid?.ContentChanged(); }
        }

        public bool Visible
        {
            get { return _visible; }
            set { _visible = value; Grid?.ContentChanged(); }
        }

        public bool AllowEditing { get; set; }

        /// <summary>The type of the column's values; kept in the column's style, so the cells show it.</summary>
        public Type DataType
        {
            get { return Style == null ? null : Style.DataType; }
            set
            {
                if (Style == null)
                {
                    Style = new CellStyle(Grid);
                }
                Style.DataType = value;
            }
        }
    }

    /// <summary>The rows or the columns of a grid, the first <see cref="Fixed"/> of them fixed.</summary>
    public abstract class RowColCollection<T> where T : RowCol
    {
        internal readonly C1FlexGrid Grid;
        internal readonly List<T> Items = new List<T>();
        private int _fixed;
        private int _defaultSize;

        internal RowColCollection(C1FlexGrid grid, int count, int fixedCount, int defaultSize)
        {
            Grid = grid;
            _fixed = fixedCount;
            _defaultSize = defaultSize;
            Count = count;
        }

        /// <summary>How many there are, fixed ones included; a smaller count drops the last ones.</summary>
        public int Count
        {
            get { return Items.Count; }
            set
            {
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException("value", value, "A count cannot be negative.");
                }
                while (Items.Count < value)
                {
                    Items.Add(Create());
                }
                if (Items.Count > value)
                {
                    foreach (T item in Items.GetRange(value, Items.Count - value))
                    {
                        item.Grid = null;
                    }
                    Items.RemoveRange(value, Items.Count - value);
                    Removed(value);
                }
                Grid.ContentChanged();
            }
        }

        /// <summary>How many of the first ones are fixed (headers that do not scroll).</summary>
        public int Fixed
        {
            get { return _fixed; }
            set { _fixed = Math.Max(0, value); Grid.ContentChanged(); }
        }

        /// <summary>The height of a row or the width of a column that sets none of its own.</summary>
        public int DefaultSize
        {
            get { return _defaultSize; }
            set { _defaultSize = value; Grid.ContentChanged(); }
        }

        public T this[int index]
        {
            get
            {
                if (index < 0 || index >= Items.Count)
                {
                    throw new ArgumentOutOfRangeException("index", index, "The grid has no such row or column.");
                }
                return Items[index];
            }
        }

        internal int IndexOf(T item)
        {
            return Items.IndexOf(item);
        }

        internal abstract T Create();

        /// <summary>Called after the items from <paramref name="count"/> on were dropped.</summary>
        internal virtual void Removed(int count)
        {
            Grid.ClampSelection();
        }
    }

    /// <summary>The rows of a grid.</summary>
    public class RowCollection : RowColCollection<Row>
    {
        internal RowCollection(C1FlexGrid grid, int count, int fixedCount, int defaultSize)
            : base(grid, count, fixedCount, defaultSize)
        {
        }

        /// <summary>Adds an empty row at the end.</summary>
        public Row Add()
        {
            Row row = Create();
            Items.Add(row);
            Grid.ContentChanged();
            return row;
        }

        internal void RemoveAt(int index)
        {
            Row row = this[index];
            row.Grid = null;
            Items.RemoveAt(index);
            Grid.ClampSelection();
            Grid.ContentChanged();
        }

        internal override Row Create()
        {
            return new Row(Grid);
        }
    }

    /// <summary>The columns of a grid.</summary>
    public class ColumnCollection : RowColCollection<Column>
    {
        internal ColumnCollection(C1FlexGrid grid, int count, int fixedCount, int defaultSize)
            : base(grid, count, fixedCount, defaultSize)
        {
        }

        internal override Column Create()
        {
            return new Column(Grid);
        }

        internal override void Removed(int count)
        {
            foreach (Row row in Grid.Rows.Items)
            {
                row.TrimColumns(count);
            }
            base.Removed(count);
        }
    }

    /// <summary>How a cell shows its value. Unset colours and font take the grid's.</summary>
    public class CellStyle
    {
        private readonly C1FlexGrid _grid;
        private Font _font;
        private Color _backColor;
        private Color _foreColor;
        private bool _wordWrap;
        private TextAlignEnum _textAlign = TextAlignEnum.LeftCenter;

        internal CellStyle(C1FlexGrid grid)
        {
            _grid = grid;
            Margins = new Margins(1, 1, 1, 1);
            Border = new CellBorder();
        }

        public Font Font
        {
            get { return _font; }
            set { _font = value; Changed(); }
        }

        public Color BackColor
        {
            get { return _backColor; }
            set { _backColor = value; Changed(); }
        }

        public Color ForeColor
        {
            get { return _foreColor; }
            set { _foreColor = value; Changed(); }
        }

        public bool WordWrap
        {
            get { return _wordWrap; }
            set { _wordWrap = value; Changed(); }
        }

        public TextAlignEnum TextAlign
        {
            get { return _textAlign; }
            set { _textAlign = value; Changed(); }
        }

        /// <summary>Space between the cell's edges and its text.</summary>
        public Margins Margins { get; private set; }

        public CellBorder Border { get; private set; }

        public Type DataType { get; set; }

        internal CellStyle Clone()
        {
            CellStyle copy = new CellStyle(_grid);
            copy._font = _font;
            copy._backColor = _backColor;
            copy._foreColor = _foreColor;
            copy._wordWrap = _wordWrap;
            copy._textAlign = _textAlign;
            copy.Margins = new Margins(Margins.Left, Margins.Right, Margins.Top, Margins.Bottom);
            copy.Border.Color = Border.Color;
            copy.Border.Direction = Border.Direction;
            copy.Border.Style = Border.Style;
            copy.DataType = DataType;
            return copy;
        }

        private void Changed()
        {
            _grid?.Invalidate();
        }
    }

    /// <summary>The lines a style draws at a cell's right and bottom edges.</summary>
    public class CellBorder
    {
        internal CellBorder()
        {
            Style = BorderStyleEnum.Flat;
        }

        /// <summary>The line colour; unset takes the grid's.</summary>
        public Color Color { get; set; }

        public BorderDirEnum Direction { get; set; }

        public BorderStyleEnum Style { get; set; }
    }

    /// <summary>The named styles of a grid.</summary>
    public class CellStyleCollection
    {
        private readonly C1FlexGrid _grid;
        private readonly Dictionary<string, CellStyle> _styles = new Dictionary<string, CellStyle>();

        internal CellStyleCollection(C1FlexGrid grid)
        {
            _grid = grid;
        }

        /// <summary>The style of that name, or null when none was added.</summary>
        public CellStyle this[string name]
        {
            get
            {
                CellStyle style;
                return name != null && _styles.TryGetValue(name, out style) ? style : null;
            }
        }

        /// <summary>Adds a style of that name; a name added before gives the style it already has.</summary>
        public CellStyle Add(string name)
        {
            CellStyle style = this[name];
            if (style == null)
            {
                style = new CellStyle(_grid);
                _styles.Add(name, style);
            }
            return style;
        }
    }

    /// <summary>A block of cells, from (r1, c1) to (r2, c2).</summary>
    public class CellRange
    {
        private readonly C1FlexGrid _grid;
        private readonly int _r1;
        private readonly int _c1;
        private readonly int _r2;
        private readonly int _c2;

        internal CellRange(C1FlexGrid grid, int r1, int c1, int r2, int c2)
        {
            _grid = grid;
            _r1 = Math.Min(r1, r2);
            _r2 = Math.Max(r1, r2);
            _c1 = Math.Min(c1, c2);
            _c2 = Math.Max(c1, c2);
            _grid.CheckCell(_r1, _c1);
            _grid.CheckCell(_r2, _c2);
        }

        /// <summary>
        /// The style the first cell shows (its own, else its row's, else its column's; null when none);
        /// setting it gives every cell of the range that style (null takes it away).
        /// </summary>
        public CellStyle Style
        {
            get { return _grid.StyleOf(_r1, _c1); }
            set
            {
                ForEachRow(row => { for (int c = _c1; c <= _c2; c++) row.SetCellStyle(c, value); });
                _grid.Invalidate();
            }
        }

        /// <summary>
        /// The range's own style: the first cell's own style when the range is that cell and it has
        /// one, else a new style (a copy of the one the first cell shows) given to every cell.
        /// </summary>
        public CellStyle StyleNew
        {
            get
            {
                CellStyle own = _grid.Rows[_r1].GetCellStyle(_c1);
                if (own != null && _r1 == _r2 && _c1 == _c2)
                {
                    return own;
                }
                CellStyle shown = _grid.StyleOf(_r1, _c1);
                CellStyle style = shown != null ? shown.Clone() : new CellStyle(_grid);
                Style = style;
                return style;
            }
        }

        private void ForEachRow(Action<Row> action)
        {
            for (int r = _r1; r <= _r2; r++)
            {
                action(_grid.Rows[r]);
            }
        }
    }

    /// <summary>The cell under a point; -1 where there is none.</summary>
    public class HitTestInfo
    {
        internal HitTestInfo(int row, int column)
        {
            Row = row;
            Column = column;
        }

        public int Row { get; private set; }

        public int Column { get; private set; }
    }

    /// <summary>The data type that marks a column's cells as links.</summary>
    public class HyperLink
    {
    }

    public delegate void RowColEventHandler(object sender, RowColEventArgs e);

    public delegate void RangeEventHandler(object sender, RangeEventArgs e);

    public delegate void KeyPressEditEventHandler(object sender, KeyPressEditEventArgs e);

    public delegate void ValidateEditEventHandler(object sender, ValidateEditEventArgs e);

    // The arguments of the grid's cell, selection and edit events, named by the views' event
    // signatures; the edit events (Editing.cs) give the cell edited.
    public class RowColEventArgs : EventArgs
    {
        public RowColEventArgs(int row, int col)
        {
            Row = row;
            Col = col;
        }

        public int Row { get; private set; }

        public int Col { get; private set; }

        /// <summary>Set by a StartEdit handler: the cell is not edited.</summary>
        public bool Cancel { get; set; }
    }

    public class RangeEventArgs : EventArgs
    {
    }

    /// <summary>A key typed in the cell editor; Handled keeps it out of the cell's text.</summary>
    public class KeyPressEditEventArgs : System.Windows.Forms.KeyPressEventArgs
    {
        public KeyPressEditEventArgs(int row, int col, char keyChar) : base(keyChar)
        {
            Row = row;
            Col = col;
        }

        public int Row { get; private set; }

        public int Col { get; private set; }
    }

    /// <summary>An edit about to end: Cancel keeps the editor open and the cell unchanged.</summary>
    public class ValidateEditEventArgs : System.ComponentModel.CancelEventArgs
    {
        public ValidateEditEventArgs(int row, int col)
        {
            Row = row;
            Col = col;
        }

        public int Row { get; private set; }

        public int Col { get; private set; }
    }

    /// <summary>How a cell's text is placed.</summary>
    public enum TextAlignEnum
    {
        LeftCenter,
        CenterCenter
    }

    /// <summary>Which of a cell's border lines a style draws.</summary>
    public enum BorderDirEnum
    {
        Both,
        Horizontal,
        Vertical,
        None
    }

    /// <summary>How a style draws a cell's border lines.</summary>
    public enum BorderStyleEnum
    {
        None,
        Flat,
        Etched
    }

    /// <summary>Which cells the grid draws as one: Spill lets a long text run on over the empty cells at its right.</summary>
    public enum AllowMergingEnum
    {
        None,
        Spill,
        Nodes,
        Custom
    }

    public enum AllowResizingEnum
    {
        None
    }

    public enum UserResizingEnum
    {
        None
    }

    public enum AllowSortingEnum
    {
        None
    }

    public enum AllowDraggingEnum
    {
        None
    }

    public enum AutoSearchEnum
    {
        None
    }

    public enum SelectionModeEnum
    {
        Default,
        Cell
    }

    /// <summary>Whether the selected cells are drawn highlighted.</summary>
    public enum HighLightEnum
    {
        Always,
        Never
    }

    /// <summary>Whether the cursor cell of a focused grid gets a focus rectangle.</summary>
    public enum FocusRectEnum
    {
        Light,
        None
    }

    [Flags]
    public enum EditFlags
    {
        None = 0,
        AutoSearch = 1
    }
}

namespace C1.Win.C1FlexGrid.Util.BaseControls
{
    /// <summary>The grid's outer border.</summary>
    public enum BorderStyleEnum
    {
        None,
        FixedSingle
    }
}
