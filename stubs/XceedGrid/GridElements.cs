// Stand-in for Xceed Grid for .NET (Xceed.Grid.dll), a third-party control that cannot be had:
// the rows, cells, columns, styles and enums that the Update Manager's update-process window
// (086, UpdateProcessView) uses, with only the members it calls. GridControl.cs draws them.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using Xceed.Grid.Editors;
using Xceed.Grid.Viewers;

namespace Xceed.Grid
{
    /// <summary>Holds the licence key of the grid. The stand-in needs none and never reads it.</summary>
    public static class Licenser
    {
        public static string LicenseKey { get; set; }
    }

    /// <summary>How a column aligns the text of its cells.</summary>
    public enum HorizontalAlignment
    {
        Left,
        Center,
        Right
    }

    /// <summary>Which scroll bars the grid shows when its rows do not fit.</summary>
    public enum GridScrollBars
    {
        None,
        Horizontal,
        Vertical,
        Both
    }

    /// <summary>Which parts of the grid are created only while visible (no effect in the stand-in: rows are light).</summary>
    public enum UIVirtualizationMode
    {
        None,
        Rows,
        RowsAndColumns
    }

    /// <summary>Where <see cref="GridControl.Scroll"/> moves the view.</summary>
    public enum ScrollDirection
    {
        DocumentStart,
        DocumentEnd
    }

    /// <summary>Colours and options applied to an element.</summary>
    public class GridElementStyle
    {
        public Color BackColor { get; set; }

        public Color ForeColor { get; set; }

        public bool OverrideUIStyle { get; set; }
    }

    /// <summary>The fixed-column splitter; the stand-in has no fixed columns to split.</summary>
    public class FixedColumnSplitter
    {
        public bool Visible { get; set; } = true;
    }

    /// <summary>The pane of row selectors at the left of the rows; the stand-in draws none.</summary>
    public class RowSelectorPane
    {
        public bool Visible { get; set; } = true;
    }

    /// <summary>Something the grid shows: a row or a cell.</summary>
    public abstract class GridElement
    {
        private Color _foreColor = Color.Empty;
        private bool _readOnly;

        internal abstract GridControl Grid { get; }

        /// <summary>Text colour; Color.Empty takes the grid's.</summary>
        public Color ForeColor
        {
            get { return _foreColor; }
            set { _foreColor = value; Changed(); }
        }

        public bool ReadOnly
        {
            get { return _readOnly; }
            set { _readOnly = value; }
        }

        internal virtual void Changed()
        {
            GridControl grid = Grid;
            if (grid != null)
            {
                grid.ContentChanged();
            }
        }
    }

    /// <summary>A column of the grid.</summary>
    public class Column
    {
        private int _width = 100;

        internal GridControl Grid;

        public Column(string fieldName, Type dataType)
        {
            FieldName = fieldName;
            DataType = dataType;
            Title = fieldName;
            HorizontalAlignment = HorizontalAlignment.Left;
        }

        public string FieldName { get; private set; }

        public Type DataType { get; private set; }

        /// <summary>The text of the column in a visible column-manager row.</summary>
        public string Title { get; set; }

        public HorizontalAlignment HorizontalAlignment { get; set; }

        /// <summary>Kept in place when the grid scrolls sideways; the stand-in never scrolls sideways.</summary>
        public bool Fixed { get; set; }

        public int Width
        {
            get { return _width; }
            set
            {
                _width = Math.Max(0, value);
                if (Grid != null)
                {
                    Grid.ContentChanged();
                }
            }
        }
    }

    /// <summary>The columns of a grid.</summary>
    public class ColumnList
    {
        private readonly List<Column> _columns = new List<Column>();
        private readonly GridControl _grid;

        internal ColumnList(GridControl grid)
        {
            _grid = grid;
        }

        public int Count
        {
            get { return _columns.Count; }
        }

        public Column this[int index]
        {
            get { return _columns[index]; }
        }

        public void Add(Column column)
        {
            if (column == null)
            {
                throw new ArgumentNullException("column");
            }
            column.Grid = _grid;
            _columns.Add(column);
            _grid.ContentChanged();
        }
    }

    /// <summary>A cell of a <see cref="CellRow"/>: a value shown as text, or through a viewer control.</summary>
    public class Cell : GridElement
    {
        private object _value;
        private CellViewerManager _viewer;
        private CellEditorManager _editor;
        private readonly CellRow _row;

        internal Cell(CellRow row)
        {
            _row = row;
        }

        internal override GridControl Grid
        {
            get { return _row.Grid; }
        }

        internal CellRow Row
        {
            get { return _row; }
        }

        public object Value
        {
            get { return _value; }
            set { _value = value; Changed(); }
        }

        /// <summary>The control that shows the value in place of text; null shows text.</summary>
        public CellViewerManager CellViewerManager
        {
            get { return _viewer; }
            set
            {
                CellViewerManager old = _viewer;
                _viewer = value;
                if (old != null && Grid != null)
                {
                    Grid.ReleaseControl(old.Control);
                }
                Changed();
            }
        }

        /// <summary>The control that edits the value; a viewer control that is also the editor takes the clicks itself.</summary>
        public CellEditorManager CellEditorManager
        {
            get { return _editor; }
            set { _editor = value; }
        }

        internal override void Changed()
        {
            _row.CellChanged();
        }
    }

    /// <summary>The cells of one row, one per column of the grid.</summary>
    public class CellList
    {
        private readonly List<Cell> _cells = new List<Cell>();
        private readonly CellRow _row;

        internal CellList(CellRow row)
        {
            _row = row;
        }

        internal IEnumerable<Cell> All
        {
            get { return _cells; }
        }

        internal int Count
        {
            get { return _cells.Count; }
        }

        internal void Fill(int count)
        {
            while (_cells.Count < count)
            {
                _cells.Add(new Cell(_row));
            }
        }

        public Cell this[int index]
        {
            get
            {
                // A row gets a cell for each column of its grid, also for columns added after it.
                int columns = _row.Grid != null ? _row.Grid.Columns.Count : 0;
                if (index < 0 || index >= Math.Max(columns, _cells.Count))
                {
                    throw new ArgumentOutOfRangeException("index");
                }
                Fill(index + 1);
                return _cells[index];
            }
        }
    }

    /// <summary>A row of the grid.</summary>
    public abstract class Row : GridElement
    {
        private bool _visible = true;

        internal GridControl OwnerGrid;

        internal override GridControl Grid
        {
            get { return OwnerGrid; }
        }

        public bool Visible
        {
            get { return _visible; }
            set { _visible = value; Changed(); }
        }

        /// <summary>Height in pixels; all rows of a grid have the grid's row height.</summary>
        public int Height
        {
            get { return OwnerGrid != null ? OwnerGrid.RowHeight : GridControl.DefaultRowHeight; }
        }
    }

    /// <summary>A row made of cells. Between BeginEdit and EndEdit its changes are shown together.</summary>
    public abstract class CellRow : Row
    {
        private int _editLevel;

        protected CellRow()
        {
            Cells = new CellList(this);
        }

        public CellList Cells { get; private set; }

        public void BeginEdit()
        {
            _editLevel++;
        }

        public void EndEdit()
        {
            if (_editLevel > 0)
            {
                _editLevel--;
            }
            if (_editLevel == 0)
            {
                Changed();
            }
        }

        internal void CellChanged()
        {
            Changed();
        }

        internal override void Changed()
        {
            // While editing, the changes are shown together at EndEdit.
            if (_editLevel == 0)
            {
                base.Changed();
            }
        }
    }

    /// <summary>A data row of the grid.</summary>
    public class DataRow : CellRow, ISupportInitialize
    {
        public DataRow()
        {
            HotVisualStyle = new GridElementStyle();
        }

        /// <summary>The style of the row under the mouse.</summary>
        public GridElementStyle HotVisualStyle { get; private set; }

        /// <summary>Position among the grid's data rows; -1 when in no grid.</summary>
        public int Index
        {
            get { return OwnerGrid != null ? OwnerGrid.DataRows.IndexOf(this) : -1; }
        }

        /// <summary>Scrolls the grid the least needed to show this row.</summary>
        public void BringIntoView()
        {
            if (OwnerGrid != null)
            {
                OwnerGrid.BringIntoView(this);
            }
        }

        void ISupportInitialize.BeginInit()
        {
            BeginEdit();
        }

        void ISupportInitialize.EndInit()
        {
            EndEdit();
        }
    }

    /// <summary>The row that lets the user group rows by a column; the stand-in shows it as an empty band.</summary>
    public class GroupByRow : Row
    {
    }

    /// <summary>The header row with the column titles.</summary>
    public class ColumnManagerRow : Row, ISupportInitialize
    {
        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
            Changed();
        }
    }

    /// <summary>The data rows of a grid, in display order.</summary>
    public class DataRowList
    {
        private readonly List<DataRow> _rows = new List<DataRow>();
        private readonly GridControl _grid;

        internal DataRowList(GridControl grid)
        {
            _grid = grid;
        }

        internal IList<DataRow> All
        {
            get { return _rows; }
        }

        public int Count
        {
            get { return _rows.Count; }
        }

        public DataRow this[int index]
        {
            get { return _rows[index]; }
        }

        internal int IndexOf(DataRow row)
        {
            return _rows.IndexOf(row);
        }

        /// <summary>Adds an empty row at the end, with one cell per column, and returns it.</summary>
        public DataRow AddNew()
        {
            DataRow row = new DataRow();
            row.OwnerGrid = _grid;
            if (_grid.DataRowTemplate != null)
            {
                row.ForeColor = _grid.DataRowTemplate.ForeColor;
            }
            row.Cells.Fill(_grid.Columns.Count);
            _rows.Add(row);
            _grid.ContentChanged();
            return row;
        }

        public void Remove(DataRow row)
        {
            if (row == null || !_rows.Remove(row))
            {
                return;
            }
            foreach (Cell cell in row.Cells.All)
            {
                if (cell.CellViewerManager != null)
                {
                    _grid.ReleaseControl(cell.CellViewerManager.Control);
                }
            }
            row.OwnerGrid = null;
            _grid.ContentChanged();
        }
    }

    /// <summary>The fixed rows above the data rows.</summary>
    public class RowList
    {
        private readonly List<Row> _rows = new List<Row>();
        private readonly GridControl _grid;

        internal RowList(GridControl grid)
        {
            _grid = grid;
        }

        internal IEnumerable<Row> All
        {
            get { return _rows; }
        }

        public void Add(Row row)
        {
            if (row == null)
            {
                throw new ArgumentNullException("row");
            }
            row.OwnerGrid = _grid;
            _rows.Add(row);
            _grid.ContentChanged();
        }
    }
}

namespace Xceed.Grid.Viewers
{
    using System.Windows.Forms;

    /// <summary>Shows a cell's value through a control placed over the cell instead of as text.</summary>
    public class CellViewerManager
    {
        /// <param name="control">The control placed over the cell.</param>
        /// <param name="propertyName">The control's property that takes the cell value; a ProgressBar
        /// always takes a whole-number value as its Value.</param>
        public CellViewerManager(Control control, string propertyName)
        {
            if (control == null)
            {
                throw new ArgumentNullException("control");
            }
            Control = control;
            PropertyName = propertyName;
        }

        public Control Control { get; private set; }

        public string PropertyName { get; private set; }

        /// <summary>Puts the cell value into the control.</summary>
        internal void ShowValue(object value)
        {
            ProgressBar progressBar = Control as ProgressBar;
            if (progressBar != null)
            {
                if (progressBar.Style != ProgressBarStyle.Marquee && (value is int || value is long || value is double || value is float))
                {
                    int progress = Convert.ToInt32(value, System.Globalization.CultureInfo.InvariantCulture);
                    progressBar.Value = Math.Max(progressBar.Minimum, Math.Min(progressBar.Maximum, progress));
                }
                return;
            }
            if (!string.IsNullOrEmpty(PropertyName))
            {
                System.Reflection.PropertyInfo property = Control.GetType().GetProperty(PropertyName);
                if (property != null && property.CanWrite && (value == null || property.PropertyType.IsInstanceOfType(value)))
                {
                    property.SetValue(Control, value, null);
                }
            }
        }
    }
}

namespace Xceed.Grid.Editors
{
    using System.Windows.Forms;

    /// <summary>Edits a cell through a control. When it is the viewer's control too, that control
    /// stays over the cell and gets the user's clicks directly.</summary>
    public class CellEditorManager
    {
        public CellEditorManager(Control templateControl, string propertyName, bool inPlace, bool handleActivationClick)
        {
            if (templateControl == null)
            {
                throw new ArgumentNullException("templateControl");
            }
            TemplateControl = templateControl;
            PropertyName = propertyName;
            InPlace = inPlace;
            HandleActivationClick = handleActivationClick;
        }

        public Control TemplateControl { get; private set; }

        public string PropertyName { get; private set; }

        public bool InPlace { get; private set; }

        public bool HandleActivationClick { get; private set; }
    }
}
