/*
 * Drives the classification dialog through DialogTest: each test fills four name/value text box
 * pairs, clicks apply, waits for the background write to end, then reads the model file back to
 * check which typed attribute entries were appended. One test calls the date conversion directly,
 * and one checks that a second click stops the write early.
 */
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace CS_Classification_Interoperability.Tests
{
    public class UdaWriterTests
    {
        private static string[] Lines(DialogTest t)
        {
            return File.ReadAllLines(t.ModelFile);
        }

        /// <summary>
        /// With null values every value box is emptied; the first test then expects the written
        /// values to come from the selected code node.
        /// </summary>
        private static void Apply(DialogTest t, string[] names, string[] values)
        {
            var boxes = new[] { "paramTypeCB", "paramTypeToCB", "paramTypeDescriptionCB", "paramTypeUnitCB" };
            var valueBoxes = new[] { "paramTypeText", "paramTypeToVB", "paramTypeDescription", "paramTypeUnit" };
            for (int i = 0; i < 4; i++)
            {
                t.Get<TextBox>(boxes[i]).Text = names[i];
                t.Get<TextBox>(valueBoxes[i]).Text = values == null ? "" : values[i];
            }
            t.Click("applyButton");
            // Lines must read the file only after isWriting turns false, or it could see a
            // half-written file.
            DialogTest.WaitUntil(() => !t.Get<bool>("isWriting"));
        }

        [Fact]
        public void ApplyWritesCodeParentDescriptionAndUnitToSelectedPartsAndAssemblies()
        {
            using (var t = new DialogTest())
            {
                t.ReadClassFile(t.WriteClassFile("classes.csv", DialogTest.Csv));
                t.Codes.SelectedNode = t.Codes.Nodes[0].Nodes[0].Nodes[0];

                Apply(t, new[] { "CODE_S", "PARENT", "DESC", "UNIT" }, null);

                string written = "\tCODE_S=s:C\tPARENT=s:B\tDESC=s:Gamma\tUNIT=s:m";
                // Only lines of type Part or Assembly whose last field is 1 get the entries;
                // "3\tPart\t0" and "4\tBolt\t1" stay unchanged.
                Assert.Equal(new[] { "1\tPart\t1" + written, "2\tAssembly\t1" + written, "3\tPart\t0", "4\tBolt\t1" }, Lines(t));
            }
        }

        [Fact]
        public void ApplyWritesIntegerFloatOptionAndDateAsTheirTypes()
        {
            using (var t = new DialogTest("1\tPart\t1\n"))
            {
                Apply(t, new[] { "CODE_I", "CODE_F", "CODE_O", "CODE_D" }, new[] { "42", "2.5", "3", "1970-01-02" });

                // The float gets the d: prefix, while integer, option and date get i:; 1970-01-02
                // becomes 86400, one day in seconds.
                Assert.Equal("1\tPart\t1\tCODE_I=i:42\tCODE_F=d:2.5\tCODE_O=i:3\tCODE_D=i:86400", Lines(t).Single());
            }
        }

        [Fact]
        public void ValueThatDoesNotParseAsItsTypeIsSkipped()
        {
            using (var t = new DialogTest("1\tPart\t1\n"))
            {
                // x, y and z do not parse as date, integer and float, so only the string entry is
                // written.
                Apply(t, new[] { "CODE_D", "CODE_I", "CODE_S", "CODE_F" }, new[] { "x", "y", "kept", "z" });

                Assert.Equal("1\tPart\t1\tCODE_S=s:kept", Lines(t).Single());
            }
        }

        [Fact]
        public void DateIsSecondsSince1970()
        {
            Assert.Equal(86400, UdaWriter.ConvertDateToTeklaDate("1970-01-02"));
        }

        [Fact]
        public void ClickingApplyAgainCancelsTheWriting()
        {
            // 500 lines keep the worker busy long enough for the second click to land mid-write.
            string model = string.Concat(Enumerable.Range(1, 500).Select(i => i + "\tPart\t1\n"));
            using (var t = new DialogTest(model))
            {
                t.Get<TextBox>("paramTypeCB").Text = "CODE_S";
                t.Get<TextBox>("paramTypeText").Text = "A";
                t.Click("applyButton");
                t.Click("applyButton");
                DialogTest.WaitUntil(() => !t.Get<BackgroundWorker>("backgroundWorkerFixedFile").IsBusy);

                // Up to 499 shows that not all 500 lines got the entry, so the write stopped
                // early.
                Assert.InRange(Lines(t).Count(l => l.EndsWith("CODE_S=s:A")), 0, 499);
            }
        }
    }
}
