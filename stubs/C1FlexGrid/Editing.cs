// Stand-in for ComponentOne FlexGrid for WinForms (see C1FlexGrid.cs): the grid's cell editor. A
// cell that may be edited (AllowEditing on the grid and on its column, not in a fixed row or
// column) is edited in a text box over the cell: started by typing on the cursor cell, F2, Enter,
// a double click or StartEditing; ended by Enter, leaving the box or FinishEditing; cancelled by
// Escape. The edit events come as the control raises them: StartEdit, KeyPressEdit, ChangeEdit,
// ValidateEdit (before the cell takes the text), AfterEdit.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
    public partial class C1FlexGrid
    {
        private CellEditor _editor;
        private int _editRow = -1;
        private int _editCol = -1;

        public event RowColEventHandler StartEdit;

        public event KeyPressEditEventHandler KeyPressEdit;

        public event EventHandler ChangeEdit;

        public event ValidateEditEventHandler ValidateEdit;

        public event RowColEventHandler AfterEdit;

        /// <summary>The text box of the cell being edited; null when no cell is edited.</summary>
        public Control Editor
        {
            get { return _editRow >= 0 ? _editor : null; }
        }

        /// <summary>Starts editing the cursor cell.</summary>
        public bool StartEditing()
        {
            return HasCursor && StartEditing(_row, _col);
        }

        /// <summary>
        /// Starts editing a cell (ending an edit under way first); false when the cell may not be
        /// edited or a StartEdit handler cancels.
        /// </summary>
        public bool StartEditing(int row, int col)
        {
            CheckCell(row, col);
            if (_editRow >= 0 && !FinishEditing(false))
            {
                return false;
            }
            if (!AllowEditing || !Cols[col].AllowEditing || row < Rows.Fixed || col < Cols.Fixed)
            {
                return false;
            }
            RowColEventArgs start = new RowColEventArgs(row, col);
            StartEdit?.Invoke(this, start);
            if (start.Cancel)
            {
                return false;
            }
            Select(row, col);
            if (_editor == null)
            {
                _editor = new CellEditor { BorderStyle = System.Windows.Forms.BorderStyle.None, Visible = false };
                _editor.KeyPress += Editor_KeyPress;
                _editor.KeyDown += Editor_KeyDown;
                _editor.TextChanged += Editor_TextChanged;
                _editor.Leave += Editor_Leave;
                Controls.Add(_editor);
            }
            _editRow = row;
            _editCol = col;
            _editor.Font = Font;
            _editor.Bounds = EditorBounds(row, col);
            _editor.Text = Convert.ToString(this[row, col]);
            _editor.SelectAll();
            _editor.Visible = true;
            _editor.Focus();
            return true;
        }

        /// <summary>Ends the edit and puts the editor's text in the cell.</summary>
        public bool FinishEditing()
        {
            return FinishEditing(false);
        }

        /// <summary>
        /// Ends the edit: cancelled, the cell keeps its value; else a ValidateEdit handler may keep
        /// the editor open (false), or the cell takes the editor's text.
        /// </summary>
        public bool FinishEditing(bool cancel)
        {
            if (_editRow < 0)
            {
                return true;
            }
            int row = _editRow;
            int col = _editCol;
            if (!cancel)
            {
                ValidateEditEventArgs validate = new ValidateEditEventArgs(row, col);
                ValidateEdit?.Invoke(this, validate);
                if (validate.Cancel)
                {
                    return false;
                }
                this[row, col] = _editor.Text;
            }
            _editRow = _editCol = -1;
            bool hadFocus = _editor.Focused;
            _editor.Visible = false;
            if (hadFocus)
            {
                Focus();
            }
            if (!cancel)
            {
                AfterEdit?.Invoke(this, new RowColEventArgs(row, col));
            }
            Invalidate();
            return true;
        }

        protected override bool IsInputKey(Keys keyData)
        {
            return keyData == Keys.Enter || keyData == Keys.F2 || base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (!e.Handled && (e.KeyCode == Keys.F2 || e.KeyCode == Keys.Enter) && StartEditing())
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
        }

        /// <summary>A character typed on the cursor cell starts editing it with that character.</summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (e.Handled || char.IsControl(e.KeyChar) || !StartEditing())
            {
                return;
            }
            e.Handled = true;
            KeyPressEditEventArgs key = new KeyPressEditEventArgs(_editRow, _editCol, e.KeyChar);
            KeyPressEdit?.Invoke(this, key);
            _editor.Text = key.Handled ? string.Empty : e.KeyChar.ToString();
            _editor.SelectionStart = _editor.Text.Length;
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            HitTestInfo hit = HitTest();
            if (hit.Row >= Rows.Fixed && hit.Column >= Cols.Fixed)
            {
                StartEditing(hit.Row, hit.Column);
            }
        }

        /// <summary>The cell's rectangle in the grid (the cells area when it is scrolled out of view).</summary>
        private Rectangle EditorBounds(int row, int col)
        {
            Band rowBand = RowBands().Find(band => band.Index == row);
            Band colBand = ColBands().Find(band => band.Index == col);
            if (rowBand == null || colBand == null)
            {
                return new Rectangle(CellsArea.Location, new Size(Cols[col].Width, RowHeight(row)));
            }
            return new Rectangle(colBand.Start + 1, rowBand.Start + 1, Math.Max(1, colBand.Size - 2), Math.Max(1, rowBand.Size - 2));
        }

        private void Editor_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r' || e.KeyChar == (char)Keys.Escape)
            {
                e.Handled = true;
                return;
            }
            KeyPressEditEventArgs key = new KeyPressEditEventArgs(_editRow, _editCol, e.KeyChar);
            KeyPressEdit?.Invoke(this, key);
            e.Handled = key.Handled;
        }

        private void Editor_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                FinishEditing(e.KeyCode == Keys.Escape);
            }
        }

        private void Editor_TextChanged(object sender, EventArgs e)
        {
            if (_editRow >= 0)
            {
                ChangeEdit?.Invoke(this, EventArgs.Empty);
            }
        }

        private void Editor_Leave(object sender, EventArgs e)
        {
            FinishEditing(false);
        }

        /// <summary>The editor's text box: Enter and Escape end the edit rather than go to the form.</summary>
        private sealed class CellEditor : TextBox
        {
            protected override bool IsInputKey(Keys keyData)
            {
                return keyData == Keys.Enter || keyData == Keys.Escape || base.IsInputKey(keyData);
            }
        }
    }
}
