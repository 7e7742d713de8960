/*
 * Holds the program's fixed values: column indexes 0 to 10 for an eleven-column table, line
 * indexes 0 to 5 for XML entries, sentinel values, symbol strings and the localized names of the
 * attribute data types. The static readonly fields are set once by the static constructor, which
 * runs before the first use of any of them. The const fields are compiled into the code that reads
 * them and do not trigger it.
 */
using CS_Classification_Interoperability.Properties;

namespace CS_Classification_Interoperability
{
    public class Constants
    {
        public static readonly int IMPORT_ROW_NOT_SET;
        public static readonly int FIRST_EXCEL_ROW_NO;
        public static readonly int FIRST_TEXT_ROW_NO;
        public static readonly int MAX_NO_OF_COLUMNS;
        public static readonly int SELECT_ALL;

        public const int COL_ART_NO = 0;
        public const int COL_SECTION = 1;
        public const int COL_T_MIN = 2;
        public const int COL_T_MAX = 3;
        public const int COL_H_MIN = 4;
        public const int COL_H_MAX = 5;
        public const int COL_L_MIN = 6;
        public const int COL_L_MAX = 7;
        public const int COL_MATERIAL = 8;
        public const int COL_NAME = 9;
        public const int COL_CLASS = 10;
        public const string NO_RULE_STRING = "";
        /// <summary>
        /// Equal to int.MinValue, -2147483648, held as a double.
        /// </summary>
        public const double NO_RULE_DOUBLE = -2147483648;

        public static readonly string[] dataTypeStrings;

        public enum dataType { STRING, INTEGER, FLOAT, OPTION, DATE};
        /// <summary>
        /// Must match the eleven COL_ indexes above, 0 through 10.
        /// </summary>
        public const int NUMBER_OF_COLUMNS = 11;
        public const int XML_FILE_LINE_NO = 0;
        public const int XML_PARTS_LINE_NO = 1;
        public const int XML_SHEET_LINE_NO = 2;
        public const int XML_TYPE_LINE_NO = 3;
        public const int XML_UDA_LINE_NO = 4;
        public const int XML_PARAM_LINE_NO = 5;

        public enum paramTypeValue { SELECTED_CODE, PARENT_CODE, DESCRIPTION, UNIT};

        public const int NUMBER_OF_LEVEL_CELLS = 9;
        public const int NUMBER_OF_DESCRIPTION_CELLS = 2;
        public static readonly int VALUE_NOT_IN_ARRAY;

        public const string APP_NAME = "albl_CS_Classification_Interoperability_ML080";

        public const string NO_FILE = "NO_FILE";
        public enum selectedNodTypeForSearch { NOT_SELECTED, SELECTED_FIRST, SELECTED_ANY};
        public const string MODEL_DIRECTORY_STRING = ".\\";
        public const string FULL_PATH_STRING = ":";
        public const string FIVE_WHITE_SPACE = "     ";
        public const string TXT_EXCLAM_SYMBOL = "!";
        public const string TXT_PERCENT_SYMBOL = "%";
        public const string TXT_SLASH_SYMBOL = "/";
        public const string TXT_COLON_SYMBOL = ":";


        static Constants()
        {
            // -1, like VALUE_NOT_IN_ARRAY, lies outside any valid zero-based index.
            IMPORT_ROW_NOT_SET = -1;
            FIRST_EXCEL_ROW_NO = 2;
            FIRST_TEXT_ROW_NO = 2;
            MAX_NO_OF_COLUMNS = 100;
            SELECT_ALL = 1;

            string STRING = Resources.String;
            string INTEGER = Resources.Integer;
            string FLOAT = Resources.Float;
            string OPTION = Resources.Option;
            string DATE = Resources.Date;
            // The array order follows the dataType enum, so (int)dataType.FLOAT, which is 2,
            // indexes the Float resource string; reordering either one breaks that mapping. The
            // strings come from Resources, so they follow the resource culture.
            dataTypeStrings = new string[] { STRING, INTEGER, FLOAT, OPTION, DATE };

            VALUE_NOT_IN_ARRAY = -1;
        }
    }
}
