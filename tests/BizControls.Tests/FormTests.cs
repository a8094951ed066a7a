/*
 * Tests BizForm together with SetupForm. RunApplication must call OnLoadForm and run the form
 * until it closes, and calling ActivatePrevInstance with no earlier instance must not get in the
 * way. ProbeForm counts the close commands that reach DefWndProc. While AllowCloseCommand is
 * false, neither a plain close command nor the icon double-click variant may get there; once it is
 * true, one does.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace BizControls.Tests
{
    public class FormTests
    {
        /// <summary>
        /// OnLoadForm で呼ばれたことを記録し、表示されたら閉じるフォーム
        /// </summary>
        private class LoadingForm : BizForm
        {
            public bool Loaded;

            public override void OnLoadForm()
            {
                this.Loaded = true;
                // Closing as soon as the form is shown lets RunApplication return inside the test.
                this.Shown += (sender, e) => this.Close();
            }
        }

        [Fact]
        public void RunApplicationCallsOnLoadFormAndRunsForm()
        {
            LoadingForm form = new LoadingForm();
            SetupForm setup = new SetupForm(form);
            Assert.False(setup.IsPrevInstance);
            // Called even though IsPrevInstance is false, before the normal run.
            setup.ActivatePrevInstance();
            setup.RunApplication();
            Assert.True(form.Loaded);
            // The form has been disposed by the time RunApplication returns.
            Assert.True(form.IsDisposed);
        }

        /// <summary>
        /// 既定のウィンドウプロシージャまで届いた閉じるコマンドを数えるフォーム
        /// </summary>
        private class ProbeForm : BizForm
        {
            public int CloseCommands;

            protected override void DefWndProc(ref Message m)
            {
                // The 0xFFF0 mask clears the low four bits, so 0xF062 counts the same as 0xF060.
                if (m.Msg == 0x0112 && (m.WParam.ToInt32() & 0xFFF0) == 0xF060)
                {
                    this.CloseCommands++;
                }
                base.DefWndProc(ref m);
            }
        }

        [Fact]
        public void CloseCommandIgnoredUnlessAllowed()
        {
            using (ProbeForm form = Ui.Show(new ProbeForm()))
            {
                // CloseMenuEnabled is switched on and then off before any command is sent.
                form.CloseMenuEnabled = true;
                form.CloseMenuEnabled = false;
                Message close = Message.Create(form.Handle, 0x0112, (IntPtr)0xF060, IntPtr.Zero);
                form.AllowCloseCommand = false;
                // WndProc is protected, so the message is delivered through Ui.Call.
                Ui.Call(form, typeof(Form), "WndProc", close);
                // アイコンのダブルクリックは下位の 4 ビットが立った閉じるコマンドになる
                Ui.Call(form, typeof(Form), "WndProc", Message.Create(form.Handle, 0x0112, (IntPtr)0xF062, IntPtr.Zero));
                // Neither command reached DefWndProc.
                Assert.Equal(0, form.CloseCommands);

                form.AllowCloseCommand = true;
                Ui.Call(form, typeof(Form), "WndProc", close);
                // With the flag on, the same message gets through exactly once.
                Assert.Equal(1, form.CloseCommands);
            }
        }
    }
}
