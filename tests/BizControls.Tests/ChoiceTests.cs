/*
 * Checks the colour and focus behaviour of the Biz choice controls. A BizButton with ColorCheck
 * takes FocusColor while focused and gets its earlier colour back when focus leaves. BizCheckBox
 * and BizRadioButton take their CheckedColor while checked. Typing Enter in an EnterMove control
 * moves focus on to the next control.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace BizControls.Tests
{
    public class ChoiceTests
    {
        [Fact]
        public void ButtonTintedWhileFocused()
        {
            BizButton button = new BizButton();
            button.ColorCheck = true;
            button.FocusColor = Color.Yellow;
            TextBox other = new TextBox();
            using (Ui.Show(new Form(), other, button))
            {
                // Captured before focus so the restored colour can be compared after leaving.
                Color before = button.BackColor;
                button.Select();
                Assert.Equal(Color.Yellow, button.BackColor);
                other.Select();
                Assert.Equal(before, button.BackColor);
            }
        }

        [Fact]
        public void CheckedColorAndEnterMove()
        {
            BizCheckBox check = new BizCheckBox();
            check.ColorCheck = true;
            check.CheckedColor = Color.Yellow;
            check.EnterMove = true;
            BizRadioButton radio = new BizRadioButton();
            radio.ColorCheck = true;
            radio.CheckedColor = Color.Aqua;
            radio.EnterMove = true;
            TextBox last = new TextBox();
            using (Form form = Ui.Show(new Form(), new TextBox(), check, radio, last))
            {
                Color before = check.BackColor;
                check.Checked = true;
                Assert.Equal(Color.Yellow, check.BackColor);
                check.Checked = false;
                // Unchecking returns the check box to the colour it had before it was checked.
                Assert.Equal(before, check.BackColor);
                radio.Checked = true;
                Assert.Equal(Color.Aqua, radio.BackColor);

                check.Select();
                // Enter is typed as the character "\r". It moves focus from check to radio, and a
                // second one moves it from radio to last.
                Ui.Type(check, "\r");
                Assert.Same(radio, form.ActiveControl);
                Ui.Type(radio, "\r");
                Assert.Same(last, form.ActiveControl);
            }
        }
    }
}
