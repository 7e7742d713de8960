/*
 * Selects model objects by the code of an attribute: each model line carries a fourth field naming
 * CODE and its value, and picking a code node selects the objects that hold that code. The effect
 * is read back from the model file's selected flags, and rewriting those flags from outside makes
 * the dialog pick the code they share or clear its pick.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace CS_Classification_Interoperability.Tests
{
    public class SelectionTests
    {
        /// <summary>
        /// Objects 1 and 5 hold A, 2 holds 7, 3 holds 2.5 and 4 holds B; 6 holds no CODE. Objects
        /// 2, 4 and 6 start selected.
        /// </summary>
        private const string Model =
            "1\tPart\t0\tCODE=s:A\n" +
            "2\tPart\t1\tCODE=i:7\n" +
            "3\tAssembly\t0\tCODE=d:2.5\n" +
            "4\tPart\t1\tCODE=s:B\n" +
            "5\tBolt\t0\tCODE=s:A\n" +
            "6\tAssembly\t1\n";

        /// <summary>
        /// Four depth-0 codes matching the values in the model, including the numbers 7 and 2.5.
        /// </summary>
        private const string Codes = "Code\nA;;;;;;;;;Alpha;\n7;;;;;;;;;Seven;\n2.5;;;;;;;;;Half;\nB;;;;;;;;;Beta;\n";

        private static string Selected(DialogTest t)
        {
            // Ids whose third field is "1", joined by commas in file order.
            return string.Join(",", File.ReadAllLines(t.ModelFile).Select(l => l.Split('\t')).Where(f => f[2] == "1").Select(f => f[0]));
        }

        private static void Pick(DialogTest t, string code)
        {
            // Every code is a top-level node, so Single finds it among the roots.
            t.Codes.SelectedNode = t.Codes.Nodes.Cast<TreeNode>().Single(n => n.Text == code);
            Application.DoEvents();
            // The pick starts the dialog's doWork worker; the test waits until it has finished
            // before reading the model file.
            DialogTest.WaitUntil(() => !t.Get<System.ComponentModel.BackgroundWorker>("doWork").IsBusy);
        }

        [Fact]
        public void PickingACodeSelectsThePartsAndAssembliesThatHoldIt()
        {
            using (var t = new DialogTest(Model))
            {
                t.ReadClassFile(t.WriteClassFile("codes.csv", Codes));
                t.Get<TextBox>("paramTypeCB").Text = "CODE";
                t.Get<CheckBox>("isOnlyAssembly").Checked = true;
                Assert.False(t.Get<Button>("applyButton").Enabled);

                Pick(t, "A");
                // Bolt 5 holds A too but is not selected, and the objects selected earlier (2, 4,
                // 6) are no longer.
                Assert.Equal("1", Selected(t));
                Pick(t, "7");
                Assert.Equal("2", Selected(t));
                Pick(t, "2.5");
                // Assembly 3 is selected for the value 2.5.
                Assert.Equal("3", Selected(t));
            }
        }

        [Fact]
        public void ModelSelectionPicksTheSharedCodeOrClears()
        {
            using (var t = new DialogTest(Model))
            {
                t.ReadClassFile(t.WriteClassFile("codes.csv", Codes));
                t.Get<TextBox>("paramTypeCB").Text = "CODE";
                t.Get<CheckBox>("isOnlyAssembly").Checked = true;

                // Another program selects parts 1 and 5: only part 1 counts, and it holds A.
                File.WriteAllText(t.ModelFile, Model.Replace("1\tPart\t0", "1\tPart\t1").Replace("\t1\tCODE=i:7", "\t0\tCODE=i:7").Replace("4\tPart\t1", "4\tPart\t0").Replace("6\tAssembly\t1", "6\tAssembly\t0").Replace("5\tBolt\t0", "5\tBolt\t1"));
                // Nothing is clicked: the dialog follows the rewritten model file and picks a
                // code.
                DialogTest.WaitUntil(() => t.Codes.SelectedNode != null);
                Assert.Equal("A", t.Codes.SelectedNode.Text);

                // Parts 2 and 4 hold different codes.
                File.WriteAllText(t.ModelFile, Model.Replace("6\tAssembly\t1", "6\tAssembly\t0"));
                // Only parts 2 and 4 remain selected, and they hold 7 and B, so no code is picked.
                DialogTest.WaitUntil(() => t.Codes.SelectedNode == null);
                Assert.Null(t.Get<TreeNode>("lastToBlue"));
            }
        }
    }
}
