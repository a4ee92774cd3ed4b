// Stand-in for ComponentOne's C1FlexGrid (C1.Win.C1FlexGrid), which no package registry serves.
// Types around the grid: enums, event arguments, styles, ranges, rows, columns and their collections.
// Only the members the program calls are here, written from those callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

namespace C1.Win.C1FlexGrid
{
    public enum AllowDraggingEnum { None, Columns }
    public enum AllowSortingEnum { None, Default }
    public enum AllowMergingEnum { None, FixedOnly, Spill, All }
    public enum AllowResizingEnum { None, Columns, Both }
    public enum AutoSearchEnum { None, FromTop }
    public enum SelectionModeEnum { Default, Row, ListBox }
    public enum FocusRectEnum { None, Light }
    public enum HighLightEnum { Never, Always, WithFocus }
    public enum KeyActionEnum { None, MoveAcross }
    /// <summary>General: text to the left, numbers to the right.</summary>
    public enum TextAlignEnum { LeftCenter, LeftBottom, CenterCenter, CenterBottom, RightCenter, RightBottom, GeneralCenter }
    public enum FileFormatEnum { TextComma, TextTab, TextCustom }
    public enum ClearFlags { Style, All }
    [Flags] public enum ScrollFlags { None = 0, DelayedScroll = 1 }
    [Flags] public enum ColumnPickerSearchMode { None = 0, ByCaption = 1, ExcludeTableName = 2, Highlight = 4 }
    [Flags] public enum SortFlags { None = 0, Ascending = 1, Descending = 2, UseColSort = 4 }

    /// <summary>How grid files are read and written. Without IncludeFixedCells a file holds only the
    /// scrollable cells; VisibleOnly leaves hidden rows and columns out; OpenXml writes .xlsx.
    /// SaveMergedRanges and KeepUserAttributes change nothing in this stand-in.</summary>
    [Flags]
    public enum FileFlags { None = 0, IncludeFixedCells = 1, VisibleOnly = 2, SaveMergedRanges = 4, OpenXml = 8, KeepUserAttributes = 16 }

    public class RowColEventArgs : EventArgs
    {
        public RowColEventArgs(int row, int col) { Row = row; Col = col; }
        public int Row { get; }
        public int Col { get; }
        public bool Cancel { get; set; }
    }
    public class ValidateEditEventArgs : RowColEventArgs
    {
        public ValidateEditEventArgs(int row, int col) : base(row, col) { }
    }
    public class DragRowColEventArgs : EventArgs { }
    public class RangeEventArgs : EventArgs { }
    public class SortColEventArgs : EventArgs
    {
        public SortColEventArgs(int col) { Col = col; }
        public int Col { get; }
        public bool Cancel { get; set; }
    }
    public delegate void RowColEventHandler(object sender, RowColEventArgs e);
    public delegate void ValidateEditEventHandler(object sender, ValidateEditEventArgs e);
    public delegate void DragRowColEventHandler(object sender, DragRowColEventArgs e);
    public delegate void RangeEventHandler(object sender, RangeEventArgs e);
    public delegate void SortColEventHandler(object sender, SortColEventArgs e);

    /// <summary>Settings of the column picker; kept, not shown.</summary>
    public class ColumnPickerInfo
    {
        public ColumnPickerSearchMode SearchMode { get; set; }
        public bool ShowColumnMenuItem { get; set; }
        public bool ShowToolButton { get; set; }
    }

    /// <summary>A block of cells from (r1, c1) to (r2, c2), top left to bottom right.</summary>
    public struct CellRange
    {
        public int r1, c1, r2, c2;
        internal CellRange(int r1, int c1, int r2, int c2) { this.r1 = r1; this.c1 = c1; this.r2 = r2; this.c2 = c2; }
        internal bool Contains(int row, int col) => row >= r1 && row <= r2 && col >= c1 && col <= c2;
    }

    public class CellBorder
    {
        public Color Color { get; set; } = Color.Empty;
    }

    /// <summary>A named set of display settings; what is left unset comes from the row, column or base style.</summary>
    public class CellStyle
    {
        internal TextAlignEnum? align;
        internal bool? wrap;
        internal CellStyle(string name) { Name = name; }
        internal string Name { get; }
        public Color BackColor { get; set; } = Color.Empty;
        public Color ForeColor { get; set; } = Color.Empty;
        public Font Font { get; set; }
        public CellBorder Border { get; } = new CellBorder();
        public TextAlignEnum TextAlign { get => align ?? TextAlignEnum.GeneralCenter; set => align = value; }
        public bool WordWrap { get => wrap ?? false; set => wrap = value; }

        internal void CopyFrom(CellStyle s)
        {
            BackColor = s.BackColor; ForeColor = s.ForeColor; Font = s.Font; align = s.align; wrap = s.wrap;
            Border.Color = s.Border.Color;
        }

        /// <summary>Reads "Key:Value;Key:Value;" as the designer writes it (BackColor, ForeColor, Font, TextAlign, WordWrap).</summary>
        internal void Parse(string def)
        {
            foreach (var kv in C1FlexGrid.SplitPairs(def))
            {
                string v = kv.Value.Trim();
                try
                {
                    switch (kv.Key.Trim())
                    {
                        case "BackColor": BackColor = (Color)TypeDescriptor.GetConverter(typeof(Color)).ConvertFromInvariantString(v); break;
                        case "ForeColor": ForeColor = (Color)TypeDescriptor.GetConverter(typeof(Color)).ConvertFromInvariantString(v); break;
                        case "Font": Font = (Font)TypeDescriptor.GetConverter(typeof(Font)).ConvertFromInvariantString(v); break;
                        case "TextAlign": align = (TextAlignEnum)Enum.Parse(typeof(TextAlignEnum), v); break;
                        case "WordWrap": wrap = bool.Parse(v); break;
                    }
                }
                catch (Exception ex) when (ex is FormatException || ex is ArgumentException || ex is NotSupportedException)
                {
                    // settings this stand-in cannot read are left unset
                }
            }
        }
    }

    /// <summary>The grid's styles: Normal and Fixed first, then those added by name.</summary>
    public class CellStyleCollection
    {
        private readonly List<CellStyle> list = new List<CellStyle>();
        private readonly C1FlexGrid grid;
        internal CellStyleCollection(C1FlexGrid grid)
        {
            this.grid = grid;
            Add("Normal"); Add("Fixed").BackColor = SystemColors.Control;
            Add("Highlight"); this["Highlight"].BackColor = SystemColors.Highlight; this["Highlight"].ForeColor = SystemColors.HighlightText;
        }
        public CellStyle Normal => this["Normal"];
        internal CellStyle Fixed => this["Fixed"];
        internal CellStyle Highlight => this["Highlight"];
        public int Count => list.Count;
        /// <summary>The style of that name, or null.</summary>
        public CellStyle this[string name] => list.FirstOrDefault(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase));
        public CellStyle this[int index] => list[index];
        public bool Contains(string name) => this[name] != null;
        public int IndexOf(CellStyle style) => list.IndexOf(style);
        /// <summary>Adds a style, or returns the one already of that name.</summary>
        public CellStyle Add(string name)
        {
            var s = this[name];
            if (s == null) { s = new CellStyle(name); list.Add(s); }
            return s;
        }
        public CellStyle Add(string name, CellStyle basedOn)
        {
            var s = Add(name);
            if (basedOn != null && basedOn != s) s.CopyFrom(basedOn);
            return s;
        }
        /// <summary>Reads the designer's list "Name{Key:Value;...}" separated by tabs.</summary>
        internal void Parse(string info)
        {
            foreach (string entry in (info ?? "").Split('\t'))
            {
                int b = entry.IndexOf('{');
                if (b <= 0 || !entry.EndsWith("}")) continue;
                Add(entry.Substring(0, b).Trim()).Parse(entry.Substring(b + 1, entry.Length - b - 2));
            }
            grid.Invalidate();
        }
    }

    /// <summary>What rows and columns share.</summary>
    public abstract class RowCol
    {
        internal C1FlexGrid grid;
        internal int index;
        private bool visible = true;
        private CellStyle style;
        internal RowCol(C1FlexGrid grid) { this.grid = grid; }
        public int Index => index;
        public bool Visible { get => visible; set { visible = value; grid.Changed(); } }
        public CellStyle Style { get => style; set { style = value; grid.Invalidate(); } }
        public bool AllowEditing { get; set; } = true;
        public TextAlignEnum TextAlignFixed { get; set; } = TextAlignEnum.GeneralCenter;
        /// <summary>Height or width in pixels; -1 takes the collection's DefaultSize.</summary>
        internal int size = -1;
    }

    public class Row : RowCol
    {
        internal object[] data = new object[0];
        internal CellStyle[] styles = new CellStyle[0];
        internal object[] userData = new object[0];
        internal bool selected;
        internal Row(C1FlexGrid grid) : base(grid) { }
        public bool AllowMerging { get; set; }
        internal int Height { get => size < 0 ? grid.Rows.DefaultSize : size; set { size = value; grid.Changed(); } }
        /// <summary>Clears the row's cell styles (ClearFlags.Style), or its styles and values (All).</summary>
        public void Clear(ClearFlags flags)
        {
            styles = new CellStyle[0];
            if (flags == ClearFlags.All) data = new object[0];
            grid.Invalidate();
        }
    }

    /// <summary>Per-row arrays indexed by a column's slot, grown when written.</summary>
    internal static class Slots
    {
        internal static T Get<T>(T[] a, int slot) => slot < a.Length ? a[slot] : default(T);
        internal static void Set<T>(ref T[] a, int slot, T value)
        {
            if (slot >= a.Length) { if (value == null) return; Array.Resize(ref a, slot + 8); }
            a[slot] = value;
        }
    }

    public class Column : RowCol
    {
        /// <summary>Where this column's values sit in each row; kept when columns move.</summary>
        internal readonly int slot;
        internal Column(C1FlexGrid grid, int slot) : base(grid) { this.slot = slot; }
        public int Width { get => size < 0 ? grid.Cols.DefaultSize : size; set { size = value; grid.Changed(); } }
        /// <summary>The text of the first fixed row.</summary>
        public string Caption
        {
            get => grid.Rows.Count > 0 ? grid[0, index]?.ToString() ?? "" : "";
            set { if (grid.Rows.Count > 0) grid[0, index] = value; }
        }
        /// <summary>Values written to the column are converted to this type where they can be.</summary>
        public Type DataType { get; set; }
        public TextAlignEnum TextAlign { get; set; } = TextAlignEnum.GeneralCenter;
        public bool AllowDragging { get; set; } = true;
        public string ComboList { get; set; }
        internal SortFlags Sort { get; set; }
        public void Move(int newIndex) => grid.Cols.Move(index, newIndex);
    }

    /// <summary>Rows or columns in display order; Fixed ones first, then Frozen ones, then the scrollable rest.</summary>
    public abstract class RowColCollection<T> : IEnumerable<T> where T : RowCol
    {
        internal readonly List<T> list = new List<T>();
        internal readonly C1FlexGrid grid;
        private int fixedCount, frozen;
        internal RowColCollection(C1FlexGrid grid) { this.grid = grid; }
        internal abstract T Create();
        public T this[int index] => list[index];
        public int Count
        {
            get => list.Count;
            set
            {
                while (list.Count < value) list.Add(Create());
                if (list.Count > value) list.RemoveRange(value, list.Count - value);
                Renumber();
            }
        }
        public int Fixed { get => fixedCount; set { fixedCount = value; if (Count < value) Count = value; grid.Changed(); } }
        public int Frozen { get => frozen; set { frozen = value; grid.Changed(); } }
        public int DefaultSize { get; set; }
        public int MinSize { get; set; }
        public T Add() { var x = Create(); list.Add(x); Renumber(); return x; }
        public T Insert(int index) { var x = Create(); list.Insert(index, x); Renumber(); return x; }
        public void Remove(int index) { list.RemoveAt(index); Renumber(); }
        internal void Move(int oldIndex, int newIndex)
        {
            var x = list[oldIndex];
            list.RemoveAt(oldIndex);
            list.Insert(Math.Min(newIndex, list.Count), x);
            Renumber();
        }
        internal void Renumber()
        {
            for (int i = 0; i < list.Count; i++) list[i].index = i;
            grid.Changed();
        }
        public IEnumerator<T> GetEnumerator() => list.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => list.GetEnumerator();
    }

    public class RowCollection : RowColCollection<Row>
    {
        internal RowCollection(C1FlexGrid grid) : base(grid) { DefaultSize = 18; }
        internal override Row Create() => new Row(grid);
        /// <summary>The selected rows, top to bottom.</summary>
        public IList<Row> Selected => list.Where(r => r.selected).ToList();
    }

    public class ColumnCollection : RowColCollection<Column>
    {
        private int nextSlot;
        internal ColumnCollection(C1FlexGrid grid) : base(grid) { DefaultSize = 75; }
        internal override Column Create() => new Column(grid, nextSlot++);
    }

    /// <summary>Static forms of the grid's file methods.</summary>
    public static class Extensions
    {
        public static void SaveGrid(C1FlexGrid grid, string fileName, FileFormatEnum format, FileFlags flags) => grid.SaveGrid(fileName, format, flags);
        public static void SaveExcel(C1FlexGrid grid, string fileName, FileFlags flags) => grid.SaveExcel(fileName, flags);
    }
}

namespace C1.Win.C1FlexGrid.Util.BaseControls
{
    public enum BorderStyleEnum { None, FixedSingle }
}
