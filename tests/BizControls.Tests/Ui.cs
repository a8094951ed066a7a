/*
 * Feeds input to controls the way the message loop would. Show places controls and handles pending
 * messages, while Type, Key, Press and Click build window messages and pass them through Send.
 * Darkest samples a drawn image for pixel checks. Send offers each message to PreProcessMessage
 * first, calls WndProc only when it is not handled, then pumps messages.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace BizControls.Tests
{
    /// <summary>
    /// メッセージループと同じ順で、キーや文字のメッセージをコントロールに渡すテスト用の手順です。
    /// </summary>
    internal static class Ui
    {
        private const int WM_KEYDOWN = 0x0100;
        private const int WM_CHAR = 0x0102;
        private const int WM_LBUTTONDOWN = 0x0201;
        private const int WM_LBUTTONUP = 0x0202;

        /// <summary>
        /// コントロールをフォームに載せて表示します。
        /// </summary>
        public static T Show<T>(T form, params Control[] controls) where T : Form
        {
            // Controls are stacked top to bottom with a 5 pixel gap so they do not overlap.
            int top = 0;
            foreach (Control control in controls)
            {
                control.Top = top;
                top += control.Height + 5;
                form.Controls.Add(control);
            }
            form.Show();
            // Handles the messages raised by showing the form before any test input is sent.
            Application.DoEvents();
            return form;
        }

        /// <summary>
        /// 文字を 1 文字ずつ WM_CHAR で送ります。
        /// </summary>
        public static void Type(Control control, string text)
        {
            foreach (char c in text)
            {
                Send(control, WM_CHAR, c);
            }
        }

        /// <summary>
        /// キーを WM_KEYDOWN で送ります(先に PreProcessMessage で扱われればそこで終わる)。
        /// </summary>
        public static void Key(Control control, Keys key)
        {
            Send(control, WM_KEYDOWN, (int)key);
        }

        /// <summary>
        /// 数字・ピリオド・マイナスはキー押下(WM_KEYDOWN)と文字(WM_CHAR)の順に、その他は文字だけを送ります。
        /// </summary>
        public static void Press(Control control, string text)
        {
            foreach (char c in text)
            {
                if (char.IsDigit(c))
                {
                    // Keys.D0 plus the digit's offset gives its key code, for example '7' gives
                    // Keys.D7; the key-down goes first so handlers acting in KeyDown see it as
                    // from a keyboard.
                    Key(control, Keys.D0 + (c - '0'));
                }
                else if (c == '.')
                {
                    Key(control, Keys.OemPeriod);
                }
                else if (c == '-')
                {
                    Key(control, Keys.OemMinus);
                }
                Send(control, WM_CHAR, c);
            }
        }

        /// <summary>
        /// 左クリック(ボタン押下と解放)を送ります。
        /// </summary>
        public static void Click(Control control)
        {
            // wParam 1 marks the left button as down, and a zero lParam puts the click at the
            // control's top-left point.
            Send(control, WM_LBUTTONDOWN, 1);
            Send(control, WM_LBUTTONUP, 0);
        }

        /// <summary>
        /// コントロールを描いた画像の、指定した範囲(縁の 3 点を除く)で最も暗い点の明るさ(0～255)を返します。
        /// </summary>
        public static int Darkest(Control control, Rectangle area)
        {
            using (Bitmap bitmap = new Bitmap(control.Width, control.Height))
            {
                control.DrawToBitmap(bitmap, new Rectangle(Point.Empty, control.Size));
                return Darkest(bitmap, area);
            }
        }

        /// <summary>
        /// 画像の、指定した範囲(縁の 3 点を除く)で最も暗い点の明るさ(0～255)を返します。
        /// </summary>
        public static int Darkest(Bitmap bitmap, Rectangle area)
        {
            int darkest = 255;
            // A 3 pixel margin is skipped on each side, so an area 6 pixels or less in either
            // direction yields no samples and returns 255; brightness is the plain average, for
            // example (30,60,90) gives 60.
            for (int x = area.Left + 3; x < area.Right - 3; x++)
            {
                for (int y = area.Top + 3; y < area.Bottom - 3; y++)
                {
                    Color c = bitmap.GetPixel(x, y);
                    darkest = Math.Min(darkest, (c.R + c.G + c.B) / 3);
                }
            }
            return darkest;
        }

        /// <summary>
        /// 保護されたメソッドを呼び出します。
        /// </summary>
        public static object Call(object target, Type type, string name, params object[] args)
        {
            // The method is looked up on the given type so protected members are found, but Invoke
            // still dispatches a virtual method to the target's override, for example the grid's
            // own OnKeyDown.
            return type.GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
        }

        private static void Send(Control control, int msg, int wParam)
        {
            Message m = Message.Create(control.Handle, msg, (IntPtr)wParam, IntPtr.Zero);
            // As in the message loop, a message handled by PreProcessMessage, such as a dialog
            // key, never reaches WndProc.
            if (!control.PreProcessMessage(ref m))
            {
                Call(control, typeof(Control), "WndProc", m);
            }
            Application.DoEvents();
        }
    }
}
