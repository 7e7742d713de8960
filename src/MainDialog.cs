using System;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using System.Globalization;
using System.Runtime.InteropServices;

using Tekla.Structures.Dialog;
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;
using cs_net_lib;

namespace CS_Classification_Interoperability
{
    /// <summary>
    /// structuresExtender, InitializeForm, SetAttributeValue and GetAttributeValue used below come
    /// from the ApplicationFormBase base; they bind controls to named attributes that the SaveLoad
    /// control stores and restores.
    /// </summary>
    public class MainDialog : ApplicationFormBase
    {
        /****************************************************************************
        *        Delegates for this class
        *        ========================
        * 
        *****************************************************************************/
        public delegate void CloseDialog();
        /****************************************************************************
        *        Attributes
        *        ==========
        * 
        *****************************************************************************/
        Tekla.Structures.Model.Model Model;
        /// <summary>
        /// Holds the CSV rows as ExcelRow items filled by ReadFile.ReadCSVFile. The first row read
        /// is removed, so the next one becomes the root row in FillCSVNodes.
        /// </summary>
        ArrayList _excel;
        /// <summary>
        /// Used only to ask GetUdaType for the declared type of an attribute name typed in the
        /// settings tab.
        /// </summary>
        ParserInp parser;
        /// <summary>
        /// Flat list of named rows in file order. FillTreeViews reads it in this order, and a RowId
        /// equal to the list position among placed entries is written back to each entry.
        /// </summary>
        List<TreeEntry> _exList;
        CSLocalization localization;
        //BOOLEANS TO RECOGNIZE FOR WHICH/WHAT CHANGES REVENT LOOPING WILL NOT TAKE PLACE
        bool _toExpandFlagForCollapseAll;
        //BOOLEAN FOR CHECKING IF USER IS CURRENTLY EXPANDING/COLLAPSING ELEMENTS
        bool doubleClick;
        //TREEVIEW NODES TO COLOUR
        TreeNode lastToDeBlue;
        /// <summary>
        /// lastToDeBlue is the node the user picked (in either tree) and lastToBlue its match in
        /// the other tree. AddValue and getSelectedNode depend on this pair, so it is cleared only
        /// in clearSelection.
        /// </summary>
        TreeNode lastToBlue;
        /// <summary>
        /// Created once in the constructor and refilled on every Apply. The writer worker reads it
        /// while it runs.
        /// </summary>
        DialogData dData;
        /// <summary>
        /// Replaced on each ApplyValueFromTreeToAssembly call, so a restarted doWork always reads
        /// the newest udaName and value.
        /// </summary>
        SelectionData selData;
        /// <summary>
        /// True while UpdateTreeFromSelection runs. Selecting the matching node then does not write
        /// that same value back to the model.
        /// </summary>
        bool selectionUpdating;
        /// <summary>
        /// True only while doWork_DoWork is inside Selection.DoWork. RemoveWorkSelectionHighlight
        /// checks it before cancelling.
        /// </summary>
        bool isSelectionWorking;
        /// <summary>
        /// Set when a new value arrives while doWork is still busy. doWork_RunWorkerCompleted
        /// clears it and starts the work again.
        /// </summary>
        bool workSelectionFlag;
        /// <summary>
        /// Indexed as sheet, then row, then cell. FillListViews uses the sheet chosen in
        /// workOnSheetComboBox.
        /// </summary>
        List<List<List<string>>> _excelsheets;
        /// <summary>
        /// Set after saved attributes are loaded. The next ReadFileAndSheets then restores the
        /// saved sheet index, and any sheet change or file name edit clears it.
        /// </summary>
        bool isabletorefresh;
        /// <summary>
        /// File name text of the last read. layoutSaveLoad_AttributesLoaded compares it with the
        /// loaded file attribute.
        /// </summary>
        string _prevFile;
        /// <summary>
        /// True from the start of Apply until the writer completes or is cancelled. Apply uses it
        /// to act as a cancel button.
        /// </summary>
        bool isWriting;
        /// <summary>
        /// While true, model selection changes are ignored by UpdateTreeFromSelection.
        /// </summary>
        public bool selectionFromAPP;
        /****************************************************************************
        *        Attributes: Events
        *        =========
        * 
        *****************************************************************************/
        private CloseDialog _CloseDialog;
        /// <summary>
        /// Both delegates are invoked from the model event handlers. Each hands its work to a
        /// method that marshals it onto the UI thread.
        /// </summary>
        private Tekla.Structures.Model.Events.SelectionChangeDelegate _SelectionChangeDelegate;
        /****************************************************************************
        *        Attributes: WindowsAPI
        *        =========
        * 
        *****************************************************************************/
        private const int GWL_STYLE = -16;
        /// <summary>
        /// Win32 constants: GWL_STYLE asks GetWindowLong for the window style, and WS_HSCROLL is
        /// the style bit set while a horizontal scroll bar is shown.
        /// </summary>
        private const int WS_HSCROLL = 0x00100000;

        /// <summary>
        /// Reads a window's style word so GetScrollBarVisibility can test the WS_HSCROLL bit.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetWindowLong", CharSet = CharSet.Auto)]
        private static extern int GetWindowLong(IntPtr hWnd, int nIndex);
        /****************************************************************************
        *        Constructor
        *        ===========
        * 
        *****************************************************************************/
        public MainDialog()
        {
            // Stays false until saved attributes are loaded, so a first read does not try to
            // restore a sheet index.
            this.isabletorefresh = false;
            this._prevFile = string.Empty;
            // This Model instance supplies the model path in GetAbsolutePath and is handed to
            // Selection through selData.
            Model = new Model();
            InitializeComponent();

            // Runs after InitializeComponent because the base form setup works on controls that
            // must already exist.
            InitializeForm();
            UIPosition uiPosition = new UIPosition(this, true);
            UIHelp help = new UIHelp(this, helpFileDefault, layoutSaveLoad, StringResolver.GetString(19541));
            _CloseDialog = new CloseDialog(CloseDialogMethod);
            // Event callbacks call these delegates. The targets then use Invoke, so controls are
            // only touched on the UI thread.
            _SelectionChangeDelegate = new Tekla.Structures.Model.Events.SelectionChangeDelegate(SelectionChange);
            /****************************************************************************
             * Handle Events
            *****************************************************************************/
            TSEvents = new Tekla.Structures.Model.Events();
            //Handle Tekla Structures Exit Event
            TSEvents.TeklaStructuresExit += new Tekla.Structures.Model.Events.TeklaStructuresExitDelegate(TSEvents_TeklaStructuresExit);
            // Each selection change in the model leads to UpdateTreeFromSelection. Only when
            // isOnlyAssembly is checked does that method select anything.
            TSEvents.SelectionChange += new Tekla.Structures.Model.Events.SelectionChangeDelegate(TSEvents_SelectionChange);
            //Register
            TSEvents.Register();
            /****************************************************************************
            *        Localization
            *        =========
            * 
            *****************************************************************************/
            localization = new CSLocalization(GlobalData.DIALOG_RESOURCES_LOCALIZATION);
            // Localizes the designer texts after the controls exist. The version label is set
            // afterwards, so localization does not overwrite it.
            localization.Localize(this);
            this.versionLabel.Text = cs_net_lib.Constants.GetProtectedVersion();
            // This parser gets its own Model instance and no other inputs. It only answers
            // GetUdaType in SetDataTypeFromUda.
            parser = new ParserInp(new Tekla.Structures.Model.Model(), null, null);
            this.elementTree.AddLinkedTreeView(this._from_eClassTreeView);
            // Each tree's Tag holds a bool, true while ebClassTreeView_Resize has enlarged that
            // tree by 17 pixels. The handler casts Tag to bool, so it must hold a bool.
            this.elementTree.Tag = false;
            this._from_eClassTreeView.Tag = false;
            _toExpandFlagForCollapseAll = false;
            
            //FIXING THE MOUSE SCROLL ON BOTH COMBOBOXES.
            workOnSheetComboBox.MouseWheel += new MouseEventHandler(ComboBoxStopScrolling);
            // Without this, turning the wheel over a closed combo box would change the chosen
            // sheet or separator and trigger a reread.
            separatorComboBox.MouseWheel += new MouseEventHandler(ComboBoxStopScrolling);

            // Allocated once. applyButton_Click replaces its lists on every run.
            this.dData = new DialogData();
        }


        /// <summary>
        /// Kept so cancelButton_Click and Dispose can unregister the events. Each of them catches
        /// the failure when no Tekla Structures instance answers.
        /// </summary>
        public Tekla.Structures.Model.Events TSEvents { get; protected set; }

        /************************
         * EVENT FUNCTIONS
         ************************/
        void CloseDialogMethod()
        {
            // Close is marshalled with Invoke because the exit event can be raised from a thread
            // other than the one that owns the form.
            this.Invoke(new MethodInvoker(this.Close));
        }

        void TSEvents_TeklaStructuresExit()
        {
            _CloseDialog.Invoke();
        }

        void TSEvents_SelectionChange()
        {
            _SelectionChangeDelegate.Invoke();
        }

        void SelectionChange()
        {
            // Invoke blocks the event thread until the tree update on the UI thread has finished.
            this.Invoke(new MethodInvoker(UpdateTreeFromSelection));
        }

        private void loadWindowHelp(object sender, EventArgs e)
        {
            // Help is shown only when the help file named by the provider exists on disk.
            // Otherwise the call does nothing.
            if (System.IO.File.Exists(helpFileDefault.HelpNamespace))
            {
                Help.ShowHelp(this, helpFileDefault.HelpNamespace, helpFileDefault.GetHelpKeyword(this));
            }
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            // Closing first and unregistering afterwards is harmless, because Dispose also
            // unregisters. A failed unregister is ignored.
            this.Close();

            try
            {
                if (TSEvents != null)
                {
                    TSEvents.UnRegister();
                }
            }
            catch (Exception)
            {
                // Do nothing, there is propably no instance of Tekla Structures running
            }
            
        }

        private void MainDialog_Load(object sender, EventArgs e)
        {
            // Created here, so ReadFileData must not run before Load. Otherwise Clear would have
            // no list to work on.
            this._excel = new ArrayList();

            ComboBox.ObjectCollection dataTypeOptions = this.dataTypeCB.Items;
            // The four data-type combos share Constants.dataTypeStrings. GetTargetType and
            // SetDataTypeFromUda read positions 0 to 4 as STRING, INTEGER, FLOAT, OPTION and DATE,
            // so the list order must match.
            Object[] dataStringsLocalized = LocalizeStringsForCombo(Constants.dataTypeStrings);

            dataTypeOptions.AddRange(dataStringsLocalized);
            this.dataTypeCB.SelectedIndex = 0;

            // Each attribute-name text box carries in Tag which of the four values it names.
            // paramTypeUnitCB_TextChanged switches on this Tag to find the data-type combo to
            // update.
            this.paramTypeCB.Tag = Constants.paramTypeValue.SELECTED_CODE;

            ComboBox.ObjectCollection dataTypeToOptions = this.dataTypeToCB.Items;
            dataStringsLocalized = LocalizeStringsForCombo(Constants.dataTypeStrings);
            dataTypeToOptions.AddRange(dataStringsLocalized);
            this.dataTypeToCB.SelectedIndex = 0;

            this.paramTypeToCB.Tag = Constants.paramTypeValue.PARENT_CODE;

            ComboBox.ObjectCollection dataTypeDescriptionOptions = this.dataTypeDescriptionCB.Items;
            dataStringsLocalized = LocalizeStringsForCombo(Constants.dataTypeStrings);
           
            dataTypeDescriptionOptions.AddRange(dataStringsLocalized);
            this.dataTypeDescriptionCB.SelectedIndex = 0;

            this.paramTypeDescriptionCB.Tag = Constants.paramTypeValue.DESCRIPTION;

            ComboBox.ObjectCollection dataTypeUnitOptions = this.dataTypeUnitCB.Items;
            dataStringsLocalized = LocalizeStringsForCombo(Constants.dataTypeStrings);

            dataTypeUnitOptions.AddRange(dataStringsLocalized);
            this.dataTypeUnitCB.SelectedIndex = 0;

            this.paramTypeUnitCB.Tag = Constants.paramTypeValue.UNIT;

            ControlSheetRadios();

            // Start state: no selection update, no running selection work and no pending restart.
            this.selectionUpdating = false;
            this.selectionFromAPP = false;
            this.workSelectionFlag = false;
            this.isSelectionWorking = false;

        }

        /// <summary>
        /// The MouseWheel event passes a HandledMouseEventArgs. Marking it handled drops the wheel
        /// step unless the list is open.
        /// </summary>
        void ComboBoxStopScrolling(object sender, MouseEventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;
            if (!comboBox.DroppedDown)
                ((HandledMouseEventArgs)e).Handled = true;
        }

        /// <summary>
        /// Any pending selection work is cancelled first. Apply is disabled while the option is on,
        /// because choosing a node writes at once.
        /// </summary>
        private void isOnlyAssembly_CheckedChanged(object sender, EventArgs e)
        {
            RemoveWorkSelectionHighlight();
            if(this.isOnlyAssembly.Checked)
                applyButton.Enabled = false;
            else
                applyButton.Enabled = true;
        }

        private void fixedFileBrowseButton_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofdlg = new OpenFileDialog();
            ofdlg.InitialDirectory = @"c:\";
            ofdlg.Filter = "Excel Files|*.xls;*.xlsx;*.xlsm;*.csv";
            ofdlg.FilterIndex = 1;

            ofdlg.RestoreDirectory = true;
            
            RemoveWorkSelectionHighlight();
            // On Cancel the current file name stays and nothing is read. On OK the box is emptied,
            // then set, so TextChanged fires for the new name.
            if (ofdlg.ShowDialog() == DialogResult.OK)
                this.fileNameFixTb.Text = "";
            else
                return;
            this.fileNameFixTb.Text = ofdlg.FileName;

            this.fileNameFixTb.Select();
            // Reads the data, fills the sheet list and rebuilds the trees for the chosen file.
            ReadFileAndSheets();

        }
        /****************************************************************************
        *       Control all events for the excel
        *        =========
        * 
        *****************************************************************************/

        private string GetAbsolutePath(string p)
        {
            // An empty name stays empty. ReadFileData and ReadSheetsNames return early on it.
            if (p == "")
                return p;
            // A name that does not begin with the resolved prefix but contains the resolved marker
            // is returned unchanged. Every other name, including one that begins with the prefix,
            // is joined to the model folder.
            if (p.Length < StringResolver.GetString(19749).Length || p.Substring(0, StringResolver.GetString(19749).Length) != StringResolver.GetString(19749))
                if (p.Contains(StringResolver.GetString(19750)))
                    return p;
            // The model folder, the resolved separator and the name are joined as plain text, so
            // no check for an existing file happens here.
            p = Model.GetInfo().ModelPath + StringResolver.GetString(19752) + p;
            return p;
        }

        /// <summary>
        /// Progress from the writer is clamped to the bar's Maximum, which Apply sets to 100. A
        /// report of 150 fills the bar, yet the label still shows 150 percent. Zero or less empties
        /// the bar and leaves the label as it was.
        /// </summary>
        private void backgroundWorkerFixedFile_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.ProgressPercentage > 0)
            {
                if (e.ProgressPercentage <= progressBar.Maximum)
                    progressBar.Value = e.ProgressPercentage;
                else
                    progressBar.Value = progressBar.Maximum;
            }
            else
            {
                progressBar.Value = 0;
                return;
            }
            string text = localization.GetText(GlobalData.DIALOG_RESOURCES_LABEL_DIRITEMSTED) + Constants.TXT_EXCLAM_SYMBOL + e.ProgressPercentage.ToString() + Constants.TXT_PERCENT_SYMBOL;
            MethodInvoker delegateObj = delegate()
            {
                label.Text = text;
            };
            label.Invoke(delegateObj);
        }

        /// <summary>
        /// Public so reading and writing code handed this form can drive the bar. The bar is sized
        /// to the object count, and the label shows the sheet and a 0-of-count counter.
        /// </summary>
        public void ProgressBarStart(int allObjects, string sheet)
        {
            progressBar.Minimum = 0;
            progressBar.Maximum = allObjects;
            progressBar.Value = 0;
            progressBar.Visible = true;
            label.Visible = true;
            label.Text = localization.GetText(GlobalData.DIALOG_RESOURCES_LABEL_ONGOING) + Constants.TXT_EXCLAM_SYMBOL + sheet + Constants.TXT_SLASH_SYMBOL + localization.GetText(GlobalData.DIALOG_RESOURCES_LABEL_OBJECTCOUNT) + Constants.TXT_COLON_SYMBOL + progressBar.Value.ToString() + StringResolver.GetString(19743) + progressBar.Maximum.ToString();
            label.Update();
            this.Update();
        }
        /// <summary>
        /// Adds one step, never past Maximum. With Maximum 3 the values run 1, 2, 3, 3. Update
        /// repaints at once, without waiting for the message loop.
        /// </summary>
        public void ProgressBarIterate(string sheet)
        {
            if (progressBar.Value + 1 < progressBar.Maximum)
            {
                progressBar.Value = progressBar.Value + 1;
            }
            else
            {
                progressBar.Value = progressBar.Maximum;
            }
            label.Text = localization.GetText(GlobalData.DIALOG_RESOURCES_LABEL_ONGOING) + Constants.TXT_EXCLAM_SYMBOL + sheet + Constants.TXT_SLASH_SYMBOL + localization.GetText(GlobalData.DIALOG_RESOURCES_LABEL_OBJECTCOUNT) + Constants.TXT_COLON_SYMBOL + progressBar.Value.ToString() + StringResolver.GetString(19743) + progressBar.Maximum.ToString();
            progressBar.Update();
            label.Update();
            this.Update();
        }
        /// <summary>
        /// Hides the bar and label and clears the text, ready for the next ProgressBarStart.
        /// </summary>
        public void ProgressBarEnd()
        {
            progressBar.Visible = false;
            label.Visible = false;
            label.Text = string.Empty;
            this.Update();
        }

        /// <summary>
        /// Same clamping as the writer's handler, with the reading caption, for progress reported
        /// by doWork.
        /// </summary>
        private void doWork_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.ProgressPercentage > 0)
            {
                if (e.ProgressPercentage <= progressBar.Maximum)
                    progressBar.Value = e.ProgressPercentage;
                else
                    progressBar.Value = progressBar.Maximum;
            }
            else
            {
                progressBar.Value = 0;
                return;
            }
            string text = localization.GetText(GlobalData.DIALOG_RESOURCES_LABEL_READING) + Constants.TXT_EXCLAM_SYMBOL + e.ProgressPercentage.ToString() + Constants.TXT_PERCENT_SYMBOL;
            MethodInvoker delegateObj = delegate()
            {
                label.Text = text;
            };
            label.Invoke(delegateObj);
        }

        

        private void ReadSheetsNames()
        {
            // Clearing the list also drops the selection. A later SelectedIndex of 0 then counts
            // as a change and raises workOnSheetComboBox_SelectedIndexChanged.
            this.workOnSheetComboBox.Items.Clear();
            
            string value = this.fileNameFixTb.Text;
            value = GetAbsolutePath(value);
            if (value != "")
            {
                if (File.Exists(value))
                {
                    // ReadFile gets the form and localization before any read, so it can report
                    // progress through the public progress methods.
                    ReadFile.Init(this, localization);
                    ArrayList temp_sheets = ReadFile.ReadSheetsNames(value);
                    for (int i = 0; i < temp_sheets.Count; i++)
                    {
                        this.workOnSheetComboBox.Items.Add(temp_sheets[i].ToString());
                    }

                    // Choosing sheet 0 rebuilds the trees from that sheet through the
                    // SelectedIndexChanged handler. For a CSV that handler does nothing.
                    if (temp_sheets.Count != 0)
                        this.workOnSheetComboBox.SelectedIndex = 0;
                }
                
            }

            // The combo stays disabled when the file is missing, unnamed or has no sheets.
            if (this.workOnSheetComboBox.Items.Count == 0)
                this.workOnSheetComboBox.Enabled = false;
            else
                this.workOnSheetComboBox.Enabled = true;
        }

        private void separatorComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            string path = GetAbsolutePath(this.fileNameFixTb.Text);
            // Only CSV input depends on the separator, so a workbook is not reread when it
            // changes.
            if (path.Contains(GlobalData.TxtCsvExtension))
            {
                RemoveWorkSelectionHighlight();
                ReadFileData();
            }
        }

        private void fileNameFixTb_TextChanged(object sender, EventArgs e) 
        {
            string path = GetAbsolutePath(this.fileNameFixTb.Text);
            // The separator box is disabled only for an existing file whose name lacks the CSV
            // extension. It is enabled again in ReadFileAndSheets.
            if (!path.Contains(GlobalData.TxtCsvExtension))
                if (System.IO.File.Exists(path))
                    this.separatorComboBox.Enabled = false;
            // A name typed by hand must not pick up a sheet index saved for another file.
            this.isabletorefresh = false;
        }

        private void exportButton_Click(object sender, EventArgs e)
        {
            ReadFileAndSheets();
        }

        private void ReadFileAndSheets()
        {
            string path = GetAbsolutePath(this.fileNameFixTb.Text);
            // Captured before reading, because ReadSheetsNames selects sheet 0. That raises
            // workOnSheetComboBox_SelectedIndexChanged, which clears isabletorefresh.
            bool restoreSheet = this.isabletorefresh;
            RemoveWorkSelectionHighlight();
            ReadFileData();
            // Stored so a later attributes load can tell whether the trees still belong to the
            // loaded file.
            this._prevFile = this.fileNameFixTb.Text;
            ReadSheetsNames();
            this.separatorComboBox.Enabled = true;
            if (!path.Contains(GlobalData.TxtCsvExtension) && System.IO.File.Exists(path))
                this.separatorComboBox.Enabled = false;

            if (restoreSheet)
            {
                // The saved sheet index is applied only when that many sheets exist. Selecting it
                // rebuilds the trees from that sheet.
                int idx = GetAttributeValue<int>(this.workOnSheetComboBox);
                if (idx < this.workOnSheetComboBox.Items.Count)
                    this.workOnSheetComboBox.SelectedIndex = idx;
            }
        }

        private void workOnSheetComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            string path = GetAbsolutePath(this.fileNameFixTb.Text);
            RemoveWorkSelectionHighlight();
            // CSV files have no sheets. Only workbooks rebuild _exList and both trees from the
            // newly chosen sheet.
            if (!path.Contains(GlobalData.TxtCsvExtension))
            {
                FillListViews();
                this.elementTree.Nodes.Clear();
                this._from_eClassTreeView.Nodes.Clear();
                try
                {
                    FillTreeViews();
                }
                catch (Exception)
                {
                    // A sheet whose rows do not form a hierarchy, for example one that starts
                    // below depth 0, is reported as ReadFileData reports it.
                    MessageBox.Show(localization.GetText(GlobalData.DIALOG_RESOURCES_EXISTS_SHEET)
                      + Constants.TXT_SLASH_SYMBOL
                      + localization.GetText(GlobalData.DIALOG_RESOURCES_INCORRECT_VALUES_IN_SHELL)
                      + StringResolver.GetString(19592),
                      localization.GetText(GlobalData.DIALOG_RESOURCES_EXCEL_CAP),
                              MessageBoxButtons.OK,
                              MessageBoxIcon.Exclamation
                       );
                }
            }
            this.isabletorefresh = false;
        }

        private void ReadFileData()
        {
            string path = GetAbsolutePath(this.fileNameFixTb.Text);
            if (path == "")
                return;
            if (!System.IO.File.Exists(path))
                return;

            try
            {
                this._excel.Clear();
                bool isRead;
                // The CSV test is a substring match on the full path, so the extension text
                // anywhere in the path selects the CSV branch.
                if (path.Contains(GlobalData.TxtCsvExtension))
                {
                    string separator = this.separatorComboBox.Text;
                    // The listed items are encoding names, not separators, so any of them stands for
                    // the current culture's list separator, for example "," under en-US and ";"
                    // under many European cultures. Only typed text is used as the separator.
                    if (this.separatorComboBox.SelectedIndex >= 0)
                        separator = CultureInfo.CurrentCulture.TextInfo.ListSeparator;
                    // The counts of level cells and description cells tell ReadCSVFile how many
                    // name columns come before the description and unit cells in each row.
                    isRead = ReadFile.ReadCSVFile(path, ref this._excel, Constants.NUMBER_OF_LEVEL_CELLS, Constants.NUMBER_OF_DESCRIPTION_CELLS, separator);
                    // The first row read is dropped, so only the rows after it build the tree.
                    if (this._excel.Count > 0)
                        this._excel.RemoveAt(0);
                }
                else
                    isRead = ReadFile.GetExcelWorkBooks(path, out this._excelsheets, this);

                // When reading fails, the lists and trees are left as they were before this call.
                if (!isRead)
                    return;

                // For a workbook FillListViews uses the chosen sheet. On a first read the sheet
                // list is still empty, so the index falls back to sheet 0.
                if (path.Contains(GlobalData.TxtCsvExtension))
                    FillCSVNodes();
                else
                    FillListViews();

                this.elementTree.Nodes.Clear();
                this._from_eClassTreeView.Nodes.Clear();

                // A CSV that has no rows after the first line, or an entry list that was never
                // filled or holds no named row, is reported and the trees stay empty.
                if ((this._excel.Count == 0 && path.Contains(GlobalData.TxtCsvExtension)) || this._exList == null || this._exList.Count == 0)
                {
                    MessageBox.Show(localization.GetText(GlobalData.DIALOG_RESOURCES_EXISTS_SHEET)
                          + Constants.TXT_SLASH_SYMBOL
                          + localization.GetText(StringResolver.GetString(19791))
                          + StringResolver.GetString(19592),
                          localization.GetText(GlobalData.DIALOG_RESOURCES_EXCEL_CAP),
                                  MessageBoxButtons.OK,
                                  MessageBoxIcon.Exclamation
                    );
                    return;
                }

                // FillTreeViews starts at level 0 with no parent node, so the first entry must be
                // a named root. A deeper first entry would ask for children of a node that does
                // not exist yet.
                if (String.IsNullOrWhiteSpace(this._exList[0].NodeName) || this._exList[0].NodeIndex != 0)
                {
                    MessageBox.Show(localization.GetText(GlobalData.DIALOG_RESOURCES_EXISTS_SHEET)
                      + Constants.TXT_SLASH_SYMBOL
                      + localization.GetText(GlobalData.DIALOG_RESOURCES_FIRST_CELL_MUST_BE_PARENT)
                      + StringResolver.GetString(19592),
                      localization.GetText(GlobalData.DIALOG_RESOURCES_EXCEL_CAP),
                              MessageBoxButtons.OK,
                              MessageBoxIcon.Exclamation
                       );
                    return;
                }
                try
                {
                    // Depth steps that cannot be placed raise an exception inside FillTreeViews.
                    // It is reported here, and the trees keep the nodes already added.
                    FillTreeViews();
                }
                catch (Exception)
                {
                    MessageBox.Show(localization.GetText(GlobalData.DIALOG_RESOURCES_EXISTS_SHEET)
                      + Constants.TXT_SLASH_SYMBOL
                      + localization.GetText(GlobalData.DIALOG_RESOURCES_INCORRECT_VALUES_IN_SHELL)
                      + StringResolver.GetString(19592),
                      localization.GetText(GlobalData.DIALOG_RESOURCES_EXCEL_CAP),
                              MessageBoxButtons.OK,
                              MessageBoxIcon.Exclamation
                       );
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Columns 0 to 8 hold the code, and the first non-blank column gives its depth. Column 9
        /// is read as the description and column 10 as the unit, so each row needs at least 11
        /// cells. Rows with no non-blank cell among 0 to 8 are skipped.
        /// </summary>
        private void FillListViews()
        {
            
            // With no sheet chosen yet, index -1 becomes 0, so the first sheet is read.
            int indx = this.workOnSheetComboBox.SelectedIndex;
            if (indx < 0)
                indx = 0;

            this._exList = new List<TreeEntry>();
            foreach (List<string> row in _excelsheets[indx])
            {
                TreeEntry nd = new TreeEntry();
                // Example: a row with cells 0 and 1 blank, cell 2 "A12", cell 9 "Walls" and cell
                // 10 "m" becomes an entry named "A12" at depth 2, with description "Walls" and
                // unit "m".
                for (int i = 0; i < Constants.NUMBER_OF_LEVEL_CELLS; i++)
                {
                    if (!string.IsNullOrWhiteSpace(row[i]))
                    {
                        nd.NodeName = row[i];
                        nd.NodeIndex = i;
                        if (string.IsNullOrEmpty(row[9]))
                            nd.Description = string.Empty;
                        else
                            nd.Description = row[9];

                        if (string.IsNullOrEmpty(row[10]))
                            nd.Unit = string.Empty;
                        else
                            nd.Unit = row[10];
                        break;
                    }
                }

                // Rows whose name cells are all blank never set NodeName, so they are skipped
                // here.
                if (!string.IsNullOrEmpty(nd.NodeName))
                    this._exList.Add(nd);
            }
        }
        /// <summary>
        /// The first CSV row is always taken as depth 0 from its first name column, even when that
        /// cell is blank. ReadFileData then rejects a blank first name. Later rows whose name
        /// columns are all blank are left out.
        /// </summary>
        private void FillCSVNodes()
        {
            List<TreeEntry> nList = new List<TreeEntry>();
            bool isFirstRow = true;
            foreach (ExcelRow row in _excel)
            {
                TreeEntry nd = new TreeEntry();


                //IF THIS IS THE FIRST ELEMENT THAT WE ARE READING IT WAS DEFAULTED TO 1ST ELEMENT ALWAYS!
                if (isFirstRow)
                {
                    // The root row takes name column 0 as depth 0, whatever the other name columns
                    // hold. Description and unit come from the first two description cells.
                    nd.NodeName = row.nodeNames[0];
                    nd.NodeIndex = 0;
                    nd.Description = row.descriptionValues[0];
                    nd.Unit = row.descriptionValues[1];

                    isFirstRow = false;
                }
                else
                {
                    // For later rows, the first non-blank name column gives both the name and the
                    // depth, as in FillListViews.
                    for (int i = 0; i < row.nodeNames.Count; i++)
                    {
                        if (!string.IsNullOrWhiteSpace(row.nodeNames[i]))
                        {
                            nd.NodeName = row.nodeNames[i];
                            nd.NodeIndex = i;
                            nd.Description = row.descriptionValues[0];
                            nd.Unit = row.descriptionValues[1];
                            break;
                        }
                    }
                }



                // A later row whose name columns are all blank has no name and is left out.
                if (nd.NodeName != null)
                    nList.Add(nd);
            }
            // Replaces the previous list as a whole, so entries from an earlier file never mix in.
            this._exList = nList;
        }

        /// <summary>
        /// Walks _exList once, keeping the current depth (level), the collection being filled in
        /// each tree, and the last added node pair (nd, nd2). For each entry it descends into the
        /// last node while level is below its depth, climbs two parents while above, jumps to the
        /// roots for depth 0, and adds when they are equal.
        /// </summary>
        private void FillTreeViews()
        {
            bool isAddedToCollection = false;
            int level = 0;

            int count = 0;

            TreeNodeCollection currElementCollection = this.elementTree.Nodes;
            TreeNodeCollection currDescriptionCollection = this._from_eClassTreeView.Nodes;

            TreeNode nd = null;
            TreeNode nd2 = null;

            //READING FOR ALL ELEMENTS
            foreach (TreeEntry row in this._exList)
            {
                // Example with depths 0,1,2,1,0 and names A,B,C,D,E: A becomes a root; B descends
                // into A; C descends into B; D climbs from C to A's children and lands beside B; E
                // returns to the roots. A jump from depth 0 to 2 descends twice into the same last
                // node, so the entry lands directly under it.
                while (!isAddedToCollection)
                {
                    if (level == row.NodeIndex)
                    {
                        nd = new TreeNode(row.NodeName);
                        // count is the shared id: it goes into both node Tags and into RowId.
                        // MatchNodes, ExpandOrCollapseNode, GetTreeEntry and
                        // GetNodeDescriptionFromList all find nodes and entries by it. The third
                        // placed entry gets 2.
                        nd.Tag = count;
                        row.RowId = count;
                        string value = row.Description;
                        // The description tree shows "description / unit" followed by the resolved
                        // suffix, or the bare description when the unit is empty.
                        if (!String.IsNullOrEmpty(row.Unit))
                            value = value + " / " + row.Unit + StringResolver.GetString(19970);
                        nd2 = new TreeNode(value);
                        nd2.Tag = count;

                        // nd2 is added at the same position in the description tree as nd, so both
                        // trees always have the same shape.
                        currDescriptionCollection.Add(nd2);
                        count++;
                        currElementCollection.Add(nd);
                        // Parent is read after the node is added. A node deeper than 0 always sits
                        // under a node by then, so its parent's text becomes ParentName.
                        if (row.NodeIndex > 0)
                            row.ParentName = nd.Parent.Text;
                        else
                            row.ParentName = string.Empty;
                        isAddedToCollection = true;
                    }
                    else if (level < row.NodeIndex)
                    {
                        //IF LEVEL IS SMALLER THAN ROW.NODELEVEL WEEN FOR SURE NEED TO LOOP OVER RIGHT NODE
                        currElementCollection = nd.Nodes;
                        currDescriptionCollection = nd2.Nodes;

                        level++;
                    }
                    else if (level > row.NodeIndex)
                    {
                        
                        if (row.NodeIndex == 0)
                        {
                            //IF THIS IS EXACTLY THE FIRST CELL THAT WE ARE TRYING TO READ THEN WE WILL NEVER NEED TO RESOLVE QUESTION OF (LEVEL > ROW.NODELEVEL)
                            //THIS IS BECAUSE FIRST! CELL MUST BE CAPTION, LIKE                 BLOCKS:                                 **HOWEVER ELEMENTS !CAN! BE DUPLICATED IN HEIGHS AS WELL AS IN DEPTH
                            //                                                                  I
                            //                                                                  I--->BLOCK1
                            //                                                                  I
                            //                                                                  I--->BLOCK2
                            //                                                                  I
                            //                                                                  .... ETC.
                            currElementCollection = this.elementTree.Nodes;
                            currDescriptionCollection = this._from_eClassTreeView.Nodes;
                            level = 0;
                        }
                        else
                        {
                            //SELECT DIFFERENT ELEMENT COLLECTION; WHY? BECAUSE LEVEL IS LARGER THAN ROW.NODELEVEL WEE NEED NAVIGATE UP!
                            currElementCollection = nd.Parent.Parent.Nodes;
                            currDescriptionCollection = nd2.Parent.Parent.Nodes;

                            //CHANGE ND STATE TO ND.PARENT, THIS IS SO THAT LOOPING OVER RIGHT WOULD WORK
                            nd = nd.Parent;
                            nd2 = nd2.Parent;
                            level--;

                        }

                    }
                }
                // Reset for the next entry, so each entry runs the inner loop until it is placed
                // exactly once.
                isAddedToCollection = false;

            }
            
        }

        private void RemoveWorkSelectionHighlight()
        {
            // Runs only while selection work is inside DoWork. Clearing workSelectionFlag first
            // keeps RunWorkerCompleted from starting it again after the cancel.
            if(this.isSelectionWorking)
            {
                this.workSelectionFlag = false;
                this.doWork.CancelAsync();
                // Blocks the UI thread for 100 ms after requesting the cancel, then hides the bar
                // and label.
                System.Threading.Thread.Sleep(100);
                this.progressBar.Visible = false;
                this.label.Visible = false;
            }

        }

        /************************
         * EXTEND / COLLAPSE / UPDATE GUI
         ************************/

        private void collapseAllButton_Click(object sender, EventArgs e)
        {
            this.elementTree.CollapseAll();
        }

        /// <summary>
        /// Clears the highlighted pair and collapses every node of the code tree. The collapse is
        /// mirrored into the description tree by elementTree_AfterCollapse.
        /// </summary>
        private void browseButton_Click(object sender, EventArgs e)
        {
            clearSelection();
            this.elementTree.CollapseAll();
        }

        bool GetScrollBarVisibility(TreeViewWithScrollEvent control)
        {
            // True when the tree window currently has its horizontal scroll bar style bit set.
            return ((WS_HSCROLL & GetWindowLong(control.Handle, GWL_STYLE)) != 0);
        }

        private void ebClassTreeView_Resize(object sender, EventArgs e)
        {
            // Changing Size inside this handler raises Resize again. The flag makes that nested
            // call return at once.
            if (_toExpandFlagForCollapseAll) return;
            TreeViewWithScrollEvent changeControl = sender as TreeViewWithScrollEvent;
            bool isScrollBarVisible = GetScrollBarVisibility(changeControl);
            bool isEnlarged = (bool)changeControl.Tag;

            _toExpandFlagForCollapseAll = true;

            // When a horizontal scroll bar appears, the tree grows 17 pixels so the bottom row
            // stays visible, for example from 301 to 318. When the bar goes away it shrinks back.
            // Tag records whether the extra height is applied.
            if (isScrollBarVisible && !isEnlarged)
            {
                changeControl.Size = new System.Drawing.Size(changeControl.Size.Width, changeControl.Size.Height + 17);
                changeControl.Tag = true;
            }
            else if (!isScrollBarVisible && isEnlarged)
            {
                changeControl.Size = new System.Drawing.Size(changeControl.Size.Width, changeControl.Size.Height - 17);
                changeControl.Tag = false;
            }

            _toExpandFlagForCollapseAll = false;

        }

        private void elementTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // The previous pair loses its highlight before the new one is drawn, so only one pair
            // is shown at a time.
            DeBlueSelectedNodes();

            //SET TO MARK BLUE AND HIGHLIGHT ALL CURRENT CHOICES
            e.Node.BackColor = System.Drawing.SystemColors.Highlight;
            e.Node.ForeColor = System.Drawing.SystemColors.HighlightText;

            // Finds the node with the same Tag in the description tree, highlights it and selects
            // it there.
            foreach (TreeNode n in _from_eClassTreeView.Nodes)
            {
                MatchNodes(e.Node, n);
            }
            
            // With isOnlyAssembly checked, the picked code text is written into the attribute
            // named in paramTypeCB on the selected model objects. ApplyValueFromTreeToAssembly
            // returns at once during UpdateTreeFromSelection.
            if (isOnlyAssembly.Checked)
                ApplyValueFromTreeToAssembly(paramTypeCB.Text, e.Node.Text);
        }

        private void _from_eClassTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            DeBlueSelectedNodes();

            //SET TO MARK BLUE AND HIGHLIGHT ALL CURRENT CHOICES
            e.Node.BackColor = System.Drawing.SystemColors.Highlight;
            e.Node.ForeColor = System.Drawing.SystemColors.HighlightText;

            // The reverse direction: a pick in the description tree highlights and selects the
            // code node with the same Tag. This handler does not write to the model itself.
            foreach (TreeNode n in elementTree.Nodes)
            {
                MatchNodes(e.Node, n);
            }
        }

        private void UpdateTreeFromSelection()
        {
            // Work already running from an earlier tree pick is cancelled before the trees follow
            // the new model selection.
            if (selectionFromAPP) return;
            RemoveWorkSelectionHighlight();
            selectionUpdating = true;

            try
            {
                // Only the isOnlyAssembly mode follows the model selection. Otherwise the trees
                // are left alone.
                if (isOnlyAssembly.Checked)
                {
                    ModelObjectEnumerator moe = getSelectedObjects();
                    string lastValue = string.Empty;
                    string udaValue = string.Empty;
                    int intValue = 0;
                    double doubleValue = 0;
                    int count = 0;
                    moe.SelectInstances = false;
                    while (moe.MoveNext())
                    {
                        ModelObject element = moe.Current;
                        // Only parts and assemblies count. With none selected, udaValue stays
                        // empty and the tree selection is cleared.
                        if (element is Assembly || element is Part)
                        {
                            // The attribute is tried as a string, then as an integer, then as a
                            // double, and the first that reads is taken as text. An object where
                            // none of them reads clears the selection.
                            if (!element.GetUserProperty(paramTypeCB.Text, ref udaValue))
                            {
                                if (element.GetUserProperty(paramTypeCB.Text, ref intValue))
                                    udaValue = intValue.ToString();
                                else if (element.GetUserProperty(paramTypeCB.Text, ref doubleValue))
                                    udaValue = doubleValue.ToString();
                                else
                                {
                                    clearSelection();
                                    return;
                                }
                            }
                            // All counted objects must share one value. Example: "A1" and "A1"
                            // selects node "A1", while "A1" and "B2" clears the selection.
                            if (count > 0 && !udaValue.Equals(lastValue))
                            {
                                clearSelection();
                                return;
                            }
                            lastValue = udaValue;
                            count++;
                        }
                    }
                    selectTextInTreeView(udaValue);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // Reset even on an exception or an early return, so later tree picks can write
                // again.
                selectionUpdating = false;
            }
        }

        private void ApplyValueFromTreeToAssembly(String udaName, String value)
        {
            // A tree pick caused by following the model selection must not write that value back.
            if (selectionUpdating) return;

            progressBar.Value = 0;
            progressBar.Maximum = 100;
            progressBar.Visible = true;
            label.Visible = true;
            workSelectionFlag = false;

            selData = new SelectionData();
            selData.model = Model;
            selData.udaName = udaName;
            selData.value = value;
            selData.mainDialog = this;

            // An idle worker starts right away. A busy one is cancelled with workSelectionFlag
            // set, so its completion handler restarts it with this newer selData.
            if (!doWork.IsBusy)
            {
                doWork.RunWorkerAsync();
                return;
            }
            workSelectionFlag = true;
            doWork.CancelAsync();
        }

        private void RestartSelectionWork()
        {
            // Restarts only while no model-driven update runs and the mode is still on. Otherwise
            // the pending request is dropped.
            if (!selectionUpdating && isOnlyAssembly.Checked)
            {
                if (!doWork.IsBusy)
                    doWork.RunWorkerAsync();
                return;
            }
            workSelectionFlag = false;
        }

        private void doWork_DoWork(object sender, DoWorkEventArgs e)
        {
            isSelectionWorking = true;
            try
            {
                Selection selection = new Selection(selData);
                // Selection gets the worker so it can report progress through
                // doWork_ProgressChanged and watch for cancellation.
                selection.DoWork(doWork);
            }
            catch (Exception)
            {
            }
            finally
            {
                // Cleared on any exit, including a swallowed exception, so
                // RemoveWorkSelectionHighlight does not wait on work that has ended.
                isSelectionWorking = false;
            }
        }

        private void doWork_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A request that arrived while the worker was busy is replayed once here, using the
            // selData stored at that time.
            if (workSelectionFlag)
            {
                workSelectionFlag = false;
                RestartSelectionWork();
            }
        }

        void clearSelection()
        {
            DeBlueSelectedNodes();
            lastToDeBlue = null;
            lastToBlue = null;
            elementTree.SelectedNode = null;
            _from_eClassTreeView.SelectedNode = null;
            // Focus moves to the sheet combo, so neither tree keeps a focused node that could look
            // selected.
            workOnSheetComboBox.Select();
        }

        void selectTextInTreeView(String text)
        {
            //IF NULL MEANS THAT THE LAST ATTRIBUTE WAS DIRECTLY FROM THE OBJECT NO VALUE[i]; IDEA IS THAT NOTHING IS SELECTED FROM ANYWHERE WHEN CHOOSING DIRECT ATTRIBUTES
            if (String.IsNullOrEmpty(text))
            {
                clearSelection();
            }
            else
            {
                // Only elementTree is searched. Selecting the node found there highlights its
                // match in the description tree through AfterSelect.
                bool wasFound = false;
                foreach (TreeNode n in this.elementTree.Nodes)
                {
                    if (lookUpNode(n, text))
                    {
                        wasFound = true;
                        break;
                    }
                }
                if(!wasFound)
                    clearSelection();
            }

        }

        bool lookUpNode(TreeNode n, String searchFor)
        {
            // The match is case-sensitive and on the whole text, not a substring. Selecting the
            // node raises elementTree_AfterSelect, which highlights the pair.
            if (n.Text.Equals(searchFor))
            {
                n.EnsureVisible();
                elementTree.SelectedNode = n;
                elementTree.Select();
                return true;
            }
            // The search is depth-first in display order, so the first node in that order with the
            // text wins.
            foreach (TreeNode t in n.Nodes)
                if (lookUpNode(t, searchFor))
                    return true;
            return false;
        }

        private void _from_eClassTreeView_MouseLeave(object sender, EventArgs e)
        {
            this.doubleClick = false;
        }

        private void _from_eClassTreeView_BeforeCollapse(object sender, TreeViewCancelEventArgs e)
        {
            // A double click in the description tree still selects the node, but its expand and
            // collapse are cancelled there. The flag is cleared on the next single press or when
            // the mouse leaves.
            if (this.doubleClick)
                if (e.Action == TreeViewAction.Collapse)
                    e.Cancel = true;
        }

        private void _from_eClassTreeView_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            if (this.doubleClick)
                if (e.Action == TreeViewAction.Expand)
                    e.Cancel = true;
        }

        private void _from_eClassTreeView_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Clicks > 1)
                this.doubleClick = true;
            else
                this.doubleClick = false;
        }

        private void elementTree_AfterCollapse(object sender, TreeViewEventArgs e)
        {
            // Collapsing in the code tree collapses the node with the same Tag in the description
            // tree, searching from every root.
            foreach (TreeNode n in _from_eClassTreeView.Nodes)
            {
                ExpandOrCollapseNode(n, e.Node, false);
            }
        }

        private void elementTree_AfterExpand(object sender, TreeViewEventArgs e)
        {
            // Expanding in the code tree opens the matching description node and the descendants
            // already open in the code tree.
            foreach (TreeNode n in _from_eClassTreeView.Nodes)
            {
                ExpandOrCollapseNode(n, e.Node, true);
            }
        }

        /// <summary>
        /// Mirrors expand and collapse from elementTree onto the description tree. The matching
        /// node is found by equal Tag.
        /// </summary>
        void ExpandOrCollapseNode(TreeNode m, TreeNode _this, Boolean shouldExpand)
        {
            int nodesTag = (int)_this.Tag;
            int mTag = (int)m.Tag;

            // Tags are unique, so once a match is found its siblings' subtrees are not searched.
            if (nodesTag == mTag)
            {
                if (shouldExpand)
                {
                    m.Expand();
                }
                else
                {
                    // Collapse(false) also collapses all descendants, on both sides, so the trees
                    // stay in step.
                    m.Collapse(false);
                    _this.Collapse(false);
                    return;
                }
                // Expand opens only the matched node, so children that were already open in the
                // code tree are opened again through ExpandNode.
                ExpandNode(m, _this);
                return;
            }
            foreach (TreeNode n in m.Nodes)
            {
                ExpandOrCollapseNode(n, _this, shouldExpand);
            }
        }

        /// <summary>
        /// For each expanded child of _this that has children, the search for its match starts
        /// again from n. The match lies in n's subtree because both trees have the same shape.
        /// </summary>
        void ExpandNode(TreeNode n, TreeNode _this)
        {
            foreach (TreeNode t in _this.Nodes)
            {
                foreach (TreeNode x in t.Nodes)
                {
                    // A child t that has children and is expanded in elementTree is opened in the
                    // other tree as well. IsVisible would miss those below the scrolled view.
                    if (t.IsExpanded)
                    {
                        ExpandOrCollapseNode(n, t, true);
                        break;
                    }
                }
            }
        }
        /************************
         * COLOUR TREEVIEW NODES
         ************************/

        void MatchNodes(TreeNode n, TreeNode _this)
        {
            // Searches the subtree of _this for the node whose Tag equals the picked node's Tag.
            int nTag = (int)n.Tag;
            int currentTag = (int)_this.Tag;

            if (nTag == currentTag)
            {
                // The pair is recorded before the selection changes. Setting SelectedNode in the
                // other tree raises that tree's AfterSelect, which highlights the pair again from
                // that side.
                lastToDeBlue = n;
                lastToBlue = _this;
                _this.BackColor = System.Drawing.SystemColors.Highlight;
                _this.ForeColor = System.Drawing.SystemColors.HighlightText;
                _this.TreeView.SelectedNode = _this;
                return;
            }
            foreach (TreeNode currNode in _this.Nodes)
            {
                MatchNodes(n, currNode);
            }
        }

        void DeBlueSelectedNodes()
        {
            // Both nodes get the default window colours again. Nothing happens until a pair has
            // been recorded.
            if (lastToDeBlue != null && lastToBlue != null)
            {
                lastToDeBlue.BackColor = System.Drawing.SystemColors.Window;
                lastToBlue.BackColor = System.Drawing.SystemColors.Window;
                lastToDeBlue.ForeColor = System.Drawing.SystemColors.WindowText;
                lastToBlue.ForeColor = System.Drawing.SystemColors.WindowText;
            }

        }

        /************************
         * Writing attributes
         ************************/

        private TreeEntry GetTreeEntry(int rowId)
        {
            TreeEntry entry = null;
            foreach (TreeEntry exNode in this._exList)
            {
                if (exNode.RowId == rowId)
                {
                    entry = exNode;
                    break;
                }
            }
            return entry;
        }

        private void layoutSaveLoad_AttributesSaveAsClicked(object sender, EventArgs e)
        {
        }

        private void layoutSaveLoad_AttributesSaveClicked(object sender, EventArgs e)
        {
        }

        private void layoutSaveLoad_AttributesLoaded(object sender, EventArgs e)
        {
            // When no file has been read yet, or the loaded attribute that fileNameFixTb is bound
            // to names another file, the trees and sheet list are emptied. They would otherwise
            // show data from a different file.
            if (string.IsNullOrWhiteSpace(this._prevFile) || !this._prevFile.Equals(GetAttributeValue<string>(StringResolver.GetString(19972))))
            {
                this._from_eClassTreeView.Nodes.Clear();
                this.elementTree.Nodes.Clear();
                this.workOnSheetComboBox.Items.Clear();
            }
            // The saved sheet index is applied only if enough sheets are listed. After the
            // clearing above the list is empty, so nothing is selected.
            int idx = GetAttributeValue<int>(this.workOnSheetComboBox);
            if (idx < this.workOnSheetComboBox.Items.Count)
                this.workOnSheetComboBox.SelectedIndex = idx;
            // The next ReadFileAndSheets, for example from the Save template button, restores the
            // saved sheet index after reading.
            this.isabletorefresh = true;
        }

        private void layoutSaveLoad_AttributesLoadClicked(object sender, EventArgs e)
        {
        }

        private string[] LocalizeStringsForCombo(string[] strings)
        {
            // Returns a new array of the same length with each key passed through localization, in
            // the same order.
            string[] localized = new string[strings.Length];
            for (int i = 0; i < strings.Length; i++)
            {
                localized[i] = localization.GetText(strings[i]);
            }
            return localized;
        }

        private void applyButton_Click(object sender, EventArgs e)
        {
            // While a write is running, or still ending after a cancel, the same button cancels it
            // instead of starting a new one, so dData is not rebuilt while the worker reads it.
            if (isWriting || backgroundWorkerFixedFile.IsBusy)
            {
                if (backgroundWorkerFixedFile.WorkerSupportsCancellation)
                {
                    backgroundWorkerFixedFile.CancelAsync();
                    // isWriting is cleared at once. The button keeps cancelling until IsBusy turns
                    // false.
                    isWriting = false;
                }
                return;
            }

            progressBar.Value = 0;
            progressBar.Maximum = 100;
            progressBar.Visible = true;
            label.Visible = true;
            isWriting = true;
            // The button caption changes while writing runs.
            // backgroundWorkerFixedFile_RunWorkerCompleted sets it back.
            applyButton.Text = localization.GetText(StringResolver.GetString(19983));

            dData.modelObjects = getSelectedObjects();
            // The three lists are filled in the same fixed order: selected code, parent code,
            // description, unit. Entry i of udaName, value and targetType belong together.
            dData.udaName = new List<string>();
            dData.udaName.Add(paramTypeCB.Text);
            dData.udaName.Add(paramTypeToCB.Text);
            dData.udaName.Add(paramTypeDescriptionCB.Text);
            dData.udaName.Add(paramTypeUnitCB.Text);

            dData.value = new List<string>();
            AddValue(paramTypeText.Text, Constants.paramTypeValue.SELECTED_CODE);
            AddValue(paramTypeToVB.Text, Constants.paramTypeValue.PARENT_CODE);
            AddValue(paramTypeDescription.Text, Constants.paramTypeValue.DESCRIPTION);
            AddValue(paramTypeUnit.Text, Constants.paramTypeValue.UNIT);

            dData.targetType = new List<ParserInp.TargetTypes>();
            dData.targetType.Add(GetTargetType(dataTypeCB.SelectedIndex));
            dData.targetType.Add(GetTargetType(dataTypeToCB.SelectedIndex));
            dData.targetType.Add(GetTargetType(dataTypeDescriptionCB.SelectedIndex));
            dData.targetType.Add(GetTargetType(dataTypeUnitCB.SelectedIndex));

            // IsBusy was checked above, so this starts a worker that is known to be idle.
            if (!backgroundWorkerFixedFile.IsBusy)
                backgroundWorkerFixedFile.RunWorkerAsync();
        }

        private void AddValue(string text, Constants.paramTypeValue type)
        {
            // A value typed in the settings tab wins over the tree. Whitespace counts as empty.
            if (!string.IsNullOrWhiteSpace(text))
            {
                dData.value.Add(text);
                return;
            }
            // With no highlighted pair, an empty value is added, so the list still has one entry
            // per attribute.
            if (lastToDeBlue == null || lastToBlue == null)
            {
                dData.value.Add(string.Empty);
                return;
            }
            // The entry comes from the picked node's Tag. Example: the description box is empty
            // and the picked row has Description "Walls", so "Walls" is added.
            TreeEntry entry = GetTreeEntry((int)lastToDeBlue.Tag);
            if (entry == null)
            {
                dData.value.Add(string.Empty);
                return;
            }
            switch (type)
            {
                case Constants.paramTypeValue.SELECTED_CODE:
                    dData.value.Add(entry.NodeName);
                    break;
                case Constants.paramTypeValue.PARENT_CODE:
                    dData.value.Add(entry.ParentName);
                    break;
                case Constants.paramTypeValue.DESCRIPTION:
                    dData.value.Add(entry.Description);
                    break;
                case Constants.paramTypeValue.UNIT:
                    dData.value.Add(entry.Unit);
                    break;
            }
        }

        private ModelObjectEnumerator getSelectedObjects()
        {
            // SelectInstances is set to false on the enumerator before it is returned and walked.
            ModelObjectEnumerator selectedObjects = new Tekla.Structures.Model.UI.ModelObjectSelector().GetSelectedObjects();
            selectedObjects.SelectInstances = false;
            return selectedObjects;
        }

        private void backgroundWorkerFixedFile_DoWork(object sender, DoWorkEventArgs e)
        {
            // UdaWriter runs on the worker thread with the dData filled just before the start. It
            // gets the worker to report progress and see cancellation.
            UdaWriter writer = new UdaWriter(dData, localization, this);
            writer.DoWriting(backgroundWorkerFixedFile);
        }

        private void backgroundWorkerFixedFile_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            isWriting = false;
            // Invoke on the button runs the caption reset on the thread that owns the button.
            applyButton.Invoke(new MethodInvoker(ResetApplyButtonText));
        }

        private void ResetApplyButtonText()
        {
            applyButton.Text = localization.GetText(StringResolver.GetString(20124));
        }

        private ParserInp.TargetTypes GetTargetType(int index)
        {
            // Index 0 to 4 maps to STRING, INTEGER, FLOAT, OPTION, DATE. Any other index, such as
            // -1 when nothing is chosen, gives the enum's default value.
            ParserInp.TargetTypes type = default(ParserInp.TargetTypes);
            switch (index)
            {
                case 0:
                    type = ParserInp.TargetTypes.STRING;
                    break;
                case 1:
                    type = ParserInp.TargetTypes.INTEGER;
                    break;
                case 2:
                    type = ParserInp.TargetTypes.FLOAT;
                    break;
                case 3:
                    type = ParserInp.TargetTypes.OPTION;
                    break;
                case 4:
                    type = ParserInp.TargetTypes.DATE;
                    break;
            }
            return type;
        }

        private void paramTypeUnitCB_TextChanged(object sender, EventArgs e)
        {
            TextBox box = sender as TextBox;
            // Shared by the parent code, description and unit name boxes. The Tag set in
            // MainDialog_Load picks the combo to update.
            switch ((Constants.paramTypeValue)box.Tag)
            {
                case Constants.paramTypeValue.SELECTED_CODE:
                    SetDataTypeFromUda(dataTypeCB, box);
                    break;
                case Constants.paramTypeValue.PARENT_CODE:
                    SetDataTypeFromUda(dataTypeToCB, box);
                    break;
                case Constants.paramTypeValue.DESCRIPTION:
                    SetDataTypeFromUda(dataTypeDescriptionCB, box);
                    break;
                case Constants.paramTypeValue.UNIT:
                    SetDataTypeFromUda(dataTypeUnitCB, box);
                    break;
            }
            ControlSheetRadios();
        }

        private void paramTypeCB_TextChanged(object sender, EventArgs e)
        {
            // Renaming the selected-code attribute cancels running selection work first. That work
            // writes to the attribute name it was started with.
            RemoveWorkSelectionHighlight();
            TextBox box = sender as TextBox;
            SetDataTypeFromUda(dataTypeCB, box);
            ControlSheetRadios();
        }

        private void SetDataTypeFromUda(ComboBox combo, TextBox box)
        {
            ParserInp.TargetTypes type;
            // When the parser knows the attribute, its declared type chooses the combo entry and
            // locks the combo. An unknown name leaves the combo open for the user to choose.
            if (parser.GetUdaType(box.Text, out type))
            {
                // Both the attribute name and the chosen index are stored as form attributes, so a
                // saved layout brings them back.
                SetAttributeValue(box, box.Text);
                switch (type)
                {
                    case ParserInp.TargetTypes.STRING:
                        combo.SelectedIndex = 0;
                        SetAttributeValue(combo, 0);
                        break;
                    case ParserInp.TargetTypes.INTEGER:
                        combo.SelectedIndex = 1;
                        SetAttributeValue(combo, 1);
                        break;
                    case ParserInp.TargetTypes.FLOAT:
                        combo.SelectedIndex = 2;
                        SetAttributeValue(combo, 2);
                        break;
                    case ParserInp.TargetTypes.OPTION:
                        combo.SelectedIndex = 3;
                        SetAttributeValue(combo, 3);
                        break;
                    case ParserInp.TargetTypes.DATE:
                        combo.SelectedIndex = 4;
                        SetAttributeValue(combo, 4);
                        break;
                }
                combo.Enabled = false;
                return;
            }
            combo.Enabled = true;
        }

        private void ControlSheetRadios()
        {
        }
      
        /************************
         * Searching algorithm
         ************************/
        #region Searching

        private void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter runs the same search as the button. Focus returns to the search box, so Enter
            // can be pressed again for the next match.
            if (e.KeyCode == Keys.Enter)
            {
                searchFromSelectedNode(textBox1.Text);
                textBox1.Select();
            }
        }

        private void searchButton_Click(object sender, EventArgs e)
        {
            searchFromSelectedNode(textBox1.Text);
        }

        private void searchFromSelectedNode(string searchText)
        {
            if (String.IsNullOrEmpty(searchText))
                return;
            TreeNode nodeToStartFrom = null;
            // Must run before clearSelection, which forgets the highlighted pair and unselects the
            // node. getSelectedNode accepts a selected node only while it is still part of that
            // pair.
            Constants.selectedNodTypeForSearch s = this.getSelectedNode(out nodeToStartFrom);
            TreeNodeCollection tns;
            bool isFound = false;
            string attr;
            bool isFirst = true;
            if (nodeToStartFrom == null)
                return;
            clearSelection();
            // Search order: the start node's descendants first, then each following node in
            // display order. From a selected node its own text is skipped, so repeated searches
            // step to the next match.
            tns = nodeToStartFrom.Nodes;
            while (nodeToStartFrom != null)
            {
                // With nothing selected the search starts at the first root, so that root itself
                // is checked once before its children.
                if (s == Constants.selectedNodTypeForSearch.NOT_SELECTED && isFirst)
                {
                    attr = GetNodeDescriptionFromList((int)nodeToStartFrom.Tag);
                    // Matching is a case-sensitive substring test on the node text or on the
                    // entry's description.
                    if (nodeToStartFrom.Text.Contains(searchText))
                    {
                        isFound = selectNodes(nodeToStartFrom);
                        return;
                    }
                    else if (!String.IsNullOrWhiteSpace(attr))
                        if (attr.Contains(searchText))
                        {
                            isFound = selectNodes(nodeToStartFrom);
                            return;
                        }
                    isFirst = false;
                }
                foreach (TreeNode n in tns)
                {
                    attr = GetNodeDescriptionFromList((int)n.Tag);
                    if (n.Text.Contains(searchText))
                    {
                        isFound = selectNodes(n);
                        break;
                    }
                    else if (!String.IsNullOrWhiteSpace(attr))
                        if (attr.Contains(searchText))
                        {
                            isFound = selectNodes(n);
                            break;
                        }

                    // A child that does not match is searched depth-first through lookForAMatch
                    // before the next child.
                    isFound = lookForAMatch(n.Nodes, searchText);
                    if (isFound)
                        break;
                }
                if (isFound)
                    break;

                // Moves to the next sibling. When there is none, it climbs to the parent and tries
                // the parent's sibling, repeating until a sibling is found or the roots are
                // passed.
                bool goOut = true;
                do
                {
                    if (nodeToStartFrom.NextNode != null)
                    {
                        nodeToStartFrom = nodeToStartFrom.NextNode;
                        tns = nodeToStartFrom.Nodes;
                        goOut = false;
                    }
                    else
                    {
                        nodeToStartFrom = nodeToStartFrom.Parent;
                        if (nodeToStartFrom == null)
                        {
                            goOut = false;
                            // Passing the roots ends the search with a message. The message
                            // differs when the search started from the first root.
                            if(s == Constants.selectedNodTypeForSearch.SELECTED_FIRST)
                                MessageBox.Show(this,localization.GetText(GlobalData.DIALOG_RESOURCES_NO_MORE_MATCHES_TOP),localization.GetText(GlobalData.DIALOG_RESOURCES_EXCEL_CAP));
                            else
                                MessageBox.Show(this, localization.GetText(GlobalData.DIALOG_RESOURCES_NO_MORE_MATCHES), localization.GetText(GlobalData.DIALOG_RESOURCES_EXCEL_CAP));

                        }                                   
                    }

                } while (goOut);
                // The sibling reached is checked itself here. The next loop pass searches its
                // children. Example: with a picked node under root R1 and no match left there,
                // root R2 is checked, then its subtree.
                if (nodeToStartFrom != null)
                {
                    attr = GetNodeDescriptionFromList((int)nodeToStartFrom.Tag);
                    if (nodeToStartFrom.Text.Contains(searchText))
                    {
                        isFound = selectNodes(nodeToStartFrom);
                        return;
                    }
                    else if(!String.IsNullOrWhiteSpace(attr)){
                        if (attr.Contains(searchText))
                        {
                            isFound = selectNodes(nodeToStartFrom);
                            return;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Depth-first in display order. It stops at the first node whose text or description
        /// contains the search text and selects it.
        /// </summary>
        private bool lookForAMatch(TreeNodeCollection nodes, string searchText)
        {
            bool isFound = false;
            string attr;
            foreach (TreeNode n in nodes)
            {
                attr = GetNodeDescriptionFromList((int)n.Tag);
                if (n.Text.Contains(searchText))
                {
                    isFound = selectNodes(n);
                    break;
                }
                else if(!String.IsNullOrWhiteSpace(attr))
                    if (attr.Contains(searchText))
                    {
                        isFound = selectNodes(n);
                        break;
                    }
                isFound = lookForAMatch(n.Nodes, searchText);
                if (isFound)
                    break;


            }
            return isFound;
        }

        /// <summary>
        /// Selecting the node raises elementTree_AfterSelect, which highlights the pair and, with
        /// isOnlyAssembly checked, writes its text to the model. The result is always true.
        /// </summary>
        private bool selectNodes(TreeNode n)
        {
            n.EnsureVisible();

            elementTree.SelectedNode = n;
            elementTree.Select();            

            return true;
        }

        /// <summary>
        /// Finds the entry with this RowId. It returns an empty string when there is no such entry
        /// or its description is null.
        /// </summary>
        private string GetNodeDescriptionFromList(int searchNodeTag)
        {
            string desc = String.Empty;
            foreach (TreeEntry exNode in this._exList)
            {
                if (searchNodeTag == exNode.RowId)
                {
                    desc = exNode.Description;
                    break;
                }
            }
            if (desc == null)
                desc = String.Empty;
            return desc;
        }

        private Constants.selectedNodTypeForSearch getSelectedNode(out TreeNode t)
        {
            if (this.elementTree.SelectedNode != null)
            {
                // A selected node is used as the start only while it is one of the highlighted
                // pair, that is, after a real pick.
                if (this.elementTree.SelectedNode.Equals(this.lastToBlue) || this.elementTree.SelectedNode.Equals(this.lastToDeBlue))
                {
                    t = this.elementTree.SelectedNode;
                    if (t.Equals(this.elementTree.Nodes[0]))
                        return Constants.selectedNodTypeForSearch.SELECTED_FIRST;
                    else
                        return Constants.selectedNodTypeForSearch.SELECTED_ANY;
                }
            }
            // Otherwise the search starts from the first root, which is itself checked first.
            if(this.elementTree.Nodes.Count > 0)
            {
                t = this.elementTree.Nodes[0];
                return Constants.selectedNodTypeForSearch.NOT_SELECTED;
            }
            // An empty tree gives a null start node, and searchFromSelectedNode returns without
            // doing anything.
            t = null;
            return Constants.selectedNodTypeForSearch.SELECTED_FIRST;
        }

        private void clearSearchTextBox_Click(object sender, EventArgs e)
        {
            InitSearch();
        }

        private bool InitSearch()
        {
            // The button caption works as a toggle between the clear and search captions. The
            // result is true when the clear caption has just been set.
            bool clearClicked = localization.GetText(GlobalData.DIALOG_RESOURCES_SEARCH_CLEAR_CAPTION).Equals(this.clearSearchTextBox.Text);
            if (clearClicked)
            {
                this.clearSearchTextBox.Text = localization.GetText(GlobalData.DIALOG_RESOURCES_SEARCH_SEARCH_CAPTION);
                return false;
            }
            this.clearSearchTextBox.Text = localization.GetText(GlobalData.DIALOG_RESOURCES_SEARCH_CLEAR_CAPTION);
            return true;

        }
        #endregion

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Closing from the title bar does not pass cancelButton_Click, so the model events are
            // unregistered here too.
            if (disposing && TSEvents != null)
            {
                // Unregistered whenever the form is disposed. A failure here is ignored just as in
                // cancelButton_Click.
                try
                {
                    TSEvents.UnRegister();
                }
                catch (Exception)
                {
                    // Do nothing, there is propably no instance of Tekla Structures running
                }
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Designer layout. structuresExtender binds the file name, sheet, separator, attribute
        /// names, values, data types and the isOnlyAssembly box to named attributes for SaveLoad.
        /// Both trees share ebClassTreeView_Resize, and three of the four attribute-name boxes
        /// share paramTypeUnitCB_TextChanged.
        /// </summary>
        private void InitializeComponent()
        {
        	this.components = new System.ComponentModel.Container();
        	System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainDialog));
        	this.applyButton = new System.Windows.Forms.Button();
        	this.imageList = new System.Windows.Forms.ImageList(this.components);
        	this.progressBar = new System.Windows.Forms.ProgressBar();
        	this.label = new System.Windows.Forms.Label();
        	this.helpFileDefault = new System.Windows.Forms.HelpProvider();
        	this.layoutSaveLoad = new Tekla.Structures.Dialog.UIControls.SaveLoad();
        	this.cancelButton = new System.Windows.Forms.Button();
        	this.aboutTabPage = new System.Windows.Forms.TabPage();
        	this.versionLabel = new System.Windows.Forms.Label();
        	this.versionTitle = new System.Windows.Forms.Label();
        	this.projectTitle = new System.Windows.Forms.Label();
        	this.logoPictureBox = new System.Windows.Forms.PictureBox();
        	this.paramTab = new System.Windows.Forms.TabPage();
        	this.textBox1 = new System.Windows.Forms.TextBox();
        	this.label22 = new System.Windows.Forms.Label();
        	this.searchButton = new System.Windows.Forms.Button();
        	this.browseButton = new System.Windows.Forms.Button();
        	this.exportButton = new System.Windows.Forms.Button();
        	this._from_eClassTreeView = new CS_Classification_Interoperability.TreeViewWithScrollEvent();
        	this.elementTree = new CS_Classification_Interoperability.TreeViewWithScrollEvent();
        	this.separatorComboBox = new System.Windows.Forms.ComboBox();
        	this.label21 = new System.Windows.Forms.Label();
        	this.label19 = new System.Windows.Forms.Label();
        	this.workOnSheetComboBox = new System.Windows.Forms.ComboBox();
        	this.label18 = new System.Windows.Forms.Label();
        	this.fixedFileBrowseButton = new System.Windows.Forms.Button();
        	this.fileNameFixTb = new System.Windows.Forms.TextBox();
        	this.proPackGroupBox = new System.Windows.Forms.GroupBox();
        	this.clearSearchTextBox = new System.Windows.Forms.Button();
        	this.searchTextBox = new System.Windows.Forms.TextBox();
        	this.dataTypeUnitCB = new System.Windows.Forms.ComboBox();
        	this.paramTypeUnit = new System.Windows.Forms.TextBox();
        	this.label17 = new System.Windows.Forms.Label();
        	this.paramTypeUnitCB = new System.Windows.Forms.TextBox();
        	this.dataTypeDescriptionCB = new System.Windows.Forms.ComboBox();
        	this.paramTypeDescription = new System.Windows.Forms.TextBox();
        	this.label16 = new System.Windows.Forms.Label();
        	this.paramTypeDescriptionCB = new System.Windows.Forms.TextBox();
        	this.label12 = new System.Windows.Forms.Label();
        	this.dataTypeToCB = new System.Windows.Forms.ComboBox();
        	this.paramTypeToVB = new System.Windows.Forms.TextBox();
        	this.label15 = new System.Windows.Forms.Label();
        	this.paramTypeToCB = new System.Windows.Forms.TextBox();
        	this.label6 = new System.Windows.Forms.Label();
        	this.dataTypeCB = new System.Windows.Forms.ComboBox();
        	this.paramTypeText = new System.Windows.Forms.TextBox();
        	this.label13 = new System.Windows.Forms.Label();
        	this.label5 = new System.Windows.Forms.Label();
        	this.paramTypeCB = new System.Windows.Forms.TextBox();
        	this.tabControl = new System.Windows.Forms.TabControl();
        	this.udaSettingsTab = new System.Windows.Forms.TabPage();
        	this.backgroundWorkerFixedFile = new System.ComponentModel.BackgroundWorker();
        	this.isOnlyAssembly = new System.Windows.Forms.CheckBox();
        	this.doWork = new System.ComponentModel.BackgroundWorker();
        	this.aboutTabPage.SuspendLayout();
        	((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).BeginInit();
        	this.paramTab.SuspendLayout();
        	this.proPackGroupBox.SuspendLayout();
        	this.tabControl.SuspendLayout();
        	this.udaSettingsTab.SuspendLayout();
        	this.SuspendLayout();
        	// 
        	// applyButton
        	// 
        	structuresExtender.SetAttributeName(this.applyButton, null);
        	structuresExtender.SetAttributeTypeName(this.applyButton, null);
        	structuresExtender.SetBindPropertyName(this.applyButton, null);
        	this.applyButton.Location = new System.Drawing.Point(4, 544);
        	this.applyButton.Name = "applyButton";
        	this.applyButton.Size = new System.Drawing.Size(75, 23);
        	this.applyButton.TabIndex = 9;
        	this.applyButton.Text = "Apply";
        	this.applyButton.UseVisualStyleBackColor = true;
        	this.applyButton.Click += new System.EventHandler(this.applyButton_Click);
        	// 
        	// imageList
        	// 
        	this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
        	this.imageList.TransparentColor = System.Drawing.Color.Transparent;
        	this.imageList.Images.SetKeyName(0, "finish-icon.png");
        	this.imageList.Images.SetKeyName(1, "action_stop.ico");
        	// 
        	// progressBar
        	// 
        	structuresExtender.SetAttributeName(this.progressBar, null);
        	structuresExtender.SetAttributeTypeName(this.progressBar, null);
        	structuresExtender.SetBindPropertyName(this.progressBar, null);
        	this.progressBar.Location = new System.Drawing.Point(6, 425);
        	this.progressBar.Name = "progressBar";
        	this.progressBar.Size = new System.Drawing.Size(671, 21);
        	this.progressBar.TabIndex = 19;
        	this.progressBar.Visible = false;
        	// 
        	// label
        	// 
        	structuresExtender.SetAttributeName(this.label, null);
        	structuresExtender.SetAttributeTypeName(this.label, null);
        	this.label.AutoSize = true;
        	structuresExtender.SetBindPropertyName(this.label, null);
        	this.label.Location = new System.Drawing.Point(8, 449);
        	this.label.Name = "label";
        	this.label.Size = new System.Drawing.Size(28, 13);
        	this.label.TabIndex = 20;
        	this.label.Text = "label";
        	// 
        	// layoutSaveLoad
        	// 
        	structuresExtender.SetAttributeName(this.layoutSaveLoad, null);
        	structuresExtender.SetAttributeTypeName(this.layoutSaveLoad, null);
        	this.layoutSaveLoad.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        	structuresExtender.SetBindPropertyName(this.layoutSaveLoad, null);
        	this.layoutSaveLoad.Dock = System.Windows.Forms.DockStyle.Top;
        	this.layoutSaveLoad.HelpFileType = Tekla.Structures.Dialog.UIControls.SaveLoad.HelpFileTypeEnum.General;
        	this.layoutSaveLoad.HelpKeyword = "";
        	this.layoutSaveLoad.HelpUrl = "";
        	this.layoutSaveLoad.Location = new System.Drawing.Point(0, 0);
        	this.layoutSaveLoad.Name = "layoutSaveLoad";
        	this.layoutSaveLoad.SaveAsText = "";
        	this.layoutSaveLoad.Size = new System.Drawing.Size(688, 43);
        	this.layoutSaveLoad.TabIndex = 22;
        	this.layoutSaveLoad.UserDefinedHelpFilePath = null;
        	this.layoutSaveLoad.AttributesLoaded += new System.EventHandler(this.layoutSaveLoad_AttributesLoaded);
        	this.layoutSaveLoad.AttributesLoadClicked += new System.EventHandler(this.layoutSaveLoad_AttributesLoadClicked);
        	this.layoutSaveLoad.AttributesSaveClicked += new System.EventHandler(this.layoutSaveLoad_AttributesSaveClicked);
        	this.layoutSaveLoad.AttributesSaveAsClicked += new System.EventHandler(this.layoutSaveLoad_AttributesSaveAsClicked);
        	// 
        	// cancelButton
        	// 
        	structuresExtender.SetAttributeName(this.cancelButton, null);
        	structuresExtender.SetAttributeTypeName(this.cancelButton, null);
        	structuresExtender.SetBindPropertyName(this.cancelButton, null);
        	this.cancelButton.Location = new System.Drawing.Point(607, 544);
        	this.cancelButton.Name = "cancelButton";
        	this.cancelButton.Size = new System.Drawing.Size(75, 23);
        	this.cancelButton.TabIndex = 21;
        	this.cancelButton.Text = "Close";
        	this.cancelButton.UseVisualStyleBackColor = true;
        	this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
        	// 
        	// aboutTabPage
        	// 
        	structuresExtender.SetAttributeName(this.aboutTabPage, null);
        	structuresExtender.SetAttributeTypeName(this.aboutTabPage, null);
        	structuresExtender.SetBindPropertyName(this.aboutTabPage, null);
        	this.aboutTabPage.Controls.Add(this.versionLabel);
        	this.aboutTabPage.Controls.Add(this.versionTitle);
        	this.aboutTabPage.Controls.Add(this.projectTitle);
        	this.aboutTabPage.Controls.Add(this.logoPictureBox);
        	this.aboutTabPage.Location = new System.Drawing.Point(4, 22);
        	this.aboutTabPage.Name = "aboutTabPage";
        	this.aboutTabPage.Padding = new System.Windows.Forms.Padding(3);
        	this.aboutTabPage.Size = new System.Drawing.Size(684, 465);
        	this.aboutTabPage.TabIndex = 1;
        	this.aboutTabPage.Text = "About";
        	this.aboutTabPage.UseVisualStyleBackColor = true;
        	// 
        	// versionLabel
        	// 
        	structuresExtender.SetAttributeName(this.versionLabel, null);
        	structuresExtender.SetAttributeTypeName(this.versionLabel, null);
        	this.versionLabel.AutoSize = true;
        	structuresExtender.SetBindPropertyName(this.versionLabel, null);
        	this.versionLabel.Location = new System.Drawing.Point(187, 14);
        	this.versionLabel.Name = "versionLabel";
        	this.versionLabel.Size = new System.Drawing.Size(16, 13);
        	this.versionLabel.TabIndex = 11;
        	this.versionLabel.Text = "...";
        	// 
        	// versionTitle
        	// 
        	structuresExtender.SetAttributeName(this.versionTitle, null);
        	structuresExtender.SetAttributeTypeName(this.versionTitle, null);
        	this.versionTitle.AutoSize = true;
        	structuresExtender.SetBindPropertyName(this.versionTitle, null);
        	this.versionTitle.Location = new System.Drawing.Point(93, 14);
        	this.versionTitle.Name = "versionTitle";
        	this.versionTitle.Size = new System.Drawing.Size(61, 13);
        	this.versionTitle.TabIndex = 9;
        	this.versionTitle.Text = "Version No:";
        	// 
        	// projectTitle
        	// 
        	structuresExtender.SetAttributeName(this.projectTitle, null);
        	structuresExtender.SetAttributeTypeName(this.projectTitle, null);
        	this.projectTitle.AutoSize = true;
        	structuresExtender.SetBindPropertyName(this.projectTitle, null);
        	this.projectTitle.Location = new System.Drawing.Point(35, 14);
        	this.projectTitle.Name = "projectTitle";
        	this.projectTitle.Size = new System.Drawing.Size(52, 13);
        	this.projectTitle.TabIndex = 8;
        	this.projectTitle.Text = "Project : ";
        	// 
        	// logoPictureBox
        	// 
        	structuresExtender.SetAttributeName(this.logoPictureBox, null);
        	structuresExtender.SetAttributeTypeName(this.logoPictureBox, null);
        	structuresExtender.SetBindPropertyName(this.logoPictureBox, null);
        	this.logoPictureBox.Image = ((System.Drawing.Image)(resources.GetObject(StringResolver.GetString(20318))));
        	this.logoPictureBox.Location = new System.Drawing.Point(15, 30);
        	this.logoPictureBox.Name = StringResolver.GetString(20400);
        	this.logoPictureBox.Size = new System.Drawing.Size(155, 155);
        	this.logoPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
        	this.logoPictureBox.TabIndex = 10;
        	this.logoPictureBox.TabStop = false;
        	// 
        	// paramTab
        	// 
        	structuresExtender.SetAttributeName(this.paramTab, null);
        	structuresExtender.SetAttributeTypeName(this.paramTab, null);
        	structuresExtender.SetBindPropertyName(this.paramTab, null);
        	this.paramTab.Controls.Add(this.textBox1);
        	this.paramTab.Controls.Add(this.label22);
        	this.paramTab.Controls.Add(this.searchButton);
        	this.paramTab.Controls.Add(this.browseButton);
        	this.paramTab.Controls.Add(this.exportButton);
        	this.paramTab.Controls.Add(this._from_eClassTreeView);
        	this.paramTab.Controls.Add(this.elementTree);
        	this.paramTab.Controls.Add(this.separatorComboBox);
        	this.paramTab.Controls.Add(this.label21);
        	this.paramTab.Controls.Add(this.label19);
        	this.paramTab.Controls.Add(this.workOnSheetComboBox);
        	this.paramTab.Controls.Add(this.label18);
        	this.paramTab.Controls.Add(this.fixedFileBrowseButton);
        	this.paramTab.Controls.Add(this.fileNameFixTb);
        	this.paramTab.Controls.Add(this.progressBar);
        	this.paramTab.Controls.Add(this.label);
        	this.paramTab.Location = new System.Drawing.Point(4, 22);
        	this.paramTab.Name = "paramTab";
        	this.paramTab.Padding = new System.Windows.Forms.Padding(3);
        	this.paramTab.Size = new System.Drawing.Size(684, 465);
        	this.paramTab.TabIndex = 0;
        	this.paramTab.Text = "Transfer parameters";
        	this.paramTab.UseVisualStyleBackColor = true;
        	// 
        	// textBox1
        	// 
        	structuresExtender.SetAttributeName(this.textBox1, null);
        	structuresExtender.SetAttributeTypeName(this.textBox1, null);
        	structuresExtender.SetBindPropertyName(this.textBox1, null);
        	this.textBox1.Location = new System.Drawing.Point(337, 395);
        	this.textBox1.Name = "textBox1";
        	this.textBox1.Size = new System.Drawing.Size(250, 20);
        	this.textBox1.TabIndex = 60;
        	this.textBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox1_KeyDown);
        	// 
        	// label22
        	// 
        	structuresExtender.SetAttributeName(this.label22, null);
        	structuresExtender.SetAttributeTypeName(this.label22, null);
        	this.label22.AutoSize = true;
        	structuresExtender.SetBindPropertyName(this.label22, null);
        	this.label22.Location = new System.Drawing.Point(273, 398);
        	this.label22.Name = "label22";
        	this.label22.Size = new System.Drawing.Size(63, 13);
        	this.label22.TabIndex = 59;
        	this.label22.Text = "Search for :";
        	// 
        	// searchButton
        	// 
        	structuresExtender.SetAttributeName(this.searchButton, null);
        	structuresExtender.SetAttributeTypeName(this.searchButton, null);
        	structuresExtender.SetBindPropertyName(this.searchButton, null);
        	this.searchButton.Location = new System.Drawing.Point(593, 393);
        	this.searchButton.Name = StringResolver.GetString(20468);
        	this.searchButton.Size = new System.Drawing.Size(84, 23);
        	this.searchButton.TabIndex = 58;
        	this.searchButton.Text = "Search for :";
        	this.searchButton.UseVisualStyleBackColor = true;
        	this.searchButton.Click += new System.EventHandler(this.searchButton_Click);
        	// 
        	// browseButton
        	// 
        	structuresExtender.SetAttributeName(this.browseButton, null);
        	structuresExtender.SetAttributeTypeName(this.browseButton, null);
        	structuresExtender.SetBindPropertyName(this.browseButton, null);
        	this.browseButton.Location = new System.Drawing.Point(6, 393);
        	this.browseButton.Name = "browseButton";
        	this.browseButton.Size = new System.Drawing.Size(113, 23);
        	this.browseButton.TabIndex = 57;
        	this.browseButton.Text = "Search";
        	this.browseButton.UseVisualStyleBackColor = true;
        	this.browseButton.Click += new System.EventHandler(this.browseButton_Click);
        	// 
        	// exportButton
        	// 
        	structuresExtender.SetAttributeName(this.exportButton, null);
        	structuresExtender.SetAttributeTypeName(this.exportButton, null);
        	structuresExtender.SetBindPropertyName(this.exportButton, null);
        	this.exportButton.Location = new System.Drawing.Point(593, 4);
        	this.exportButton.Name = "exportButton";
        	this.exportButton.Size = new System.Drawing.Size(84, 23);
        	this.exportButton.TabIndex = 56;
        	this.exportButton.Text = "Save template";
        	this.exportButton.UseVisualStyleBackColor = true;
        	this.exportButton.Click += new System.EventHandler(this.exportButton_Click);
        	// 
        	// _from_eClassTreeView
        	// 
        	structuresExtender.SetAttributeName(this._from_eClassTreeView, null);
        	structuresExtender.SetAttributeTypeName(this._from_eClassTreeView, null);
        	structuresExtender.SetBindPropertyName(this._from_eClassTreeView, null);
        	this._from_eClassTreeView.Indent = 5;
        	this._from_eClassTreeView.Location = new System.Drawing.Point(337, 61);
        	this._from_eClassTreeView.Name = "_from_eClassTreeView";
        	this._from_eClassTreeView.ShowLines = false;
        	this._from_eClassTreeView.ShowPlusMinus = false;
        	this._from_eClassTreeView.ShowRootLines = false;
        	this._from_eClassTreeView.Size = new System.Drawing.Size(340, 301);
        	this._from_eClassTreeView.TabIndex = 39;
        	this._from_eClassTreeView.BeforeCollapse += new System.Windows.Forms.TreeViewCancelEventHandler(this._from_eClassTreeView_BeforeCollapse);
        	this._from_eClassTreeView.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this._from_eClassTreeView_BeforeExpand);
        	this._from_eClassTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this._from_eClassTreeView_AfterSelect);
        	this._from_eClassTreeView.MouseDown += new System.Windows.Forms.MouseEventHandler(this._from_eClassTreeView_MouseDown);
        	this._from_eClassTreeView.MouseLeave += new System.EventHandler(this._from_eClassTreeView_MouseLeave);
        	this._from_eClassTreeView.Resize += new System.EventHandler(this.ebClassTreeView_Resize);
        	// 
        	// elementTree
        	// 
        	structuresExtender.SetAttributeName(this.elementTree, null);
        	structuresExtender.SetAttributeTypeName(this.elementTree, null);
        	structuresExtender.SetBindPropertyName(this.elementTree, null);
        	this.elementTree.Location = new System.Drawing.Point(6, 61);
        	this.elementTree.Name = "elementTree";
        	this.elementTree.Size = new System.Drawing.Size(330, 301);
        	this.elementTree.TabIndex = 38;
        	this.elementTree.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.elementTree_AfterCollapse);
        	this.elementTree.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.elementTree_AfterExpand);
        	this.elementTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.elementTree_AfterSelect);
        	this.elementTree.Resize += new System.EventHandler(this.ebClassTreeView_Resize);
        	// 
        	// separatorComboBox
        	// 
        	structuresExtender.SetAttributeName(this.separatorComboBox, StringResolver.GetString(18446));
        	structuresExtender.SetAttributeTypeName(this.separatorComboBox, StringResolver.GetString(18461));
        	structuresExtender.SetBindPropertyName(this.separatorComboBox, "SelectedItem");
        	this.separatorComboBox.FormattingEnabled = true;
        	this.separatorComboBox.Items.AddRange(new object[] {
			"ASCII",
			"Unicode",
			"UTF8"});
        	this.separatorComboBox.Location = new System.Drawing.Point(593, 33);
        	this.separatorComboBox.Name = StringResolver.GetString(18498);
        	this.separatorComboBox.Size = new System.Drawing.Size(84, 21);
        	this.separatorComboBox.TabIndex = 35;
        	this.separatorComboBox.SelectedIndexChanged += new System.EventHandler(this.separatorComboBox_SelectedIndexChanged);
        	// 
        	// label21
        	// 
        	structuresExtender.SetAttributeName(this.label21, null);
        	structuresExtender.SetAttributeTypeName(this.label21, null);
        	this.label21.AutoSize = true;
        	structuresExtender.SetBindPropertyName(this.label21, null);
        	this.label21.Location = new System.Drawing.Point(456, 36);
        	this.label21.Name = "label21";
        	this.label21.Size = new System.Drawing.Size(131, 13);
        	this.label21.TabIndex = 34;
        	this.label21.Text = "Choose sheet to read from";
        	// 
        	// label19
        	// 
        	structuresExtender.SetAttributeName(this.label19, null);
        	structuresExtender.SetAttributeTypeName(this.label19, null);
        	this.label19.AutoSize = true;
        	structuresExtender.SetBindPropertyName(this.label19, null);
        	this.label19.Location = new System.Drawing.Point(5, 36);
        	this.label19.Name = "label19";
        	this.label19.Size = new System.Drawing.Size(57, 13);
        	this.label19.TabIndex = 33;
        	this.label19.Text = "Choose:";
        	// 
        	// workOnSheetComboBox
        	// 
        	structuresExtender.SetAttributeName(this.workOnSheetComboBox, StringResolver.GetString(18623));
        	structuresExtender.SetAttributeTypeName(this.workOnSheetComboBox, StringResolver.GetString(18461));
        	structuresExtender.SetBindPropertyName(this.workOnSheetComboBox, "SelectedItem");
        	this.workOnSheetComboBox.DisplayMember = "Text";
        	this.workOnSheetComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        	this.workOnSheetComboBox.Enabled = false;
        	this.workOnSheetComboBox.FormattingEnabled = true;
        	this.workOnSheetComboBox.Location = new System.Drawing.Point(94, 33);
        	this.workOnSheetComboBox.Name = StringResolver.GetString(18567);
        	this.workOnSheetComboBox.Size = new System.Drawing.Size(159, 21);
        	this.workOnSheetComboBox.TabIndex = 32;
        	this.workOnSheetComboBox.SelectedIndexChanged += new System.EventHandler(this.workOnSheetComboBox_SelectedIndexChanged);
        	// 
        	// label18
        	// 
        	structuresExtender.SetAttributeName(this.label18, null);
        	structuresExtender.SetAttributeTypeName(this.label18, null);
        	this.label18.AutoSize = true;
        	structuresExtender.SetBindPropertyName(this.label18, null);
        	this.label18.Location = new System.Drawing.Point(5, 9);
        	this.label18.Name = "label18";
        	this.label18.Size = new System.Drawing.Size(77, 13);
        	this.label18.TabIndex = 29;
        	this.label18.Text = "Choose a file :";
        	// 
        	// fixedFileBrowseButton
        	// 
        	structuresExtender.SetAttributeName(this.fixedFileBrowseButton, null);
        	structuresExtender.SetAttributeTypeName(this.fixedFileBrowseButton, null);
        	structuresExtender.SetBindPropertyName(this.fixedFileBrowseButton, null);
        	this.fixedFileBrowseButton.Location = new System.Drawing.Point(551, 5);
        	this.fixedFileBrowseButton.Name = "fixedFileBrowseButton";
        	this.fixedFileBrowseButton.Size = new System.Drawing.Size(36, 21);
        	this.fixedFileBrowseButton.TabIndex = 31;
        	this.fixedFileBrowseButton.Text = "...";
        	this.fixedFileBrowseButton.UseVisualStyleBackColor = true;
        	this.fixedFileBrowseButton.Click += new System.EventHandler(this.fixedFileBrowseButton_Click);
        	// 
        	// fileNameFixTb
        	// 
        	structuresExtender.SetAttributeName(this.fileNameFixTb, StringResolver.GetString(19972));
        	structuresExtender.SetAttributeTypeName(this.fileNameFixTb, "System.String");
        	structuresExtender.SetBindPropertyName(this.fileNameFixTb, "Text");
        	this.fileNameFixTb.Location = new System.Drawing.Point(94, 6);
        	this.fileNameFixTb.Name = "fileNameFixTb";
        	this.fileNameFixTb.Size = new System.Drawing.Size(451, 20);
        	this.fileNameFixTb.TabIndex = 30;
        	this.fileNameFixTb.TextChanged += new System.EventHandler(this.fileNameFixTb_TextChanged);
        	// 
        	// proPackGroupBox
        	// 
        	structuresExtender.SetAttributeName(this.proPackGroupBox, null);
        	structuresExtender.SetAttributeTypeName(this.proPackGroupBox, null);
        	structuresExtender.SetBindPropertyName(this.proPackGroupBox, null);
        	this.proPackGroupBox.Controls.Add(this.clearSearchTextBox);
        	this.proPackGroupBox.Controls.Add(this.searchTextBox);
        	this.proPackGroupBox.Location = new System.Drawing.Point(56, 204);
        	this.proPackGroupBox.Name = "proPackGroupBox";
        	this.proPackGroupBox.Size = new System.Drawing.Size(552, 68);
        	this.proPackGroupBox.TabIndex = 58;
        	this.proPackGroupBox.TabStop = false;
        	this.proPackGroupBox.Text = "Search";
        	this.proPackGroupBox.Visible = false;
        	// 
        	// clearSearchTextBox
        	// 
        	structuresExtender.SetAttributeName(this.clearSearchTextBox, null);
        	structuresExtender.SetAttributeTypeName(this.clearSearchTextBox, null);
        	structuresExtender.SetBindPropertyName(this.clearSearchTextBox, null);
        	this.clearSearchTextBox.Location = new System.Drawing.Point(426, 26);
        	this.clearSearchTextBox.Name = StringResolver.GetString(18723);
        	this.clearSearchTextBox.Size = new System.Drawing.Size(120, 23);
        	this.clearSearchTextBox.TabIndex = 1;
        	this.clearSearchTextBox.Text = StringResolver.GetString(20138);
        	this.clearSearchTextBox.UseVisualStyleBackColor = true;
        	this.clearSearchTextBox.Click += new System.EventHandler(this.clearSearchTextBox_Click);
        	// 
        	// searchTextBox
        	// 
        	structuresExtender.SetAttributeName(this.searchTextBox, null);
        	structuresExtender.SetAttributeTypeName(this.searchTextBox, null);
        	structuresExtender.SetBindPropertyName(this.searchTextBox, null);
        	this.searchTextBox.Location = new System.Drawing.Point(15, 28);
        	this.searchTextBox.Name = "searchTextBox";
        	this.searchTextBox.Size = new System.Drawing.Size(405, 20);
        	this.searchTextBox.TabIndex = 0;
        	// 
        	// dataTypeUnitCB
        	// 
        	structuresExtender.SetAttributeName(this.dataTypeUnitCB, StringResolver.GetString(18748));
        	structuresExtender.SetAttributeTypeName(this.dataTypeUnitCB, StringResolver.GetString(18461));
        	structuresExtender.SetBindPropertyName(this.dataTypeUnitCB, "SelectedItem");
        	this.dataTypeUnitCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        	this.dataTypeUnitCB.FormattingEnabled = true;
        	this.dataTypeUnitCB.Location = new System.Drawing.Point(334, 111);
        	this.dataTypeUnitCB.Name = "dataTypeUnitCB";
        	this.dataTypeUnitCB.Size = new System.Drawing.Size(91, 21);
        	this.dataTypeUnitCB.TabIndex = 55;
        	// 
        	// paramTypeUnit
        	// 
        	structuresExtender.SetAttributeName(this.paramTypeUnit, StringResolver.GetString(18717));
        	structuresExtender.SetAttributeTypeName(this.paramTypeUnit, "System.String");
        	structuresExtender.SetBindPropertyName(this.paramTypeUnit, "Text");
        	this.paramTypeUnit.Location = new System.Drawing.Point(448, 112);
        	this.paramTypeUnit.Name = "paramTypeUnit";
        	this.paramTypeUnit.Size = new System.Drawing.Size(166, 20);
        	this.paramTypeUnit.TabIndex = 54;
        	// 
        	// label17
        	// 
        	structuresExtender.SetAttributeName(this.label17, null);
        	structuresExtender.SetAttributeTypeName(this.label17, null);
        	this.label17.AutoSize = true;
        	structuresExtender.SetBindPropertyName(this.label17, null);
        	this.label17.Location = new System.Drawing.Point(53, 115);
        	this.label17.Name = "label17";
        	this.label17.Size = new System.Drawing.Size(48, 13);
        	this.label17.TabIndex = 53;
        	this.label17.Text = "Unit from";
        	// 
        	// paramTypeUnitCB
        	// 
        	structuresExtender.SetAttributeName(this.paramTypeUnitCB, StringResolver.GetString(18758));
        	structuresExtender.SetAttributeTypeName(this.paramTypeUnitCB, "System.String");
        	structuresExtender.SetBindPropertyName(this.paramTypeUnitCB, "Text");
        	this.paramTypeUnitCB.Location = new System.Drawing.Point(167, 112);
        	this.paramTypeUnitCB.Name = "paramTypeUnitCB";
        	this.paramTypeUnitCB.Size = new System.Drawing.Size(141, 20);
        	this.paramTypeUnitCB.TabIndex = 52;
        	this.paramTypeUnitCB.TextChanged += new System.EventHandler(this.paramTypeUnitCB_TextChanged);
        	// 
        	// dataTypeDescriptionCB
        	// 
        	structuresExtender.SetAttributeName(this.dataTypeDescriptionCB, StringResolver.GetString(18853));
        	structuresExtender.SetAttributeTypeName(this.dataTypeDescriptionCB, StringResolver.GetString(18461));
        	structuresExtender.SetBindPropertyName(this.dataTypeDescriptionCB, "SelectedItem");
        	this.dataTypeDescriptionCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        	this.dataTypeDescriptionCB.FormattingEnabled = true;
        	this.dataTypeDescriptionCB.Location = new System.Drawing.Point(334, 84);
        	this.dataTypeDescriptionCB.Name = "dataTypeDescriptionCB";
        	this.dataTypeDescriptionCB.Size = new System.Drawing.Size(91, 21);
        	this.dataTypeDescriptionCB.TabIndex = 51;
        	// 
        	// paramTypeDescription
        	// 
        	structuresExtender.SetAttributeName(this.paramTypeDescription, StringResolver.GetString(18821));
        	structuresExtender.SetAttributeTypeName(this.paramTypeDescription, "System.String");
        	structuresExtender.SetBindPropertyName(this.paramTypeDescription, "Text");
        	this.paramTypeDescription.Location = new System.Drawing.Point(448, 85);
        	this.paramTypeDescription.Name = "paramTypeDescription";
        	this.paramTypeDescription.Size = new System.Drawing.Size(166, 20);
        	this.paramTypeDescription.TabIndex = 50;
        	// 
        	// label16
        	// 
        	structuresExtender.SetAttributeName(this.label16, null);
        	structuresExtender.SetAttributeTypeName(this.label16, null);
        	this.label16.AutoSize = true;
        	structuresExtender.SetBindPropertyName(this.label16, null);
        	this.label16.Location = new System.Drawing.Point(53, 88);
        	this.label16.Name = "label16";
        	this.label16.Size = new System.Drawing.Size(82, 13);
        	this.label16.TabIndex = 49;
        	this.label16.Text = "Description of";
        	// 
        	// paramTypeDescriptionCB
        	// 
        	structuresExtender.SetAttributeName(this.paramTypeDescriptionCB, StringResolver.GetString(18932));
        	structuresExtender.SetAttributeTypeName(this.paramTypeDescriptionCB, "System.String");
        	structuresExtender.SetBindPropertyName(this.paramTypeDescriptionCB, "Text");
        	this.paramTypeDescriptionCB.Location = new System.Drawing.Point(167, 85);
        	this.paramTypeDescriptionCB.Name = "paramTypeDescriptionCB";
        	this.paramTypeDescriptionCB.Size = new System.Drawing.Size(141, 20);
        	this.paramTypeDescriptionCB.TabIndex = 48;
        	this.paramTypeDescriptionCB.TextChanged += new System.EventHandler(this.paramTypeUnitCB_TextChanged);
        	// 
        	// label12
        	// 
        	structuresExtender.SetAttributeName(this.label12, null);
        	structuresExtender.SetAttributeTypeName(this.label12, null);
        	this.label12.AutoSize = true;
        	structuresExtender.SetBindPropertyName(this.label12, null);
        	this.label12.Location = new System.Drawing.Point(164, 14);
        	this.label12.Name = "label12";
        	this.label12.Size = new System.Drawing.Size(84, 13);
        	this.label12.TabIndex = 47;
        	this.label12.Text = "UDA: Value of";
        	// 
        	// dataTypeToCB
        	// 
        	structuresExtender.SetAttributeName(this.dataTypeToCB, StringResolver.GetString(18982));
        	structuresExtender.SetAttributeTypeName(this.dataTypeToCB, StringResolver.GetString(18461));
        	structuresExtender.SetBindPropertyName(this.dataTypeToCB, "SelectedItem");
        	this.dataTypeToCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        	this.dataTypeToCB.FormattingEnabled = true;
        	this.dataTypeToCB.Location = new System.Drawing.Point(334, 57);
        	this.dataTypeToCB.Name = "dataTypeToCB";
        	this.dataTypeToCB.Size = new System.Drawing.Size(91, 21);
        	this.dataTypeToCB.TabIndex = 44;
        	// 
        	// paramTypeToVB
        	// 
        	structuresExtender.SetAttributeName(this.paramTypeToVB, StringResolver.GetString(18957));
        	structuresExtender.SetAttributeTypeName(this.paramTypeToVB, "System.String");
        	structuresExtender.SetBindPropertyName(this.paramTypeToVB, "Text");
        	this.paramTypeToVB.Location = new System.Drawing.Point(448, 58);
        	this.paramTypeToVB.Name = "paramTypeToVB";
        	this.paramTypeToVB.Size = new System.Drawing.Size(166, 20);
        	this.paramTypeToVB.TabIndex = 43;
        	// 
        	// label15
        	// 
        	structuresExtender.SetAttributeName(this.label15, null);
        	structuresExtender.SetAttributeTypeName(this.label15, null);
        	this.label15.AutoSize = true;
        	structuresExtender.SetBindPropertyName(this.label15, null);
        	this.label15.Location = new System.Drawing.Point(53, 61);
        	this.label15.Name = "label15";
        	this.label15.Size = new System.Drawing.Size(98, 13);
        	this.label15.TabIndex = 41;
        	this.label15.Text = "Parent component";
        	// 
        	// paramTypeToCB
        	// 
        	structuresExtender.SetAttributeName(this.paramTypeToCB, StringResolver.GetString(19012));
        	structuresExtender.SetAttributeTypeName(this.paramTypeToCB, "System.String");
        	structuresExtender.SetBindPropertyName(this.paramTypeToCB, "Text");
        	this.paramTypeToCB.Location = new System.Drawing.Point(167, 58);
        	this.paramTypeToCB.Name = "paramTypeToCB";
        	this.paramTypeToCB.Size = new System.Drawing.Size(141, 20);
        	this.paramTypeToCB.TabIndex = 40;
        	this.paramTypeToCB.TextChanged += new System.EventHandler(this.paramTypeUnitCB_TextChanged);
        	// 
        	// label6
        	// 
        	structuresExtender.SetAttributeName(this.label6, null);
        	structuresExtender.SetAttributeTypeName(this.label6, null);
        	this.label6.AutoSize = true;
        	structuresExtender.SetBindPropertyName(this.label6, null);
        	this.label6.Location = new System.Drawing.Point(331, 14);
        	this.label6.Name = "label6";
        	this.label6.Size = new System.Drawing.Size(78, 13);
        	this.label6.TabIndex = 28;
        	this.label6.Text = "Declared type:";
        	// 
        	// dataTypeCB
        	// 
        	structuresExtender.SetAttributeName(this.dataTypeCB, StringResolver.GetString(19132));
        	structuresExtender.SetAttributeTypeName(this.dataTypeCB, StringResolver.GetString(18461));
        	structuresExtender.SetBindPropertyName(this.dataTypeCB, "SelectedItem");
        	this.dataTypeCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        	this.dataTypeCB.FormattingEnabled = true;
        	this.dataTypeCB.Location = new System.Drawing.Point(334, 32);
        	this.dataTypeCB.Name = "dataTypeCB";
        	this.dataTypeCB.Size = new System.Drawing.Size(91, 21);
        	this.dataTypeCB.TabIndex = 27;
        	// 
        	// paramTypeText
        	// 
        	structuresExtender.SetAttributeName(this.paramTypeText, StringResolver.GetString(19094));
        	structuresExtender.SetAttributeTypeName(this.paramTypeText, "System.String");
        	structuresExtender.SetBindPropertyName(this.paramTypeText, "Text");
        	this.paramTypeText.Location = new System.Drawing.Point(448, 33);
        	this.paramTypeText.Name = "paramTypeText";
        	this.paramTypeText.Size = new System.Drawing.Size(166, 20);
        	this.paramTypeText.TabIndex = 26;
        	// 
        	// label13
        	// 
        	structuresExtender.SetAttributeName(this.label13, null);
        	structuresExtender.SetAttributeTypeName(this.label13, null);
        	this.label13.AutoSize = true;
        	structuresExtender.SetBindPropertyName(this.label13, null);
        	this.label13.Location = new System.Drawing.Point(445, 14);
        	this.label13.Name = "label13";
        	this.label13.Size = new System.Drawing.Size(56, 13);
        	this.label13.TabIndex = 25;
        	this.label13.Text = "Description";
        	// 
        	// label5
        	// 
        	structuresExtender.SetAttributeName(this.label5, null);
        	structuresExtender.SetAttributeTypeName(this.label5, null);
        	this.label5.AutoSize = true;
        	structuresExtender.SetBindPropertyName(this.label5, null);
        	this.label5.Location = new System.Drawing.Point(53, 36);
        	this.label5.Name = "label5";
        	this.label5.Size = new System.Drawing.Size(101, 13);
        	this.label5.TabIndex = 24;
        	this.label5.Text = "Selected component";
        	// 
        	// paramTypeCB
        	// 
        	structuresExtender.SetAttributeName(this.paramTypeCB, StringResolver.GetString(19163));
        	structuresExtender.SetAttributeTypeName(this.paramTypeCB, "System.String");
        	structuresExtender.SetBindPropertyName(this.paramTypeCB, "Text");
        	this.paramTypeCB.Location = new System.Drawing.Point(167, 33);
        	this.paramTypeCB.Name = "paramTypeCB";
        	this.paramTypeCB.Size = new System.Drawing.Size(141, 20);
        	this.paramTypeCB.TabIndex = 23;
        	this.paramTypeCB.TextChanged += new System.EventHandler(this.paramTypeCB_TextChanged);
        	// 
        	// tabControl
        	// 
        	structuresExtender.SetAttributeName(this.tabControl, null);
        	structuresExtender.SetAttributeTypeName(this.tabControl, null);
        	structuresExtender.SetBindPropertyName(this.tabControl, null);
        	this.tabControl.Controls.Add(this.paramTab);
        	this.tabControl.Controls.Add(this.udaSettingsTab);
        	this.tabControl.Controls.Add(this.aboutTabPage);
        	this.tabControl.Location = new System.Drawing.Point(0, 49);
        	this.tabControl.Name = "tabControl";
        	this.tabControl.SelectedIndex = 0;
        	this.tabControl.Size = new System.Drawing.Size(692, 491);
        	this.tabControl.TabIndex = 23;
        	// 
        	// udaSettingsTab
        	// 
        	structuresExtender.SetAttributeName(this.udaSettingsTab, null);
        	structuresExtender.SetAttributeTypeName(this.udaSettingsTab, null);
        	structuresExtender.SetBindPropertyName(this.udaSettingsTab, null);
        	this.udaSettingsTab.Controls.Add(this.proPackGroupBox);
        	this.udaSettingsTab.Controls.Add(this.paramTypeText);
        	this.udaSettingsTab.Controls.Add(this.dataTypeUnitCB);
        	this.udaSettingsTab.Controls.Add(this.label15);
        	this.udaSettingsTab.Controls.Add(this.paramTypeToCB);
        	this.udaSettingsTab.Controls.Add(this.paramTypeUnit);
        	this.udaSettingsTab.Controls.Add(this.paramTypeToVB);
        	this.udaSettingsTab.Controls.Add(this.label6);
        	this.udaSettingsTab.Controls.Add(this.label17);
        	this.udaSettingsTab.Controls.Add(this.dataTypeToCB);
        	this.udaSettingsTab.Controls.Add(this.dataTypeCB);
        	this.udaSettingsTab.Controls.Add(this.paramTypeUnitCB);
        	this.udaSettingsTab.Controls.Add(this.label13);
        	this.udaSettingsTab.Controls.Add(this.dataTypeDescriptionCB);
        	this.udaSettingsTab.Controls.Add(this.paramTypeDescriptionCB);
        	this.udaSettingsTab.Controls.Add(this.label12);
        	this.udaSettingsTab.Controls.Add(this.label5);
        	this.udaSettingsTab.Controls.Add(this.paramTypeDescription);
        	this.udaSettingsTab.Controls.Add(this.label16);
        	this.udaSettingsTab.Controls.Add(this.paramTypeCB);
        	this.udaSettingsTab.Location = new System.Drawing.Point(4, 22);
        	this.udaSettingsTab.Name = StringResolver.GetString(19262);
        	this.udaSettingsTab.Padding = new System.Windows.Forms.Padding(3);
        	this.udaSettingsTab.Size = new System.Drawing.Size(684, 465);
        	this.udaSettingsTab.TabIndex = 2;
        	this.udaSettingsTab.Text = StringResolver.GetString(19209);
        	this.udaSettingsTab.UseVisualStyleBackColor = true;
        	// 
        	// backgroundWorkerFixedFile
        	// 
        	this.backgroundWorkerFixedFile.WorkerReportsProgress = true;
        	this.backgroundWorkerFixedFile.WorkerSupportsCancellation = true;
        	this.backgroundWorkerFixedFile.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerFixedFile_DoWork);
        	this.backgroundWorkerFixedFile.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorkerFixedFile_ProgressChanged);
        	this.backgroundWorkerFixedFile.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerFixedFile_RunWorkerCompleted);
        	// 
        	// isOnlyAssembly
        	// 
        	structuresExtender.SetAttributeName(this.isOnlyAssembly, StringResolver.GetString(19216));
        	structuresExtender.SetAttributeTypeName(this.isOnlyAssembly, StringResolver.GetString(19228));
        	this.isOnlyAssembly.AutoSize = true;
        	structuresExtender.SetBindPropertyName(this.isOnlyAssembly, StringResolver.GetString(19300));
        	this.isOnlyAssembly.Location = new System.Drawing.Point(102, 548);
        	this.isOnlyAssembly.Name = StringResolver.GetString(19308);
        	this.isOnlyAssembly.Size = new System.Drawing.Size(124, 17);
        	this.isOnlyAssembly.TabIndex = 24;
        	this.isOnlyAssembly.Text = StringResolver.GetString(19326);
        	this.isOnlyAssembly.UseVisualStyleBackColor = true;
        	this.isOnlyAssembly.CheckedChanged += new System.EventHandler(this.isOnlyAssembly_CheckedChanged);
        	// 
        	// doWork
        	// 
        	this.doWork.WorkerReportsProgress = true;
        	this.doWork.WorkerSupportsCancellation = true;
        	this.doWork.DoWork += new System.ComponentModel.DoWorkEventHandler(this.doWork_DoWork);
        	this.doWork.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.doWork_ProgressChanged);
        	this.doWork.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.doWork_RunWorkerCompleted);
        	// 
        	// MainDialog
        	// 
        	structuresExtender.SetAttributeName(this, null);
        	structuresExtender.SetAttributeTypeName(this, null);
        	this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        	structuresExtender.SetBindPropertyName(this, null);
        	this.ClientSize = new System.Drawing.Size(688, 571);
        	this.Controls.Add(this.isOnlyAssembly);
        	this.Controls.Add(this.tabControl);
        	this.Controls.Add(this.layoutSaveLoad);
        	this.Controls.Add(this.cancelButton);
        	this.Controls.Add(this.applyButton);
        	this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        	this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        	this.MaximizeBox = false;
        	this.MaximumSize = new System.Drawing.Size(704, 610);
        	this.MinimizeBox = false;
        	this.MinimumSize = new System.Drawing.Size(704, 610);
        	this.Name = "MainDialog";
        	this.helpFileDefault.SetShowHelp(this, true);
        	this.Text = "Tekla Classification 2";
        	this.Load += new System.EventHandler(this.MainDialog_Load);
        	this.aboutTabPage.ResumeLayout(false);
        	this.aboutTabPage.PerformLayout();
        	((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).EndInit();
        	this.paramTab.ResumeLayout(false);
        	this.paramTab.PerformLayout();
        	this.proPackGroupBox.ResumeLayout(false);
        	this.proPackGroupBox.PerformLayout();
        	this.tabControl.ResumeLayout(false);
        	this.udaSettingsTab.ResumeLayout(false);
        	this.udaSettingsTab.PerformLayout();
        	this.ResumeLayout(false);
        	this.PerformLayout();
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button applyButton;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Label label;
        private System.Windows.Forms.HelpProvider helpFileDefault;
        private Tekla.Structures.Dialog.UIControls.SaveLoad layoutSaveLoad;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.TabPage aboutTabPage;
        private System.Windows.Forms.Label versionLabel;
        private System.Windows.Forms.Label versionTitle;
        private System.Windows.Forms.Label projectTitle;
        private System.Windows.Forms.PictureBox logoPictureBox;
        private System.Windows.Forms.TabPage paramTab;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox dataTypeCB;
        private System.Windows.Forms.TextBox paramTypeText;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label5;
        /// <summary>
        /// A TextBox despite its name. It holds the attribute name for the selected code and is
        /// also used by isOnlyAssembly reads and writes.
        /// </summary>
        private System.Windows.Forms.TextBox paramTypeCB;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.ComboBox separatorComboBox;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.ComboBox workOnSheetComboBox;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Button fixedFileBrowseButton;
        private System.Windows.Forms.TextBox fileNameFixTb;
        /// <summary>
        /// Code tree built by FillTreeViews. Its node Tags equal TreeEntry.RowId.
        /// </summary>
        private TreeViewWithScrollEvent elementTree;
        /// <summary>
        /// Description tree with the same shape and Tags as elementTree, showing description and
        /// unit text.
        /// </summary>
        private TreeViewWithScrollEvent _from_eClassTreeView;
        /// <summary>
        /// Runs UdaWriter for Apply. It supports progress reports and cancellation.
        /// </summary>
        private System.ComponentModel.BackgroundWorker backgroundWorkerFixedFile;
        private System.Windows.Forms.ComboBox dataTypeToCB;
        private System.Windows.Forms.TextBox paramTypeToVB;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox paramTypeToCB;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.CheckBox isOnlyAssembly;
        /// <summary>
        /// Runs Selection for isOnlyAssembly writes and is restarted through workSelectionFlag.
        /// </summary>
        private System.ComponentModel.BackgroundWorker doWork;
        private System.Windows.Forms.ComboBox dataTypeUnitCB;
        private System.Windows.Forms.TextBox paramTypeUnit;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox paramTypeUnitCB;
        private System.Windows.Forms.ComboBox dataTypeDescriptionCB;
        private System.Windows.Forms.TextBox paramTypeDescription;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox paramTypeDescriptionCB;
        private System.Windows.Forms.Button exportButton;
        private System.Windows.Forms.TabPage udaSettingsTab;
        private System.Windows.Forms.Button browseButton;
        private System.Windows.Forms.GroupBox proPackGroupBox;
        private System.Windows.Forms.TextBox searchTextBox;
        private System.Windows.Forms.Button clearSearchTextBox;
        /// <summary>
        /// Text searched for by the Search button and by Enter.
        /// </summary>
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Button searchButton;
        #endregion

        /// <summary>
        /// One named row of the sheet or CSV. FillTreeViews adds RowId and ParentName while placing
        /// it.
        /// </summary>
        private class TreeEntry
        {
            public string NodeName { get; set; }
            /// <summary>
            /// Column of the first non-blank name cell, used as the tree depth. It is 0 for the
            /// root.
            /// </summary>
            public int NodeIndex { get; set; }
            public string Description { get; set; }
            public string Unit { get; set; }
            /// <summary>
            /// Zero until FillTreeViews runs, then equal to the Tag of this entry's two nodes.
            /// </summary>
            public int RowId { get; set; }
            /// <summary>
            /// Text of the parent code node, or empty for a root. AddValue writes it as the parent
            /// code.
            /// </summary>
            public string ParentName { get; set; }
        }

        //END FORM CLASS
    }
}
