/*
 * Attaches one Checker to six dirty-checked controls and gives the first four an initial value. It
 * first leaves each control without changing it and expects no notification, including for a date
 * box whose initial value is empty. Then it changes each control in turn and expects the count to
 * rise by exactly one every time focus leaves.
 */
using System.Windows.Forms;
using Xunit;

namespace BizControls.Tests
{
    public class DirtyTests
    {
        [Fact]
        public void LeavingChangedValueNotifiesChecker()
        {
            BizTextBox text = new BizTextBox();
            BizNumTextBox num = new BizNumTextBox();
            BizDateTextBox date = new BizDateTextBox();
            BizIPTextBox ip = new BizIPTextBox();
            // As in the example form, automatic sizing is turned off for the IP box.
            ip.AutoSize = false;
            BizCheckBox check = new BizCheckBox();
            BizRadioButton radio = new BizRadioButton();
            TextBox other = new TextBox();
            Checker checker = new Checker();
            foreach (IDirtyCheckable control in new IDirtyCheckable[] { text, num, date, ip, check, radio })
            {
                control.Attach(checker);
            }
            // DirtyCheck is enabled after the checker is attached.
            text.DirtyCheck = num.DirtyCheck = date.DirtyCheck = ip.DirtyCheck = check.DirtyCheck = radio.DirtyCheck = true;
            text.InitValue = "abc";
            num.InitValue = "1000";
            date.InitValue = "20240305";
            ip.InitValue = "10.0.0.1";
            using (Ui.Show(new Form(), other, text, num, date, ip, check, radio))
            {
                // 値を変えずに離れても通知されない(桁区切りの付いた数値、区切りのない日付、空の日付も同じ)
                foreach (Control control in new Control[] { text, num, date, ip })
                {
                    control.Select();
                    other.Select();
                }
                // The date box is entered and left while its initial value is empty. The value
                // then goes back to "20240305", so the later change to "20240306" differs from it.
                date.InitValue = "";
                date.Select();
                other.Select();
                date.InitValue = "20240305";
                Assert.Equal(0, checker.Count);

                int expected = 0;
                foreach (Control control in new Control[] { text, num, date, ip, check, radio })
                {
                    control.Select();
                    if (control == check)
                    {
                        check.Checked = true;
                    }
                    else if (control == radio)
                    {
                        radio.Checked = true;
                    }
                    else if (control == ip)
                    {
                        ip.Text = "10.0.0.2";
                    }
                    else
                    {
                        // "20240306" is a valid entry for the text, number and date boxes, and it
                        // differs from each of their initial values.
                        control.Text = "20240306";
                    }
                    other.Select();
                    Assert.Equal(++expected, checker.Count);
                }
            }
        }
    }
}
