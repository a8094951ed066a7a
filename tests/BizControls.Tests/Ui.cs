using System;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// Windows Forms のコントロールは 1 つのスレッドで順に試す
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BizControls.Tests
{
    /// <summary>
    /// メッセージループと同じ順で、キーや文字のメッセージをコントロールに渡すテスト用の手順です。
    /// </summary>
    internal static class Ui
    {
        private const int WM_KEYDOWN = 0x0100;
        private const int WM_CHAR = 0x0102;

        /// <summary>
        /// コントロールをフォームに載せて表示します。
        /// </summary>
        public static T Show<T>(T form, params Control[] controls) where T : Form
        {
            int top = 0;
            foreach (Control control in controls)
            {
                control.Top = top;
                top += control.Height + 5;
                form.Controls.Add(control);
            }
            form.Show();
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
        /// 保護されたメソッドを呼び出します。
        /// </summary>
        public static object Call(object target, Type type, string name, params object[] args)
        {
            return type.GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
        }

        private static void Send(Control control, int msg, int wParam)
        {
            Message m = Message.Create(control.Handle, msg, (IntPtr)wParam, IntPtr.Zero);
            if (!control.PreProcessMessage(ref m))
            {
                Call(control, typeof(Control), "WndProc", m);
            }
            Application.DoEvents();
        }
    }
}
