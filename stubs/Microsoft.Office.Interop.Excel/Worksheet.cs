// Replacement for Excel's interop: a sheet and its cells, read into memory. Rows and columns count
// from 1 as in Excel.
using System;
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Excel
{
    public class Worksheet
    {
        private readonly string _name;
        private readonly List<object[]> _rows;

        internal Worksheet(string name, List<object[]> rows)
        {
            _name = name;
            _rows = rows;
        }

        public string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// A1 to the last used cell.
        /// </summary>
        public Range UsedRange
        {
            get
            {
                int lastRow = 1;
                int lastColumn = 1;
                for (int row = 1; row <= _rows.Count; row++)
                {
                    for (int column = 1; column <= _rows[row - 1].Length; column++)
                    {
                        if (ValueAt(row, column) != null)
                        {
                            lastRow = row;
                            lastColumn = Math.Max(lastColumn, column);
                        }
                    }
                }
                return new Range(this, 1, 1, lastRow, lastColumn);
            }
        }

        public Range Cells
        {
            get { return new Range(this, 1, 1, int.MaxValue, int.MaxValue); }
        }

        /// <summary>
        /// The cell's value, or null for an empty cell or one outside the data read.
        /// </summary>
        internal object ValueAt(int row, int column)
        {
            if (row > _rows.Count || column > _rows[row - 1].Length)
                return null;
            object value = _rows[row - 1][column - 1];
            return value is string && (string)value == string.Empty ? null : value;
        }
    }

    public class Range
    {
        private readonly Worksheet _sheet;
        private readonly int _firstRow;
        private readonly int _firstColumn;
        private readonly int _lastRow;
        private readonly int _lastColumn;
        private readonly bool _asRows;

        internal Range(Worksheet sheet, int firstRow, int firstColumn, int lastRow, int lastColumn, bool asRows = false)
        {
            _sheet = sheet;
            _firstRow = firstRow;
            _firstColumn = firstColumn;
            _lastRow = lastRow;
            _lastColumn = lastColumn;
            _asRows = asRows;
        }

        /// <summary>
        /// The cell at row and column counted from the range's top left cell.
        /// </summary>
        public object this[object row, object column]
        {
            get
            {
                int r = _firstRow + (int)row - 1;
                int c = _firstColumn + (int)column - 1;
                return new Range(_sheet, r, c, r, c);
            }
        }

        public Range Cells
        {
            get { return this; }
        }

        /// <summary>
        /// The same cells taken as rows: Count is the number of rows.
        /// </summary>
        public Range Rows
        {
            get { return new Range(_sheet, _firstRow, _firstColumn, _lastRow, _lastColumn, true); }
        }

        public int Count
        {
            get { return _asRows ? _lastRow - _firstRow + 1 : (_lastRow - _firstRow + 1) * (_lastColumn - _firstColumn + 1); }
        }

        public int Row
        {
            get { return _firstRow; }
        }

        public object Value2
        {
            get { return _sheet.ValueAt(_firstRow, _firstColumn); }
        }

        public object Text
        {
            get { return Convert.ToString(Value2); }
        }

        public Range SpecialCells(XlCellType Type, object Value)
        {
            Range used = _sheet.UsedRange;
            return new Range(_sheet, used._lastRow, used._lastColumn, used._lastRow, used._lastColumn);
        }
    }
}
