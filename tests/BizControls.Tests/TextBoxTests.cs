using System.Windows.Forms;
using Xunit;

namespace BizControls.Tests
{
    public class TextBoxTests
    {
        [Fact]
        public void RefusesSwitchedOffClass()
        {
            BizTextBox box = new BizTextBox();
            box.InputNumeric = false;
            box.InputAlphaUpper = false;
            using (Ui.Show(new Form(), box))
            {
                Ui.Type(box, "a1B b");
                Assert.Equal("a b", box.Text);
            }
        }

        [Fact]
        public void CutsAtMaxByteLength()
        {
            BizTextBox box = new BizTextBox();
            box.MaxByteLength = 5;
            using (Ui.Show(new Form(), box))
            {
                Ui.Type(box, "aあいう");
                Assert.Equal("aあい", box.Text);
            }
        }
    }
}
