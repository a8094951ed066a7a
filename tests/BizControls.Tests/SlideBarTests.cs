/*
 * Checks the slide bar's drag and wheel handling by calling the protected mouse handlers of its
 * inner label directly. It also checks that narrowing the range pulls the value inside it.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace BizControls.Tests
{
    public class SlideBarTests
    {
        private static int Drag(BizSlideBar.SliderOrientation orientation)
        {
            BizSlideBar bar = new BizSlideBar();
            bar.Size = new Size(200, 20);
            bar.Orientation = orientation;
            using (Ui.Show(new Form(), bar))
            {
                Control label = bar.Controls[0].Controls[0];
                // The mouse event arguments carry zero coordinates, so the cursor is placed in the
                // middle of the 200 pixel bar before the press.
                Point point = bar.PointToScreen(new Point(100, 10));
                Cursor.Position = point;
                Ui.Call(label, typeof(Control), "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                // The cursor moves right one pixel per step for 40 pixels, giving a slow drag.
                for (int i = 1; i <= 40; i++)
                {
                    Cursor.Position = new Point(point.X + i, point.Y);
                    Ui.Call(label, typeof(Control), "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 0, 0, 0));
                }
                Ui.Call(label, typeof(Control), "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                return bar.Value;
            }
        }

        [Fact]
        public void SlowDragFollowsMouse()
        {
            // The same 40 pixel drag is expected to give 70 one way and 30 the other, an equal
            // move of 20 either side of 50.
            Assert.Equal(70, Drag(BizSlideBar.SliderOrientation.LeftToRight));
            Assert.Equal(30, Drag(BizSlideBar.SliderOrientation.RightToLeft));
        }

        [Fact]
        public void WheelStepsTenthOfRangeAndRaisesValueChanged()
        {
            BizSlideBar bar = new BizSlideBar();
            bar.Size = new Size(200, 20);
            int changes = 0;
            bar.ValueChanged += (sender, e) => changes++;
            using (Ui.Show(new Form(), bar))
            {
                Control label = bar.Controls[0].Controls[0];
                Ui.Call(label, typeof(Control), "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 0, 0, 120));
                Assert.Equal(60, bar.Value);
                bar.Value = 95;
                Ui.Call(label, typeof(Control), "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 0, 0, 120));
                Assert.Equal(100, bar.Value);
                // One notch from the start gave 60, and from 95 the second notch stops at 100;
                // that notch, setting 95 and the first notch make the three ValueChanged events.
                Assert.Equal(3, changes);

                // 範囲を狭めると、値は新しい範囲に収まる
                bar.MaxValue = 80;
                Assert.Equal(80, bar.Value);
                bar.Value = 10;
                bar.MinValue = 20;
                Assert.Equal(20, bar.Value);
            }
        }
    }
}
