// Stand-in for ComponentOne's C1FlexGrid (C1.Win.C1FlexGrid), which no package registry serves.
// The grid's files: Excel workbooks (.xls, .xlsx) through NPOI, and delimited text.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace C1.Win.C1FlexGrid
{
    public partial class C1FlexGrid
    {
        /// <summary>Loads the first sheet of a workbook, cell (0, 0) into grid cell (0, 0). With IncludeFixedCells
        /// the sheet's first rows and columns fill the grid's fixed ones; without it the sheet holds data only
        /// and the grid keeps no fixed rows or columns. Empty cells load as null.</summary>
        public void LoadExcel(string fileName, FileFlags flags)
        {
            IWorkbook book;
            using (var stream = File.OpenRead(fileName)) book = WorkbookFactory.Create(stream);
            var sheet = book.GetSheetAt(0);
            var lines = new List<object[]>();
            for (int r = 0; r <= sheet.LastRowNum; r++)
            {
                var row = sheet.GetRow(r);
                var cells = new object[row == null ? 0 : Math.Max(0, (int)row.LastCellNum)];
                for (int c = 0; c < cells.Length; c++) cells[c] = ExcelValue(row.GetCell(c));
                lines.Add(cells);
            }
            Fill(lines, flags);
        }

        private static object ExcelValue(ICell cell)
        {
            if (cell == null) return null;
            var type = cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType;
            switch (type)
            {
                case CellType.String: return cell.StringCellValue;
                case CellType.Boolean: return cell.BooleanCellValue;
                case CellType.Numeric: return DateUtil.IsCellDateFormatted(cell) ? (object)cell.DateCellValue : cell.NumericCellValue;
                default: return null;
            }
        }

        /// <summary>Writes the grid to the first sheet of a new workbook: .xlsx where the name says so or OpenXml
        /// is given, .xls otherwise. Numbers, true/false and dates keep their type; the rest is written as text.</summary>
        public void SaveExcel(string fileName, FileFlags flags)
        {
            bool xlsx = (flags & FileFlags.OpenXml) != 0 || fileName.EndsWith(".xlsx", StringComparison.OrdinalIgnoreCase);
            IWorkbook book = xlsx ? (IWorkbook)new XSSFWorkbook() : new HSSFWorkbook();
            var sheet = book.CreateSheet("Sheet1");
            var dateStyle = book.CreateCellStyle();
            dateStyle.DataFormat = book.CreateDataFormat().GetFormat("yyyy-mm-dd");
            var cols = FileCols(flags);
            int y = 0;
            foreach (int r in FileRows(flags))
            {
                var row = sheet.CreateRow(y++);
                for (int x = 0; x < cols.Count; x++)
                {
                    object v = this[r, cols[x]];
                    if (v == null) continue;
                    var cell = row.CreateCell(x);
                    if (v is bool b) cell.SetCellValue(b);
                    else if (v is DateTime d) { cell.SetCellValue(d); cell.CellStyle = dateStyle; }
                    else if (v is double || v is float || v is int || v is long || v is short || v is decimal) cell.SetCellValue(Convert.ToDouble(v));
                    else cell.SetCellValue(v.ToString());
                }
            }
            using (var stream = new FileStream(fileName, FileMode.Create, FileAccess.Write)) book.Write(stream);
        }

        /// <summary>Writes the grid as text: TextComma with commas, TextTab with tabs, TextCustom with ClipSeparators
        /// (column then row separator). Fields holding a separator, quote or line break are quoted.</summary>
        public void SaveGrid(string fileName, FileFormatEnum format, FileFlags flags)
        {
            Separators(format, out char colSep, out string rowSep);
            var cols = FileCols(flags);
            var text = new StringBuilder();
            foreach (int r in FileRows(flags))
            {
                text.Append(string.Join(colSep.ToString(), cols.Select(c => Quote(CellText(r, c), colSep))));
                text.Append(rowSep);
            }
            File.WriteAllText(fileName, text.ToString());
        }

        /// <summary>Loads delimited text written as SaveGrid writes it; the flags place it as LoadExcel does.</summary>
        public void LoadGrid(string fileName, FileFormatEnum format, FileFlags flags)
        {
            Separators(format, out char colSep, out string rowSep);
            string all = File.ReadAllText(fileName);
            // a line break as row separator stands for any line break, so files from either system load
            string[] lines = rowSep == "\r" || rowSep == "\n" || rowSep == "\r\n"
                ? all.Replace("\r\n", "\n").Replace('\r', '\n').TrimEnd('\n').Split('\n')
                : all.Split(new[] { rowSep }, StringSplitOptions.None);
            Fill(lines.Select(l => SplitFields(l, colSep)).ToList(), flags);
        }

        private void Separators(FileFormatEnum format, out char colSep, out string rowSep)
        {
            colSep = format == FileFormatEnum.TextComma ? ',' : format == FileFormatEnum.TextTab ? '\t' : ClipSeparators[0];
            rowSep = format == FileFormatEnum.TextCustom && ClipSeparators.Length > 1 ? ClipSeparators.Substring(1, 1) : "\r\n";
        }

        private static string Quote(string s, char sep) =>
            s.IndexOf(sep) >= 0 || s.IndexOf('"') >= 0 || s.IndexOf('\n') >= 0 || s.IndexOf('\r') >= 0 ? "\"" + s.Replace("\"", "\"\"") + "\"" : s;

        /// <summary>Splits a line on a separator outside double quotes; empty fields are null.</summary>
        private static object[] SplitFields(string line, char sep)
        {
            var fields = new List<object>();
            var f = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < line.Length; i++)
            {
                char ch = line[i];
                if (ch == '"' && quoted && i + 1 < line.Length && line[i + 1] == '"') { f.Append('"'); i++; }
                else if (ch == '"') quoted = !quoted;
                else if (ch == sep && !quoted) { fields.Add(f.Length == 0 ? null : f.ToString()); f.Clear(); }
                else f.Append(ch);
            }
            fields.Add(f.Length == 0 ? null : f.ToString());
            return fields.ToArray();
        }

        /// <summary>Puts loaded cells into the grid from (0, 0), sized to them. Without IncludeFixedCells
        /// the cells are all data, so the grid keeps no fixed rows or columns.</summary>
        private void Fill(List<object[]> lines, FileFlags flags)
        {
            FinishEditing(true);
            if ((flags & FileFlags.IncludeFixedCells) == 0) Rows.Fixed = Cols.Fixed = 0;
            Rows.Count = 0;
            Rows.Count = Math.Max(lines.Count, Rows.Fixed);
            Cols.Count = Math.Max(lines.Select(l => l.Length).DefaultIfEmpty(0).Max(), Cols.Fixed);
            for (int r = 0; r < lines.Count; r++)
                for (int c = 0; c < lines[r].Length; c++)
                    Slots.Set(ref Rows[r].data, Cols[c].slot, lines[r][c]);
            Select(Math.Min(Rows.Fixed, Rows.Count - 1), Math.Min(Cols.Fixed, Cols.Count - 1));
        }

        /// <summary>The rows and columns a file holds: fixed ones only with IncludeFixedCells, hidden ones not with VisibleOnly.</summary>
        private List<int> FileRows(FileFlags flags) => FileItems(Rows, flags);
        private List<int> FileCols(FileFlags flags) => FileItems(Cols, flags);
        private static List<int> FileItems<T>(RowColCollection<T> items, FileFlags flags) where T : RowCol =>
            Enumerable.Range(0, items.Count).Where(i => ((flags & FileFlags.IncludeFixedCells) != 0 || i >= items.Fixed)
                && ((flags & FileFlags.VisibleOnly) == 0 || items[i].Visible)).ToList();
    }
}
