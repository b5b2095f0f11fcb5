// Part of the stand-in for the DevExpress WinForms controls (not the real suite): the DataGridView (virtual
// mode, owner drawn) that a grid control uses to show its view: scrolling, column sizing and keyboard
// navigation come from DataGridView; rows, focus, selection, painting and in-place editors from the view.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid
{
    [ToolboxItem(false)]
    internal class GridHost : DataGridView
    {
        readonly GridControl grid; int syncing; bool cellWasFocused;
        public GridHost(GridControl grid)
        {
            this.grid = grid;
            VirtualMode = true; ReadOnly = true; EditMode = DataGridViewEditMode.EditProgrammatically;
            AllowUserToAddRows = false; AllowUserToDeleteRows = false; AllowUserToResizeRows = false; AllowUserToOrderColumns = true;
            SelectionMode = DataGridViewSelectionMode.CellSelect; MultiSelect = false; StandardTab = false;
            RowHeadersWidth = 24; RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            BorderStyle = BorderStyle.None; BackgroundColor = SystemColors.Window; DoubleBuffered = true;
            RowTemplate.Height = 20;
        }
        ColumnView View => grid.MainView;
        bool Syncing => syncing > 0;

        internal void UpdateOptions()
        {
            var v = View; if (v == null) return;
            RowHeadersVisible = v.OptionsView.ShowIndicator;
            ColumnHeadersVisible = v.OptionsView.ShowColumnHeaders;
            ColumnHeadersHeight = v is Views.BandedGrid.BandedGridView bv ? 22 * (bv.BandLevelCount + 1) : 22;
            var empty = v.AppearanceInternal.Empty;
            BackgroundColor = empty.Options.UseBackColor && empty.BackColor.A == 255 ? empty.BackColor : SystemColors.Window;
        }

        /// <summary>Makes one DataGridView column per visible column of the view.</summary>
        internal void SyncColumns()
        {
            var v = View; if (v == null || v.IsLoading) return;
            syncing++;
            try
            {
                var cols = v.VisibleColumns.Cast<GridColumn>().ToList();
                if (!Columns.Cast<DataGridViewColumn>().Select(c => c.Tag).SequenceEqual(cols))
                {
                    Columns.Clear();
                    foreach (var c in cols) Columns.Add(new DataGridViewTextBoxColumn { Tag = c, SortMode = DataGridViewColumnSortMode.Programmatic, Name = c.Name });
                }
                int fixedLeft = cols.TakeWhile(c => c.Fixed == FixedStyle.Left).Count();
                foreach (DataGridViewColumn dc in Columns)
                {
                    var c = (GridColumn)dc.Tag;
                    dc.HeaderText = c.Caption; dc.ToolTipText = c.ToolTip ?? "";
                    dc.MinimumWidth = Math.Max(2, c.MinWidth);
                    dc.AutoSizeMode = v.OptionsView.ColumnAutoWidth && !c.OptionsColumn.FixedWidth ? DataGridViewAutoSizeColumnMode.Fill : DataGridViewAutoSizeColumnMode.None;
                    if (dc.AutoSizeMode == DataGridViewAutoSizeColumnMode.Fill) dc.FillWeight = Math.Max(1, c.Width); else dc.Width = c.Width;
                    dc.Resizable = c.OptionsColumn.AllowSize && !c.OptionsColumn.FixedWidth ? DataGridViewTriState.True : DataGridViewTriState.False;
                    dc.Frozen = dc.Index < fixedLeft;
                }
                UpdateOptions();
            }
            finally { syncing--; }
            SyncRows();
        }

        internal void SyncRows()
        {
            var v = View; if (v == null) return;
            syncing++;
            try { SetRowCount(this, Columns.Count == 0 ? 0 : v.Display.Count); }
            finally { syncing--; }
            SyncCurrentCell();
            Invalidate();
        }

        /// <summary>Sets the number of virtual rows, keeping the first shown row.</summary>
        internal static void SetRowCount(DataGridView g, int n)
        {
            if (g.RowCount == n) return;
            int first = g.FirstDisplayedScrollingRowIndex;
            g.CurrentCell = null;
            g.Rows.Clear();
            if (n > 0) g.Rows.Add(n);
            if (first > 0 && n > 0) try { g.FirstDisplayedScrollingRowIndex = Math.Min(first, n - 1); } catch (InvalidOperationException) { }
        }

        /// <summary>Moves the DataGridView's current cell to the view's focused row and column.</summary>
        internal void SyncCurrentCell()
        {
            var v = View; if (v == null || Syncing) return;
            int r = v.GetVisibleIndex(v.FocusedRowHandle);
            int c = Columns.Cast<DataGridViewColumn>().FirstOrDefault(d => d.Tag == v.FocusedColumn)?.Index ?? (Columns.Count > 0 ? 0 : -1);
            syncing++;
            try
            {
                if (r < 0 || c < 0 || r >= RowCount) CurrentCell = null;
                else if (CurrentCell == null || CurrentCell.RowIndex != r || CurrentCell.ColumnIndex != c) CurrentCell = this[c, r];
            }
            catch (InvalidOperationException) { }
            finally { syncing--; }
        }

        GridColumn ColumnAt(int index) => index >= 0 && index < Columns.Count ? Columns[index].Tag as GridColumn : null;

        protected override void OnCurrentCellChanged(EventArgs e)
        {
            base.OnCurrentCellChanged(e);
            var v = View; if (v == null || Syncing || CurrentCell == null) return;
            int h = v.GetVisibleRowHandle(CurrentCell.RowIndex);
            var col = ColumnAt(CurrentCell.ColumnIndex);
            syncing++;
            try { v.SetFocusedRowHandle(h, true); if (col != null) v.FocusedColumn = col; }
            finally { syncing--; }
            if (v.FocusedRowHandle != h) BeginInvoke((Action)SyncCurrentCell);
        }

        protected override void OnCellValueNeeded(DataGridViewCellValueEventArgs e)
        {
            var v = View; var c = ColumnAt(e.ColumnIndex);
            int h = v?.GetVisibleRowHandle(e.RowIndex) ?? GridControl.InvalidRowHandle;
            e.Value = v != null && c != null && v.IsDataRow(h) ? v.GetRowCellDisplayText(h, c) : null;
        }

        // ---------------- painting -----------------
        protected override void OnPaint(PaintEventArgs e)
        {
            (View as GridView)?.ResetViewInfo();
            base.OnPaint(e);
            if (View is Views.BandedGrid.BandedGridView bv && ColumnHeadersVisible) using (var c = new GraphicsCache(e.Graphics)) bv.PaintBands(c, this);
            // the suite's grid draws itself, so its Paint (and OnPaint) comes after the rows: here over this host, in grid coordinates
            var state = e.Graphics.Save();
            e.Graphics.TranslateTransform(-Left, -Top);
            InvokePaint(grid, new PaintEventArgs(e.Graphics, grid.ClientRectangle));
            e.Graphics.Restore(state);
        }
        protected override void OnRowPrePaint(DataGridViewRowPrePaintEventArgs e)
        {
            var v = View; if (v == null || e.RowIndex >= v.Display.Count) return;
            var g = v.Display[e.RowIndex].Group;
            if (g == null) return;
            var r = e.RowBounds;
            using (var c = new GraphicsCache(e.Graphics))
            {
                if (RowHeadersVisible) v.Painter.PaintIndicator(c, new Rectangle(r.X, r.Y, RowHeadersWidth, r.Height), g.Handle, IndicatorKind.Group);
                int x = RowHeadersVisible ? RowHeadersWidth : 0;
                v.Painter.PaintGroupRow(c, new Rectangle(r.X + x, r.Y, Math.Max(0, DisplayRectangle.Width - x), r.Height), g);
            }
            e.Handled = true;
        }
        protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            var v = View; if (v == null) { base.OnCellPainting(e); return; }
            using (var c = new GraphicsCache(e.Graphics))
            {
                if (e.RowIndex < 0 && e.ColumnIndex < 0) v.Painter.PaintIndicator(c, e.CellBounds, GridControl.InvalidRowHandle, IndicatorKind.Header);
                else if (e.RowIndex < 0)
                {
                    var r = e.CellBounds;
                    if (v is Views.BandedGrid.BandedGridView bv) { int top = ColumnHeadersHeight - 22; r = new Rectangle(r.X, r.Y + top, r.Width, r.Height - top); }
                    v.Painter.PaintHeader(c, r, ColumnAt(e.ColumnIndex));
                }
                else if (e.ColumnIndex < 0) v.Painter.PaintIndicator(c, e.CellBounds, v.GetVisibleRowHandle(e.RowIndex), IndicatorKind.Row);
                else v.Painter.PaintCell(c, e.CellBounds, v.GetVisibleRowHandle(e.RowIndex), ColumnAt(e.ColumnIndex));
            }
            e.Handled = true;
        }

        // ---------------- mouse -----------------
        protected override void OnCellMouseDown(DataGridViewCellMouseEventArgs e)
        {
            var v = View;
            if (v != null && e.RowIndex >= 0)
            {
                int h = v.GetVisibleRowHandle(e.RowIndex);
                var col = ColumnAt(e.ColumnIndex);
                cellWasFocused = h == v.FocusedRowHandle && col == v.FocusedColumn;
                v.CloseEditorCore(true);
                var g = v.Display[e.RowIndex].Group;
                if (g != null && e.Button == MouseButtons.Left && v.Painter.GetGroupExpandBox(GetRowDisplayRectangle(e.RowIndex, false), g).Contains(PointToClient(Cursor.Position))) { v.ToggleGroup(g); return; }
                base.OnCellMouseDown(e);
                if (e.Button == MouseButtons.Right && !(h == v.FocusedRowHandle)) { v.SetFocusedRowHandle(h, true); if (col != null) v.FocusedColumn = col; }
                if (e.Button == MouseButtons.Left || !v.IsRowSelected(h)) v.SelectByUser(h, col, ModifierKeys);
                return;
            }
            base.OnCellMouseDown(e);
        }
        protected override void OnCellMouseClick(DataGridViewCellMouseEventArgs e)
        {
            base.OnCellMouseClick(e);
            var v = View; if (v == null || e.Button != MouseButtons.Left) return;
            if (e.RowIndex < 0 && e.ColumnIndex >= 0 && Cursor.Current != Cursors.SizeWE)
            {
                var col = ColumnAt(e.ColumnIndex);
                if (col != null) v.DoMouseSortColumnInternal(col, ModifierKeys);
            }
            else if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && ModifierKeys == Keys.None && v.IsDataRow(v.FocusedRowHandle))
            {
                bool check = ColumnAt(e.ColumnIndex)?.RealColumnEdit is XtraEditors.Repository.RepositoryItemCheckEdit;
                if (cellWasFocused || check) v.ShowEditorByMouse();
                if (check && v.ActiveEditor is CheckEdit ce && !ce.Properties.ReadOnly) ce.Toggle(); // the click that opens a check editor toggles it
            }
        }
        protected override void OnCellMouseDoubleClick(DataGridViewCellMouseEventArgs e)
        {
            base.OnCellMouseDoubleClick(e);
            var v = View; if (v == null) return;
            if (e.RowIndex >= 0 && v.Display[e.RowIndex].Group is GroupEntry g) { v.ToggleGroup(g); return; }
            if (e.RowIndex < 0 && e.ColumnIndex >= 0 && v is GridView gv && Cursor.Current == Cursors.SizeWE) { var c = ColumnAt(e.ColumnIndex); if (c != null) gv.BestFit(c); }
        }
        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            View?.RaiseDoubleClick(e);
            grid.RaiseDoubleClick(e);
        }
        // a click anywhere on the grid (also below its rows) focuses it, as the suite's grid does
        protected override void OnMouseDown(MouseEventArgs e) { if (!ContainsFocus) Focus(); base.OnMouseDown(e); grid.RaiseMouseDown(ToGrid(e)); }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            var ge = ToGrid(e);
            if (e.Button == MouseButtons.Right)
            {
                if (View is GridView gv && (HitTest(e.X, e.Y).Type != DataGridViewHitTestType.Cell || grid.ContextMenuStrip == null && grid.ContextMenu == null)) gv.ShowMenuAt(ge.Location);
                else if (grid.ContextMenuStrip == null && grid.ContextMenu != null) grid.ContextMenu.Show(grid, ge.Location);
                else grid.ContextMenuStrip?.Show(grid, ge.Location);
            }
            grid.RaiseMouseUp(ge);
        }
        protected override void OnClick(EventArgs e) { base.OnClick(e); grid.RaiseClick(e); }
        MouseEventArgs ToGrid(MouseEventArgs e) => new MouseEventArgs(e.Button, e.Clicks, e.X + Left, e.Y + Top, e.Delta);
        protected override void OnColumnWidthChanged(DataGridViewColumnEventArgs e)
        {
            base.OnColumnWidthChanged(e);
            if (!Syncing && e.Column.Tag is GridColumn c && e.Column.AutoSizeMode != DataGridViewAutoSizeColumnMode.Fill) { syncing++; try { c.Width = e.Column.Width; } finally { syncing--; } }
        }
        protected override void OnColumnDisplayIndexChanged(DataGridViewColumnEventArgs e)
        {
            base.OnColumnDisplayIndexChanged(e);
            if (Syncing || !(e.Column.Tag is GridColumn c) || !c.OptionsColumn.AllowMove) return;
            int di = e.Column.DisplayIndex;
            BeginInvoke((Action)(() => { c.VisibleIndex = di; }));
        }
        protected override void OnScroll(ScrollEventArgs e) { View?.CloseEditorCore(true); base.OnScroll(e); }

        /// <summary>Hit test of a point in host coordinates.</summary>
        internal void FillHitInfo(GridHitInfo hi, Point p)
        {
            var v = View;
            var t = HitTest(p.X, p.Y);
            hi.Column = ColumnAt(t.ColumnIndex);
            if (t.RowIndex >= 0 && v != null) hi.RowHandle = v.GetVisibleRowHandle(t.RowIndex);
            switch (t.Type)
            {
                case DataGridViewHitTestType.Cell: hi.HitTest = v != null && v.IsGroupRow(hi.RowHandle) ? GridHitTest.GroupRow : GridHitTest.RowCell; break;
                case DataGridViewHitTestType.RowHeader: hi.HitTest = GridHitTest.RowIndicator; break;
                case DataGridViewHitTestType.ColumnHeader: hi.HitTest = GridHitTest.Column; break;
                case DataGridViewHitTestType.TopLeftHeader: hi.HitTest = GridHitTest.ColumnPanel; break;
                default: hi.HitTest = p.Y < ColumnHeadersHeight && ColumnHeadersVisible ? GridHitTest.ColumnPanel : GridHitTest.EmptyRow; break;
            }
            if (v is Views.BandedGrid.BandedGridView bv && hi is Views.BandedGrid.ViewInfo.BandedGridHitInfo bh && ColumnHeadersVisible && p.Y < ColumnHeadersHeight - 22)
            {
                bh.Band = bv.BandAt(this, p);
                if (bh.Band != null) { bh.HitTest = GridHitTest.Band; bh.Column = null; }
            }
        }

        // ---------------- keyboard -----------------
        protected override void OnKeyDown(KeyEventArgs e)
        {
            var v = View;
            v?.RaiseKeyDown(e);
            if (!e.Handled) grid.RaiseKeyDown(e);
            if (e.Handled || v == null) return;
            if (e.KeyCode == Keys.F2 && e.Modifiers == Keys.None) { v.ShowEditor(); e.Handled = true; }
            else if (e.KeyCode == Keys.Escape && e.Modifiers == Keys.None && v.FocusedRowModified) { v.CancelUpdateCurrentRow(); e.Handled = true; }
            else if (e.KeyCode == Keys.A && e.Control && v.OptionsSelection.MultiSelect) { v.SelectAll(); e.Handled = true; }
            else if (e.KeyCode == Keys.Space && v.IsGroupRow(v.FocusedRowHandle)) { v.ToggleGroup(v.GetGroup(v.FocusedRowHandle)); e.Handled = true; }
            if (!e.Handled) base.OnKeyDown(e);
        }
        protected override void OnKeyUp(KeyEventArgs e)
        {
            View?.RaiseKeyUp(e);
            if (!e.Handled) grid.RaiseKeyUp(e);
            if (!e.Handled) base.OnKeyUp(e);
        }
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            var v = View;
            v?.RaiseKeyPress(e);
            if (!e.Handled) grid.RaiseKeyPress(e);
            base.OnKeyPress(e);
            if (e.Handled || v == null || char.IsControl(e.KeyChar) || v.ActiveEditor != null) return;
            v.ShowEditor();
            if (v.ActiveEditor is TextEdit te && !te.Properties.ReadOnly)
            {
                te.EditValue = e.KeyChar.ToString(); te.IsModified = true; te.SelectionStart = 1;
                e.Handled = true;
            }
        }
        protected override bool ProcessDataGridViewKey(KeyEventArgs e)
        {
            var v = View;
            if (v != null && e.KeyCode == Keys.Enter && e.Modifiers == Keys.None && v.ActiveEditor == null)
            {
                if (v.IsGroupRow(v.FocusedRowHandle)) v.ToggleGroup(v.GetGroup(v.FocusedRowHandle));
                else if (v.OptionsNavigation.EnterMoveNextColumn) MoveColumn(1);
                else v.ShowEditor();
                return true;
            }
            return base.ProcessDataGridViewKey(e);
        }
        // Tab / Shift+Tab (in the grid or its in-place editor) moves between columns, past a row's end only with AutoMoveRowFocus,
        // and keeps the focus in the grid (Ctrl+Tab leaves it); Enter in the in-place editor is the editor's (its KeyDown ends the edit)
        protected override bool ProcessDialogKey(Keys keyData)
        {
            var v = View;
            if (v != null && (keyData & ~Keys.Shift) == Keys.Tab) { if (v.ActiveEditor == null || v.CloseEditor()) MoveColumn(keyData == Keys.Tab ? 1 : -1); return true; }
            if (v != null && keyData == Keys.Enter && v.ActiveEditor != null) return false;
            return base.ProcessDialogKey(keyData);
        }
        bool MoveColumn(int delta)
        {
            var v = View; if (v == null || CurrentCell == null) return false;
            int c = CurrentCell.ColumnIndex + delta, r = CurrentCell.RowIndex;
            if (c >= Columns.Count) { c = 0; r++; } else if (c < 0) { c = Columns.Count - 1; r--; }
            if (r < 0 || r >= RowCount || c < 0 || r != CurrentCell.RowIndex && !v.OptionsNavigation.AutoMoveRowFocus) return false;
            try { CurrentCell = this[c, r]; } catch (InvalidOperationException) { }
            return true;
        }

        // ---------------- in-place editor -----------------
        internal void PlaceEditor(BaseEdit editor)
        {
            if (CurrentCell == null) SyncCurrentCell();
            if (CurrentCell == null) return;
            var r = GetCellDisplayRectangle(CurrentCell.ColumnIndex, CurrentCell.RowIndex, false);
            editor.Bounds = r;
            Controls.Add(editor);
            editor.KeyDown += Editor_KeyDown;
            editor.Leave += Editor_Leave;
            editor.Focus();
            Invalidate();
        }
        internal void RemoveEditor(BaseEdit editor)
        {
            editor.KeyDown -= Editor_KeyDown;
            editor.Leave -= Editor_Leave;
            bool hadFocus = editor.ContainsFocus;
            // after a dialog (a seek form) Mono gives the focus back to a container of the grid rather than to the editor: the grid takes it
            for (var p = Parent; p != null && !hadFocus; p = p.Parent) hadFocus = p.Focused;
            Controls.Remove(editor);
            if (hadFocus && !IsDisposed) Focus();
            Invalidate();
        }
        /// <summary>Closes the cell editors of the grids on a control, as when they lose the focus.</summary>
        internal static void CloseEditors(Control parent)
        {
            foreach (Control c in parent.Controls) if (c is GridHost h) h.View?.CloseEditorCore(true); else CloseEditors(c);
        }
        void Editor_Leave(object sender, EventArgs e)
        {
            var v = View;
            if (v != null && v.ActiveEditor == sender) BeginInvoke((Action)(() => { if (v.ActiveEditor == sender && !((Control)sender).ContainsFocus) v.CloseEditorCore(true); }));
        }
        void Editor_KeyDown(object sender, KeyEventArgs e)
        {
            var v = View; if (v == null || e.Handled || e.Modifiers != Keys.None && e.KeyCode != Keys.Tab) return;
            bool popupOpen = sender is PopupBaseEdit pe && pe.IsPopupOpen;
            switch (e.KeyCode)
            {
                case Keys.Escape: if (popupOpen) return; v.HideEditor(); break;
                case Keys.Enter:
                    if (popupOpen || sender is MemoEdit) return;
                    if (!v.CloseEditor()) return;
                    if (v.OptionsNavigation.EnterMoveNextColumn) MoveColumn(1);
                    break;
                case Keys.Tab: if (!v.CloseEditor()) return; MoveColumn(e.Shift ? -1 : 1); break;
                case Keys.Up: case Keys.Down:
                    if (popupOpen || sender is MemoEdit) return;
                    if (!v.CloseEditor()) return;
                    v.MoveBy(e.KeyCode == Keys.Up ? -1 : 1); break;
                default: return;
            }
            e.Handled = true;
        }
    }
}
