using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using Excel = Microsoft.Office.Interop.Excel;

namespace CS_Classification_Interoperability
{
    //! @brief A class for reading excel and csv classification files
    public class ReadFile
    {
        #region Fields

        private static MainDialog Maindialog;

        private static cs_net_lib.CSLocalization Localization;

        #endregion

        #region Methods

        public static void Init(MainDialog dial, cs_net_lib.CSLocalization localization)
        {
            Maindialog = dial;
            // Both references are static, so Init must run before any method that reports an
            // error; otherwise the message boxes dereference null.
            Localization = localization;
        }

        //! @brief A method that collects all of the sheet names in the excel file
        //! @param path Path of the excel file
        //! @returns A list of sheet names in an excel file
        public static ArrayList ReadSheetsNames(string path)
        {
            var sheetsArray = new ArrayList();
            try
            {
                // Starts a fresh hidden Excel instance, which is quit before return.
                var exelApp = new Excel.Application();
                if (exelApp == null)
                {
                    return sheetsArray;
                }
                exelApp.Visible = false;
                try
                {
                    // Version 12.0 cannot open a .csv with these options, so an empty list is
                    // returned instead of trying.
                    if (exelApp.Version == "12.0" && path.Contains(".csv"))
                    {
                        return sheetsArray;
                    }

                    // Opens read-only with a tab delimiter and no link updates, so the file is
                    // never modified and no prompts appear.
                    var book = exelApp.Workbooks.Open(path, 0, true, 5, "", "", true,
                        Microsoft.Office.Interop.Excel.XlPlatform.xlWindows, "\t", false, false,
                        0, true, Type.Missing, Type.Missing);
                    if (book != null)
                    {
                        var sheetCount = book.Sheets.Count;
                        // Excel sheet collections are 1-based, so the loop runs from 1 to Count
                        // inclusive.
                        for (int i = 1; i < sheetCount + 1; i++)
                        {
                            Excel.Worksheet sheet = (Excel.Worksheet)book.Worksheets.get__Default(i);
                            sheetsArray.Add(sheet.Name);
                        }
                        book.Close(false, path, null);
                    }
                }
                catch
                {
                    System.Windows.Forms.MessageBox.Show(Localization.GetText("Unable to read spreadsheet names from: " + path));
                }
                finally
                {
                    exelApp.Quit();
                }
            }
            catch (Exception)
            {
                // Reached when Excel cannot be created at all; only a plain .xls/.xlsx path gets
                // the placeholder entry, so the list is never empty for those.
                if (!path.Contains(".csv") && !path.Contains(".xml") && path.Contains(".xls"))
                {
                    sheetsArray.Add(Localization.GetText("No opened Excel file available"));
                }
            }
            return sheetsArray;
        }

        //! @brief Static method for reading a classification file row
        //! @param rowList A list of ExcelRow where row data will be added from the classification file
        //! @param cells The row values from the classification file
        //! @param rowNo Row number 
        //! @param firstRow ID of the first row containing actual values
        //! @param columnNo The column number located on active row
        //! @returns A boolean value indicating if the row was added or not
        public static bool ReadUDARow(ArrayList rowList, List<string> cells, ref int rowNo, int firstRow, ref int columnNo, int noOfUDAs, int noOfParams)
        {
            var row = new ExcelRow();
            bool addRowToList = false;

            // columnNo advances once per cell, even for rows before firstRow, so callers must
            // reset it for each row.
            foreach (var cell in cells)
            {
                string cellStr = cell.Replace("\"", "");
                if (rowNo >= firstRow)
                {
                    try
                    {
                        // Cells past the first noOfUDAs + noOfParams columns are ignored. With 3
                        // UDAs and 2 params, columns 0-2 become node names, 3-4 become description
                        // values, and 5 onward are dropped.
                        if (columnNo < noOfUDAs + noOfParams)
                        {
                            // Empty node cells still add a placeholder "" so later names keep
                            // their column position.
                            if (columnNo < noOfUDAs)
                            {
                                if (cellStr != "")
                                {
                                    row.nodeNames.Add(cellStr);
                                    addRowToList = true;
                                }
                                else
                                {
                                    row.nodeNames.Add("");
                                }
                            }
                            else
                            {
                                row.descriptionValues.Add(cellStr);
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // Undoes the increment below and steps rowNo back, so the same position is
                        // counted again.
                        columnNo--;
                        rowNo--;
                    }
                }
                columnNo++;
            }
            // A row is kept only if at least one node name is non-empty; rows that hold only
            // description values are discarded.
            if (rowNo >= firstRow && row != null && addRowToList)
            {
                rowList.Add(row);
            }
            else
            {
                return false;
            }
            return true;
        }

        //! @brief Parse a classification csv file by applying the required filter
        //! @param path Path of the csv file
        //! @param artNoList List where the valid data from the csv file will be copied
        //! @param noOfUDAS Number of UDAs to be used by component handle (obtained from settings)
        //! @param noOfParams Number of user params to be used by component handle (obtained from settings)
        //! @param separator Separator used by classification file
        //! @returns A boolean value indicating if the filtering was successful or not
        public static bool ReadCSVFile(string path, ref ArrayList artNoList, int noOfUDAS, int noOfParams, string separator)
        {
            bool readOk = true;
            int firstRow = 0;
            string csvFile = string.Empty;
            var reqNoOfColumns = noOfUDAS + noOfParams;

            try
            {
                using (StreamReader reader = new StreamReader(path))
                {
                    csvFile = reader.ReadToEnd();
                }

                // Lines are split on CR LF and on bare LF, whichever the file uses.
                foreach (var row in csvFile.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None))
                {
                    var rowCopy = row;
                    // Only semicolon files get quoted commas turned into dots, so decimal values
                    // like "1,5" survive as 1.5.
                    if (separator.Equals(";"))
                    {
                        rowCopy = ReplaceFirstDivider(rowCopy);
                    }
                    string[] rowStr = rowCopy.Split(new string[] { separator }, StringSplitOptions.None);
                    List<string> values = new List<string>();
                    // rowNo and columnNo restart on every line with firstRow 0, so every line,
                    // including a header, is a candidate row.
                    int rowNo = 1;
                    int columnNo = 0;

                    // Pads short lines with empty cells, or truncates long ones, to exactly
                    // noOfUDAS + noOfParams values.
                    for (int j = 0; j < reqNoOfColumns; j++)
                    {
                        if (j < rowStr.Length)
                            values.Add(rowStr[j]);
                        else
                            values.Add(string.Empty);
                    }

                    ReadUDARow(artNoList, values, ref rowNo, firstRow, ref columnNo, noOfUDAS, noOfParams);
                }
            }
            catch (Exception)
            {
                readOk = false;
            }
            return readOk;
        }

        //! @brief Helper method that removes the quotes of a csv line and replaces commas inside quoted parts by dots
        //! @param str Classification file's line to be manipulated
        //! @returns Parsed classification file's line to be able to split it by the UDA numbers
        private static string ReplaceFirstDivider(string str)
        {
            // After splitting on quotes, odd indexes are the quoted parts: a,"1,5",b gives [a, ,
            // 1,5, ,b] with "1,5" at index 1, and the output is a,1.5,b.
            string[] quotedParts = str.Split('"');
            string parsedStringOutput = string.Empty;
            for (int j = 0; j < quotedParts.Length; j++)
            {

                if (j % 2 == 1)
                    quotedParts[j] = quotedParts[j].Replace(',', '.');

                parsedStringOutput += quotedParts[j];
            }
            return parsedStringOutput;
        }

        //! @brief This method serves to open and parse the classification excel file by the filters
        //! @param path Path of the excel file
        //! @param spreadSheetIndex Classification file's spreadsheet index (provided by the user hence can be erroneous)
        //! @param artNoList List where the valid data from the excel file will be copied
        //! @param noOfUDAS Number of UDAs to be used by component handle (obtained from settings)
        //! @param noOfParams Number of user params to be used by component handle (obtained from settings)
        //! @returns A boolean value indicating if the open was successfull or not
        public static bool ReadExcelFile(string path, int spreadSheetIndex, ref ArrayList artNoList, int noOfUDAS, int noOfParams)
        {
            try
            {
                int firstRow = Constants.FIRST_EXCEL_ROW_NO;
                var exelApp = new Excel.Application();
                // Returns success with nothing read when Excel cannot be created.
                if (exelApp == null)
                {
                    return true;
                }
                exelApp.Visible = false;
                try
                {
                    if (exelApp.Version == "12.0" && path.Contains(".csv"))
                    {
                        return false;
                    }

                    var book = exelApp.Workbooks.Open(path, 0, true, 5, "", "", true,
                        Microsoft.Office.Interop.Excel.XlPlatform.xlWindows, "\t", false, false,
                        0, true, Type.Missing, Type.Missing);

                    if (book != null)
                    {
                        // spreadSheetIndex is 1-based; an invalid index throws and the method
                        // returns false.
                        Excel.Worksheet worksheet = (Excel.Worksheet)book.Worksheets.get__Default(spreadSheetIndex);
                        var reqNoOfColumns = noOfUDAS + noOfParams;
                        if (worksheet != null)
                        {
                            // sheetRowNo is the worksheet row, starting at the first Excel row;
                            // it is also passed as rowNo to ReadUDARow, which compares it with
                            // firstRow.
                            int sheetRowNo = Constants.FIRST_EXCEL_ROW_NO;
                            Excel.Range xlRange;

                            // Uses the last used cell's row as the loop bound; since counting
                            // starts at sheet row 2, rows + 1 iterations may read past that row.
                            var rows = worksheet.UsedRange.SpecialCells(Excel.XlCellType.xlCellTypeLastCell, Type.Missing).Row;
                            try
                            {
                                for (int rowNo = 0; rowNo <= rows; rowNo++)
                                {
                                    List<string> cellList = new List<string>();
                                    for (int cellIndex = 1; cellIndex <= reqNoOfColumns; cellIndex++)
                                    {

                                        // Cells[row, column]: sheetRowNo is the row and cellIndex is
                                        // the 1-based column.
                                        xlRange = (Excel.Range)worksheet.Cells[sheetRowNo, cellIndex];
                                        // Text is the displayed cell text, so numbers are read as
                                        // formatted on screen.
                                        cellList.Add((xlRange.Text as string));
                                    }

                                    var columnIndex = 0;
                                    ReadUDARow(artNoList, cellList, ref sheetRowNo, firstRow, ref columnIndex, noOfUDAS, noOfParams);
                                    sheetRowNo++;
                                }
                            }
                            catch (Exception ex)
                            {
                                System.Windows.Forms.MessageBox.Show(ex.ToString());
                                return false;
                            }
                            finally
                            {
                                book.Close(false, path, null);
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    return false;
                }
                finally
                {
                    exelApp.Quit();
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        //! @brief Utility method for string performance that removes the double whitespaces between words
        //! @param str The string to be removed whitespaces
        //! @returns The string with the removed whitespaces
        private static string MakeOneWhiteSpace(ref string str)
        {
            int counter = 0;
            str = str.Trim();
            // Removes one space of each double pair until only single spaces remain, e.g. "a   b"
            // becomes "a b".
            while (counter < str.Length - 1)
            {
                if ((str.Substring(counter, 2) == "  "))
                {
                    str = str.Remove(counter, 1);
                    continue;
                }
                counter++;
            }
            return str;
        }

        //! @brief Utility method for converting string to double value
        //! @param str The string to be converted
        //! @returns The conversion value
        public static double GetDoubleFromString(string str)
        {
            // Both comma and dot decimals parse the same way: "2,5" and "2.5" give 2.5.
            return Convert.ToDouble(str.Replace(',', '.'), CultureInfo.InvariantCulture);
        }

        //! @brief Utility method for converting string to int value
        //! @param str The string to be converted
        //! @returns The conversion value
        public static int GetIntFromString(string str)
        {
            // After this replacement "1,5" becomes "1.5", which Convert.ToInt32 rejects with
            // FormatException; only plain integers convert.
            return Convert.ToInt32(str.Replace(',', '.'));
        }

        //! @brief This method serves to read all worksheets of an Excel file
        //! @param path Path of the excel file
        //! @param excelWorkBook The rows and cell values of every worksheet read from the file
        //! @param maindialog The current main dialog the program is running
        //! @returns A boolean value indicating if the open was successfull or not
        public static bool GetExcelWorkBooks(string path, out List<List<List<string>>> excelWorkBook, MainDialog maindialog)
        {
            var oApp = new Excel.Application();
            bool result = false;
            excelWorkBook = new List<List<List<string>>>();
            if (path != string.Empty)
            {
                try
                {
                    result = true;
                    Excel.Workbooks workbooks = oApp.Workbooks;
                    Excel.Workbook workbook = workbooks.Open(path, Type.Missing, true,
                            Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                            Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                    for (int k = 1; k <= workbook.Worksheets.Count; k++)
                    {

                        Excel.Sheets worksheets = workbook.Worksheets;
                        Excel.Worksheet worksheet = (Excel.Worksheet)worksheets[k];


                        Excel.Range xlRange = worksheet.UsedRange;
                        var worksheetName = worksheet.Name;
                        var excelRows = new List<List<string>>();

                        // Progress totals include the header row even though reading starts at row
                        // 2.
                        maindialog.ProgressBarStart(xlRange.Rows.Count, worksheetName);

                        for (int row = Constants.FIRST_EXCEL_ROW_NO; row <= xlRange.Rows.Count; row++)
                        {
                            var excelRow = new List<string>();

                            // Only the first 11 columns are read; empty cells become "" so every
                            // row has 11 entries.
                            for (int col = 1; col <= Constants.NUMBER_OF_COLUMNS; col++)
                            {
                                // Value2 is the raw value without display formatting, unlike the
                                // Text used in ReadExcelFile.
                                if ((xlRange.Cells[row, col] as Excel.Range).Value2 != null)
                                {
                                    string str = Convert.ToString((xlRange.Cells[row, col] as Excel.Range).Value2);
                                    excelRow.Add(str);
                                }
                                else
                                {
                                    excelRow.Add(string.Empty);
                                }

                            }


                            maindialog.ProgressBarIterate(worksheetName);
                            excelRows.Add(excelRow);
                        }

                        excelWorkBook.Add(excelRows);
                    }
                    workbook.Close(false, Type.Missing, Type.Missing);
                    workbooks.Close();
                }
                catch
                {
                    result = false;
                }
            }
            // Quit runs on success and failure alike; the workbook is closed only on success.
            oApp.Quit();
            maindialog.ProgressBarEnd();

            return result;
        }

        #endregion
    }
}
