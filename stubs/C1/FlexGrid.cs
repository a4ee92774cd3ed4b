// Stand-in for ComponentOne's C1FlexGrid (C1.Win.C1FlexGrid), which no package registry serves.
// The grid's model: a table of cell values in which the fixed rows and columns are cells too,
// with rows, columns, styles, selection, sorting and the settings the forms make.
// Drawing and input are in FlexGridView.cs, files in FlexGridFiles.cs. Only what the program calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid.Util.BaseControls;

namespace C1.Win.C1FlexGrid
{
    public partial class C1FlexGrid : Control, ISupportInitialize
    {
        private int row, col, rowSel, colSel;
        private bool redraw = true;
        private int updating;
        private string columnInfo, styleInfo;

        public C1FlexGrid()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint
                | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            Styles = new CellStyleCollection(this);
            Rows = new RowCollection(this) { Count = 50, Fixed = 1 };
            Cols = new ColumnCollection(this) { Count = 10, Fixed = 1 };
            BackColor = SystemColors.Window;
            InitView();
            Select(1, 1);
        }

        public RowCollection Rows { get; }
        public ColumnCollection Cols { get; }
        public CellStyleCollection Styles { get; }
        public ColumnPickerInfo ColumnPickerInfo { get; } = new ColumnPickerInfo();

        public bool AllowEditing { get; set; } = true;
        public bool AllowDelete { get; set; }
        public bool AllowAddNew { get; set; }
        public AllowSortingEnum AllowSorting { get; set; } = AllowSortingEnum.Default;
        public AllowDraggingEnum AllowDragging { get; set; } = AllowDraggingEnum.Columns;
        public AllowResizingEnum AllowResizing { get; set; } = AllowResizingEnum.Columns;
        public AllowMergingEnum AllowMerging { get => allowMerging; set { allowMerging = value; Invalidate(); } }
        private AllowMergingEnum allowMerging;
        public SelectionModeEnum SelectionMode { get; set; }
        public HighLightEnum HighLight { get; set; } = HighLightEnum.Always;
        public FocusRectEnum FocusRect { get; set; } = FocusRectEnum.Light;
        public KeyActionEnum KeyActionTab { get; set; }
        public AutoSearchEnum AutoSearch { get; set; }
        public ScrollFlags ScrollOptions { get; set; }
        public ScrollBars ScrollBars { get => scrollBars; set { scrollBars = value; Changed(); } }
        private ScrollBars scrollBars = ScrollBars.Both;
        public BorderStyleEnum BorderStyle { get; set; } = BorderStyleEnum.FixedSingle;
        /// <summary>Ctrl+C copies the selection as tab-separated text, Ctrl+V pastes such text from the cursor.</summary>
        public bool AutoClipboard { get; set; }
        public bool AutoResize { get; set; }
        /// <summary>The last column is drawn wide enough to reach the right edge.</summary>
        public bool ExtendLastCol { get; set; }
        public bool UseCompatibleTextRendering { get; set; }
        /// <summary>Choices for the cell editor: "a|b|c" a list, a leading "|" lets the user type too,
        /// "..." a button that raises CellButtonClick. Empty: the column's ComboList, else a text box.</summary>
        public string ComboList { get; set; } = "";
        /// <summary>Column then row separator of clipboard text and of FileFormatEnum.TextCustom.</summary>
        public string ClipSeparators { get; set; } = "\t\n";

        /// <summary>The designer's column list: "count,fixed,frozen,...,Columns:i{Width:w;Caption:"c";
        /// AllowEditing:b;AllowDragging:b;Style:"...";}\t...".</summary>
        public string ColumnInfo
        {
            get => columnInfo;
            set
            {
                columnInfo = value;
                int p = (value ?? "").IndexOf("Columns:", StringComparison.Ordinal);
                if (p < 0) return;
                string[] head = value.Substring(0, p).Split(',');
                if (int.TryParse(head[0], out int n)) Cols.Count = n;
                if (head.Length > 1 && int.TryParse(head[1], out n)) Cols.Fixed = n;
                if (head.Length > 2 && int.TryParse(head[2], out n)) Cols.Frozen = n;
                foreach (string entry in value.Substring(p + 8).Split('\t'))
                {
                    int b = entry.IndexOf('{');
                    if (b <= 0 || !int.TryParse(entry.Substring(0, b), out int i) || i >= Cols.Count) continue;
                    var c = Cols[i];
                    foreach (var kv in SplitPairs(entry.Substring(b + 1).TrimEnd('}')))
                        switch (kv.Key)
                        {
                            case "Width": c.Width = int.Parse(kv.Value, CultureInfo.InvariantCulture); break;
                            case "Caption": c.Caption = kv.Value; break;
                            case "AllowEditing": c.AllowEditing = bool.Parse(kv.Value); break;
                            case "AllowDragging": c.AllowDragging = bool.Parse(kv.Value); break;
                            case "TextAlign": c.TextAlign = (TextAlignEnum)Enum.Parse(typeof(TextAlignEnum), kv.Value); break;
                            case "Style": var s = new CellStyle("Col" + i); s.Parse(kv.Value); c.Style = s; break;
                        }
                }
            }
        }

        /// <summary>The designer's style list, "Name{Key:Value;...}" separated by tabs.</summary>
        public string StyleInfo { get => styleInfo; set { styleInfo = value; Styles.Parse(value); } }

        /// <summary>Splits "Key:Value;Key:"quoted; value";" into pairs.</summary>
        internal static IEnumerable<KeyValuePair<string, string>> SplitPairs(string s)
        {
            int i = 0;
            while (i < s.Length)
            {
                int colon = s.IndexOf(':', i);
                if (colon < 0) yield break;
                string key = s.Substring(i, colon - i).Trim();
                int end;
                string val;
                if (colon + 1 < s.Length && s[colon + 1] == '"')
                {
                    end = s.IndexOf('"', colon + 2);
                    if (end < 0) end = s.Length;
                    val = s.Substring(colon + 2, end - colon - 2);
                    end = s.IndexOf(';', Math.Min(end, s.Length - 1));
                }
                else
                {
                    end = s.IndexOf(';', colon);
                    val = s.Substring(colon + 1, (end < 0 ? s.Length : end) - colon - 1);
                }
                yield return new KeyValuePair<string, string>(key, val);
                if (end < 0) yield break;
                i = end + 1;
            }
        }

        #region cells

        /// <summary>The value of a cell, fixed cells included; null when empty.</summary>
        public object this[int row, int col]
        {
            get => Slots.Get(Rows[row].data, Cols[col].slot);
            set
            {
                var c = Cols[col];
                Slots.Set(ref Rows[row].data, c.slot, ConvertTo(value, c.DataType));
                Invalidate();
                CellChanged?.Invoke(this, new RowColEventArgs(row, col));
            }
        }

        /// <summary>A value converted to the column's DataType where it can be; as it is otherwise.</summary>
        private static object ConvertTo(object value, Type type)
        {
            if (value == null || type == null || type.IsInstanceOfType(value)) return value;
            if (value is string s && s.Trim() == "") return null;
            try { return Convert.ChangeType(value, type, CultureInfo.CurrentCulture); }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException) { return value; }
        }

        public void SetUserData(int row, int col, object data) => Slots.Set(ref Rows[row].userData, Cols[col].slot, data);
        public object GetUserData(int row, int col) => Slots.Get(Rows[row].userData, Cols[col].slot);

        public void SetCellStyle(int row, int col, CellStyle style)
        {
            Slots.Set(ref Rows[row].styles, Cols[col].slot, style);
            Invalidate();
        }
        /// <summary>Gives a cell the style of that name (none where there is no such style).</summary>
        public void SetCellStyle(int row, int col, string styleName) => SetCellStyle(row, col, Styles[styleName]);
        private CellStyle GetCellStyle(int row, int col) => Slots.Get(Rows[row].styles, Cols[col].slot);

        /// <summary>Empties every cell and drops the cell styles; rows, columns and their settings stay.</summary>
        public void Clear()
        {
            FinishEditing(true);
            foreach (var r in Rows) r.Clear(ClearFlags.All);
        }

        #endregion

        #region selection

        /// <summary>The cursor cell.</summary>
        public int Row { get => row; set => Select(value, col); }
        public int Col { get => col; set => Select(row, value); }
        /// <summary>The other corner of the selection.</summary>
        public int RowSel { get => rowSel; set => Select(row, col, value, colSel); }
        public int ColSel { get => colSel; set => Select(row, col, rowSel, value); }
        public CellRange Selection => new CellRange(Math.Min(row, rowSel), Math.Min(col, colSel), Math.Max(row, rowSel), Math.Max(col, colSel));

        public void Select(int row, int col) => Select(row, col, row, col, true);
        public void Select(int row, int col, int rowSel, int colSel) => Select(row, col, rowSel, colSel, true);

        /// <summary>Moves the cursor to (row, col) and the other corner to (rowSel, colSel); rows in
        /// between are the selected rows. Raises RowColChange and SelChange where these change.</summary>
        public void Select(int row, int col, int rowSel, int colSel, bool show)
        {
            if (editor != null) FinishEditing(false);
            bool cursorMoved = row != this.row || col != this.col;
            bool changed = cursorMoved || rowSel != this.rowSel || colSel != this.colSel;
            this.row = row; this.col = col; this.rowSel = rowSel; this.colSel = colSel;
            int top = Math.Min(row, rowSel), bottom = Math.Max(row, rowSel);
            foreach (var r in Rows) r.selected = r.index >= top && r.index <= bottom && r.index >= Rows.Fixed;
            if (show) ShowCell(rowSel >= 0 ? rowSel : row, colSel >= 0 ? colSel : col);
            Invalidate();
            if (cursorMoved) RowColChange?.Invoke(this, EventArgs.Empty);
            if (changed)
            {
                SelChange?.Invoke(this, EventArgs.Empty);
                AfterSelChange?.Invoke(this, new RangeEventArgs());
            }
        }

        /// <summary>Called after rows or columns change: keeps the cursor inside the grid and redraws.</summary>
        internal void Changed()
        {
            layoutDirty = true;
            if (Rows == null || Cols == null) return;
            row = Math.Min(row, Rows.Count - 1); rowSel = Math.Min(rowSel, Rows.Count - 1);
            col = Math.Min(col, Cols.Count - 1); colSel = Math.Min(colSel, Cols.Count - 1);
            Invalidate();
        }

        #endregion

        #region sorting

        /// <summary>The column the grid was last sorted on, or null.</summary>
        public Column SortColumn { get; private set; }

        /// <summary>Sorts the rows below the fixed and frozen ones on a column, keeping the order of equal values.
        /// UseColSort takes the direction from the column's Sort.</summary>
        public void Sort(SortFlags order, int col)
        {
            var c = Cols[col];
            if ((order & SortFlags.UseColSort) != 0) order = c.Sort == SortFlags.None ? SortFlags.Ascending : c.Sort;
            int first = Math.Min(Rows.Fixed + Rows.Frozen, Rows.Count);
            var rows = Rows.list.GetRange(first, Rows.Count - first);
            var sorted = (order & SortFlags.Descending) != 0
                ? rows.OrderByDescending(r => Slots.Get(r.data, c.slot), ValueComparer.Instance).ToList()
                : rows.OrderBy(r => Slots.Get(r.data, c.slot), ValueComparer.Instance).ToList();
            Rows.list.RemoveRange(first, sorted.Count);
            Rows.list.InsertRange(first, sorted);
            c.Sort = order & (SortFlags.Ascending | SortFlags.Descending);
            SortColumn = c;
            Rows.Renumber();
        }

        /// <summary>Empty first, numbers by value, the rest as text ignoring case.</summary>
        private class ValueComparer : IComparer<object>
        {
            internal static readonly ValueComparer Instance = new ValueComparer();
            public int Compare(object a, object b)
            {
                if (a == null || b == null) return a == null ? (b == null ? 0 : -1) : 1;
                if (IsNumber(a) && IsNumber(b)) return Convert.ToDouble(a).CompareTo(Convert.ToDouble(b));
                if (a.GetType() == b.GetType() && a is IComparable ca && !(a is string)) return ca.CompareTo(b);
                return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCultureIgnoreCase);
            }
            private static bool IsNumber(object o) => o is double || o is float || o is int || o is long || o is short || o is decimal || o is byte;
        }

        #endregion

        #region sizes and updates

        /// <summary>When false the grid is not drawn; setting it back to true redraws it.</summary>
        public bool Redraw { get => redraw; set { redraw = value; if (value) Invalidate(); } }
        public void BeginUpdate() => updating++;
        public void EndUpdate() { if (updating > 0) updating--; Invalidate(); }

        /// <summary>Sets every column as wide as its widest text (of the first 1000 scrollable rows, to stay quick).</summary>
        public void AutoSizeCols()
        {
            for (int c = 0; c < Cols.Count; c++) AutoSizeCol(c);
        }

        /// <summary>Sets every row as high as its tallest text.</summary>
        public void AutoSizeRows()
        {
            for (int r = 0; r < Rows.Count; r++) AutoSizeRow(r);
        }

        // Text is measured on the screen's Graphics, not CreateGraphics, which makes the grid's
        // window: under Mono a window made before its parent's (a hidden grid on a tab not yet
        // shown) stays outside the parent, so the grid is never drawn once shown.
        public void AutoSizeCol(int col)
        {
            using (var g = Graphics.FromHwnd(IntPtr.Zero))
            {
                int width = 0, last = Math.Min(Rows.Count, Rows.Fixed + 1000);
                for (int r = 0; r < last; r++)
                {
                    string text = CellText(r, col);
                    if (text.Length > 0) width = Math.Max(width, TextRenderer.MeasureText(g, text, CellFont(r, col)).Width);
                }
                if (width > 0) Cols[col].Width = width + 8;
            }
        }

        /// <summary>Sets a row as high as its tallest text, wrapped to the column widths.</summary>
        public void AutoSizeRow(int row)
        {
            using (var g = Graphics.FromHwnd(IntPtr.Zero))
            {
                int height = Rows.DefaultSize;
                for (int c = 0; c < Cols.Count; c++)
                {
                    string text = CellText(row, c);
                    if (text.Length == 0 || !Cols[c].Visible) continue;
                    var size = TextRenderer.MeasureText(g, text, CellFont(row, c), new Size(Cols[c].Width - 4, 0), TextFormatFlags.WordBreak);
                    height = Math.Max(height, size.Height + 4);
                }
                Rows[row].Height = height;
            }
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() => Changed();

        #endregion

        #region events

        public event RowColEventHandler BeforeEdit;
        public event RowColEventHandler AfterEdit;
        public event ValidateEditEventHandler ValidateEdit;
        public event RowColEventHandler CellButtonClick;
        public event RowColEventHandler CellChecked;
        /// <summary>Raised whenever a cell's value is set, by the user or by code.</summary>
        public event RowColEventHandler CellChanged;
        public event RowColEventHandler BeforeDeleteRow;
        public event DragRowColEventHandler AfterDragColumn;
        public event SortColEventHandler BeforeSort;
        public event SortColEventHandler AfterSort;
        public event RangeEventHandler AfterSelChange;
        public event RangeEventHandler AfterScroll;
        /// <summary>The cursor cell moved.</summary>
        public event EventHandler RowColChange;
        /// <summary>The selection changed.</summary>
        public event EventHandler SelChange;

        #endregion
    }
}
