/*
 * Entry point that turns on visual styles and hands ExampleForm to SetupForm. If SetupForm reports
 * an earlier instance it activates that one; otherwise it runs the example form. The using block
 * disposes SetupForm after either path returns.
 */
using System;
using System.Windows.Forms;
using BizControls;

namespace Example
{
    /// <summary>
    /// BizControls の使用例を起動するプログラム
    /// </summary>
    static class Program
    {
        /// <summary>
        /// SetupForm で二重起動を確認してから、サンプル画面を実行します。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            using (SetupForm setup = new SetupForm(new ExampleForm()))
            {
                if (setup.IsPrevInstance)
                {
                    setup.ActivatePrevInstance();
                }
                else
                {
                    setup.RunApplication();
                }
            }
        }
    }
}
