/*
 * Saves the dialog's fields under a name and loads them back through the SaveLoad bar, finding its
 * name box and its "Save as" and "Load" buttons by type and text. Loading also brings back the
 * classification file and its sheet, but the trees are only rebuilt at once when the loaded file
 * is the one already read.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace CS_Classification_Interoperability.Tests
{
    public class SettingsTests
    {
        private static void SaveLoad(DialogTest t, string button, string name)
        {
            // The bar is the first child of layoutSaveLoad; Single throws if it does not hold
            // exactly one combo or one button with that text.
            Control bar = t.Get<Control>("layoutSaveLoad").Controls[0];
            bar.Controls.OfType<ComboBox>().Single().Text = name;
            // PerformClick is used here, because these buttons are visible and enabled.
            bar.Controls.OfType<Button>().Single(b => b.Text == button).PerformClick();
        }

        [Fact]
        public void SavedFieldsAreLoadedBack()
        {
            using (var t = new DialogTest())
            {
                t.ReadClassFile(t.WriteClassFile("classes.csv", DialogTest.Csv));
                t.Get<TextBox>("paramTypeCB").Text = "CODE_I";
                t.Get<TextBox>("paramTypeUnit").Text = "m2";
                t.Get<CheckBox>("isOnlyAssembly").Checked = true;
                SaveLoad(t, "Save as", "mine");

                t.Get<TextBox>("paramTypeCB").Text = "OTHER";
                t.Get<TextBox>("paramTypeUnit").Text = "";
                t.Get<CheckBox>("isOnlyAssembly").Checked = false;
                SaveLoad(t, "Load", "mine");

                Assert.Equal("CODE_I", t.Get<TextBox>("paramTypeCB").Text);
                // The type combo is set from objects.inp again: CODE_I gives Integer, 1.
                Assert.Equal(1, t.Get<ComboBox>("dataTypeCB").SelectedIndex);
                Assert.Equal("m2", t.Get<TextBox>("paramTypeUnit").Text);
                Assert.True(t.Get<CheckBox>("isOnlyAssembly").Checked);
                Assert.Equal("classes.csv", t.Get<TextBox>("fileNameFixTb").Text);
                // The trees come back from classes.csv with its two depth-0 codes, A and E.
                Assert.Equal(2, t.Codes.Nodes.Count);
            }
        }

        [Fact]
        public void SettingsOfAnotherFileClearTheTreesAndTheirSheetComesBackOnRead()
        {
            using (var t = new DialogTest())
            {
                t.CopyClassFile("classes.xlsx");
                t.ReadClassFile("classes.xlsx");
                var sheets = t.Get<ComboBox>("workOnSheetComboBox");
                sheets.SelectedIndex = 1;
                // Saved while the workbook's second sheet is chosen.
                SaveLoad(t, "Save as", "sheet");
                t.ReadClassFile(t.WriteClassFile("classes.csv", DialogTest.Csv));

                SaveLoad(t, "Load", "sheet");

                // The loaded settings name a file other than the one just read, so the trees and
                // the sheet list are cleared.
                Assert.Empty(t.Codes.Nodes);
                Assert.Empty(t.Descriptions.Nodes);
                Assert.Empty(sheets.Items);
                t.Click("exportButton");
                // Reading the workbook again chooses the saved second sheet, whose first code is
                // X.
                Assert.Equal(1, sheets.SelectedIndex);
                Assert.Equal("X", t.Codes.Nodes[0].Text);
            }
        }
    }
}
