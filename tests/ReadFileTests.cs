/*
 * Calls the static readers of ReadFile directly: parsing one row into name and description cells,
 * reading a semicolon CSV, reading one sheet of a workbook from the data folder, reading every
 * sheet of it at once, and turning cell text into numbers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace CS_Classification_Interoperability.Tests
{
    public class ReadFileTests
    {
        private static string Data(string file)
        {
            // Workbooks are read from the data folder beside the test assembly.
            return Path.Combine(Path.GetDirectoryName(typeof(ReadFileTests).Assembly.Location), "data", file);
        }

        private static ExcelRow Row(ArrayList rows, int index)
        {
            return (ExcelRow)rows[index];
        }

        [Fact]
        public void ReadUDARowKeepsNamePositionsDropsDescriptionOnlyRowsAndIgnoresExtraCells()
        {
            var rows = new ArrayList();
            int rowNo = 0;
            int columnNo = 0;
            // With 3 name cells and 2 description cells, the quotes around B are dropped, desc and
            // unit become the descriptions and "extra" is not kept.
            Assert.True(ReadFile.ReadUDARow(rows, new List<string> { "", "\"B\"", "", "desc", "unit", "extra" }, ref rowNo, 0, ref columnNo, 3, 2));
            Assert.Equal(new[] { "", "B", "" }, Row(rows, 0).nodeNames);
            Assert.Equal(new[] { "desc", "unit" }, Row(rows, 0).descriptionValues);

            // columnNo is passed by ref, so it is set back to 0 before each call.
            columnNo = 0;
            // Description cells alone make no row: the call returns false.
            Assert.False(ReadFile.ReadUDARow(rows, new List<string> { "", "", "", "desc", "unit" }, ref rowNo, 0, ref columnNo, 3, 2));
            columnNo = 0;
            rowNo = 1;
            Assert.False(ReadFile.ReadUDARow(rows, new List<string> { "A", "", "", "", "" }, ref rowNo, 2, ref columnNo, 3, 2));
            // Both refused calls added nothing; only the first row is in the list.
            Assert.Single(rows);
        }

        [Fact]
        public void ReadCSVFileSplitsOnSemicolonAndTurnsQuotedCommasIntoDots()
        {
            string file = Path.GetTempFileName();
            // CR LF and bare LF endings both end a line.
            File.WriteAllText(file, ";A;\"1,5\";x;y\r\nB\n");
            var rows = new ArrayList();

            // Three name columns and two description columns, split on ";".
            Assert.True(ReadFile.ReadCSVFile(file, ref rows, 3, 2, ";"));

            File.Delete(file);
            Assert.Equal(2, rows.Count);
            // Name cells keep their position; the quoted "1,5" in the third name cell comes back
            // as "1.5".
            Assert.Equal(new[] { "", "A", "1.5" }, Row(rows, 0).nodeNames);
            Assert.Equal(new[] { "x", "y" }, Row(rows, 0).descriptionValues);
            // A line shorter than the columns is padded with empty names.
            Assert.Equal(new[] { "B", "", "" }, Row(rows, 1).nodeNames);
            // The file is gone by now, so the same call returns false.
            Assert.False(ReadFile.ReadCSVFile(file, ref rows, 3, 2, ";"));
        }

        [Fact]
        public void ReadExcelFileReadsOneSheetFromItsSecondRow()
        {
            var rows = new ArrayList();

            // Sheet 2 is the workbook's second sheet; 9 name columns and 2 description columns
            // make the 11 cells of each row.
            Assert.True(ReadFile.ReadExcelFile(Data("classes.xlsx"), 2, ref rows, 9, 2));

            Assert.Equal(new[] { "X", "X1" }, rows.Cast<ExcelRow>().Select(r => r.nodeNames.First(n => n != "")).ToArray());
            Assert.Equal(new[] { "Roads", "12.5" }, Row(rows, 1).descriptionValues);
            // The workbook has two sheets, so sheet 3 gives false.
            Assert.False(ReadFile.ReadExcelFile(Data("classes.xlsx"), 3, ref rows, 9, 2));
        }

        [Fact]
        public void GetExcelWorkBooksReadsElevenCellsOfEveryRowOfEverySheet()
        {
            using (var t = new DialogTest())
            {
                List<List<List<string>>> book;

                Assert.True(ReadFile.GetExcelWorkBooks(Data("classes.xlsx"), out book, t.Dialog));

                // The first sheet gives 5 rows and the second 2; every row has 11 cells, empty
                // ones as "".
                Assert.Equal(new[] { 5, 2 }, book.Select(sheet => sheet.Count).ToArray());
                Assert.All(book.SelectMany(sheet => sheet), row => Assert.Equal(11, row.Count));
                Assert.Equal(new[] { "", "X1", "", "", "", "", "", "", "", "Roads", "12.5" }, book[1][1]);
                // A file that does not exist gives false.
                Assert.False(ReadFile.GetExcelWorkBooks(Data("missing.xlsx"), out book, t.Dialog));
            }
        }

        [Fact]
        public void CellTextConvertsToNumbers()
        {
            Assert.Equal(2.5, ReadFile.GetDoubleFromString("2,5"));
            Assert.Equal(2.5, ReadFile.GetDoubleFromString("2.5"));
            Assert.Equal(12, ReadFile.GetIntFromString("12"));
            // The integer reading takes no decimal comma and throws FormatException.
            Assert.Throws<FormatException>(() => ReadFile.GetIntFromString("1,5"));
        }
    }
}
