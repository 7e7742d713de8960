/*
 * Drives MainDialog through DialogTest: reading CSV and workbook files into the code tree and the
 * description tree, the separator and sheet combos, the messages for unusable files, how the two
 * trees follow each other, the search, the data type combos filled from objects.inp, and the help
 * file. Tree contents are compared as text made by Shape, nodes found by Find, and the dialog's
 * private entry list read through Entry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace CS_Classification_Interoperability.Tests
{
    public class MainDialogTests
    {
        /// <summary>
        /// Writes each node's Text followed by its children in parentheses, siblings joined by
        /// commas; a tree where A holds B (which holds C) and D, followed by E, gives
        /// "A(B(C),D),E".
        /// </summary>
        private static string Shape(TreeNodeCollection nodes)
        {
            return string.Join(",", nodes.Cast<TreeNode>().Select(n => n.Text + (n.Nodes.Count > 0 ? "(" + Shape(n.Nodes) + ")" : "")));
        }

        /// <summary>
        /// Depth-first and parent before children, so the first node in display order with that
        /// text wins; null when none has it.
        /// </summary>
        private static TreeNode Find(TreeNodeCollection nodes, string text)
        {
            foreach (TreeNode node in nodes)
            {
                TreeNode found = node.Text == text ? node : Find(node.Nodes, text);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>
        /// The entry's type is not named here, so its public property is read by reflection.
        /// </summary>
        private static object Entry(IList entries, int index, string property)
        {
            object entry = entries[index];
            return entry.GetType().GetProperty(property).GetValue(entry);
        }

        [Fact]
        public void StartOpensTheDialogWithTypeCombosVersionAndLinkedTrees()
        {
            using (var t = new DialogTest())
            {
                // Each of the four combos lists the five types in the order of
                // ParserInp.TargetTypes.
                foreach (string combo in new[] { "dataTypeCB", "dataTypeToCB", "dataTypeDescriptionCB", "dataTypeUnitCB" })
                    Assert.Equal(new object[] { "String", "Integer", "Float", "Option", "Date" }, t.Get<ComboBox>(combo).Items.Cast<object>().ToArray());
                Assert.Equal(typeof(MainDialog).Assembly.GetName().Version.ToString(), t.Get<Label>("versionLabel").Text);
                // The code tree's private link list holds the description tree and nothing else.
                var linked = (List<TreeViewWithScrollEvent>)typeof(TreeViewWithScrollEvent)
                    .GetField("_linkedTreeViews", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(t.Codes);
                Assert.Equal(new[] { t.Descriptions }, linked.ToArray());
                Assert.NotNull(t.Dialog.TSEvents);
            }
        }

        [Fact]
        public void CsvBuildsBothTreesWithDepthRowIdAndParent()
        {
            using (var t = new DialogTest())
            {
                t.ReadClassFile(t.WriteClassFile("classes.csv", DialogTest.Csv));

                // A name's column gives its depth and it hangs under the nearest shallower row
                // above it: B (column 1) under A, C (column 2) under B, D (column 1) back under A.
                Assert.Equal("A(B(C),D),E", Shape(t.Codes.Nodes));
                string end = StringResolver.GetString(19970);
                // A description with a unit is followed by " / ", the unit and resource string
                // 19970; Alpha and Delta have no unit and stand alone.
                Assert.Equal("Alpha(Beta / m2" + end + "(Gamma / m" + end + "),Delta),Epsilon / pcs" + end, Shape(t.Descriptions.Nodes));
                var entries = t.Get<IList>("_exList");
                // The header line is no entry, so five entries remain; depth-0 rows have an empty
                // parent, and C's parent is B.
                Assert.Equal(new object[] { "", "A", "B", "A", "" }, Enumerable.Range(0, 5).Select(i => Entry(entries, i, "ParentName")).ToArray());
                // RowId counts the data rows from 0; it is also the node's Tag, so D, the fourth
                // row, has 3.
                Assert.Equal(new object[] { 0, 1, 2, 3, 4 }, Enumerable.Range(0, 5).Select(i => Entry(entries, i, "RowId")).ToArray());
                Assert.Equal(3, Find(t.Codes.Nodes, "D").Tag);
                // The replacement names a .csv's one sheet after the file, as Excel does.
                Assert.Equal(new object[] { "model" + StringResolver.GetString(19752) + "classes" }, t.Get<ComboBox>("workOnSheetComboBox").Items.Cast<object>().ToArray());

                // A row whose name columns are blank is no code: B stays under A.
                t.ReadClassFile(t.WriteClassFile("blank.csv", "Code\nA;;;;;;;;;Alpha;\n  ;;;;;;;;;Blank;\n;B;;;;;;;;Beta;\n"));
                Assert.Equal("A(B)", Shape(t.Codes.Nodes));
            }
        }

        [Fact]
        public void SeparatorItemsMeanTheCultureListSeparatorAndChangingItRereads()
        {
            // en-US has "," as its list separator, which the first separator item stands for.
            CultureInfo culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("en-US");
            try
            {
                using (var t = new DialogTest())
                {
                    // With ";" typed, the comma file has no separator, so each line is one depth-0
                    // name: "A,,,,,,,,,Alpha" and ",B", which Shape joins into
                    // "A,,,,,,,,,Alpha,,B".
                    t.ReadClassFile(t.WriteClassFile("list.csv", "Code,\nA,,,,,,,,,Alpha\n,B\n"));
                    Assert.Equal("A,,,,,,,,,Alpha,,B", Shape(t.Codes.Nodes));

                    // No button is pressed: changing the selection rereads the file, now split on
                    // ",", so B (column 1) falls under A and Alpha becomes A's description.
                    t.Get<ComboBox>("separatorComboBox").SelectedIndex = 0;

                    Assert.Equal("A(B)", Shape(t.Codes.Nodes));
                    Assert.Equal("Alpha", t.Descriptions.Nodes[0].Text);

                    // The other items are encoding names, never a separator.
                    t.Get<ComboBox>("separatorComboBox").SelectedIndex = 2;
                    Assert.Equal("A(B)", Shape(t.Codes.Nodes));
                }
            }
            finally
            {
                // Restored in finally, because the culture belongs to the thread that runs the
                // later tests too.
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void UnusableCsvShowsItsMessageAndLeavesTheTreesEmpty()
        {
            using (var t = new DialogTest())
            {
                // A good file first, so the empty trees below show they were cleared and not
                // merely never filled.
                t.ReadClassFile(t.WriteClassFile("good.csv", DialogTest.Csv));
                var headerOnly = t.MessagesShownBy(() => t.ReadClassFile(t.WriteClassFile("header.csv", "Code;;;;;;;;;Description;Unit\n")));
                // Exactly one message box for a file with a header and no data rows.
                Assert.Single(headerOnly);
                Assert.Empty(t.Codes.Nodes);
                Assert.Empty(t.Descriptions.Nodes);

                // good.csv is still on disk, so typing its name refills the trees.
                t.ReadClassFile("good.csv");
                // The first data row has its name in column 1, so no depth-0 parent exists for it.
                var deepFirst = t.MessagesShownBy(() => t.ReadClassFile(t.WriteClassFile("deep.csv", "Code\n;B;;;;;;;;Beta;\nC;;;;;;;;;Gamma;\n")));
                Assert.Contains(GlobalData.DIALOG_RESOURCES_FIRST_CELL_MUST_BE_PARENT, Assert.Single(deepFirst));
                Assert.Empty(t.Codes.Nodes);
                Assert.Empty(t.Descriptions.Nodes);
            }
        }

        [Fact]
        public void WorkbookListsItsSheetsAndEachSheetRebuildsTheTrees()
        {
            using (var t = new DialogTest())
            {
                t.CopyClassFile("classes.xlsx");
                t.ReadClassFile("classes.xlsx");

                var sheets = t.Get<ComboBox>("workOnSheetComboBox");
                // The sheet combo lists the workbook's sheets in their order and starts on the
                // first.
                Assert.Equal(new object[] { "Codes", "Other" }, sheets.Items.Cast<object>().ToArray());
                // The separator has no meaning for a workbook, so its combo is disabled.
                Assert.False(t.Get<ComboBox>("separatorComboBox").Enabled);
                // The row with only a description (column 9) is no code.
                Assert.Equal("A(A1(A11)),B", Shape(t.Codes.Nodes));

                // Choosing a sheet rebuilds both trees from that sheet without another click.
                sheets.SelectedIndex = 1;

                Assert.Equal("X(X1)", Shape(t.Codes.Nodes));
                // X1's description Roads has the unit 12.5; X's description Site has none.
                Assert.Equal("Site(Roads / 12.5" + StringResolver.GetString(19970) + ")", Shape(t.Descriptions.Nodes));
            }
        }

        [Fact]
        public void ASheetThatStartsBelowDepthZeroShowsItsMessageAndLeavesTheTreesEmpty()
        {
            using (var t = new DialogTest())
            {
                t.CopyClassFile("deep.xlsx");
                t.ReadClassFile("deep.xlsx");

                // The second sheet starts with a depth-1 code.
                var messages = t.MessagesShownBy(() => t.Get<ComboBox>("workOnSheetComboBox").SelectedIndex = 1);

                // The workbook fault shows INCORRECT_VALUES_IN_SHELL, not the message the CSV test
                // above gets for a first row below depth 0.
                Assert.Contains(GlobalData.DIALOG_RESOURCES_INCORRECT_VALUES_IN_SHELL, Assert.Single(messages));
                Assert.Empty(t.Codes.Nodes);
                Assert.Empty(t.Descriptions.Nodes);
            }
        }

        [Fact]
        public void PickingOrExpandingInOneTreeDoesTheSameInTheOther()
        {
            using (var t = new DialogTest())
            {
                t.ReadClassFile(t.WriteClassFile("classes.csv", DialogTest.Csv));

                t.Codes.Nodes[0].Expand();
                // Expanding a node of the code tree expands the matching node of the description
                // tree, and collapsing collapses it.
                Assert.True(t.Descriptions.Nodes[0].IsExpanded);
                t.Codes.Nodes[0].Collapse();
                Assert.False(t.Descriptions.Nodes[0].IsExpanded);

                t.Codes.SelectedNode = Find(t.Codes.Nodes, "B");
                // The description node picked is the one whose Tag equals B's RowId, 1, and it is
                // painted with the system highlight colour.
                Assert.Equal(1, t.Descriptions.SelectedNode.Tag);
                Assert.Equal(System.Drawing.SystemColors.Highlight, t.Descriptions.SelectedNode.BackColor);

                // The second child of Alpha is Delta, so picking it in the description tree
                // selects D.
                t.Descriptions.SelectedNode = t.Descriptions.Nodes[0].Nodes[1];
                Assert.Equal("D", t.Codes.SelectedNode.Text);
            }
        }

        [Fact]
        public void AWheelOverTheCodeTreeScrollsTheDescriptionTreeWithIt()
        {
            using (var t = new DialogTest())
            {
                // Eighty depth-0 codes, more than the tree shows at once, so it has room to
                // scroll.
                t.ReadClassFile(t.WriteClassFile("long.csv", "Code\n" + string.Concat(Enumerable.Range(0, 80).Select(i => "C" + i + ";;;;;;;;;D" + i + ";\n"))));
                Assert.Equal(0, t.Codes.TopNode.Index);

                // A mouse wheel message with -120 in the high word of wParam, one notch down.
                var wheelDown = Message.Create(t.Codes.Handle, 0x20A, (IntPtr)(-120 << 16), IntPtr.Zero);
                // WndProc is protected, so the message is handed to the code tree by reflection.
                typeof(TreeViewWithScrollEvent).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(t.Codes, new object[] { wheelDown });

                Assert.NotEqual(0, t.Codes.TopNode.Index);
                // After the wheel the description tree's top row is the same row as the code
                // tree's.
                Assert.Equal(t.Codes.TopNode.Index, t.Descriptions.TopNode.Index);
            }
        }

        [Fact]
        public void SearchGoesOnAfterTheHighlightedNodeAndEndsWithItsMessage()
        {
            using (var t = new DialogTest())
            {
                t.ReadClassFile(t.WriteClassFile("classes.csv", DialogTest.Csv));
                t.Get<TextBox>("textBox1").Text = "a";
                var found = new List<string>();
                // All five clicks run inside MessagesShownBy, so every message box they open is
                // caught.
                var messages = t.MessagesShownBy(() =>
                {
                    for (int i = 0; i < 5; i++)
                    {
                        t.Click("searchButton");
                        // After the last match the fifth click leaves nothing selected, which is
                        // recorded as null.
                        found.Add(t.Codes.SelectedNode == null ? null : t.Codes.SelectedNode.Text);
                    }
                });

                // "a" is in the descriptions Alpha, Beta, Gamma and Delta, not in Epsilon.
                Assert.Equal(new[] { "A", "B", "C", "D", null }, found.ToArray());
                // One message in five clicks: the search showed its end exactly once.
                Assert.Equal(new[] { GlobalData.DIALOG_RESOURCES_NO_MORE_MATCHES }, messages.ToArray());

                t.Get<TextBox>("textBox1").Text = "E";
                // Enter in the search box runs the same search; the handler is called directly
                // with a null sender.
                t.Call("textBox1_KeyDown", null, new KeyEventArgs(Keys.Enter));
                Assert.Equal("E", t.Codes.SelectedNode.Text);
            }
        }

        [Fact]
        public void SearchButtonClearsTheHighlightAndCollapsesTheCodes()
        {
            using (var t = new DialogTest())
            {
                t.ReadClassFile(t.WriteClassFile("classes.csv", DialogTest.Csv));
                t.Codes.SelectedNode = Find(t.Codes.Nodes, "C");
                // Selecting C expanded the nodes above it, so A is open before the button is
                // clicked.
                Assert.True(t.Codes.Nodes[0].IsExpanded);

                t.Click("browseButton");

                Assert.Null(t.Codes.SelectedNode);
                Assert.Null(t.Descriptions.SelectedNode);
                Assert.False(t.Codes.Nodes[0].IsExpanded);
                // The dialog's private lastToBlue reference is reset along with the selection.
                Assert.Null(t.Get<TreeNode>("lastToBlue"));
            }
        }

        [Fact]
        public void DataTypeIsSetAndLockedForANameThatObjectsInpDefines()
        {
            using (var t = new DialogTest())
            {
                var names = new[] { "paramTypeCB", "paramTypeToCB", "paramTypeDescriptionCB", "paramTypeUnitCB" };
                var combos = new[] { "dataTypeCB", "dataTypeToCB", "dataTypeDescriptionCB", "dataTypeUnitCB" };
                var defined = new[] { "CODE_I", "CODE_L", "CODE_O", "CODE_D" };
                for (int i = 0; i < 4; i++)
                {
                    // Typing a name that objects.inp defines sets the matching type combo and
                    // disables it.
                    t.Get<TextBox>(names[i]).Text = defined[i];
                    Assert.False(t.Get<ComboBox>(combos[i]).Enabled);
                }
                // CODE_I gives Integer (1), CODE_L Float (2, as distance counts as float), CODE_O
                // Option (3) and CODE_D Date (4).
                Assert.Equal(new[] { 1, 2, 3, 4 }, combos.Select(c => t.Get<ComboBox>(c).SelectedIndex).ToArray());

                t.Get<TextBox>("paramTypeToCB").Text = "NOT_DEFINED";
                // A name objects.inp does not define leaves the combo free to change.
                Assert.True(t.Get<ComboBox>("dataTypeToCB").Enabled);
                t.Get<ComboBox>("dataTypeToCB").SelectedIndex = 2;
                t.Get<TextBox>("paramTypeToCB").Text = "CODE_S";
                // The hand-picked Float is overwritten by CODE_S's String.
                Assert.Equal(0, t.Get<ComboBox>("dataTypeToCB").SelectedIndex);
            }
        }

        [Fact]
        public void HelpProviderNamesTheHelpFileOfUIHelp()
        {
            using (var t = new DialogTest())
            {
                var help = t.Get<HelpProvider>("helpFileDefault");
                Assert.True(help.GetShowHelp(t.Dialog));
                // The help file name ends with resource string 19541 and ".chm", the file UIHelp
                // builds from its keyword.
                Assert.EndsWith(StringResolver.GetString(19541) + ".chm", help.HelpNamespace);
            }
        }
    }
}
