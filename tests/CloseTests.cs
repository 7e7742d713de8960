/*
 * Checks three ways the dialog closes: its cancel button, a Close call on the window itself, and
 * deletion of the model file, which these tests treat as Tekla Structures closing.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Tekla.Structures.Model;
using Xunit;

namespace CS_Classification_Interoperability.Tests
{
    public class CloseTests
    {
        [Fact]
        public void CloseButtonClosesTheDialog()
        {
            using (var t = new DialogTest())
            {
                t.Click("cancelButton");
                Assert.True(t.Dialog.IsDisposed);
            }
        }

        [Fact]
        public void ClosingTheWindowFromItsTitleBarUnregistersTheEvents()
        {
            using (var t = new DialogTest())
            {
                // The private static Registered list of Events is read before closing, so the
                // assertion below can show that the dialog's own Events object left it.
                var registered = (List<Events>)typeof(Events).GetField("Registered", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

                t.Dialog.Close();

                Assert.True(t.Dialog.IsDisposed);
                Assert.DoesNotContain(t.Dialog.TSEvents, registered);
            }
        }

        [Fact]
        public void ClosingTeklaStructuresClosesTheDialog()
        {
            using (var t = new DialogTest())
            {
                // No click is made; WaitUntil pumps messages for up to 20 seconds until the dialog
                // has disposed itself.
                File.Delete(t.ModelFile);
                DialogTest.WaitUntil(() => t.Dialog.IsDisposed);
            }
        }
    }
}
