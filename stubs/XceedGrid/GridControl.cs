// Stand-in for Xceed Grid for .NET's GridControl (Xceed.Grid.dll), a third-party control that
// cannot be had: a WinForms control that draws its data rows and cells itself, one line a row, and
// places each cell's viewer control (progress bar, link label) over its cell, with a vertical
// scroll bar. Only the members the Update Manager's update-process window (086) calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Grid.Viewers;

namespace Xceed.Grid
{
    /// <summary>A grid of rows and columns.</summary>
    public class GridControl : Control, ISupportInitialize
    {
        internal const int DefaultRowHeight = 22;

        private readonly VScrollBar _scrollBar;
        private readonly HashSet<Control> _hostedControls = new HashSet<Control>();
        private BorderStyle _borderStyle = BorderStyle.FixedSingle;
        private GridScrollBars _scrollBars = GridScrollBars.Vertical;
        private int _firstRow;
        private int _initLevel;
        private bool _arranging;

        public GridControl()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            BackColor = SystemColors.Window;
            ForeColor = SystemColors.WindowText;
            Columns = new ColumnList(this);
            DataRows = new DataRowList(this);
            FixedHeaderRows = new RowList(this);
            FixedColumnSplitter = new FixedColumnSplitter();
            RowSelectorPane = new RowSelectorPane();
            SelectionVisualStyle = new GridElementStyle();
            GridLineColor = SystemColors.Control;
            GridLineBackColor = SystemColors.Window;
            SelectionBackColor = SystemColors.Highlight;
            SelectionForeColor = SystemColors.HighlightText;
            InactiveSelectionBackColor = SystemColors.Control;
            InactiveSelectionForeColor = SystemColors.ControlText;
            TreeLineColor = SystemColors.ControlDark;
            SelectionMode = SelectionMode.One;
            UIVirtualizationMode = UIVirtualizationMode.RowsAndColumns;

            _scrollBar = new VScrollBar();
            _scrollBar.Dock = DockStyle.Right;
            _scrollBar.Visible = false;
            _scrollBar.SmallChange = 1;
            _scrollBar.ValueChanged += ScrollBar_ValueChanged;
            Controls.Add(_scrollBar);
        }

        #region Properties the view sets

        public ColumnList Columns { get; private set; }

        public DataRowList DataRows { get; private set; }

        /// <summary>Rows shown above the data rows; a visible ColumnManagerRow shows the column titles.</summary>
        public RowList FixedHeaderRows { get; private set; }

        /// <summary>The row whose text colour new data rows take.</summary>
        public DataRow DataRowTemplate { get; set; }

        public FixedColumnSplitter FixedColumnSplitter { get; private set; }

        public RowSelectorPane RowSelectorPane { get; private set; }

        public GridElementStyle SelectionVisualStyle { get; private set; }

        public BorderStyle BorderStyle
        {
            get { return _borderStyle; }
            set { _borderStyle = value; Invalidate(); }
        }

        public GridScrollBars ScrollBars
        {
            get { return _scrollBars; }
            set { _scrollBars = value; ContentChanged(); }
        }

        public Color GridLineColor { get; set; }

        public Color GridLineBackColor { get; set; }

        public Color SelectionBackColor { get; set; }

        public Color SelectionForeColor { get; set; }

        public Color InactiveSelectionBackColor { get; set; }

        public Color InactiveSelectionForeColor { get; set; }

        public Color TreeLineColor { get; set; }

        /// <summary>
        /// ReadOnly and SingleClickEdit are kept but never read, because this stub offers no cell
        /// editing at all. Xceed Grid edits cells in place unless the grid is read-only, and with
        /// SingleClickEdit it starts editing on a single click.
        /// </summary>
        public bool ReadOnly { get; set; }

        public SelectionMode SelectionMode { get; set; }

        public bool ShowFocusRectangle { get; set; }

        public bool ShowTreeLines { get; set; }

        public bool SingleClickEdit { get; set; }

        public UIVirtualizationMode UIVirtualizationMode { get; set; }

        #endregion

        internal int RowHeight
        {
            get { return Math.Max(DefaultRowHeight, Font.Height + 8); }
        }

        /// <summary>Moves the view to the first or the last rows.</summary>
        public void Scroll(ScrollDirection direction)
        {
            if (direction == ScrollDirection.DocumentStart)
            {
                SetFirstRow(0);
            }
            else
            {
                SetFirstRow(int.MaxValue);
            }
        }

        void ISupportInitialize.BeginInit()
        {
            _initLevel++;
        }

        void ISupportInitialize.EndInit()
        {
            if (_initLevel > 0)
            {
                _initLevel--;
            }
            ContentChanged();
        }

        /// <summary>Scrolls the least needed to show the row.</summary>
        internal void BringIntoView(DataRow row)
        {
            List<DataRow> rows = VisibleRows();
            int index = rows.IndexOf(row);
            if (index < 0)
            {
                return;
            }
            int fit = RowsThatFit();
            if (index < _firstRow)
            {
                SetFirstRow(index);
            }
            else if (index >= _firstRow + fit)
            {
                SetFirstRow(index - fit + 1);
            }
        }

        /// <summary>Called by rows, cells and columns when what the grid shows has changed.</summary>
        internal void ContentChanged()
        {
            if (_initLevel > 0)
            {
                return;
            }
            UpdateScrollBar();
            ArrangeViewers();
            Invalidate();
        }

        /// <summary>Takes a viewer control off the grid when no cell shows it any longer.</summary>
        internal void ReleaseControl(Control control)
        {
            if (control == null || !_hostedControls.Contains(control) || IsShownByAnyCell(control))
            {
                return;
            }
            _hostedControls.Remove(control);
            control.TextChanged -= HostedControl_TextChanged;
            Controls.Remove(control);
        }

        private void HostedControl_TextChanged(object sender, EventArgs e)
        {
            ContentChanged();
        }

        private bool IsShownByAnyCell(Control control)
        {
            foreach (DataRow row in DataRows.All)
            {
                foreach (Cell cell in row.Cells.All)
                {
                    if (cell.CellViewerManager != null && cell.CellViewerManager.Control == control)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private List<DataRow> VisibleRows()
        {
            List<DataRow> rows = new List<DataRow>();
            foreach (DataRow row in DataRows.All)
            {
                if (row.Visible)
                {
                    rows.Add(row);
                }
            }
            return rows;
        }

        private int BorderWidth
        {
            get { return _borderStyle == BorderStyle.None ? 0 : 1; }
        }

        private int HeaderHeight
        {
            get
            {
                int height = 0;
                foreach (Row row in FixedHeaderRows.All)
                {
                    if (row.Visible)
                    {
                        height += RowHeight;
                    }
                }
                return height;
            }
        }

        /// <summary>The area the data rows are drawn in.</summary>
        private Rectangle RowsArea
        {
            get
            {
                int border = BorderWidth;
                int width = ClientSize.Width - 2 * border - (_scrollBar.Visible ? _scrollBar.Width : 0);
                int top = border + HeaderHeight;
                return new Rectangle(border, top, Math.Max(0, width), Math.Max(0, ClientSize.Height - top - border));
            }
        }

        private int RowsThatFit()
        {
            return Math.Max(1, RowsArea.Height / RowHeight);
        }

        private void SetFirstRow(int firstRow)
        {
            int max = Math.Max(0, VisibleRows().Count - RowsThatFit());
            int value = Math.Max(0, Math.Min(max, firstRow));
            if (value != _firstRow)
            {
                _firstRow = value;
                ContentChanged();
            }
        }

        private void UpdateScrollBar()
        {
            int count = VisibleRows().Count;
            // Only a vertical scroll bar exists here. With Horizontal, the grid gets no scroll bar
            // at all; with Horizontal or Both, columns past the right edge are cut by ColumnBounds
            // and cannot be scrolled to. Xceed Grid shows a horizontal scroll bar for such
            // columns.
            bool canScroll = _scrollBars == GridScrollBars.Vertical || _scrollBars == GridScrollBars.Both;
            bool needed = canScroll && count * RowHeight > Math.Max(0, ClientSize.Height - 2 * BorderWidth - HeaderHeight);
            if (_scrollBar.Visible != needed)
            {
                _scrollBar.Visible = needed;
            }
            int fit = RowsThatFit();
            _firstRow = Math.Max(0, Math.Min(_firstRow, Math.Max(0, count - fit)));
            if (needed)
            {
                _scrollBar.Minimum = 0;
                _scrollBar.LargeChange = fit;
                _scrollBar.Maximum = Math.Max(0, count - 1);
                if (_scrollBar.Value != _firstRow)
                {
                    _scrollBar.Value = _firstRow;
                }
            }
        }

        private void ScrollBar_ValueChanged(object sender, EventArgs e)
        {
            if (!_arranging)
            {
                SetFirstRow(_scrollBar.Value);
            }
        }

        /// <summary>The columns' left edges and widths, the last one cut at the right edge.</summary>
        private List<Rectangle> ColumnBounds(int top, int height)
        {
            List<Rectangle> bounds = new List<Rectangle>();
            Rectangle area = RowsArea;
            int left = area.Left;
            for (int i = 0; i < Columns.Count; i++)
            {
                int width = Math.Min(Columns[i].Width, Math.Max(0, area.Right - left));
                bounds.Add(new Rectangle(left, top, width, height));
                left += width;
            }
            return bounds;
        }

        /// <summary>Places each viewer control over its cell, or hides it when its row is scrolled away.</summary>
        private void ArrangeViewers()
        {
            _arranging = true;
            try
            {
                List<DataRow> rows = VisibleRows();
                Rectangle area = RowsArea;
                HashSet<Control> placed = new HashSet<Control>();
                for (int r = 0; r < rows.Count; r++)
                {
                    int top = area.Top + (r - _firstRow) * RowHeight;
                    bool shown = r >= _firstRow && top < area.Bottom;
                    List<Rectangle> cells = ColumnBounds(top, RowHeight);
                    for (int c = 0; c < rows[r].Cells.Count && c < cells.Count; c++)
                    {
                        Cell cell = rows[r].Cells[c];
                        CellViewerManager viewer = cell.CellViewerManager;
                        if (viewer == null)
                        {
                            continue;
                        }
                        Control control = viewer.Control;
                        if (control.Parent != this)
                        {
                            Controls.Add(control);
                            if (_hostedControls.Add(control))
                            {
                                control.TextChanged += HostedControl_TextChanged;
                            }
                        }
                        viewer.ShowValue(cell.Value);
                        Rectangle bounds = cells[c];
                        bounds.Inflate(-2, -2);
                        if (control is Label)
                        {
                            // A label takes the width of its text, placed as the column aligns
                            // its text; a progress bar or other control fills the cell.
                            int width = Math.Min(bounds.Width, control.PreferredSize.Width);
                            int left = bounds.Left;
                            if (Columns[c].HorizontalAlignment == HorizontalAlignment.Center)
                            {
                                left += (bounds.Width - width) / 2;
                            }
                            else if (Columns[c].HorizontalAlignment == HorizontalAlignment.Right)
                            {
                                left = bounds.Right - width;
                            }
                            bounds = new Rectangle(left, bounds.Top, width, bounds.Height);
                        }
                        control.Bounds = bounds;
                        control.Visible = shown && bounds.Width > 0 && bounds.Height > 0;
                        placed.Add(control);
                    }
                }
                // Controls of hidden rows are hidden too.
                foreach (Control control in _hostedControls)
                {
                    if (!placed.Contains(control))
                    {
                        control.Visible = false;
                    }
                }
            }
            finally
            {
                _arranging = false;
            }
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            if (_initLevel == 0)
            {
                UpdateScrollBar();
                ArrangeViewers();
            }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            SetFirstRow(_firstRow - Math.Sign(e.Delta) * SystemInformation.MouseWheelScrollLines);
        }

        /// <summary>
        /// This paints no selection, focus rectangle, tree lines or row selector pane. The
        /// selection colours, GridLineBackColor, TreeLineColor, ShowFocusRectangle, ShowTreeLines
        /// and RowSelectorPane are stored but never read, whereas Xceed Grid draws these elements
        /// with those settings. Only the header titles, the cell text, one grid line under each
        /// data row and the border appear.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(BackColor);

            Rectangle area = RowsArea;
            int top = BorderWidth;
            using (Pen gridPen = new Pen(GridLineColor))
            {
                // Header rows: a column-manager row shows the titles, any other an empty band.
                foreach (Row header in FixedHeaderRows.All)
                {
                    if (!header.Visible)
                    {
                        continue;
                    }
                    List<Rectangle> headerCells = ColumnBounds(top, RowHeight);
                    using (Brush headerBrush = new SolidBrush(SystemColors.Control))
                    {
                        g.FillRectangle(headerBrush, new Rectangle(area.Left, top, area.Width, RowHeight));
                    }
                    if (header is ColumnManagerRow)
                    {
                        for (int c = 0; c < headerCells.Count; c++)
                        {
                            DrawText(g, Columns[c].Title, Font, SystemColors.ControlText, headerCells[c], Columns[c].HorizontalAlignment);
                            g.DrawRectangle(gridPen, headerCells[c].X, headerCells[c].Y, Math.Max(0, headerCells[c].Width - 1), RowHeight - 1);
                        }
                    }
                    top += RowHeight;
                }

                List<DataRow> rows = VisibleRows();
                g.SetClip(area);
                for (int r = _firstRow; r < rows.Count; r++)
                {
                    int rowTop = area.Top + (r - _firstRow) * RowHeight;
                    if (rowTop >= area.Bottom)
                    {
                        break;
                    }
                    List<Rectangle> cells = ColumnBounds(rowTop, RowHeight);
                    for (int c = 0; c < cells.Count; c++)
                    {
                        Cell cell = rows[r].Cells[c];
                        if (cell.CellViewerManager == null && cell.Value != null)
                        {
                            Color color = !cell.ForeColor.IsEmpty ? cell.ForeColor : (!rows[r].ForeColor.IsEmpty ? rows[r].ForeColor : ForeColor);
                            DrawText(g, Convert.ToString(cell.Value, System.Globalization.CultureInfo.CurrentCulture), Font, color, cells[c], Columns[c].HorizontalAlignment);
                        }
                    }
                    g.DrawLine(gridPen, area.Left, rowTop + RowHeight - 1, area.Right - 1, rowTop + RowHeight - 1);
                }
                g.ResetClip();
            }

            if (_borderStyle != BorderStyle.None)
            {
                ControlPaint.DrawBorder(g, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
            }
            base.OnPaint(e);
        }

        private static void DrawText(Graphics g, string text, Font font, Color color, Rectangle bounds, HorizontalAlignment alignment)
        {
            TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix;
            if (alignment == HorizontalAlignment.Center)
            {
                flags |= TextFormatFlags.HorizontalCenter;
            }
            else if (alignment == HorizontalAlignment.Right)
            {
                flags |= TextFormatFlags.Right;
            }
            Rectangle textBounds = bounds;
            textBounds.Inflate(-3, 0);
            TextRenderer.DrawText(g, text, font, textBounds, color, flags);
        }
    }
}
