using System.IO;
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
        public void ClosingTeklaStructuresClosesTheDialog()
        {
            using (var t = new DialogTest())
            {
                File.Delete(t.ModelFile);
                DialogTest.WaitUntil(() => t.Dialog.IsDisposed);
            }
        }
    }
}
