// Stand-in for ComponentOne FlexGrid for WinForms (C1.Win.C1FlexGrid.dll), the third-party grid
// that most add-in views use, which cannot be had: a WinForms control that keeps rows and columns
// of cell values and styles and draws them itself, fixed rows and columns as headers that do not
// scroll, with scroll bars, a cursor cell chosen by code or mouse, and spilling of long texts.
// Only the members the add-in views call; the designer settings that change nothing here are kept.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
    /// <summary>A grid of cells: <see cref="Rows"/> by <see cref="Cols"/>, the first of each fixed.</summary>
    public partial class C1FlexGrid : Control, ISupportInitialize
    {
        /// <summary>
        /// Draws and scrolls a grid of cell values itself, with the fixed rows and columns as
        /// headers. The constructor creates the styles, rows, columns and two hidden scroll bars.
        /// Settings that change layout call ContentChanged, which places the scroll bars and
        /// repaints; it does nothing between BeginInit and EndInit or while Redraw is false.
        /// OnPaint builds row and column bands from the scroll offsets and paints the cells in two
        /// passes. HitTest maps the mouse pointer to a cell from those same bands, and Select sets
        /// the cursor cell and scrolls it into view.
        /// </summary>
        private readonly VScrollBar _vScroll;
        private readonly HScrollBar _hScroll;
        private Util.BaseControls.BorderStyleEnum _borderStyle = Util.BaseControls.BorderStyleEnum.FixedSingle;
        private ScrollBars _scrollBars = ScrollBars.Both;
        private AllowMergingEnum _allowMerging;
        private HighLightEnum _highLight;
        private FocusRectEnum _focusRect;
        private bool _extendLastCol;
        private bool _redraw = true;
        private string _columnInfo;
        private int _initLevel;
        private int _row = -1;
        private int _col = -1;
        private int _rowSel = -1;
        private int _colSel = -1;

        public C1FlexGrid()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint
                | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            BackColor = SystemColors.Window;
            ForeColor = SystemColors.WindowText;
            _vScroll = new VScrollBar { Visible = false };
            _hScroll = new HScrollBar { Visible = false };
            _vScroll.ValueChanged += ScrollBar_ValueChanged;
            _hScroll.ValueChanged += ScrollBar_ValueChanged;
            Controls.Add(_vScroll);
            Controls.Add(_hScroll);
            Styles = new CellStyleCollection(this);
            Rows = new RowCollection(this, 50, 1, 17);
            Cols = new ColumnCollection(this, 10, 1, 75);
        }

        /// <summary>Raised when the grid scrolls.</summary>
        public event EventHandler Scroll;

        #region Content

        public RowCollection Rows { get; private set; }

        public ColumnCollection Cols { get; private set; }

        public CellStyleCollection Styles { get; private set; }

        /// <summary>The value of a cell; null when empty. A cell outside the grid throws.</summary>
        public object this[int row, int col]
        {
            get { return Rows[row][col]; }
            set { Rows[row][col] = value; }
        }

        public object GetData(int row, int col)
        {
            return this[row, col];
        }

        public void SetData(int row, int col, object data)
        {
            this[row, col] = data;
        }

        /// <summary>Removes the row at <paramref name="index"/>; the rows below move up.</summary>
        public void RemoveItem(int index)
        {
            Rows.RemoveAt(index);
        }

        public CellRange GetCellRange(int row, int col)
        {
            return new CellRange(this, row, col, row, col);
        }

        public CellRange GetCellRange(int r1, int c1, int r2, int c2)
        {
            return new CellRange(this, r1, c1, r2, c2);
        }

        /// <summary>The text of the cursor cell (see <see cref="Select"/>); the control's text when there is none.</summary>
        public override string Text
        {
            get
            {
                if (HasCursor)
                {
                    return Convert.ToString(this[_row, _col], CultureInfo.CurrentCulture);
                }
                return base.Text;
            }
            set
            {
                if (HasCursor)
                {
                    this[_row, _col] = value;
                }
                else
                {
                    base.Text = value;
                }
            }
        }

        /// <summary>
        /// Sets column widths from the string's "Columns:0{Width:43;}\t1{Width:60;}" list, adding the columns
        /// it names; the rest of the string is only kept.
        /// </summary>
        public string ColumnInfo
        {
            get { return _columnInfo; }
            set
            {
                _columnInfo = value;
                int start = value == null ? -1 : value.IndexOf("Columns:", StringComparison.Ordinal);
                if (start < 0)
                {
                    return;
                }
                foreach (string entry in value.Substring(start + "Columns:".Length).Split('\t'))
                {
                    int open = entry.IndexOf('{');
                    int index;
                    if (open < 0 || !int.TryParse(entry.Substring(0, open).Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out index) || index < 0)
                    {
                        continue;
                    }
                    if (Cols.Count <= index)
                    {
                        Cols.Count = index + 1;
                    }
                    foreach (string setting in entry.Substring(open + 1).TrimEnd('}').Split(';'))
                    {
                        int colon = setting.IndexOf(':');
                        int width;
                        if (colon > 0 && setting.Substring(0, colon).Trim() == "Width"
                            && int.TryParse(setting.Substring(colon + 1).Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out width))
                        {
                            Cols[index].Width = width;
                        }
                    }
                }
            }
        }

        /// <summary>The designer's saved styles; kept as given.</summary>
        public string StyleInfo { get; set; }

        #endregion

        #region Selection

        /// <summary>The row at the far end of the selection; -1 when nothing is selected.</summary>
        public int RowSel
        {
            get { return _rowSel; }
        }

        /// <summary>Makes (row, col) the cursor cell and the selection; (-1, -1) clears the selection.</summary>
        public void Select(int row, int col)
        {
            if (row < 0 || col < 0)
            {
                _row = _col = _rowSel = _colSel = -1;
            }
            else
            {
                CheckCell(row, col);
                _row = _rowSel = row;
                _col = _colSel = col;
                ScrollIntoView(row, col);
            }
            Invalidate();
        }

        /// <summary>The cell under the mouse pointer.</summary>
        public HitTestInfo HitTest()
        {
            return HitTest(PointToClient(MousePosition));
        }

        #endregion

        #region Settings

        public bool AllowAddNew { get; set; }

        public bool AllowDelete { get; set; }

        public AllowDraggingEnum AllowDragging { get; set; }

        public bool AllowEditing { get; set; }

        public bool AllowFiltering { get; set; }

        /// <summary>
        /// Only Spill has an effect when painting here: it lets a text run on over empty cells to
        /// its right. C1FlexGrid's other settings merge neighbouring cells that hold equal values,
        /// but this stub draws each of those cells on its own.
        /// </summary>
        public AllowMergingEnum AllowMerging
        {
            get { return _allowMerging; }
            set { _allowMerging = value; Invalidate(); }
        }

        public AllowResizingEnum AllowResizing { get; set; }

        public AllowSortingEnum AllowSorting { get; set; }

        public bool AutoClipboard { get; set; }

        public bool AutoGenerateColumns { get; set; }

        public bool AutoResize { get; set; }

        public AutoSearchEnum AutoSearch { get; set; }

        public Util.BaseControls.BorderStyleEnum BorderStyle
        {
            get { return _borderStyle; }
            set { _borderStyle = value; ContentChanged(); }
        }

        public string EditMask { get; set; }

        public EditFlags EditOptions { get; set; }

        /// <summary>When set, the last column widens to the grid's right edge.</summary>
        public bool ExtendLastCol
        {
            get { return _extendLastCol; }
            set { _extendLastCol = value; Invalidate(); }
        }

        /// <summary>
        /// Any value but None draws the same dotted focus rectangle here, while C1FlexGrid draws a
        /// different rectangle for each setting.
        /// </summary>
        public FocusRectEnum FocusRect
        {
            get { return _focusRect; }
            set { _focusRect = value; Invalidate(); }
        }

        /// <summary>
        /// Any value but Never highlights the selection whether or not the grid has focus. In
        /// C1FlexGrid, WithFocus highlights it only while the grid has focus.
        /// </summary>
        public HighLightEnum HighLight
        {
            get { return _highLight; }
            set { _highLight = value; Invalidate(); }
        }

        /// <summary>While false the grid is not drawn; setting it true draws it again.</summary>
        public bool Redraw
        {
            get { return _redraw; }
            set { _redraw = value; if (value) { ContentChanged(); } }
        }

        /// <summary>Which scroll bars the grid shows when its cells do not fit.</summary>
        public ScrollBars ScrollBars
        {
            get { return _scrollBars; }
            set { _scrollBars = value; ContentChanged(); }
        }

        /// <summary>Where the scrolled cells are: (0, 0) at the start, negative once scrolled right or down.</summary>
        public Point ScrollPosition
        {
            get { return new Point(-Offset(_hScroll), -Offset(_vScroll)); }
            set
            {
                SetScrollValue(_hScroll, -value.X);
                SetScrollValue(_vScroll, -value.Y);
            }
        }

        public SelectionModeEnum SelectionMode { get; set; }

        public bool ShowErrors { get; set; }

        public bool ShowSort { get; set; }

        public Color TreeColor { get; set; }

        public UserResizingEnum UserResizing { get; set; }

        #endregion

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

        #region Inside the stand-in

        private bool HasCursor
        {
            get { return _row >= 0 && _col >= 0 && _row < Rows.Count && _col < Cols.Count; }
        }

        /// <summary>Called when rows, columns, cells or sizes changed.</summary>
        internal void ContentChanged()
        {
            if (_initLevel > 0 || Rows == null || Cols == null || !_redraw)
            {
                return;
            }
            UpdateScrollBars();
            Invalidate();
        }

        internal void ClampSelection()
        {
            if (Rows != null && Cols != null && (_row >= Rows.Count || _col >= Cols.Count || _rowSel >= Rows.Count || _colSel >= Cols.Count))
            {
                _row = _col = _rowSel = _colSel = -1;
            }
        }

        internal void CheckCell(int row, int col)
        {
            if (row < 0 || row >= Rows.Count)
            {
                throw new ArgumentOutOfRangeException("row", row, "The grid has no such row.");
            }
            if (col < 0 || col >= Cols.Count)
            {
                throw new ArgumentOutOfRangeException("col", col, "The grid has no such column.");
            }
        }

        /// <summary>The style a cell shows: its own, else its row's, else its column's; null when none.</summary>
        internal CellStyle StyleOf(int row, int col)
        {
            Row r = Rows[row];
            return r.GetCellStyle(col) ?? r.Style ?? Cols[col].Style;
        }

        private int BorderWidth
        {
            get { return _borderStyle == Util.BaseControls.BorderStyleEnum.None ? 0 : 1; }
        }

        private static int Offset(ScrollBar bar)
        {
            return bar.Visible ? bar.Value : 0;
        }

        private static void SetScrollValue(ScrollBar bar, int value)
        {
            if (!bar.Visible)
            {
                return;
            }
            int max = Math.Max(bar.Minimum, bar.Maximum - bar.LargeChange + 1);
            bar.Value = Math.Max(bar.Minimum, Math.Min(max, value));
        }

        /// <summary>Every row is as high as the rows' default size.</summary>
        private int RowHeight(int index)
        {
            // The index is ignored here, unlike C1FlexGrid, where each row can be given its own
            // Height.
            return Math.Max(0, Rows.DefaultSize);
        }

        private int ColWidth(int index)
        {
            Column col = Cols[index];
            return col.Visible ? Math.Max(0, col.Width) : 0;
        }

        private int FixedHeight()
        {
            int height = 0;
            for (int r = 0; r < Math.Min(Rows.Fixed, Rows.Count); r++)
            {
                height += RowHeight(r);
            }
            return height;
        }

        private int FixedWidth()
        {
            int width = 0;
            for (int c = 0; c < Math.Min(Cols.Fixed, Cols.Count); c++)
            {
                width += ColWidth(c);
            }
            return width;
        }

        private int ScrollingHeight()
        {
            int height = 0;
            for (int r = Math.Min(Rows.Fixed, Rows.Count); r < Rows.Count; r++)
            {
                height += RowHeight(r);
            }
            return height;
        }

        private int ScrollingWidth()
        {
            int width = 0;
            for (int c = Math.Min(Cols.Fixed, Cols.Count); c < Cols.Count; c++)
            {
                width += ColWidth(c);
            }
            return width;
        }

        /// <summary>The area inside the border and scroll bars.</summary>
        private Rectangle CellsArea
        {
            get
            {
                int border = BorderWidth;
                int width = ClientSize.Width - 2 * border - (_vScroll.Visible ? _vScroll.Width : 0);
                int height = ClientSize.Height - 2 * border - (_hScroll.Visible ? _hScroll.Height : 0);
                return new Rectangle(border, border, Math.Max(0, width), Math.Max(0, height));
            }
        }

        private void UpdateScrollBars()
        {
            int border = BorderWidth;
            int fixedHeight = FixedHeight();
            int fixedWidth = FixedWidth();
            int contentHeight = ScrollingHeight();
            int contentWidth = ScrollingWidth();
            bool allowV = _scrollBars == ScrollBars.Vertical || _scrollBars == ScrollBars.Both;
            bool allowH = _scrollBars == ScrollBars.Horizontal || _scrollBars == ScrollBars.Both;
            int clientWidth = ClientSize.Width - 2 * border;
            int clientHeight = ClientSize.Height - 2 * border;
            bool needV = false;
            bool needH = false;
            // Twice: a bar that appears takes room that can make the other one needed.
            for (int pass = 0; pass < 2; pass++)
            {
                needV = allowV && contentHeight > clientHeight - (needH ? _hScroll.Height : 0) - fixedHeight;
                needH = allowH && contentWidth > clientWidth - (needV ? _vScroll.Width : 0) - fixedWidth;
            }
            int viewWidth = Math.Max(1, clientWidth - (needV ? _vScroll.Width : 0) - fixedWidth);
            int viewHeight = Math.Max(1, clientHeight - (needH ? _hScroll.Height : 0) - fixedHeight);

            _vScroll.Bounds = new Rectangle(border + clientWidth - _vScroll.Width, border, _vScroll.Width,
                Math.Max(0, clientHeight - (needH ? _hScroll.Height : 0)));
            _hScroll.Bounds = new Rectangle(border, border + clientHeight - _hScroll.Height,
                Math.Max(0, clientWidth - (needV ? _vScroll.Width : 0)), _hScroll.Height);
            SetUpBar(_vScroll, needV, contentHeight, viewHeight, Math.Max(1, Rows.DefaultSize));
            SetUpBar(_hScroll, needH, contentWidth, viewWidth, Math.Max(1, Cols.DefaultSize / 4));
        }

        private static void SetUpBar(ScrollBar bar, bool needed, int content, int view, int smallChange)
        {
            if (!needed)
            {
                bar.Value = 0;
                bar.Visible = false;
                return;
            }
            bar.Minimum = 0;
            bar.Maximum = Math.Max(0, content - 1);
            bar.LargeChange = Math.Max(1, view);
            bar.SmallChange = smallChange;
            bar.Value = Math.Min(bar.Value, Math.Max(0, content - view));
            bar.Visible = true;
        }

        private void ScrollBar_ValueChanged(object sender, EventArgs e)
        {
            Invalidate();
            Scroll?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>The rows as drawn: index, top and height; scrolled ones shifted, off-view ones left out.</summary>
        private List<Band> RowBands()
        {
            Rectangle area = CellsArea;
            List<Band> bands = new List<Band>();
            int fixedCount = Math.Min(Rows.Fixed, Rows.Count);
            int top = area.Top;
            for (int r = 0; r < Rows.Count; r++)
            {
                if (r == fixedCount)
                {
                    top -= Offset(_vScroll);
                }
                int height = RowHeight(r);
                bool isFixed = r < fixedCount;
                int clipStart = isFixed ? area.Top : area.Top + FixedHeight();
                if (height > 0 && top + height > clipStart && top < area.Bottom)
                {
                    bands.Add(new Band(r, top, height, isFixed, clipStart, area.Bottom));
                }
                top += height;
            }
            return bands;
        }

        /// <summary>The columns as drawn: index, left and width; the last one widened when ExtendLastCol is set.</summary>
        private List<Band> ColBands()
        {
            Rectangle area = CellsArea;
            List<Band> bands = new List<Band>();
            int fixedCount = Math.Min(Cols.Fixed, Cols.Count);
            int lastVisible = -1;
            for (int c = 0; c < Cols.Count; c++)
            {
                if (ColWidth(c) > 0)
                {
                    lastVisible = c;
                }
            }
            int left = area.Left;
            for (int c = 0; c < Cols.Count; c++)
            {
                if (c == fixedCount)
                {
                    left -= Offset(_hScroll);
                }
                int width = ColWidth(c);
                if (c == lastVisible && _extendLastCol && left + width < area.Right)
                {
                    width = area.Right - left;
                }
                bool isFixed = c < fixedCount;
                int clipStart = isFixed ? area.Left : area.Left + FixedWidth();
                if (width > 0 && left + width > clipStart && left < area.Right)
                {
                    bands.Add(new Band(c, left, width, isFixed, clipStart, area.Right));
                }
                left += width;
            }
            return bands;
        }

        private HitTestInfo HitTest(Point point)
        {
            if (CellsArea.Contains(point))
            {
                foreach (Band row in RowBands())
                {
                    if (point.Y >= Math.Max(row.Start, row.ClipStart) && point.Y < row.Start + row.Size)
                    {
                        foreach (Band col in ColBands())
                        {
                            if (point.X >= Math.Max(col.Start, col.ClipStart) && point.X < col.Start + col.Size)
                            {
                                return new HitTestInfo(row.Index, col.Index);
                            }
                        }
                    }
                }
            }
            return new HitTestInfo(-1, -1);
        }

        private void ScrollIntoView(int row, int col)
        {
            if (_initLevel > 0)
            {
                return;
            }
            Rectangle area = CellsArea;
            if (row >= Rows.Fixed && _vScroll.Visible)
            {
                int top = 0;
                for (int r = Rows.Fixed; r < row; r++)
                {
                    top += RowHeight(r);
                }
                int view = area.Height - FixedHeight();
                if (top < _vScroll.Value)
                {
                    SetScrollValue(_vScroll, top);
                }
                else if (top + RowHeight(row) > _vScroll.Value + view)
                {
                    SetScrollValue(_vScroll, top + RowHeight(row) - view);
                }
            }
            if (col >= Cols.Fixed && _hScroll.Visible)
            {
                int left = 0;
                for (int c = Cols.Fixed; c < col; c++)
                {
                    left += ColWidth(c);
                }
                int view = area.Width - FixedWidth();
                if (left < _hScroll.Value)
                {
                    SetScrollValue(_hScroll, left);
                }
                else if (left + ColWidth(col) > _hScroll.Value + view)
                {
                    SetScrollValue(_hScroll, left + ColWidth(col) - view);
                }
            }
        }

        private bool IsSelected(int row, int col)
        {
            return _rowSel >= 0 && _colSel >= 0 && _row >= 0 && _col >= 0
                && row >= Math.Min(_row, _rowSel) && row <= Math.Max(_row, _rowSel)
                && col >= Math.Min(_col, _colSel) && col <= Math.Max(_col, _colSel);
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            if (_initLevel == 0 && Rows != null)
            {
                UpdateScrollBars();
            }
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            Invalidate();
        }

        /// <summary>
        /// Only a click on a scrolling cell selects anything here, and it selects that one cell
        /// whatever SelectionMode says. In C1FlexGrid, dragging extends the selection and clicks on
        /// headers can select or sort.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            Focus();
            HitTestInfo hit = HitTest(e.Location);
            if (hit.Row >= Rows.Fixed && hit.Column >= Cols.Fixed)
            {
                Select(hit.Row, hit.Column);
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (_vScroll.Visible)
            {
                SetScrollValue(_vScroll, _vScroll.Value - Math.Sign(e.Delta) * SystemInformation.MouseWheelScrollLines * _vScroll.SmallChange);
            }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(BackColor);
            if (_redraw)
            {
                List<Band> rows = RowBands();
                List<Band> cols = ColBands();
                // Backgrounds and lines first, then the texts, so a spilling text is not painted over.
                foreach (Band row in rows)
                {
                    foreach (Band col in cols)
                    {
                        PaintCell(g, row, col, cols, false);
                    }
                }
                foreach (Band row in rows)
                {
                    foreach (Band col in cols)
                    {
                        PaintCell(g, row, col, cols, true);
                    }
                }
                g.ResetClip();
            }
            // Every border style but None draws the same one-pixel line here, while C1FlexGrid
            // draws a raised or sunken border for its 3D styles.
            if (_borderStyle != Util.BaseControls.BorderStyleEnum.None)
            {
                ControlPaint.DrawBorder(g, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
            }
            base.OnPaint(e);
        }

        private void PaintCell(Graphics g, Band row, Band col, List<Band> cols, bool text)
        {
            bool isFixed = row.IsFixed || col.IsFixed;
            Rectangle bounds = new Rectangle(col.Start, row.Start, col.Size, row.Size);
            Rectangle clip = Rectangle.FromLTRB(col.ClipStart, row.ClipStart, col.ClipEnd, row.ClipEnd);
            CellStyle style = StyleOf(row.Index, col.Index);
            bool selected = !isFixed && _highLight != HighLightEnum.Never && IsSelected(row.Index, col.Index);

            Color back = selected ? SystemColors.Highlight
                : style != null && !style.BackColor.IsEmpty ? style.BackColor
                : isFixed ? SystemColors.Control : BackColor;
            Color fore = selected ? SystemColors.HighlightText
                : style != null && !style.ForeColor.IsEmpty ? style.ForeColor
                : isFixed ? SystemColors.ControlText : ForeColor;

            if (!text)
            {
                g.SetClip(clip);
                using (Brush brush = new SolidBrush(back))
                {
                    g.FillRectangle(brush, bounds);
                }
                BorderDirEnum direction = style != null ? style.Border.Direction : BorderDirEnum.Both;
                if (style == null || style.Border.Style != BorderStyleEnum.None)
                {
                    Color line = style != null && !style.Border.Color.IsEmpty ? style.Border.Color
                        : isFixed ? SystemColors.ControlDark : SystemColors.Control;
                    using (Pen pen = new Pen(line))
                    {
                        if (direction == BorderDirEnum.Both || direction == BorderDirEnum.Vertical)
                        {
                            g.DrawLine(pen, bounds.Right - 1, bounds.Top, bounds.Right - 1, bounds.Bottom - 1);
                        }
                        if (direction == BorderDirEnum.Both || direction == BorderDirEnum.Horizontal)
                        {
                            g.DrawLine(pen, bounds.Left, bounds.Bottom - 1, bounds.Right - 1, bounds.Bottom - 1);
                        }
                    }
                }
                if (_focusRect != FocusRectEnum.None && Focused && row.Index == _row && col.Index == _col)
                {
                    ControlPaint.DrawFocusRectangle(g, Rectangle.Inflate(bounds, -1, -1), fore, back);
                }
                return;
            }

            string value = Convert.ToString(Rows[row.Index][col.Index], CultureInfo.CurrentCulture);
            if (string.IsNullOrEmpty(value))
            {
                return;
            }
            Font font = style != null && style.Font != null ? style.Font : Font;
            TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix;
            // Only CenterCenter centres the text; every other TextAlign value draws it
            // left-aligned and vertically centred, while C1FlexGrid places the text as each value
            // says.
            flags |= style != null && style.TextAlign == TextAlignEnum.CenterCenter ? TextFormatFlags.HorizontalCenter : TextFormatFlags.Left;
            flags |= style != null && style.WordWrap ? TextFormatFlags.WordBreak : TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis;

            // Spill: a text wider than its cell runs on over the empty cells at its right.
            if (_allowMerging == AllowMergingEnum.Spill && !col.IsFixed)
            {
                int needed = TextRenderer.MeasureText(g, value, font).Width + 4;
                int index = cols.IndexOf(col);
                for (int i = index + 1; i < cols.Count && bounds.Width < needed; i++)
                {
                    object next = Rows[row.Index][cols[i].Index];
                    if (next != null && Convert.ToString(next, CultureInfo.CurrentCulture).Length > 0)
                    {
                        break;
                    }
                    bounds.Width = cols[i].Start + cols[i].Size - bounds.Left;
                    clip = Rectangle.FromLTRB(clip.Left, clip.Top, Math.Max(clip.Right, cols[i].ClipEnd), clip.Bottom);
                }
            }
            g.SetClip(clip);
            Rectangle textBounds = bounds;
            if (style != null)
            {
                textBounds = Rectangle.FromLTRB(bounds.Left + style.Margins.Left, bounds.Top + style.Margins.Top,
                    bounds.Right - style.Margins.Right, bounds.Bottom - style.Margins.Bottom);
            }
            else
            {
                textBounds.Inflate(-2, 0);
            }
            TextRenderer.DrawText(g, value, font, textBounds, fore, flags);
        }

        /// <summary>A row or column as drawn: its start and size, and the part of the grid it may paint in.</summary>
        private sealed class Band
        {
            public Band(int index, int start, int size, bool isFixed, int clipStart, int clipEnd)
            {
                Index = index;
                Start = start;
                Size = size;
                IsFixed = isFixed;
                ClipStart = clipStart;
                ClipEnd = clipEnd;
            }

            public int Index { get; private set; }

            public int Start { get; private set; }

            public int Size { get; private set; }

            public bool IsFixed { get; private set; }

            public int ClipStart { get; private set; }

            public int ClipEnd { get; private set; }
        }

        #endregion
    }
}
