/*
 * Exercises BizDateTextBox. Eight typed digits show as a slashed date, and Value holds the date as
 * an integer. F3 puts in today's date. An impossible date is cleared to Value 0 when focus leaves.
 * F4 opens a BizCalendar, and the date picked there is copied back into the box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace BizControls.Tests
{
    public class DateTextBoxTests
    {
        [Fact]
        public void MaskValueTodayAndClearOnLeave()
        {
            BizDateTextBox box = new BizDateTextBox();
            box.ShowCalendar = true;
            TextBox other = new TextBox();
            using (Ui.Show(new BizForm(), box, other))
            {
                box.Select();
                // "20240305" shows as "2024/03/05" and gives Value 20240305.
                Ui.Type(box, "20240305");
                Assert.Equal("2024/03/05", box.Text);
                Assert.Equal(20240305, box.Value);

                Ui.Key(box, Keys.F3);
                Assert.Equal(DateTime.Today.ToString("yyyy/MM/dd"), box.Text);

                // Month 13 and day 99 are not a real date, so leaving the box sets Value to 0.
                box.Text = "20241399";
                other.Select();
                Assert.Equal(0, box.Value);
            }
        }

        [Fact]
        public void F4CopiesDatePickedInCalendar()
        {
            BizDateTextBox box = new BizDateTextBox();
            box.ShowCalendar = true;
            using (Form form = Ui.Show(new BizForm(), box))
            {
                box.Text = "20240305";
                BizCalendar shown = null;
                // The timer drives the open calendar, because the F4 key call does not return
                // until the calendar closes.
                Timer timer = new Timer();
                timer.Interval = 100;
                timer.Tick += (sender, e) =>
                {
                    foreach (Form open in Application.OpenForms)
                    {
                        // The ?? keeps a calendar found on an earlier tick if no BizCalendar is
                        // open now.
                        shown = open as BizCalendar ?? shown;
                    }
                    if (shown != null && shown.Visible)
                    {
                        timer.Stop();
                        shown.Calendar.SetDate(new DateTime(2024, 3, 20));
                        // Return closes the calendar after picking 2024-03-20, so the box should
                        // take that date.
                        Ui.Key(shown.Calendar, Keys.Return);
                    }
                };
                timer.Start();
                Ui.Key(box, Keys.F4);
                // The timer is disposed once the F4 call has returned.
                timer.Dispose();
                Assert.Equal(Keys.Return, shown.ExitKey);
                Assert.Equal("2024/03/20", box.Text);
            }
        }
    }
}
