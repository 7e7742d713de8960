// Replacement for Excel's interop: opens a workbook by reading the whole file into memory with
// ExcelDataReader (.xlsx, .xls, .xlsm with its Excel reader, .csv with its CSV reader).
using System.Collections.Generic;
using System.IO;
using ExcelDataReader;

namespace Microsoft.Office.Interop.Excel
{
    public class Workbooks
    {
        /// <summary>
        /// Only Filename is used; the file is always read as it is and never changed.
        /// </summary>
        public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password,
            object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable,
            object Notify, object Converter, object AddToMru, object Local, object CorruptLoad)
        {
            var sheets = new List<Worksheet>();
            bool csv = Path.GetExtension(Filename).ToLowerInvariant() == ".csv";
            using (var stream = File.Open(Filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (IExcelDataReader reader = csv
                ? ExcelReaderFactory.CreateCsvReader(stream)
                : ExcelReaderFactory.CreateReader(stream))
            {
                do
                {
                    var rows = new List<object[]>();
                    while (reader.Read())
                    {
                        var row = new object[reader.FieldCount];
                        for (int i = 0; i < row.Length; i++)
                            row[i] = reader.GetValue(i);
                        rows.Add(row);
                    }
                    // As Excel does, the one sheet of a .csv is named after the file.
                    sheets.Add(new Worksheet(csv ? Path.GetFileNameWithoutExtension(Filename) : reader.Name, rows));
                } while (reader.NextResult());
            }
            return new Workbook(new Sheets(sheets));
        }

        public void Close()
        {
        }
    }

    public class Workbook
    {
        private readonly Sheets _sheets;

        internal Workbook(Sheets sheets)
        {
            _sheets = sheets;
        }

        public Sheets Sheets
        {
            get { return _sheets; }
        }

        public Sheets Worksheets
        {
            get { return _sheets; }
        }

        public void Close(object SaveChanges, object Filename, object RouteWorkbook)
        {
        }
    }

    public class Sheets
    {
        private readonly List<Worksheet> _sheets;

        internal Sheets(List<Worksheet> sheets)
        {
            _sheets = sheets;
        }

        public int Count
        {
            get { return _sheets.Count; }
        }

        /// <summary>
        /// The sheet at a 1-based index, as in Excel.
        /// </summary>
        public object this[object Index]
        {
            get { return _sheets[(int)Index - 1]; }
        }

        public object get__Default(object Index)
        {
            return this[Index];
        }
    }
}
