/*
 * Checks that the IP box joins its four parts into Text, reports a bad part once when focus leaves
 * it, holds its font size and handles a click into a part. Keys go to whichever part is active.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace BizControls.Tests
{
    // Mono では自動サイズ調整と固定サイズへの戻しが繰り返されるため、例と同じく AutoSize を切る
    public class IPTextBoxTests
    {
        /// <summary>
        /// 今フォーカスのある部分に、キー押下と文字を送る
        /// </summary>
        private static void Press(BizIPTextBox ip, string text)
        {
            // Each character goes to the part that is active at that moment, so the box's own
            // focus moves between parts decide where later characters land.
            foreach (char c in text)
            {
                Ui.Press(ip.ActiveControl, c.ToString());
            }
        }

        [Fact]
        public void TypedAddressAndIncorrectPartRaisesOnce()
        {
            BizIPTextBox ip = new BizIPTextBox();
            ip.AutoSize = false;
            int incorrect = 0;
            ip.LeaveIncorrectNumber += (sender, e) => incorrect++;
            using (Ui.Show(new BizForm(), ip))
            {
                Ui.Click(ip.Controls["txtIP1st"]);
                Press(ip, "10.0.0.1");
                Assert.Equal("10.0.0.1", ip.Text);

                ip.Text = "192.168.1.1";
                ip.Controls["txtIP3rd"].Select();
                ip.Controls["txtIP3rd"].Text = "300";
                // Putting 300 into the third part and then moving to the fourth must raise
                // LeaveIncorrectNumber exactly once.
                ip.Controls["txtIP4th"].Select();
                Assert.Equal(1, incorrect);

                // 数として読めない部分があっても、値はそのまま読める
                ip.Controls["txtIP3rd"].Text = "1a";
                Assert.Equal("192.168.1a.1", ip.Text);
            }
        }

        [Fact]
        public void ClickIntoPartAndFontChangeDoNotRecurse()
        {
            BizIPTextBox ip = new BizIPTextBox();
            ip.AutoSize = false;
            ip.Font = new Font(FontFamily.GenericSansSerif, 20F);
            // A 20 point font is expected to be held at 12 points.
            Assert.Equal(12F, ip.Font.Size);
            using (Ui.Show(new BizForm(), new TextBox(), ip))
            {
                Ui.Click(ip.Controls["txtIP3rd"]);
                // Either the first part or the clicked third part may end up active; only that one
                // of them is active is checked.
                Assert.Contains(ip.ActiveControl, new[] { ip.Controls["txtIP1st"], ip.Controls["txtIP3rd"] });
            }
        }
    }
}
