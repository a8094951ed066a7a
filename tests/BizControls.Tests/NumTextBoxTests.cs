/*
 * Drives the number box with key-down and character pairs from Ui.Press. The tests check commas,
 * decimals and the currency symbol, the caret after Delete, the range limit, the sign colour,
 * restoring on validation and read-only refusal.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace BizControls.Tests
{
    public class NumTextBoxTests
    {
        [Fact]
        public void NewBoxShowsCommas()
        {
            BizNumTextBox box = new BizNumTextBox();
            using (Ui.Show(new Form(), box))
            {
                box.Select();
                Ui.Press(box, "12345");
                Assert.Equal("12,345", box.Text);
                Assert.Equal(12345m, box.CurrentValue);
            }
        }

        [Fact]
        public void EmptyBoxWithDecimalsTakesIntegerDigits()
        {
            BizNumTextBox box = new BizNumTextBox();
            box.LengthDecimal = 2;
            TextBox other = new TextBox();
            using (Ui.Show(new Form(), other, box))
            {
                // Focus goes to the other box first so that selecting this box is a real entry;
                // with two decimals, typing 12 into the empty box is expected to show 12.00.
                other.Select();
                box.Select();
                Ui.Press(box, "12");
                Assert.Equal("12.00", box.Text);
            }
        }

        [Fact]
        public void DigitOverSelectionHoldingPointReplacesIntegerDigits()
        {
            BizNumTextBox box = new BizNumTextBox();
            box.LengthDecimal = 2;
            using (Ui.Show(new Form(), box))
            {
                box.Text = "123.45";
                // The selection (2,3) covers 3.4 across the point; the typed 9 is expected to
                // replace only the integer digit 3 and keep the decimals, giving 129.45.
                box.Select(2, 3);
                Ui.Press(box, "9");
                Assert.Equal("129.45", box.Text);
            }
        }

        [Fact]
        public void DeleteKeepsCaretBesideDeletedDigit()
        {
            BizNumTextBox box = new BizNumTextBox();
            using (Ui.Show(new Form(), box))
            {
                box.Text = "12,345";
                box.Select(1, 0);
                // The caret at 1 sits before the 2, so Delete gives 1,345 and the caret stays at
                // 1.
                Ui.Key(box, Keys.Delete);
                Assert.Equal("1,345", box.Text);
                Assert.Equal(1, box.SelectionStart);

                box.Text = "1,234";
                box.Select(4, 0);
                // At caret 4 of 1,234 the 4 is removed, the comma goes with it, and the caret ends
                // at 3, the end of 123.
                Ui.Key(box, Keys.Delete);
                Assert.Equal("123", box.Text);
                Assert.Equal(3, box.SelectionStart);
            }
        }

        [Fact]
        public void RangeSignSymbolAndBlank()
        {
            BizNumTextBox box = new BizNumTextBox();
            box.MaxValue = 999;
            box.MinimumValue = -999;
            box.CurrencySymbol = "$";
            box.CurrencySymbolPosition = BizNumTextBox.Position.Back;
            box.NegativeColor = Color.Blue;
            TextBox other = new TextBox();
            using (Ui.Show(new Form(), box, other))
            {
                box.Select();
                // With MaxValue 999 the fourth digit of 1000 is refused, leaving 100 with the
                // symbol after it.
                Ui.Press(box, "1000");
                Assert.Equal("100$", box.Text);
                // Minus typed after the digits still gives -100$, so the sign is put in front and
                // the box takes NegativeColor.
                Ui.Press(box, "-");
                Assert.Equal("-100$", box.Text);
                Assert.Equal(-100m, box.CurrentValue);
                Assert.Equal(Color.Blue, box.ForeColor);

                // 数値でない値は離れるときに入った時の値に戻り、AllowBlankValue なら検査されずに残る
                other.Select();
                // Leaving and re-entering records -100 as the entry value, which the text abc must
                // return to when OnValidated runs.
                box.Select();
                box.Text = "abc";
                Ui.Call(box, typeof(Control), "OnValidated", System.EventArgs.Empty);
                Assert.Equal(-100m, box.CurrentValue);
                box.AllowBlankValue = true;
                box.Text = "abc";
                Ui.Call(box, typeof(Control), "OnValidated", System.EventArgs.Empty);
                Assert.Equal("abc", box.Text);
            }
        }

        [Fact]
        public void ReadOnlyBoxIgnoresPasteSignAndBackspace()
        {
            BizNumTextBox box = new BizNumTextBox();
            box.ReadOnly = true;
            using (Ui.Show(new Form(), box))
            {
                box.Text = "100";
                box.Select();
                box.SelectAll();
                Clipboard.SetText("5");
                // 0x0302 is the paste message named WM_PASTE in the text box tests; it, a
                // backspace and a minus are sent with all text selected, and none may change the
                // read-only box.
                Ui.Call(box, typeof(TextBox), "WndProc", Message.Create(box.Handle, 0x0302, System.IntPtr.Zero, System.IntPtr.Zero));
                Ui.Press(box, "\b-");
                Assert.Equal("100", box.Text);
            }
        }
    }
}
