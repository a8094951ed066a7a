/*
 * Checks the text box's filtering by character class, its byte limit for typed and pasted text,
 * and Enter moving, select-all and focus colour. Typing goes through Ui.Type as WM_CHAR and
 * pasting through a reflected WndProc call.
 */
using System.Drawing;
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
                // Digits and upper-case letters are switched off, so 1 and B are dropped and a,
                // the space and b remain.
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
                // The result implies one byte for a and two for each kana: aあい fills the 5 bytes,
                // and う would need 7.
                Ui.Type(box, "aあいう");
                Assert.Equal("aあい", box.Text);
            }
        }

        [Fact]
        public void PasteFilteredAndCutToBytesLeft()
        {
            const int WM_PASTE = 0x0302;
            BizTextBox box = new BizTextBox();
            box.MaxByteLength = 6;
            box.InputSymbol = false;
            using (Ui.Show(new Form(), box))
            {
                box.Text = "a";
                box.Select(1, 0);
                Clipboard.SetText("b-c");
                Ui.Call(box, typeof(TextBox), "WndProc", Message.Create(box.Handle, WM_PASTE, System.IntPtr.Zero, System.IntPtr.Zero));
                // The pasted b-c holds a symbol, which is switched off, and the whole paste is
                // expected to be refused, not filtered to bc.
                Assert.Equal("a", box.Text);

                Clipboard.SetText("あいう");
                Ui.Call(box, typeof(TextBox), "WndProc", Message.Create(box.Handle, WM_PASTE, System.IntPtr.Zero, System.IntPtr.Zero));
                // The a takes 1 of the 6 bytes, leaving 5, so of あいう only あい (4 bytes) fits.
                Assert.Equal("aあい", box.Text);
            }
        }

        [Fact]
        public void EnterMoveHighLightAndFocusColor()
        {
            BizTextBox box = new BizTextBox();
            box.EnterMove = true;
            box.HighLight = true;
            box.ColorCheck = true;
            box.FocusColor = Color.Yellow;
            box.Text = "abc";
            TextBox next = new TextBox();
            using (Form form = Ui.Show(new Form(), new TextBox(), box, next))
            {
                Color before = box.BackColor;
                box.Select();
                Assert.Equal(3, box.SelectionLength);
                Assert.Equal(Color.Yellow, box.BackColor);

                // Enter sent as a character must move focus to the next box and bring back the
                // colour held before entry.
                Ui.Type(box, "\r");
                Assert.Same(next, form.ActiveControl);
                Assert.Equal(before, box.BackColor);
            }
        }
    }
}
