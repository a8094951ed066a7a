/*
 * Opens a BizCalendar for a text box on a BizForm and checks where it appears and how it closes.
 * It must sit directly below the box in screen coordinates and report an ExitClicks of 2. After
 * Escape it must record that key and be hidden.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace BizControls.Tests
{
    public class CalendarTests
    {
        [Fact]
        public void OpensBelowControlAndTellsHowItClosed()
        {
            TextBox target = new TextBox();
            // Moving the target off x 0 makes the expected position depend on the target, not the
            // form origin.
            target.Left = 30;
            using (Form form = Ui.Show(new BizForm(), new TextBox(), target))
            {
                BizCalendar calendar = new BizCalendar(target);
                calendar.Show(form);
                // Lets the show and placement messages run before Location is read.
                Application.DoEvents();
                // Expected point: the target's top-left on screen, moved down by the target's
                // height.
                Point below = form.PointToScreen(target.Location);
                below.Y += target.Height;
                Assert.Equal(below, calendar.Location);
                Assert.Equal(2, calendar.ExitClicks);

                Ui.Key(calendar.Calendar, Keys.Escape);
                Assert.Equal(Keys.Escape, calendar.ExitKey);
                Assert.False(calendar.Visible);
            }
        }
    }
}
