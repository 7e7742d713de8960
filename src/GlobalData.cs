/*
 * Fixed texts for the dialog's status captions, its error messages and its search buttons, plus
 * the localization resource name and the CSV file extension. Each is a compile-time constant, so
 * the values are fixed when the code that uses them is built.
 */
namespace CS_Classification_Interoperability
{
    /// <summary>
    /// Texts of the dialog. They are passed through CSLocalization.GetText before they are shown.
    /// </summary>
    public class GlobalData
    {
        public const string DIALOG_RESOURCES_LOCALIZATION = "CS_Classification_Interoperability";

        /// <summary>
        /// Status captions, shown while a sheet and the model's objects are being read and items
        /// are edited.
        /// </summary>
        public const string DIALOG_RESOURCES_LABEL_DIRITEMSTED = "Items edited";
        public const string DIALOG_RESOURCES_LABEL_ONGOING = "Reading sheet";
        public const string DIALOG_RESOURCES_LABEL_OBJECTCOUNT = "Rows";
        public const string DIALOG_RESOURCES_LABEL_READING = "Reading model objects";

        /// <summary>
        /// Messages and a caption for rejecting a classification file, including when its first row
        /// is not a top-level code or its rows do not nest.
        /// </summary>
        public const string DIALOG_RESOURCES_EXISTS_SHEET = "The classification file cannot be used";
        public const string DIALOG_RESOURCES_EXCEL_CAP = "Classification file";
        public const string DIALOG_RESOURCES_FIRST_CELL_MUST_BE_PARENT = "The first row must be a code of the top level";
        public const string DIALOG_RESOURCES_INCORRECT_VALUES_IN_SHELL = "The rows do not form a valid hierarchy";
        public const string DIALOG_RESOURCES_NO_MORE_MATCHES = "No more matches.";
        public const string DIALOG_RESOURCES_NO_MORE_MATCHES_TOP = "No more matches from the top.";

        /// <summary>
        /// Captions of the search box's two buttons.
        /// </summary>
        public const string DIALOG_RESOURCES_SEARCH_CLEAR_CAPTION = "Clear";
        public const string DIALOG_RESOURCES_SEARCH_SEARCH_CAPTION = "Search";

        public const string TxtCsvExtension = ".csv";
    }
}
