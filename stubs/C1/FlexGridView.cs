// Stand-in for ComponentOne's C1FlexGrid (C1.Win.C1FlexGrid), which no package registry serves.
// How the grid shows itself and takes input: drawing the cells, scrolling, selecting with mouse and
// keys, sorting and moving columns from the header, editing a cell in a text box or list, clipboard.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using C1.Win.C1FlexGrid.Util.BaseControls;

namespace C1.Win.C1FlexGrid
{
    public partial class C1FlexGrid
    {
        private VScrollBar vbar;
        private HScrollBar hbar;
        private bool layoutDirty = true, syncing;
        /// <summary>The visible rows and columns that scroll, and the first of them shown.</summary>
        private List<int> scrollRows = new List<int>(), scrollCols = new List<int>();
        private int topPos, leftPos;
        private Control editor;
        private int editRow, editCol;
        private bool committing, selecting, dragging;
        private int resizeCol = -1, resizeStartX, resizeStartWidth, headerCol = -1;
        private Point headerDownAt;

        private void InitView()
        {
            vbar = new VScrollBar { Dock = DockStyle.Right, Visible = false };
            hbar = new HScrollBar { Dock = DockStyle.Bottom, Visible = false };
            vbar.ValueChanged += (s, e) => { if (!syncing) ScrollTo(vbar.Value, leftPos); };
            hbar.ValueChanged += (s, e) => { if (!syncing) ScrollTo(topPos, hbar.Value); };
            Controls.Add(vbar);
            Controls.Add(hbar);
        }

        /// <summary>The editor while a cell is being edited, else null.</summary>
        public Control Editor => editor;
        /// <summary>The first scrollable row shown.</summary>
        public int TopRow
        {
            get { UpdateLayout(); return topPos < scrollRows.Count ? scrollRows[topPos] : Math.Min(Rows.Fixed + Rows.Frozen, Rows.Count - 1); }
            set { UpdateLayout(); int k = scrollRows.FindIndex(r => r >= value); ScrollTo(k < 0 ? scrollRows.Count : k, leftPos); }
        }
        /// <summary>The last row shown, also when only part of it shows.</summary>
        public int BottomRow { get { var rows = RowLayout(); return rows.Count > 0 ? rows[rows.Count - 1].Item1 : -1; } }
        /// <summary>The column under the mouse, -1 where there is none.</summary>
        public int MouseCol { get; private set; } = -1;

        #region layout

        private Rectangle DataArea => new Rectangle(0, 0, ClientSize.Width - (vbar.Visible ? vbar.Width : 0), ClientSize.Height - (hbar.Visible ? hbar.Height : 0));
        private int RowSize(int r) => Rows[r].Visible ? Math.Max(Rows[r].Height, Rows.MinSize) : 0;
        private int ColSize(int c) => Cols[c].Visible ? Cols[c].Width : 0;

        private void UpdateLayout()
        {
            if (!layoutDirty) return;
            layoutDirty = false;
            int firstRow = Math.Min(Rows.Fixed + Rows.Frozen, Rows.Count), firstCol = Math.Min(Cols.Fixed + Cols.Frozen, Cols.Count);
            scrollRows = Enumerable.Range(firstRow, Rows.Count - firstRow).Where(r => Rows[r].Visible).ToList();
            scrollCols = Enumerable.Range(firstCol, Cols.Count - firstCol).Where(c => Cols[c].Visible).ToList();
            for (int pass = 0; pass < 2; pass++)
            {
                var area = DataArea;
                int fixedH = Enumerable.Range(0, firstRow).Sum(RowSize), fixedW = Enumerable.Range(0, firstCol).Sum(ColSize);
                int maxTop = LastStart(scrollRows, RowSize, area.Height - fixedH), maxLeft = LastStart(scrollCols, ColSize, area.Width - fixedW);
                syncing = true;
                vbar.Visible = maxTop > 0 && (scrollBars & ScrollBars.Vertical) != 0;
                hbar.Visible = maxLeft > 0 && (scrollBars & ScrollBars.Horizontal) != 0;
                topPos = Math.Max(0, Math.Min(topPos, maxTop));
                leftPos = Math.Max(0, Math.Min(leftPos, maxLeft));
                int page = Math.Max(1, (area.Height - fixedH) / Math.Max(1, Rows.DefaultSize));
                vbar.Minimum = hbar.Minimum = 0;
                vbar.LargeChange = page; vbar.Maximum = maxTop + page - 1; vbar.Value = topPos;
                hbar.LargeChange = 1; hbar.Maximum = maxLeft; hbar.Value = leftPos;
                syncing = false;
            }
        }

        /// <summary>The first position from which the rest fits in the space.</summary>
        private static int LastStart(List<int> items, Func<int, int> size, int space)
        {
            int k = items.Count;
            while (k > 0 && space - size(items[k - 1]) >= 0) space -= size(items[--k]);
            return k;
        }

        private void ScrollTo(int top, int left)
        {
            int oldTop = TopRow, oldLeft = leftPos;
            topPos = top; leftPos = left;
            layoutDirty = true;
            UpdateLayout();
            Invalidate();
            if (oldTop != TopRow || oldLeft != leftPos) AfterScroll?.Invoke(this, new RangeEventArgs());
        }

        /// <summary>The rows drawn, top down, as (row, y, height): fixed and frozen ones, then from TopRow on.</summary>
        // The layout is brought up to date before scrollRows/scrollCols are read, so a row or column
        // count lowered since the last paint is not drawn from the old lists.
        private List<Tuple<int, int, int>> RowLayout() { UpdateLayout(); return Layout(Math.Min(Rows.Fixed + Rows.Frozen, Rows.Count), scrollRows, topPos, RowSize, DataArea.Height, false); }
        private List<Tuple<int, int, int>> ColLayout() { UpdateLayout(); return Layout(Math.Min(Cols.Fixed + Cols.Frozen, Cols.Count), scrollCols, leftPos, ColSize, DataArea.Width, ExtendLastCol); }

        private List<Tuple<int, int, int>> Layout(int firstScroll, List<int> scroll, int start, Func<int, int> size, int space, bool extendLast)
        {
            UpdateLayout();
            var list = new List<Tuple<int, int, int>>();
            int pos = 0;
            for (int i = 0; i < firstScroll; i++)
                if (size(i) > 0) { list.Add(Tuple.Create(i, pos, size(i))); pos += size(i); }
            for (int k = start; k < scroll.Count && pos < space; k++) { list.Add(Tuple.Create(scroll[k], pos, size(scroll[k]))); pos += size(scroll[k]); }
            if (extendLast && list.Count > 0 && pos < space && (scroll.Count == 0 || list[list.Count - 1].Item1 == scroll[scroll.Count - 1]))
            {
                var last = list[list.Count - 1];
                list[list.Count - 1] = Tuple.Create(last.Item1, last.Item2, space - last.Item2);
            }
            return list;
        }

        private Rectangle CellRect(int r, int c)
        {
            var row = RowLayout().FirstOrDefault(t => t.Item1 == r);
            var col = ColLayout().FirstOrDefault(t => t.Item1 == c);
            return row == null || col == null ? Rectangle.Empty : new Rectangle(col.Item2, row.Item2, col.Item3, row.Item3);
        }

        /// <summary>The cell at a point; border is the column whose right edge is within 3 pixels.</summary>
        private void HitTest(Point p, out int r, out int c, out int border)
        {
            r = c = border = -1;
            if (!DataArea.Contains(p)) return;
            foreach (var t in RowLayout()) if (p.Y >= t.Item2 && p.Y < t.Item2 + t.Item3) r = t.Item1;
            foreach (var t in ColLayout())
            {
                if (p.X >= t.Item2 && p.X < t.Item2 + t.Item3) c = t.Item1;
                if (Math.Abs(p.X - (t.Item2 + t.Item3)) <= 3) border = t.Item1;
            }
        }

        /// <summary>Scrolls so that a cell shows.</summary>
        private void ShowCell(int r, int c)
        {
            UpdateLayout();
            int top = topPos, left = leftPos, k;
            if ((k = scrollRows.IndexOf(r)) >= 0)
            {
                if (k < top) top = k;
                int space = DataArea.Height - Enumerable.Range(0, Math.Min(Rows.Fixed + Rows.Frozen, Rows.Count)).Sum(RowSize);
                while (top < k && Enumerable.Range(top, k - top + 1).Sum(i => RowSize(scrollRows[i])) > space) top++;
            }
            if ((k = scrollCols.IndexOf(c)) >= 0)
            {
                if (k < left) left = k;
                int space = DataArea.Width - Enumerable.Range(0, Math.Min(Cols.Fixed + Cols.Frozen, Cols.Count)).Sum(ColSize);
                while (left < k && Enumerable.Range(left, k - left + 1).Sum(i => ColSize(scrollCols[i])) > space) left++;
            }
            if (top != topPos || left != leftPos) ScrollTo(top, left);
        }

        protected override void OnResize(EventArgs e)
        {
            layoutDirty = true;
            base.OnResize(e);
        }

        #endregion

        #region drawing

        /// <summary>The text a cell shows.</summary>
        internal string CellText(int r, int c) => this[r, c]?.ToString() ?? "";

        private bool IsFixed(int r, int c) => r < Rows.Fixed || c < Cols.Fixed;
        private bool IsCheckCell(int r, int c) => !IsFixed(r, c) && (Cols[c].DataType == typeof(bool) || this[r, c] is bool);

        /// <summary>A style setting from the cell's own style, else its row's, its column's, then the base style.</summary>
        private T StyleValue<T>(int r, int c, Func<CellStyle, T> get, Func<T, bool> isSet)
        {
            foreach (var s in new[] { GetCellStyle(r, c), Rows[r].Style, Cols[c].Style, IsFixed(r, c) ? Styles.Fixed : Styles.Normal })
                if (s != null && isSet(get(s))) return get(s);
            return default(T);
        }
        private Font CellFont(int r, int c) => StyleValue(r, c, s => s.Font, f => f != null) ?? Font;

        private bool IsHighlighted(int r, int c)
        {
            if (IsFixed(r, c) || HighLight == HighLightEnum.Never || (HighLight == HighLightEnum.WithFocus && !ContainsFocus)) return false;
            if (SelectionMode != SelectionModeEnum.Default) return Rows[r].selected;
            return Selection.Contains(r, c) && !(r == row && c == col);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (!redraw || updating > 0) return;
            var g = e.Graphics;
            g.Clear(BackColor);
            var rows = RowLayout();
            var cols = ColLayout();
            foreach (var rt in rows)
            {
                int r = rt.Item1;
                // Cells merge only sideways along a row in this stub. C1FlexGrid also merges cells
                // down a column whose own AllowMerging is set, and this stub's columns have no
                // such setting.
                bool merge = Rows[r].AllowMerging && (allowMerging == AllowMergingEnum.All || allowMerging == AllowMergingEnum.Spill
                    || (allowMerging == AllowMergingEnum.FixedOnly && r < Rows.Fixed));
                for (int k = 0; k < cols.Count; k++)
                {
                    int c = cols[k].Item1, x = cols[k].Item2, w = cols[k].Item3;
                    string text = CellText(r, c);
                    // a merging row draws equal neighbours as one cell; Spill lets text run on over empty ones
                    while (merge && text.Length > 0 && k + 1 < cols.Count && IsFixed(r, c) == IsFixed(r, cols[k + 1].Item1)
                        && CellText(r, cols[k + 1].Item1) == (allowMerging == AllowMergingEnum.Spill ? "" : text))
                        w += cols[++k].Item3;
                    DrawCell(g, r, c, new Rectangle(x, rt.Item2, w, rt.Item3), text);
                }
            }
            if (FocusRect != FocusRectEnum.None && SelectionMode == SelectionModeEnum.Default && editor == null && row >= 0 && col >= 0 && Focused)
            {
                var rc = CellRect(row, col);
                if (!rc.IsEmpty) ControlPaint.DrawFocusRectangle(g, new Rectangle(rc.X + 1, rc.Y + 1, rc.Width - 3, rc.Height - 3));
            }
            if (BorderStyle != BorderStyleEnum.None) ControlPaint.DrawBorder(g, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
        }

        private void DrawCell(Graphics g, int r, int c, Rectangle rc, string text)
        {
            bool isFixed = IsFixed(r, c), high = IsHighlighted(r, c);
            Color back = high ? Styles.Highlight.BackColor : StyleValue(r, c, s => s.BackColor, x => !x.IsEmpty);
            Color fore = high ? Styles.Highlight.ForeColor : StyleValue(r, c, s => s.ForeColor, x => !x.IsEmpty);
            Color line = StyleValue(r, c, s => s.Border.Color, x => !x.IsEmpty);
            if (back.IsEmpty) back = isFixed ? SystemColors.Control : BackColor;
            if (fore.IsEmpty) fore = ForeColor;
            if (line.IsEmpty) line = isFixed ? SystemColors.ControlDark : Color.LightGray;
            using (var b = new SolidBrush(back)) g.FillRectangle(b, rc);
            using (var p = new Pen(line))
            {
                g.DrawLine(p, rc.Right - 1, rc.Top, rc.Right - 1, rc.Bottom - 1);
                g.DrawLine(p, rc.Left, rc.Bottom - 1, rc.Right - 1, rc.Bottom - 1);
            }
            if (IsCheckCell(r, c))
            {
                var box = new Rectangle(rc.X + (rc.Width - 13) / 2, rc.Y + (rc.Height - 13) / 2, 13, 13);
                ControlPaint.DrawCheckBox(g, box, (this[r, c] is bool on && on ? ButtonState.Checked : ButtonState.Normal) | ButtonState.Flat);
                return;
            }
            if (text.Length == 0) return;
            var align = StyleValue(r, c, s => s.align, a => a.HasValue) ?? (isFixed ? (r < Rows.Fixed && Cols[c].TextAlignFixed != TextAlignEnum.GeneralCenter ? Cols[c].TextAlignFixed : Rows[r].TextAlignFixed) : Cols[c].TextAlign);
            var flags = TextFormatFlags.NoPrefix | (StyleValue(r, c, s => s.wrap, w => w.HasValue) == true ? TextFormatFlags.WordBreak : TextFormatFlags.SingleLine);
            switch (align)
            {
                case TextAlignEnum.LeftCenter: flags |= TextFormatFlags.Left | TextFormatFlags.VerticalCenter; break;
                case TextAlignEnum.LeftBottom: flags |= TextFormatFlags.Left | TextFormatFlags.Bottom; break;
                case TextAlignEnum.CenterCenter: flags |= TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter; break;
                case TextAlignEnum.CenterBottom: flags |= TextFormatFlags.HorizontalCenter | TextFormatFlags.Bottom; break;
                case TextAlignEnum.RightCenter: flags |= TextFormatFlags.Right | TextFormatFlags.VerticalCenter; break;
                case TextAlignEnum.RightBottom: flags |= TextFormatFlags.Right | TextFormatFlags.Bottom; break;
                default: // general: numbers to the right, the rest to the left
                    object v = this[r, c];
                    flags |= TextFormatFlags.VerticalCenter | (v is double || v is int || v is float || v is decimal || v is long ? TextFormatFlags.Right : TextFormatFlags.Left);
                    break;
            }
            TextRenderer.DrawText(g, text, CellFont(r, c), Rectangle.Inflate(rc, -2, -1), fore, flags);
        }

        #endregion

        #region mouse

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            if (editor != null) { FinishEditing(false); if (editor != null) return; }
            HitTest(e.Location, out int r, out int c, out int border);
            if (r < 0 && AllowAddNew && e.Y > RowLayout().Select(t => t.Item2 + t.Item3).DefaultIfEmpty(0).Max() && e.Y < DataArea.Height && BottomRow == Rows.Count - 1)
            {
                Rows.Add();
                Select(Rows.Count - 1, Math.Max(col, Cols.Fixed));
                return;
            }
            if (r < 0 || c < 0) return;
            if (r < Rows.Fixed)
            {
                if (border >= 0 && AllowResizing != AllowResizingEnum.None) { resizeCol = border; resizeStartX = e.X; resizeStartWidth = Cols[border].Width; }
                else if (e.Button == MouseButtons.Left) { headerCol = c; headerDownAt = e.Location; }
                return;
            }
            if (e.Button != MouseButtons.Left && Selection.Contains(r, c)) return;
            if ((ModifierKeys & Keys.Shift) != 0 && e.Button == MouseButtons.Left) Select(row, col, r, c);
            else if ((ModifierKeys & Keys.Control) != 0 && SelectionMode == SelectionModeEnum.ListBox)
            {
                Rows[r].selected = !Rows[r].selected;
                this.row = rowSel = r; this.col = colSel = c;
                Invalidate();
                RowColChange?.Invoke(this, EventArgs.Empty);
                SelChange?.Invoke(this, EventArgs.Empty);
            }
            else
            {
                bool wasCursor = r == row && c == col;
                Select(r, c);
                if (IsCheckCell(r, c) && e.Button == MouseButtons.Left && (wasCursor || e.Clicks == 1)) ToggleCheck(r, c);
            }
            selecting = e.Button == MouseButtons.Left;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            HitTest(e.Location, out int r, out int c, out int border);
            MouseCol = c;
            if (resizeCol >= 0) { Cols[resizeCol].Width = Math.Max(4, resizeStartWidth + e.X - resizeStartX); return; }
            if (headerCol >= 0 && !dragging && Math.Abs(e.X - headerDownAt.X) > 4 && AllowDragging != AllowDraggingEnum.None && Cols[headerCol].AllowDragging)
                dragging = true;
            if (selecting && r >= Rows.Fixed && c >= 0 && (r != rowSel || c != colSel)) Select(row, col, r, c, true);
            Cursor = dragging ? Cursors.Hand : (r >= 0 && r < Rows.Fixed && border >= 0 && AllowResizing != AllowResizingEnum.None) ? Cursors.VSplit : Cursors.Default;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            HitTest(e.Location, out int r, out int c, out _);
            if (headerCol >= 0 && dragging)
            {
                if (c >= 0 && c != headerCol && Cols[c].AllowDragging)
                {
                    Cols.Move(headerCol, c);
                    AfterDragColumn?.Invoke(this, new DragRowColEventArgs());
                }
            }
            else if (headerCol >= 0 && c == headerCol && AllowSorting != AllowSortingEnum.None)
                UserSort(c);
            resizeCol = headerCol = -1;
            selecting = dragging = false;
            Cursor = Cursors.Default;
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            HitTest(e.Location, out int r, out int c, out _);
            if (r == row && c == col && !IsCheckCell(r, c)) StartEditing();
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            ScrollTo(Math.Max(0, topPos - e.Delta / 40), leftPos);
        }

        protected override void OnMouseLeave(EventArgs e) { base.OnMouseLeave(e); MouseCol = -1; }
        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); Invalidate(); }
        protected override void OnLostFocus(EventArgs e) { base.OnLostFocus(e); Invalidate(); }

        /// <summary>A click on a column header: sorts on it, the other way round when it is sorted already.</summary>
        private void UserSort(int c)
        {
            var order = SortColumn == Cols[c] && Cols[c].Sort == SortFlags.Ascending ? SortFlags.Descending : SortFlags.Ascending;
            var e = new SortColEventArgs(c);
            BeforeSort?.Invoke(this, e);
            if (e.Cancel) return;
            Sort(order, c);
            AfterSort?.Invoke(this, e);
        }

        #endregion

        #region keys

        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up: case Keys.Down: case Keys.Left: case Keys.Right:
                case Keys.PageUp: case Keys.PageDown: case Keys.Home: case Keys.End: case Keys.Enter:
                    return true;
                case Keys.Tab:
                    return KeyActionTab == KeyActionEnum.MoveAcross;
            }
            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled || Rows.Count == 0 || Cols.Count == 0) return;
            int r = row, c = col;
            switch (e.KeyCode)
            {
                case Keys.Up: r = Step(Rows, r, -1); break;
                case Keys.Down: case Keys.Enter:
                    if (r == Rows.Count - 1 && AllowAddNew && e.KeyCode == Keys.Down) Rows.Add();
                    r = Step(Rows, r, 1); break;
                case Keys.Left: c = Step(Cols, c, -1); break;
                case Keys.Right: c = Step(Cols, c, 1); break;
                case Keys.Tab:
                    c = Step(Cols, c, e.Shift ? -1 : 1);
                    if (c == col) { r = Step(Rows, r, e.Shift ? -1 : 1); c = e.Shift ? Cols.Count - 1 : Cols.Fixed; }
                    break;
                case Keys.PageUp: case Keys.PageDown:
                    for (int i = 0; i < Math.Max(1, vbar.LargeChange); i++) r = Step(Rows, r, e.KeyCode == Keys.PageUp ? -1 : 1);
                    break;
                case Keys.Home: if (e.Control) r = Step(Rows, Rows.Fixed - 1, 1); else c = Step(Cols, Cols.Fixed - 1, 1); break;
                case Keys.End: if (e.Control) r = Step(Rows, Rows.Count, -1); else c = Step(Cols, Cols.Count, -1); break;
                case Keys.F2: StartEditing(); e.Handled = true; return;
                case Keys.Space: if (IsCheckCell(r, c)) ToggleCheck(r, c); e.Handled = true; return;
                case Keys.Delete: if (AllowDelete) DeleteSelectedRows(); e.Handled = true; return;
                // This stub handles only Ctrl+C and Ctrl+V. C1FlexGrid's AutoClipboard also
                // handles Ctrl+X and the Insert-key forms of copy, cut and paste.
                case Keys.C: if (e.Control && AutoClipboard) { CopySelection(); e.Handled = true; } return;
                case Keys.V: if (e.Control && AutoClipboard) { Paste(); e.Handled = true; } return;
                default: return;
            }
            e.Handled = true;
            if (e.Shift && e.KeyCode != Keys.Tab) Select(row, col, r, c);
            else Select(r, c);
        }

        /// <summary>The next visible scrollable row or column in a direction; where there is none, the one given.</summary>
        private static int Step<T>(RowColCollection<T> items, int from, int dir) where T : RowCol
        {
            for (int i = from + dir; i >= items.Fixed && i < items.Count; i += dir)
                if (items[i].Visible) return i;
            return Math.Max(items.Fixed, Math.Min(from, items.Count - 1));
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (!e.Handled && !char.IsControl(e.KeyChar) && e.KeyChar != ' ') { StartEditing(e.KeyChar.ToString()); e.Handled = true; }
        }

        private void DeleteSelectedRows()
        {
            var rows = Rows.Selected;
            if (rows.Count == 0) rows = new[] { Rows[row] };
            foreach (var r in rows.OrderByDescending(x => x.Index))
            {
                var e = new RowColEventArgs(r.Index, -1);
                BeforeDeleteRow?.Invoke(this, e);
                if (!e.Cancel && r.Index >= 0 && r.Index < Rows.Count && Rows[r.Index] == r) Rows.Remove(r.Index);
            }
            Select(Math.Max(Rows.Fixed, Math.Min(row, Rows.Count - 1)), col);
        }

        private void CopySelection()
        {
            var sel = Selection;
            var text = new StringBuilder();
            for (int r = sel.r1; r <= sel.r2; r++)
            {
                if (!Rows[r].Visible) continue;
                var cells = Enumerable.Range(sel.c1, sel.c2 - sel.c1 + 1).Where(c => Cols[c].Visible).Select(c => CellText(r, c));
                text.Append(string.Join(ClipSeparators.Substring(0, 1), cells)).Append(ClipSeparators.Length > 1 ? ClipSeparators.Substring(1, 1) : "\n");
            }
            if (text.Length > 0) Clipboard.SetText(text.ToString());
        }

        /// <summary>Writes clipboard text into the editable cells from the cursor on.</summary>
        private void Paste()
        {
            if (!Clipboard.ContainsText()) return;
            char colSep = ClipSeparators[0], rowSep = ClipSeparators.Length > 1 ? ClipSeparators[1] : '\n';
            string[] lines = Clipboard.GetText().TrimEnd('\r', '\n').Split(rowSep);
            for (int i = 0; i < lines.Length && row + i < Rows.Count; i++)
            {
                string[] cells = lines[i].Trim('\r', '\n').Split(colSep);
                for (int j = 0; j < cells.Length && col + j < Cols.Count; j++)
                    if (CanEdit(row + i, col + j)) this[row + i, col + j] = cells[j];
            }
        }

        #endregion

        #region editing

        private bool CanEdit(int r, int c) => AllowEditing && r >= Rows.Fixed && c >= Cols.Fixed && r < Rows.Count && c < Cols.Count
            && Cols[c].AllowEditing && Rows[r].AllowEditing;

        /// <summary>Flips a check box cell, raising BeforeEdit, then CellChecked and AfterEdit with the new value in place.</summary>
        private void ToggleCheck(int r, int c)
        {
            if (!CanEdit(r, c)) return;
            var e = new RowColEventArgs(r, c);
            BeforeEdit?.Invoke(this, e);
            if (e.Cancel) return;
            this[r, c] = !(this[r, c] is bool on && on);
            CellChecked?.Invoke(this, new RowColEventArgs(r, c));
            AfterEdit?.Invoke(this, new RowColEventArgs(r, c));
        }

        /// <summary>Opens the editor on the cursor cell, after BeforeEdit (which may cancel or set ComboList);
        /// typed is the key that started it.</summary>
        private void StartEditing(string typed = null)
        {
            // This stub always edits the cursor cell, and its StartEditing is private.
            // C1FlexGrid's StartEditing is public and can be given the row and column to edit.
            int r = row, c = col;
            if (editor != null || !CanEdit(r, c)) return;
            if (IsCheckCell(r, c)) { ToggleCheck(r, c); return; }
            var e = new RowColEventArgs(r, c);
            BeforeEdit?.Invoke(this, e);
            if (e.Cancel) return;
            string list = !string.IsNullOrEmpty(ComboList) ? ComboList : Cols[c].ComboList ?? "";
            // This stub draws no cell button for a "..." list and raises CellButtonClick where
            // editing would otherwise start: F2, a double click or a typed key. C1FlexGrid shows
            // an ellipsis button in the cell and raises CellButtonClick when that button is
            // clicked.
            if (list == "...") { CellButtonClick?.Invoke(this, new RowColEventArgs(r, c)); return; }
            ShowCell(r, c);
            string text = CellText(r, c);
            Control ed;
            if (list.Length > 0)
            {
                bool typeIn = list.StartsWith("|");
                var cb = new ComboBox { DropDownStyle = typeIn ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList };
                cb.Items.AddRange((typeIn ? list.Substring(1) : list).Split('|'));
                if (typeIn) cb.Text = typed ?? text; else cb.SelectedIndex = cb.Items.IndexOf(text);
                ed = cb;
            }
            else
                ed = new TextBox { Text = typed ?? text, BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle };
            editRow = r; editCol = c;
            ed.Font = CellFont(r, c);
            ed.Bounds = CellRect(r, c);
            ed.KeyDown += EditorKeyDown;
            ed.Leave += (s, a) => { if (editor == s) FinishEditing(false); };
            editor = ed;
            Controls.Add(ed);
            ed.Focus();
            if (ed is TextBox tb) { if (typed != null) tb.SelectionStart = tb.Text.Length; else tb.SelectAll(); }
            else if (ed is ComboBox cbt && typed != null && cbt.DropDownStyle == ComboBoxStyle.DropDown) cbt.SelectionStart = cbt.Text.Length;
        }

        private void EditorKeyDown(object sender, KeyEventArgs e)
        {
            bool list = sender is ComboBox cb && cb.DroppedDown;
            if (e.KeyCode == Keys.Escape) { FinishEditing(true); Focus(); e.Handled = true; }
            else if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Tab || (!list && sender is TextBox && (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)))
            {
                e.Handled = e.SuppressKeyPress = true;
                FinishEditing(false);
                if (editor != null) return;
                Focus();
                if (e.KeyCode != Keys.Enter) OnKeyDown(new KeyEventArgs(e.KeyData));
            }
        }

        /// <summary>Closes the editor: cancel drops its text; otherwise ValidateEdit may refuse the text
        /// (e.Cancel keeps the editor open), then the cell takes it and AfterEdit follows.</summary>
        public void FinishEditing(bool cancel)
        {
            if (editor == null) return;
            if (committing || cancel) { if (cancel) CloseEditor(); return; }
            committing = true;
            try
            {
                int r = editRow, c = editCol;
                var v = new ValidateEditEventArgs(r, c);
                ValidateEdit?.Invoke(this, v);
                if (editor == null) return;
                if (v.Cancel) { editor.Focus(); return; }
                string text = editor.Text;
                CloseEditor();
                this[r, c] = text;
                AfterEdit?.Invoke(this, new RowColEventArgs(r, c));
            }
            finally { committing = false; }
        }

        private void CloseEditor()
        {
            var ed = editor;
            bool hadFocus = ed.ContainsFocus;
            editor = null;
            Controls.Remove(ed);
            // disposed once its own events (Leave, KeyDown) have returned
            if (IsHandleCreated) BeginInvoke((Action)ed.Dispose); else ed.Dispose();
            if (hadFocus) Focus();
            Invalidate();
        }

        #endregion
    }
}
